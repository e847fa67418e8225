/*
 * A feed entry for User posting in Group. EventString holds the post title, which
 * GetGroupPostFeeds hands to the group's members.
 */
using System;

namespace Cactus.Data.Model
{
    public class GroupPostEvent
    {
        public virtual Guid Id { get; set; }
        public virtual DateTimeOffset DateTime { get; set; }
        public virtual Group Group { get; set; }
        public virtual User User { get; set; }
        public virtual string EventType { get; set; }
        public virtual string EventString { get; set; }
    }
}
