/*
 * An answer by WhoAnswered to a GroupPost, with its own up and down vote counters. It links to a
 * Group as well as to its post.
 */
using System;

namespace Cactus.Data.Model
{
    public class GroupPostAnswer
    {
        public virtual Guid Id { get; set; }
        public virtual string Description { get; set; }
        public virtual int UpVotes { get; set; }
        public virtual int DownVotes { get; set; }
        public virtual GroupPost GroupPost { get; set; }
        public virtual Group Group { get; set; }
        public virtual User WhoAnswered { get; set; }
        public virtual DateTimeOffset Datetime { get; set; }
    }
}
