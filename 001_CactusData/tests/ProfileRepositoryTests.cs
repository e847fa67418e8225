/*
 * Exercises ProfileRepository through its interface against a Database made per test and disposed
 * at the end. It checks that profiles are created, found by user name and updated. It also checks
 * that each status update records a ProfileUpdateEvent whose text fits in 140 characters, while
 * the profile keeps the full status.
 */
using System.Linq;
using Cactus.Data.Model;
using Cactus.Data.Repositories.Classes;
using Cactus.Data.Repositories.Interfaces;
using Xunit;

namespace Cactus.Data.Tests
{
    public class ProfileRepositoryTests
    {
        private readonly IProfileRepository _profiles = new ProfileRepository();

        [Fact]
        public void ProfilesAreCreatedFoundAndUpdated()
        {
            using var db = new Database();
            var ann = db.NewUser("ann");
            var ben = db.NewUser("ben");

            var profile = _profiles.CreateProfile(db.Session, ann);
            // ann already has a profile and ben gets one here, so the count below is expected to
            // be 2, not 3.
            _profiles.CheckProfileExists(db.Session, ann);
            _profiles.CheckProfileExists(db.Session, ben);

            Assert.Equal(2, db.Session.Query<Profile>().Count());
            Assert.Same(profile, _profiles.GetProfileByUserName(db.Session, "ann"));
            Assert.Equal("", profile.Status);

            _profiles.UpdateProfileByUserName(db.Session, "ann", "Cooking");

            Assert.Equal("Cooking", profile.Status);
            var update = db.Session.Query<ProfileUpdateEvent>().Single();
            Assert.Equal(("StatusUpdate", "Cooking", profile), (update.EventType, update.EventString, update.Profile));
        }

        [Fact]
        public void StatusEventsHoldAtMost140Characters()
        {
            using var db = new Database();
            var ann = db.NewUser("ann");
            _profiles.CreateProfile(db.Session, ann);

            // 135 a's plus 6 b's makes 141 characters, one over the limit, so the event should
            // keep the first 135 and add "...", which leaves 138.
            string longStatus = new string('a', 135) + new string('b', 6);
            // Exactly 140 characters is expected to pass into the event uncut.
            _profiles.UpdateProfileByUserName(db.Session, "ann", new string('c', 140));
            _profiles.UpdateProfileByUserName(db.Session, "ann", longStatus);

            var events = db.Session.Query<ProfileUpdateEvent>().Select(e => e.EventString).ToList();
            Assert.Contains(new string('c', 140), events);
            Assert.Contains(new string('a', 135) + "...", events);
            Assert.Equal(longStatus, _profiles.GetProfileByUserName(db.Session, "ann").Status);
        }
    }
}
