/*
 * A course offered by a school and department. NumberOfPeople is a counter the courses repository
 * raises and lowers as users add and drop the course, as the tests check.
 */
using System;

namespace Cactus.Data.Model
{
    public class Course
    {
        public virtual Guid Id { get; set; }
        public virtual string Name { get; set; }
        public virtual string Abbreviation { get; set; }
        public virtual int Semester { get; set; }
        public virtual int Year { get; set; }
        public virtual string InstructorName { get; set; }
        public virtual string Times { get; set; }
        public virtual int NumberOfPeople { get; set; }
        public virtual School School { get; set; }
        public virtual Department Department { get; set; }
    }
}
