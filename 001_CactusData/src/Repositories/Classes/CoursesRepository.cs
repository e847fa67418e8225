/*
 * Manages courses and which users belong to them, working through an NHibernate session the caller
 * passes in and never flushing or committing it. Membership is stored as JoinCourse rows that are
 * marked Unjoined instead of deleted. Course.NumberOfPeople is a stored counter that AddCourse and
 * DropCourse raise and lower next to the join rows. The string-id overloads decode a base64 course
 * id to a Guid, load the course, and hand it to the entity overload.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cactus.Data.DataModificationHelpers;
using Cactus.Data.Model;
using Cactus.Data.Repositories.Interfaces;
using NHibernate;
using NHibernate.Linq;

namespace Cactus.Data.Repositories.Classes
{
    public class CoursesRepository : ICoursesRepository
    {
        public List<Course> GetAllCourses(ISession session)
        {
            return session.Query<Course>().ToList();
        }

        public void AddCourse(ISession session, User user, Course course)
        {
            // Joining a course the user is already in is a no-op, so at most one active join
            // row is kept per user and course.
            if (session.Query<JoinCourse>().Any(j => j.Course == course && j.User == user && j.Unjoined == false)) return;

            // The new join row stamps LastUpdatedByFollower with the current UTC time.
            var join = new JoinCourse
            {
                Id = Guid.NewGuid(),
                Course = course,
                LastUpdatedByFollower = DateTimeOffset.UtcNow,
                User = user,
                Unjoined = false
            };

            // The count rises only when a new active join row is made, because of the early return
            // above. It stays equal to the number of active joins only while every join and drop
            // goes through these methods.
            course.NumberOfPeople += 1;

            session.Save(join);

            session.Update(course);
        }

        public void AddCourse(ISession session, User user, string courseId)
        {

            // The id string is base64 for the course Guid. ISession.Get returns null when no
            // course has that id.
            var realId = Base64.Base64ToGuid(courseId);

            Course course = session.Get<Course>(realId);

            AddCourse(session, user, course);
        }

        public void DropCourse(ISession session, User user, Course course)
        {

            // Only the active join is looked up, so a course the user is not in, or has already
            // dropped, throws below whatever unjoined rows were left before.
            JoinCourse join = session.Query<JoinCourse>().SingleOrDefault(j => j.Course == course && j.User == user && j.Unjoined == false);

            if (join == null) throw new NullReferenceException("User in this course");

            // This mirrors the increment in AddCourse, so one join followed by one drop leaves the
            // count where it started.
            course.NumberOfPeople -= 1;

            // The row is kept with Unjoined set instead of being deleted. A later AddCourse saves
            // a fresh row and does not revive this one.
            join.Unjoined = true;

            session.Update(join);

            session.Update(course);
        }


        public void DropCourse(ISession session, User user, string courseId)
        {

            var realId = Base64.Base64ToGuid(courseId);

            Course course = session.Get<Course>(realId);
            DropCourse(session, user, course);
        }

        public List<Course> GetAllCourses(ISession session, User user)
        {
            // Only active joins are read. A user who joined, dropped and rejoined is listed once,
            // since they hold one active row.
            return session.Query<JoinCourse>().Where(j => j.User == user && j.Unjoined == false).Select(j => j.Course).ToList();
        }

        public List<Course> GetAllCourses(ISession session, School school)
        {
            
            return session.Query<Course>().Where(c => c.School == school).ToList();
        }

        public List<User> GetPeopleInThisCourse(ISession session, Course course)
        {
            return session.Query<JoinCourse>().Where(j => j.Course == course && j.Unjoined == false).Select(j => j.User).ToList();
        }

        /// <summary>
        /// Adds a new course to the system
        /// </summary>
        public void AddNewCourse(ISession session, School school, Department department, string name, string abbreviation, int semester, int year, string instructor, string times)
        {
            // A new course starts with nobody in it. Only AddCourse and DropCourse change
            // NumberOfPeople after this.
            var course = new Course
            {
                Id = Guid.NewGuid(),
                Name = name,
                Department = department,
                Abbreviation = abbreviation,
                School = school,
                InstructorName = instructor,
                Semester = semester,
                Year = year,
                Times = times,
                NumberOfPeople = 0
            };

            session.Save(course);
        }

        /// <summary>
        /// The course is saved as given, so the caller must already have set its Id and
        /// NumberOfPeople.
        /// </summary>
        public void AddNewCourse(ISession session, Course course)
        {
            session.Save(course);
        }

        /// <summary>
        /// Only the instructor and times change. The same instance is returned after it is queued
        /// for update.
        /// </summary>
        public Course UpdateCourseInformation(ISession session, Course course, string instructor, string times)
        {
            course.Times = times;
            course.InstructorName = instructor;

            session.Update(course);

            return course;

        }
    }
}
