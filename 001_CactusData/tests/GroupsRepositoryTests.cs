/*
 * Tests GroupsRepository on search, membership and its refresh, posts and answers with their
 * events and post joins, lookups by Base64 id, and voting. A theory covers vote updates that move
 * the counters from an old vote state to a new one. Every test builds its data on a fresh
 * Database.
 */
using System;
using System.Linq;
using Cactus.Data.Model;
using Cactus.Data.Repositories.Classes;
using Cactus.Data.Repositories.Interfaces;
using Xunit;

namespace Cactus.Data.Tests
{
    public class GroupsRepositoryTests
    {
        private readonly IGroupsRepository _groups = new GroupsRepository();

        [Fact]
        public void UsersJoinGroupsAndTheirJoinIsRefreshed()
        {
            using var db = new Database();
            var ann = db.NewUser("ann");
            var ben = db.NewUser("ben");
            var group = _groups.CreateGroup(db.Session, "Cooking", "Recipes", ann, false);

            // Search matches part of the name.
            Assert.Equal(new[] { group }, _groups.SearchGroups(db.Session, "Cook"));
            var join = _groups.JoinGroup(db.Session, ben, group);
            // Kept so the refresh below can be compared against it.
            var joined = join.LastUpdatedByFollower;

            Assert.True(_groups.IsUserAMember(db.Session, "ben", group));
            // ann owns the group but never joined it, so she is not a member.
            Assert.False(_groups.IsUserAMember(db.Session, "ann", group));
            Assert.Equal(new[] { ben }, _groups.GetAllMembers(db.Session, group).ToList());
            Assert.Equal(new[] { group }, _groups.GetGroupsOfUser(db.Session, ben).ToList());

            _groups.UpdateJoin(db.Session, ben, group);

            // UpdateJoin changes the tracked entity itself, so the join held here already shows
            // the later time.
            Assert.True(join.LastUpdatedByFollower > joined);
        }

        [Fact]
        public void SearchNeverReturnsPrivateGroups()
        {
            using var db = new Database();
            var ann = db.NewUser("ann");
            var cooking = _groups.CreateGroup(db.Session, "Cooking", "", ann, false);
            _groups.CreateGroup(db.Session, "Baking", "", ann, false);
            // Private, so search leaves it out although the name matches.
            _groups.CreateGroup(db.Session, "Cooking club", "", ann, true);

            Assert.Equal(new[] { cooking }, _groups.SearchGroups(db.Session, "Cook"));
            // A null query lists every public group.
            Assert.Equal(new[] { "Baking", "Cooking" }, _groups.SearchGroups(db.Session, null).Select(g => g.Name).OrderBy(n => n));
        }

        [Fact]
        public void PostsAndAnswersAreCreatedAndListed()
        {
            using var db = new Database();
            var ann = db.NewUser("ann");
            var ben = db.NewUser("ben");
            var group = _groups.CreateGroup(db.Session, "Cooking", "", ann, false);

            var first = _groups.CreateGroupPost(db.Session, ann, group, "Rice", "How long?");
            var second = _groups.CreateGroupPost(db.Session, ann, group, "Pasta", "Salt?");
            _groups.CreateGroupPostAnswer(db.Session, ben, first, "Twenty minutes.");
            _groups.CreateGroupPostAnswer(db.Session, ben, first, "Less for white rice.");

            // Newest first: second was created after first.
            Assert.Equal(new[] { second, first }, _groups.GetAllGroupPosts(db.Session, group, Database.Base64Id(group.Id)));
            // One GroupPostEvent for each post ann made in this group.
            Assert.Equal(2, db.Session.Query<GroupPostEvent>().Count(e => e.Group == group && e.User == ann));
            // Posting and answering each give the user a JoinPost, yet ben answered twice and
            // still holds only one. ToList runs the query before the in-memory sort.
            Assert.Equal(new[] { "ann", "ben" }, db.Session.Query<JoinPost>().Where(j => j.GroupPost == first).Select(j => j.User.UserName).ToList().OrderBy(n => n));
            Assert.Equal(2, first.NumberOfAnswers);
            Assert.Equal(2, db.Session.Query<GroupPostAnswerEvent>().Count(e => e.GroupPost == first && e.User == ben));
            // Answers come back in the order they were given.
            Assert.Equal(new[] { "Twenty minutes.", "Less for white rice." }, _groups.GetGroupPostAnswers(db.Session, first).Select(a => a.Description));

            // Single also proves ben holds exactly one join on first.
            var join = db.Session.Query<JoinPost>().Single(j => j.GroupPost == first && j.User == ben);
            var joined = join.LastUpdatedByFollower;
            _groups.UpdateJoinPost(db.Session, ben, group, first);

            Assert.True(join.LastUpdatedByFollower > joined);
        }

