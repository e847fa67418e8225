/*
 * Follow links and follow requests between users. In every pair of users the followed one comes
 * first. Overloads taking names or Base64 ids reach the same rows as the overloads taking User or
 * FollowRequest.
 */
using System.Collections.Generic;
using Cactus.Data.Model;
using NHibernate;

namespace Cactus.Data.Repositories.Interfaces
{
    public interface IFollowRepository
    {
        bool IsFollowing(ISession session, User followed, User follower);
        void FollowUser(ISession session, User followed, User follower);
        void UnFollowUser(ISession session, User followed, User follower);
        void FollowUser(ISession session, string followedName, string followerName);
        void UnFollowUser(ISession session, string followedName, string followerName);
        /// <summary>
        /// The tests expect no pending request when the follower already follows the followed user.
        /// </summary>
        void SendFollowRequest(ISession session, string followedName, string followerName);
        void SendFollowRequest(ISession session, User followed, User follower);
        /// <summary>
        /// Only the request's FollowedUser may answer; the tests expect InvalidOperationException
        /// otherwise. An answered request drops out of GetFollowRequests whether it was accepted or
        /// declined.
        /// </summary>
        void RespondFollowRequest(ISession session, User followed, FollowRequest followRequest, bool accept);
        void RespondFollowRequest(ISession session, User user, string followRequestId, bool accept);
        /// <summary>
        /// Makes the followed user follow the requester back, after an accepted or a declined
        /// request alike.
        /// </summary>
        void Followback(ISession session, User followed, FollowRequest request);
        void Followback(ISession session, User followed, string requestId);
        List<User> GetFollowers(ISession session, User me);
        List<User> GetFolloweds(ISession session, User me);
        List<FollowRequest> GetFollowRequests(ISession session, User user);
    }
}
