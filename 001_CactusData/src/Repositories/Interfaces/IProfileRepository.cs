/*
 * The profile of one user, created for a User and then found or changed by user name, with update
 * events saved as separate records.
 */
using Cactus.Data.Model;
using NHibernate;

namespace Cactus.Data.Repositories.Interfaces
{
    public interface IProfileRepository
    {
        Profile CreateProfile(ISession session, User user);
        Profile GetProfileByUserName(ISession session, string username);
        void CheckProfileExists(ISession session, User user);
        void UpdateProfileByUserName(ISession session, string username, string status);
        ProfileUpdateEvent SaveProfileUpdateEvent(ISession session, Profile profile, string eventType, string eventString);
    }
}
