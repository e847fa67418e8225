/*
 * Enrollment of User in Course, ended by Unjoined. The tests expect at most one active enrollment
 * per user and course.
 */
using System;

namespace Cactus.Data.Model
{
    public class JoinCourse
    {
        public virtual Guid Id { get; set; }
        public virtual Course Course { get; set; }
        public virtual User User { get; set; }
        public virtual DateTimeOffset LastUpdatedByFollower { get; set; }
        public virtual bool Unjoined { get; set; }
    }
}
