/*
 * A question posted in a group by WhoAsked, with its counters stored on the row. The groups
 * repository raises UpVotes, DownVotes and NumberOfAnswers as votes and answers come in, as the
 * tests check.
 */
using System;

namespace Cactus.Data.Model
{
    public class GroupPost
    {
        public virtual Guid Id { get; set; }
        public virtual string Title { get; set; }
        public virtual string Description { get; set; }
        public virtual int UpVotes { get; set; }
        public virtual int DownVotes { get; set; }
        public virtual int NumberOfViews { get; set; }
        public virtual int NumberOfAnswers { get; set; }
        public virtual User WhoAsked { get; set; }
        public virtual Group Group { get; set; }
        public virtual DateTimeOffset DateTime { get; set; }
        public virtual bool Solved { get; set; }
    }
}
