/*
 * Stores and reads groups, memberships, posts, answers and votes through an NHibernate ISession
 * that the caller supplies and owns. No method here flushes or commits, so new and changed
 * entities only reach the database when the caller's session does. Base64 ids are turned into
 * Guids before lookups by primary key. Creating a post or an answer also records a JoinPost for
 * the author when needed and saves an event entity for activity feeds. Vote counters on posts and
 * answers are kept in step with PostVote and PostAnswerVote rows: the first vote goes through
 * VotePost or VotePostAnswer, and later changes go through the matching Update method.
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
    public class GroupsRepository : IGroupsRepository
    {
        public List<Group> SearchGroups(ISession session, string query)
        {
            // A null query is swapped for an empty string so that Contains gets a value; an empty
            // query puts no limit on the name, leaving only the IsPrivate filter.
            if (query == null) query = "";

            // Private groups are left out no matter how well their names match.
            return session.Query<Group>()
                    .Where(g => g.IsPrivate == false && g.Name.Contains(query))
                    .ToList();
        }

        public Group CreateGroup(ISession session, string title, string description, User owner, bool isPrivate)
        {
            // The Id is generated here instead of by the database, so the returned group already
            // has its key before any flush.
            var group = new Group
            {
                Id = Guid.NewGuid(),
                Name = title,
                Description = description,
                Owner = owner,
                IsPrivate = isPrivate
            };
            session.Save(group);

            return group;
        }

        public Join JoinGroup(ISession session, User joiner, Group group)
        {
            // Each call adds a new Join row, even if the pair already has one; UpdateJoin and
            // IsUserAMember query these rows later.
            var join = new Join
            {
                Id = Guid.NewGuid(),
                Joined = group,
                Joiner = joiner,
                LastUpdatedByFollower = DateTimeOffset.UtcNow,
                Unjoined = false
            };
            session.Save(join);

            return join;
        }

        public JoinPost JoinGroupPost(ISession session, User user, Group group, GroupPost groupPost)
        {
            // JoinPost links a user to one post within a group and is looked up later by user and
            // post.
            var join = new JoinPost
            {
                Id = Guid.NewGuid(),
                Group = group,
                User = user,
                GroupPost = groupPost,
                LastUpdatedByFollower = DateTimeOffset.UtcNow,
                Unjoined = false
            };
            session.Save(join);

            return join;
        }

        public void UpdateJoin(ISession session, User joiner, Group group)
        {
            // SingleOrDefault gives null when no Join matches and throws when the same user and
            // group have more than one.
            var currentJoin = session.Query<Join>()
                            .Where(j => j.Joiner == joiner && j.Joined == group)
                            .SingleOrDefault();

            // A missing membership is skipped quietly instead of being created here.
            if (currentJoin == null) return;

            // Only the timestamp changes; the Unjoined flag is left as it is.
            currentJoin.LastUpdatedByFollower = DateTimeOffset.UtcNow;
            session.Update(currentJoin);
        }

        public void UpdateJoinPost(ISession session, User user, Group group, GroupPost post)
        {
            // Matches on user and post only; the group argument is not used in the filter.
            var currentJoin = session.Query<JoinPost>()
                            .Where(j => j.User == user && j.GroupPost == post)
                            .SingleOrDefault();

            if (currentJoin == null) return;

            currentJoin.LastUpdatedByFollower = DateTimeOffset.UtcNow;
            session.Update(currentJoin);
        }

        /// <summary>
        /// The string is decoded to a Guid, and Get returns null when no post has that key.
        /// </summary>
        public GroupPost GetGroupPost(ISession session, string base64Id)
        {
            Guid id = Base64.Base64ToGuid(base64Id);

            return session.Get<GroupPost>(id);
        }

        public List<GroupPostAnswer> GetGroupPostAnswers(ISession session, GroupPost grpost)
        {
            return session.Query<GroupPostAnswer>()
                        .Where(p => p.GroupPost == grpost)
                        .OrderByDescending(p => p.UpVotes - p.DownVotes)
                        .OrderBy(p => p.Datetime)
                        .ToList();
        }

        public PostVote GetVote(ISession session, User user, GroupPost groupPost)
        {
            return session.Query<PostVote>()
                            .Where(p => p.GroupPost == groupPost
                                        && p.User == user)
                            .SingleOrDefault();
        }

        public PostAnswerVote GetVote(ISession session, User user, GroupPostAnswer groupPostAnswer)
        {
            return session.Query<PostAnswerVote>()
                            .Where(p => p.GroupPostAnswer == groupPostAnswer
                                        && p.User == user)
                            .SingleOrDefault();
        }

        public Group GetGroupByBase64Id(ISession session, string base64Id)
        {
            Guid id = Base64.Base64ToGuid(base64Id);

            return session.Get<Group>(id);
        }

        /// <summary>
        /// Membership needs a Join whose Unjoined flag is false, so a user who left the group is
        /// not counted.
        /// </summary>
        public bool IsUserAMember(ISession session, string username, string base64Id)
        {
            Guid id = Base64.Base64ToGuid(base64Id);
            return session.Query<Join>()
                .Any(j => j.Joined.Id == id
                        && j.Joiner.UserName == username
                        && j.Unjoined == false);
        }

        public bool IsUserAMember(ISession session, string username, Group group)
        {
            return session.Query<Join>()
                .Any(j => j.Joined == group
                        && j.Joiner.UserName == username
                        && j.Unjoined == false);
        }

        /// <summary>
        /// The result is a deferred query, so it runs only when enumerated and the session must
        /// still be open at that time.
        /// </summary>
        public IEnumerable<User> GetAllMembers(ISession session, Group group)
        {
            return session.Query<Join>()
                    .Where(j => j.Joined == group
                                && j.Unjoined == false)
                    .Select(j => j.Joiner);
        }

        public List<GroupPost> GetAllGroupPosts(
            ISession session, Group group, string base64Id)
        {
            // Posts are filtered by the group entity, newest first.
            Guid id = Base64.Base64ToGuid(base64Id);
            return session.Query<GroupPost>()
                        .Where(p => p.Group == group)
                        .OrderByDescending(p => p.DateTime)
                        .ToList();
        }

        public GroupPost CreateGroupPost(ISession session, User user, Group group, string title, string description)
        {
            // Counters start at zero and Solved at false; answers and votes change them later.
            var post = new GroupPost
            {
                Id = Guid.NewGuid(),
                Title = title,
                Description = description,
                DownVotes = 0,
                UpVotes = 0,
                WhoAsked = user,
                Group = group,
                DateTime = DateTimeOffset.UtcNow,
                NumberOfViews = 0,
                NumberOfAnswers = 0,
                Solved = false
            };
            // The author is linked to the new post as a follower right away.
            JoinGroupPost(session, user, group, post);
            GroupPostEvent post_event = new GroupPostEvent
            {
                Id = Guid.NewGuid(),
                DateTime = DateTimeOffset.UtcNow,
                Group = post.Group,
                User = user,
                EventType = "NewGroupPost",
                EventString = title.Length > 250 ? title.Substring(0, 250) + "..." : title
            };
            // The post and its event are queued in the same session, so they are written in the
            // same flush.
            session.Save(post);
            session.Save(post_event);

            return post;
        }

        /// <summary>
        /// For a user's first vote on a post; VotePostUpdate handles later changes.
        /// </summary>
        public void VotePost(ISession session, User user, GroupPost post, bool vote)
        {
            var postvote = new PostVote
            {
                Id = Guid.NewGuid(),
                GroupPost = post,
                User = user,
                Upvoted = vote
            };

            // true counts as an upvote and false as a downvote, e.g. UpVotes 3 becomes 4.
            if (vote)
            {
                post.UpVotes += 1;
            }
            else
            {
                post.DownVotes += 1;
            }

            session.Update(post);
            session.Save(postvote);
        }

        public void VotePostUpdate(ISession session, GroupPost post, PostVote postvote, bool? vote)
        {
            // Nothing changes when the new vote equals the stored one, including null to null.
            // Otherwise the old vote is taken away and the new one added, e.g. stored true with
            // new false turns UpVotes 5 and DownVotes 2 into 4 and 3, and stored false with new
            // null only lowers DownVotes.
            if (postvote.Upvoted != vote)
            {
                if (vote == null && postvote.Upvoted == true) post.UpVotes -= 1;
                else if (vote == null && postvote.Upvoted == false) post.DownVotes -= 1;

                else if (postvote.Upvoted == true && vote == false) { post.UpVotes -= 1; post.DownVotes += 1; }

                else if (postvote.Upvoted == false && vote == true) { post.DownVotes -= 1; post.UpVotes += 1; }

                else if (postvote.Upvoted == null && vote == false) post.DownVotes += 1;
                else if (postvote.Upvoted == null && vote == true) post.UpVotes += 1;
            }

            // The stored vote follows the change; null means the user withdrew the vote but the
            // row stays.
            postvote.Upvoted = vote;

            session.Update(post);
            session.Update(postvote);
        }

        public void CreateGroupPostAnswer(ISession session, User user, GroupPost post, string description)
        {
            var answer = new GroupPostAnswer
            {
                Id = Guid.NewGuid(),
                Description = description,
                DownVotes = 0,
                UpVotes = 0,
                GroupPost = post,
                Group = post.Group,
                WhoAnswered = user,
                Datetime = DateTimeOffset.UtcNow
            };

            // The JoinPost lookup keeps the author from being joined twice; duplicate rows would
            // make SingleOrDefault throw.
            var currentJoin = session.Query<JoinPost>()
                            .Where(j => j.User == user && j.GroupPost == post)
                            .SingleOrDefault();

            if (currentJoin == null)
            {
                JoinGroupPost(session, user, post.Group, post);
            }

            GroupPostAnswerEvent answer_event = new GroupPostAnswerEvent
            {
                Id = Guid.NewGuid(),
                DateTime = DateTimeOffset.UtcNow,
                User = user,
                GroupPost = post,
                EventType = "NewGroupPostAnswer",
                EventString = description.Length > 250 ? description.Substring(0, 250) + "..." : description
            };

            // NumberOfAnswers is kept in step with the answers saved for the post.
            post.NumberOfAnswers += 1;

            session.Update(post);
            session.Save(answer);
            session.Save(answer_event);
        }

        /// <summary>
        /// Same steps as VotePost, but the counters and the vote row belong to the answer.
        /// </summary>
        public void VotePostAnswer(ISession session, User user, GroupPostAnswer postAnswer, bool vote)
        {
            var postvote = new PostAnswerVote
            {
                Id = Guid.NewGuid(),
                GroupPostAnswer = postAnswer,
                User = user,
                Upvoted = vote
            };

            if (vote)
            {
                postAnswer.UpVotes += 1;
            }
            else
            {
                postAnswer.DownVotes += 1;
            }

            session.Update(postAnswer);
            session.Save(postvote);
        }

        public void VotePostAnswerUpdate(ISession session, GroupPostAnswer postAnswer, PostAnswerVote postanswervote, bool? vote)
        {
            // Same change table as VotePostUpdate: the old vote is reversed and the new one
            // applied, e.g. stored null with new true adds one upvote.
            if (postanswervote.Upvoted != vote)
            {
                if (vote == null && postanswervote.Upvoted == true) postAnswer.UpVotes -= 1;
                else if (vote == null && postanswervote.Upvoted == false) postAnswer.DownVotes -= 1;

                else if (postanswervote.Upvoted == true && vote == false) { postAnswer.UpVotes -= 1; postAnswer.DownVotes += 1; }

                else if (postanswervote.Upvoted == false && vote == true) { postAnswer.DownVotes -= 1; postAnswer.UpVotes += 1; }

                else if (postanswervote.Upvoted == null && vote == false) postAnswer.DownVotes += 1;
                else if (postanswervote.Upvoted == null && vote == true) postAnswer.UpVotes += 1;
            }

            postanswervote.Upvoted = vote;

            session.Update(postAnswer);
            session.Update(postanswervote);
        }

        public GroupPostAnswer GetGroupPostAnswer(ISession session, string answerid)
        {
            // The answer id arrives in Base64 form like the other ids, and Get returns null when
            // no answer has that key.
            Guid id = Base64.Base64ToGuid(answerid);

            return session.Get<GroupPostAnswer>(id);
        }

        public IQueryable<Group> GetGroupsOfUser(ISession session, User user)
        {
            // Deferred query over active Join rows, projected to the groups; callers can add
            // filters before it runs against the database.
            return session.Query<Join>().Where(j => j.Joiner == user && j.Unjoined == false).Select(j => j.Joined);
        }
    }
}
