/*
 * Builds a user's feed in two query steps: load the user's active memberships, then load each
 * membership's events newer than its LastUpdatedByFollower time. Group joins give group post
 * events and post joins give answer events, appended in membership order without sorting.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cactus.Data.Repositories.Interfaces;
using NHibernate;
using Cactus.Data.Model;
using NHibernate.Linq;

namespace Cactus.Data.Repositories.Classes
{
    /// <summary>
    /// Implement IFeedRepository
    /// </summary>
    public class FeedRepository : IFeedRepository
    {
        /// <summary>
        /// Get feeds in groups
        /// </summary>
        /// <param name="session"></param>
        /// <param name="user"></param>
        /// <returns></returns>
        public List<GroupPostEvent> GetGroupPostFeeds(ISession session, User user)
        {
            // Only memberships not marked Unjoined count, and the query runs when the loop
            // enumerates it.
            IEnumerable<Join> joins = session.Query<Join>().Where(j => j.Joiner == user && j.Unjoined == false);
            List<GroupPostEvent> gpeList = new List<GroupPostEvent>();
            foreach (Join j in joins)
            {
                // The strict greater-than excludes events stamped exactly at the last update time,
                // and this runs one query per join.
                gpeList.AddRange(session.Query<GroupPostEvent>().Where(gpe => gpe.Group == j.Joined && gpe.DateTime > j.LastUpdatedByFollower));
            }
            // Empty when the user has no active joins.
            return gpeList;
        }

        /// <summary>
        /// Get group post answer feeds
        /// </summary>
        /// <param name="session"></param>
        /// <param name="user"></param>
        /// <returns></returns>
        public List<GroupPostAnswerEvent> GetGroupPostAnswerFeeds(ISession session, User user)
        {
            IEnumerable<JoinPost> joins = session.Query<JoinPost>().Where(j => j.User == user && j.Unjoined == false);
            List<GroupPostAnswerEvent> gpaeList = new List<GroupPostAnswerEvent>();
            foreach (JoinPost j in joins)
            {
                // Only answers newer than this post membership's marker are added.
                gpaeList.AddRange(session.Query<GroupPostAnswerEvent>().Where(pe => pe.GroupPost == j.GroupPost && pe.DateTime > j.LastUpdatedByFollower));
            }
            return gpaeList;
        }
    }
}
