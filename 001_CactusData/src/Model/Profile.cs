/*
 * The status text of one User, kept as its own entity.
 */
using System;

namespace Cactus.Data.Model
{
    public class Profile
    {
        public virtual Guid Id { get; set; }
        public virtual string Status { get; set; }
        public virtual User User { get; set; }
    }
}
