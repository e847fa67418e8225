/*
 * A record of one change to a Profile, with a type, a text and a time stored as UTC text.
 */
using System;

namespace Cactus.Data.Model
{
    public class ProfileUpdateEvent
    {
        public virtual Guid Id { get; set; }
        public virtual Profile Profile { get; set; }
        public virtual string EventType { get; set; }
        public virtual string EventString { get; set; }
        public virtual DateTimeOffset DateTime { get; set; }
    }
}
