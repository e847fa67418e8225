/*
 * Feeds for one user: new posts in groups they joined, and new answers on posts they joined.
 */
using System.Collections.Generic;
using Cactus.Data.Model;
using NHibernate;

namespace Cactus.Data.Repositories.Interfaces
{
    public interface IFeedRepository
    {
        List<GroupPostEvent> GetGroupPostFeeds(ISession session, User user);
        List<GroupPostAnswerEvent> GetGroupPostAnswerFeeds(ISession session, User user);
    }
}
