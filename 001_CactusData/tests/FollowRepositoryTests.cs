/*
 * Tests FollowRepository on direct follows and unfollows by entity and by name, on follow requests
 * answered by entity and by Base64 id, on followbacks, and on who may answer a request.
 */
using System;
using System.Linq;
using Cactus.Data.Model;
using Cactus.Data.Repositories.Classes;
using Cactus.Data.Repositories.Interfaces;
using Xunit;

namespace Cactus.Data.Tests
{
    public class FollowRepositoryTests
    {
        private readonly IFollowRepository _follows = new FollowRepository();

        [Fact]
        public void UsersFollowAndUnfollow()
        {
            using var db = new Database();
            var ann = db.NewUser("ann");
            var ben = db.NewUser("ben");
            var cid = db.NewUser("cid");

            _follows.FollowUser(db.Session, ann, ben);
            // Following twice adds no second link, so together with cid's follow the table holds 2
            // rows.
            _follows.FollowUser(db.Session, ann, ben);
            _follows.FollowUser(db.Session, "ann", "cid");

            Assert.Equal(2, db.Session.Query<Follow>().Count());
            Assert.True(_follows.IsFollowing(db.Session, ann, ben));
            // Arguments run followed first, so ann is followed by both ben and cid.
            Assert.Equal(new[] { "ben", "cid" }, _follows.GetFollowers(db.Session, ann).Select(u => u.UserName).OrderBy(n => n));
            // GetFolloweds lists the users that cid follows.
            Assert.Equal(new[] { ann }, _follows.GetFolloweds(db.Session, cid));

            _follows.UnFollowUser(db.Session, ann, ben);
            _follows.UnFollowUser(db.Session, "ann", "cid");

            Assert.False(_follows.IsFollowing(db.Session, ann, ben));
            Assert.Empty(_follows.GetFollowers(db.Session, ann));
        }

        [Fact]
        public void RequestsAreAcceptedDeclinedAndFollowedBack()
        {
            using var db = new Database();
            var ann = db.NewUser("ann");
            var ben = db.NewUser("ben");
            var cid = db.NewUser("cid");

            // Requests made by name and by entity land in the same list of ann's pending requests.
            _follows.SendFollowRequest(db.Session, "ann", "ben");
            _follows.SendFollowRequest(db.Session, ann, cid);
            Assert.Equal(2, _follows.GetFollowRequests(db.Session, ann).Count);

            var fromBen = _follows.GetFollowRequests(db.Session, ann).Single(r => r.FollowerUser == ben);
            var fromCid = _follows.GetFollowRequests(db.Session, ann).Single(r => r.FollowerUser == cid);
            // Accepting makes ben follow ann, while declining leaves cid without a link; both
            // requests stop being pending.
            _follows.RespondFollowRequest(db.Session, ann, Database.Base64Id(fromBen.Id), true);
            _follows.RespondFollowRequest(db.Session, ann, fromCid, false);

            Assert.Empty(_follows.GetFollowRequests(db.Session, ann));
            Assert.True(_follows.IsFollowing(db.Session, ann, ben));
            Assert.False(_follows.IsFollowing(db.Session, ann, cid));

            // Followback works after an accepted and after a declined request alike, and makes ann
            // follow each requester.
            _follows.Followback(db.Session, ann, Database.Base64Id(fromBen.Id));
            _follows.Followback(db.Session, ann, fromCid);

            Assert.True(_follows.IsFollowing(db.Session, ben, ann));
            Assert.True(_follows.IsFollowing(db.Session, cid, ann));
        }

        [Fact]
        public void OnlyTheRecipientAnswersAndFollowersGetNoRequest()
        {
            using var db = new Database();
            var ann = db.NewUser("ann");
            var ben = db.NewUser("ben");

            _follows.SendFollowRequest(db.Session, ann, ben);
            var request = Assert.Single(_follows.GetFollowRequests(db.Session, ann));

            // ben sent the request, so he may neither answer it nor follow back; both calls throw
            // and no link appears.
            Assert.Throws<InvalidOperationException>(() => _follows.RespondFollowRequest(db.Session, ben, request, true));
            Assert.Throws<InvalidOperationException>(() => _follows.Followback(db.Session, ben, request));
            Assert.False(_follows.IsFollowing(db.Session, ann, ben));

            _follows.RespondFollowRequest(db.Session, ann, request, true);
            // Once ben follows ann, a fresh request from him does not show as pending.
            _follows.SendFollowRequest(db.Session, ann, ben);

            Assert.Empty(_follows.GetFollowRequests(db.Session, ann));
        }
    }
}
