/*
 * A feed entry for User answering GroupPost. EventString holds the answer text that
 * GetGroupPostAnswerFeeds returns.
 */
using System;

namespace Cactus.Data.Model
{
    public class GroupPostAnswerEvent
    {
        public virtual Guid Id { get; set; }
        public virtual DateTimeOffset DateTime { get; set; }
        public virtual User User { get; set; }
        public virtual GroupPost GroupPost { get; set; }
        public virtual string EventType { get; set; }
        public virtual string EventString { get; set; }
    }
}
