/*
 * Same vote shape as PostAnswerVote, but against a GroupPost.
 */
using System;

namespace Cactus.Data.Model
{
    public class PostVote
    {
        public virtual Guid Id { get; set; }
        public virtual User User { get; set; }
        public virtual GroupPost GroupPost { get; set; }
        /// <summary>
        /// Three states: true, false or null.
        /// </summary>
        public virtual bool? Upvoted { get; set; }
    }
}
