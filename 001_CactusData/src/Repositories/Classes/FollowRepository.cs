/*
 * Keeps follow links between users as Follow rows, which are marked Unfollowed instead of deleted,
 * and tracks follow requests as FollowRequest rows with an Answered flag. SendFollowRequest stores
 * a request unless the follow already exists. RespondFollowRequest lets only the recipient mark
 * the request answered and, on accept, creates the follow from requester to recipient. Followback
 * adds the reverse link. The username and base64-id overloads look up the entities and then
 * delegate to the entity versions.
 */
using Cactus.Data.DataModificationHelpers;
using Cactus.Data.Model;
using Cactus.Data.Repositories.Interfaces;
using NHibernate;
using NHibernate.Linq;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Cactus.Data.Repositories.Classes
{
    public class FollowRepository : IFollowRepository
    {
        /// <summary>
        /// Arguments run followed first, then follower. Only follows that are still active count.
        /// </summary>
        public bool IsFollowing(ISession session, User followed, User follower)
        {
            return session.Query<Follow>()
                    .Any(
                        f => f.FollowedUser == followed && f.FollowerUser == follower && f.Unfollowed == false);
        }


        public void FollowUser(ISession session, User followed, User follower)
        {
            bool isFollowing = IsFollowing(session, followed, follower);

            // This guard keeps at most one active Follow per pair for follows made through this
            // method.
            if (isFollowing) return;

            var follow = new Follow
            {
                Id = Guid.NewGuid(),
                FollowedUser = followed,
                FollowerUser = follower,
                Unfollowed = false
            };

            session.Save(follow);
        }

        public void UnFollowUser(ISession session, User followed, User follower)
        {
            // SingleOrDefault throws if more than one active follow matches the pair.
            Follow unfollow =
                session.Query<Follow>()
                    .Where(
                        f => f.FollowedUser == followed && f.FollowerUser == follower && f.Unfollowed == false)
                    .SingleOrDefault();

            unfollow.Unfollowed = true;

            session.Update(unfollow);
        }

        public void FollowUser(ISession session, string followedName, string followerName)
        {
            // Single throws InvalidOperationException unless exactly one user has the name.
            User followed = session.Query<User>().Single(u => u.UserName == followedName);
            User follower = session.Query<User>().Single(u => u.UserName == followerName);

            FollowUser(session, followed, follower);
        }

        public void UnFollowUser(ISession session, string followedName, string followerName)
        {
            // The match is made on user names through the navigation properties, not on loaded
            // User entities.
            Follow unfollow =
                session.Query<Follow>().First(
                    f =>
                        f.FollowedUser.UserName == followedName && f.FollowerUser.UserName == followerName &&
                        f.Unfollowed == false);

            if (unfollow == null)
            {
                throw new NullReferenceException();
            }
            unfollow.Unfollowed = true;

            session.Update(unfollow);
        }

        public void SendFollowRequest(ISession session, string followedName, string followerName)
        {
            User followed = session.Query<User>().Single(u => u.UserName == followedName);
            User follower = session.Query<User>().Single(u => u.UserName == followerName);
            SendFollowRequest(session, followed, follower);
        }

        public void SendFollowRequest(ISession session, User followed, User follower)
        {
            // Only an existing active follow stops the request. Each call made while not following
            // saves another request row, even if one is already pending.
            bool doAlreadyFollow =
                session.Query<Follow>()
                    .Any(
                        f => f.FollowedUser == followed && f.FollowerUser == follower && f.Unfollowed == false);
            if (doAlreadyFollow) return;

            var followRequest = new FollowRequest
            {
                Id = Guid.NewGuid(),
                FollowedUser = followed,
                FollowerUser = follower,
                RequestTime = DateTimeOffset.UtcNow,
                Answered = false
            };

            session.Save(followRequest);
        }

        public void RespondFollowRequest(ISession session, User followed, FollowRequest followRequest, bool accept)
        {
            // Only the user the request was sent to may answer it. Anyone else gets an exception
            // before anything is changed.
            if (followRequest.FollowedUser != followed)
            {
                throw new InvalidOperationException("Only I can accept my requests");
            }
            // The request is marked answered whether it is accepted or declined, so it drops out
            // of GetFollowRequests either way.
            followRequest.Answered = true;

            session.Update(followRequest);

            // Accepting makes the requester a follower of the recipient. FollowUser returns early
            // if that follow is already active.
            if (accept) FollowUser(session, followRequest.FollowedUser, followRequest.FollowerUser);
        }

        public void RespondFollowRequest(ISession session, User user, string followRequestId, bool accept)
        {
            var realId = Base64.Base64ToGuid(followRequestId);

            FollowRequest followRequest = session.Get<FollowRequest>(realId);

            RespondFollowRequest(session, user, followRequest, accept);

        }

        /// <summary>
        /// Follows back the user who sent the request
        /// </summary>
        public void Followback(ISession session, User followed, FollowRequest request)
        {
            if (request.FollowedUser != followed)
            {
                throw new InvalidOperationException("Only I can follow back my requests");
            }
            // Following back reverses the direction: the request's recipient becomes a follower of
            // the requester. The request itself is left unanswered here.
            User follower = request.FollowerUser;

            FollowUser(session, follower, followed);
        }

        public void Followback(ISession session, User followed, string requestId)
        {
            var realId = Base64.Base64ToGuid(requestId);

            FollowRequest request = session.Get<FollowRequest>(realId);

            Followback(session, followed, request);
        }

        public List<User> GetFollowers(ISession session, User me)
        {
            // Followers are the active rows where this user is the followed side.
            return session.Query<Follow>().Where(f => f.FollowedUser == me && f.Unfollowed == false).Select(f => f.FollowerUser)
                    .ToList();
        }

        public List<User> GetFolloweds(ISession session, User me)
        {
            return session.Query<Follow>().Where(f => f.FollowerUser == me && f.Unfollowed == false).Select(f => f.FollowedUser).ToList();
        }

        public List<FollowRequest> GetFollowRequests(ISession session, User user)
        {
            // Pending requests are the unanswered ones addressed to this user.
            return session.Query<FollowRequest>().Where(f => f.FollowedUser == user && f.Answered == false).ToList();
        }


    }
}
