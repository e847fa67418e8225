/*
 * An entity holding only its Guid key, mapped like every other model type.
 */
using System;

namespace Cactus.Data.Model
{
    public class Profession
    {
        public virtual Guid Id { get; set; }
    }
}
