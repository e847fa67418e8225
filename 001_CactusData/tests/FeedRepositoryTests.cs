/*
 * Tests FeedRepository against data built with GroupsRepository. A member's post feed holds posts
 * from groups they joined, and a poster's answer feed holds answers on their posts, both limited
 * to events after the last refresh of the join.
 */
using System.Linq;
using Cactus.Data.Repositories.Classes;
using Cactus.Data.Repositories.Interfaces;
using Xunit;

namespace Cactus.Data.Tests
{
    public class FeedRepositoryTests
    {
        private readonly IFeedRepository _feeds = new FeedRepository();
        private readonly IGroupsRepository _groups = new GroupsRepository();

        [Fact]
        public void FeedsHoldNewPostsInJoinedGroupsAndNewAnswersOnJoinedPosts()
        {
            using var db = new Database();
            var ann = db.NewUser("ann");
            var ben = db.NewUser("ben");
            var group = _groups.CreateGroup(db.Session, "Cooking", "", ann, false);
            var other = _groups.CreateGroup(db.Session, "Running", "", ann, false);
            // ben joins only Cooking, so the Shoes post in Running must stay out of his feed.
            _groups.JoinGroup(db.Session, ben, group);

            var post = _groups.CreateGroupPost(db.Session, ann, group, "Rice", "How long?");
            _groups.CreateGroupPost(db.Session, ann, other, "Shoes", "Which?");
            _groups.CreateGroupPostAnswer(db.Session, ben, post, "Twenty minutes.");

            Assert.Equal(new[] { "Rice" }, _feeds.GetGroupPostFeeds(db.Session, ben).Select(e => e.EventString));
            // ann never joined the group, yet she gets the answer, because creating the post gave
            // her a JoinPost on it.
            Assert.Equal(new[] { "Twenty minutes." }, _feeds.GetGroupPostAnswerFeeds(db.Session, ann).Select(e => e.EventString));
        }

        [Fact]
        public void FeedsStartAfterTheLastRefreshOfTheJoin()
        {
            using var db = new Database();
            var ann = db.NewUser("ann");
            var ben = db.NewUser("ben");
            var group = _groups.CreateGroup(db.Session, "Cooking", "", ann, false);
            _groups.JoinGroup(db.Session, ben, group);
            var post = _groups.CreateGroupPost(db.Session, ann, group, "Rice", "How long?");
            _groups.CreateGroupPostAnswer(db.Session, ben, post, "Twenty minutes.");

            // Refreshing both joins moves their LastUpdatedByFollower past every event above, so
            // both feeds come back empty.
            _groups.UpdateJoin(db.Session, ben, group);
            _groups.UpdateJoinPost(db.Session, ann, group, post);

            Assert.Empty(_feeds.GetGroupPostFeeds(db.Session, ben));
            Assert.Empty(_feeds.GetGroupPostAnswerFeeds(db.Session, ann));

            _groups.CreateGroupPost(db.Session, ann, group, "Pasta", "Salt?");
            _groups.CreateGroupPostAnswer(db.Session, ben, post, "Less for white rice.");

            // Only the events made after the refresh come back, one in each feed.
            Assert.Equal(new[] { "Pasta" }, _feeds.GetGroupPostFeeds(db.Session, ben).Select(e => e.EventString));
            Assert.Equal(new[] { "Less for white rice." }, _feeds.GetGroupPostAnswerFeeds(db.Session, ann).Select(e => e.EventString));
        }
    }
}
