/*
 * An entity with only its Guid key, referenced by departments and courses.
 */
using System;

namespace Cactus.Data.Model
{
    public class School
    {
        public virtual Guid Id { get; set; }
    }
}
