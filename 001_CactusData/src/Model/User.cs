/*
 * Plain user entity; every property is virtual, so subclasses can override each accessor.
 */
using System;

namespace Cactus.Data.Model
{
    public class User
    {
        public virtual Guid Id { get; set; }
        public virtual string Email { get; set; }
        public virtual string UserName { get; set; }
        public virtual string Password { get; set; }
        public virtual string Name { get; set; }
        public virtual string Surname { get; set; }
        /// <summary>
        /// Role is a free-form string; this class enforces no fixed set of values.
        /// </summary>
        public virtual string Role { get; set; }
        public virtual Profession Profession { get; set; }
        public virtual int LoginCount { get; set; }
    }
}
