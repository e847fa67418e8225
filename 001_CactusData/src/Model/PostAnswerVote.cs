/*
 * Entity linking a User to a GroupPostAnswer with a vote value.
 */
using System;

namespace Cactus.Data.Model
{
    public class PostAnswerVote
    {
        public virtual Guid Id { get; set; }
        public virtual User User { get; set; }
        public virtual GroupPostAnswer GroupPostAnswer { get; set; }
        /// <summary>
        /// Nullable: true, false, or unset.
        /// </summary>
        public virtual bool? Upvoted { get; set; }
    }
}
