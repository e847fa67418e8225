/*
 * A subscription of User to one GroupPost in Group. Answers newer than LastUpdatedByFollower reach
 * that user's answer feed.
 */
using System;

namespace Cactus.Data.Model
{
    public class JoinPost
    {
        public virtual Guid Id { get; set; }
        public virtual Group Group { get; set; }
        public virtual User User { get; set; }
        public virtual GroupPost GroupPost { get; set; }
        public virtual DateTimeOffset LastUpdatedByFollower { get; set; }
        public virtual bool Unjoined { get; set; }
    }
}
