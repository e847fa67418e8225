/*
 * A department, looked up by name together with its School, since the same name can repeat across
 * schools.
 */
using System;

namespace Cactus.Data.Model
{
    public class Department
    {
        public virtual Guid Id { get; set; }
        public virtual string Name { get; set; }
        public virtual string Abbreviation { get; set; }
        public virtual School School { get; set; }
    }
}
