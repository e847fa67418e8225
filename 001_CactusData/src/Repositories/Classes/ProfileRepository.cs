/*
 * Keeps one profile per user and records changes as ProfileUpdateEvent rows. A status update
 * writes the profile and then appends an event carrying the new status, cut to fit a length limit.
 * CheckProfileExists creates a profile only when the user has none.
 */
using Cactus.Data.Model;
using Cactus.Data.Repositories.Interfaces;
using NHibernate;
using NHibernate.Linq;
using System;
using System.Linq;

namespace Cactus.Data.Repositories.Classes
{
    public class ProfileRepository : IProfileRepository
    {
        public Profile CreateProfile(ISession session, User user)
        {
            var profile = new Profile
            {
                Id = Guid.NewGuid(),
                Status = "",
                User = user,
            };

            session.Save(profile);
            return profile;
        }

        public Profile GetProfileByUserName(ISession session, string username)
        {

            // Single throws unless exactly one profile belongs to that user name.
            return session.Query<Profile>().Single(p => p.User.UserName == username);
        }

        public void CheckProfileExists(ISession session, User user)
        {
            if (!session.Query<Profile>().Any(p => p.User == user))
            {
                CreateProfile(session, user);
            }
        }

        public void UpdateProfileByUserName(ISession session, string username, string status)
        {
            Profile profile = session.Query<Profile>().Single(p => p.User.UserName == username);

            profile.Status = status;

            session.Update(profile);

            // The event records the new status text under the StatusUpdate type.
            SaveProfileUpdateEvent(session, profile, "StatusUpdate", profile.Status);
        }


        public ProfileUpdateEvent SaveProfileUpdateEvent(ISession session, Profile profile, string eventType, string eventString)
        {
            // Text over 140 characters is cut to its first 135 plus "...". For example, 200
            // characters become 138. Text of exactly 140 is kept whole.
            if (eventString.Length > 140)
            {
                eventString = eventString.Substring(0, 135) + "...";
            }
            var profileUpdateEvent = new ProfileUpdateEvent
            {
                Id = Guid.NewGuid(),
                Profile = profile,
                EventType = eventType,
                EventString = eventString,
                DateTime = DateTimeOffset.UtcNow
            };

            session.Save(profileUpdateEvent);

            return profileUpdateEvent;
        }
    }
}
