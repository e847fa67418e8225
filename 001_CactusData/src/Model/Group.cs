/*
 * A group with an owner. Groups with IsPrivate set are left out of SearchGroups results, as the
 * tests check.
 */
using System;

namespace Cactus.Data.Model
{
    public class Group
    {
        public virtual Guid Id { get; set; }
        public virtual string Name { get; set; }
        public virtual string Description { get; set; }
        public virtual User Owner { get; set; }
        public virtual bool IsPrivate { get; set; }
    }
}
