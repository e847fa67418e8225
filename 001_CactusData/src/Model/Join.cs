/*
 * Membership of Joiner in the Joined group. Only posts newer than LastUpdatedByFollower reach the
 * member's feed.
 */
using System;

namespace Cactus.Data.Model
{
    public class Join
    {
        public virtual Guid Id { get; set; }
        public virtual Group Joined { get; set; }
        public virtual User Joiner { get; set; }
        public virtual DateTimeOffset LastUpdatedByFollower { get; set; }
        public virtual bool Unjoined { get; set; }
    }
}