        [Fact]
        public void Base64IdsReachTheSameRowsAsTheObjects()
        {
            using var db = new Database();
            var ann = db.NewUser("ann");
            var group = _groups.CreateGroup(db.Session, "Cooking", "", ann, false);
            _groups.JoinGroup(db.Session, ann, group);
            var post = _groups.CreateGroupPost(db.Session, ann, group, "Rice", "How long?");
            _groups.CreateGroupPostAnswer(db.Session, ann, post, "Twenty minutes.");
            var answer = _groups.GetGroupPostAnswers(db.Session, post).Single();
            db.Session.Flush();
            // Clearing the session forces the Base64 lookups below to read from the database
            // instead of returning cached objects.
            db.Session.Clear();

            Assert.Equal(group.Id, _groups.GetGroupByBase64Id(db.Session, Database.Base64Id(group.Id)).Id);
            Assert.Equal("Rice", _groups.GetGroupPost(db.Session, Database.Base64Id(post.Id)).Title);
            Assert.Equal("Twenty minutes.", _groups.GetGroupPostAnswer(db.Session, Database.Base64Id(answer.Id)).Description);
            Assert.True(_groups.IsUserAMember(db.Session, "ann", Database.Base64Id(group.Id)));
            // A post's Base64 id matches no group, so the membership check is false.
            Assert.False(_groups.IsUserAMember(db.Session, "ann", Database.Base64Id(post.Id)));
        }

        [Fact]
        public void VotesAreCastAndReadBack()
        {
            using var db = new Database();
            var ann = db.NewUser("ann");
            var group = _groups.CreateGroup(db.Session, "Cooking", "", ann, false);
            var post = _groups.CreateGroupPost(db.Session, ann, group, "Rice", "How long?");
            _groups.CreateGroupPostAnswer(db.Session, ann, post, "Twenty minutes.");
            var answer = _groups.GetGroupPostAnswers(db.Session, post).Single();

            _groups.VotePost(db.Session, ann, post, true);
            _groups.VotePostAnswer(db.Session, ann, answer, false);

            // One vote each, starting from 0: an up on the post and a down on the answer.
            Assert.Equal((1, 0), (post.UpVotes, post.DownVotes));
            Assert.Equal((0, 1), (answer.UpVotes, answer.DownVotes));
            var postVote = _groups.GetVote(db.Session, ann, post);
            var answerVote = _groups.GetVote(db.Session, ann, answer);
            // Upvoted records the direction: true for up, false for down.
            Assert.Equal((true, false), (postVote.Upvoted, answerVote.Upvoted));
        }

        /// <summary>
        /// Each row gives the old vote, the new vote and the expected counters from a start of 5 up
        /// and 2 down. The old vote is taken back and the new one added, so true to false gives
        /// 5-1=4 up and 2+1=3 down. Null on either side means no vote, so null to true gives 6 and
        /// 2, and an unchanged true leaves 5 and 2.
        /// </summary>
        [Theory]
        [InlineData(true, false, 4, 3)]
        [InlineData(false, true, 6, 1)]
        [InlineData(true, null, 4, 2)]
        [InlineData(false, null, 5, 1)]
        [InlineData(null, true, 6, 2)]
        [InlineData(null, false, 5, 3)]
        [InlineData(true, true, 5, 2)]
        public void VoteUpdatesMoveTheCountersFromTheOldStateToTheNew(bool? old, bool? vote, int upVotes, int downVotes)
        {
            using var db = new Database();
            var ann = db.NewUser("ann");
            // Saved with preset counters so the update starts from a known state; the post needs
            // no group or author here.
            var post = new GroupPost { Id = Guid.NewGuid(), UpVotes = 5, DownVotes = 2 };
            var answer = new GroupPostAnswer { Id = Guid.NewGuid(), UpVotes = 5, DownVotes = 2, GroupPost = post };
            var postVote = new PostVote { Id = Guid.NewGuid(), User = ann, GroupPost = post, Upvoted = old };
            var answerVote = new PostAnswerVote { Id = Guid.NewGuid(), User = ann, GroupPostAnswer = answer, Upvoted = old };
            // All four are saved on the test's session, so the updates act on persistent entities.
            foreach (var entity in new object[] { post, answer, postVote, answerVote }) db.Session.Save(entity);

            _groups.VotePostUpdate(db.Session, post, postVote, vote);
            _groups.VotePostAnswerUpdate(db.Session, answer, answerVote, vote);

            // Both counters follow the table, and Upvoted ends at the new vote, null included.
            Assert.Equal((upVotes, downVotes, vote), (post.UpVotes, post.DownVotes, postVote.Upvoted));
            Assert.Equal((upVotes, downVotes, vote), (answer.UpVotes, answer.DownVotes, answerVote.Upvoted));
        }
    }
}
