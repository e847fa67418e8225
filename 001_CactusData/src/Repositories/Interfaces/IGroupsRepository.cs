/*
 * Groups, their posts, answers and votes, and membership, all handled through the caller's
 * session. Base64 ids are the text of a Guid's bytes, and lookups by them reach the same rows as
 * the entity overloads.
 */
using System.Collections.Generic;
using System.Linq;
using Cactus.Data.Model;
using NHibernate;

namespace Cactus.Data.Repositories.Interfaces
{
    public interface IGroupsRepository
    {
        /// <summary>
        /// Matches part of the group name and leaves out private groups; a null query returns every
        /// public group, as the tests check.
        /// </summary>
        List<Group> SearchGroups(ISession session, string query);
        Group CreateGroup(ISession session, string title, string description, User owner, bool isPrivate);
        /// <summary>
        /// Owning a group does not make a user a member; IsUserAMember stays false for an owner who
        /// never joined.
        /// </summary>
        Join JoinGroup(ISession session, User joiner, Group group);
        JoinPost JoinGroupPost(ISession session, User user, Group group, GroupPost groupPost);
        /// <summary>
        /// Moves LastUpdatedByFollower to the present, so the member's post feed restarts after
        /// this call; UpdateJoinPost does the same for the answer feed.
        /// </summary>
        void UpdateJoin(ISession session, User joiner, Group group);
        void UpdateJoinPost(ISession session, User user, Group group, GroupPost post);
        GroupPost GetGroupPost(ISession session, string base64Id);
        List<GroupPostAnswer> GetGroupPostAnswers(ISession session, GroupPost grpost);
        PostVote GetVote(ISession session, User user, GroupPost groupPost);
        PostAnswerVote GetVote(ISession session, User user, GroupPostAnswer groupPostAnswer);
        Group GetGroupByBase64Id(ISession session, string base64Id);
        bool IsUserAMember(ISession session, string username, string base64Id);
        bool IsUserAMember(ISession session, string username, Group group);
        IEnumerable<User> GetAllMembers(ISession session, Group group);
        List<GroupPost> GetAllGroupPosts(ISession session, Group group, string base64Id);
        /// <summary>
        /// Besides the post, the tests find a GroupPostEvent for the poster and a JoinPost tying
        /// the poster to the new post.
        /// </summary>
        GroupPost CreateGroupPost(ISession session, User user, Group group, string title, string description);
        void VotePost(ISession session, User user, GroupPost post, bool vote);
        /// <summary>
        /// A null vote means no vote. The counters move from the old state in postvote.Upvoted to
        /// the new one, and Upvoted takes the new value.
        /// </summary>
        void VotePostUpdate(ISession session, GroupPost post, PostVote postvote, bool? vote);
        /// <summary>
        /// Raises NumberOfAnswers, records a GroupPostAnswerEvent and gives the answerer a JoinPost
        /// on the post, one per user however often they answer.
        /// </summary>
        void CreateGroupPostAnswer(ISession session, User user, GroupPost post, string description);
        void VotePostAnswer(ISession session, User user, GroupPostAnswer postAnswer, bool vote);
        void VotePostAnswerUpdate(ISession session, GroupPostAnswer postAnswer, PostAnswerVote postanswervote, bool? vote);
        GroupPostAnswer GetGroupPostAnswer(ISession session, string answerid);
        IQueryable<Group> GetGroupsOfUser(ISession session, User user);
    }
}
