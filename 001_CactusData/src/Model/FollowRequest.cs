/*
 * A request by FollowerUser to follow FollowedUser; RequestTime is stored as UTC text, like every
 * DateTimeOffset in the mapping.
 */
using System;

namespace Cactus.Data.Model
{
    public class FollowRequest
    {
        public virtual Guid Id { get; set; }
        public virtual User FollowedUser { get; set; }
        public virtual User FollowerUser { get; set; }
        public virtual DateTimeOffset RequestTime { get; set; }
        public virtual bool Answered { get; set; }
    }
}
