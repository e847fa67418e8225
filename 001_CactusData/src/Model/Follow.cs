/*
 * A link from a followed user to one follower, with Unfollowed flagging an ended link.
 */
using System;

namespace Cactus.Data.Model
{
    public class Follow
    {
        public virtual Guid Id { get; set; }
        public virtual User FollowedUser { get; set; }
        public virtual User FollowerUser { get; set; }
        public virtual bool Unfollowed { get; set; }
    }
}
