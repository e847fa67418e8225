/*
 * Catalogue and enrollment operations for courses, each run in the session the caller passes in.
 */
using System.Collections.Generic;
using Cactus.Data.Model;
using NHibernate;

namespace Cactus.Data.Repositories.Interfaces
{
    public interface ICoursesRepository
    {
        List<Course> GetAllCourses(ISession session);
        void AddCourse(ISession session, User user, Course course);
        /// <summary>
        /// courseId is the Base64 text of the course Guid's bytes, as Database.Base64Id builds it
        /// in the tests; the course overloads reach the same row.
        /// </summary>
        void AddCourse(ISession session, User user, string courseId);
        void DropCourse(ISession session, User user, Course course);
        void DropCourse(ISession session, User user, string courseId);
        List<Course> GetAllCourses(ISession session, User user);
        List<Course> GetAllCourses(ISession session, School school);
        List<User> GetPeopleInThisCourse(ISession session, Course course);
        /// <summary>
        /// Builds and saves a course from the separate fields; the tests find NumberOfPeople
        /// starting at 0 and the abbreviation and department copied over.
        /// </summary>
        void AddNewCourse(ISession session, School school, Department department, string name, string abbreviation, int semester, int year, string instructor, string times);
        void AddNewCourse(ISession session, Course course);
        Course UpdateCourseInformation(ISession session, Course course, string instructor, string times);
    }
}
