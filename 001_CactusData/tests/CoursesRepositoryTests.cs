/*
 * xUnit tests of CoursesRepository, each on a fresh in-memory database from Database. They cover
 * users adding and dropping a course through both the entity and the Base64 overloads, repeated
 * adds and drops, and the catalogue operations. Each test checks the NumberOfPeople counter and
 * the lists read back.
 */
using System;
using System.Linq;
using Cactus.Data.Model;
using Cactus.Data.Repositories.Classes;
using Cactus.Data.Repositories.Interfaces;
using Xunit;

namespace Cactus.Data.Tests
{
    public class CoursesRepositoryTests
    {
        private readonly ICoursesRepository _courses = new CoursesRepository();

        /// <summary>
        /// Saves a bare course; the school may be null, since the enrollment tests do not need one.
        /// </summary>
        private static Course NewCourse(Database db, School school)
        {
            var course = new Course { Id = Guid.NewGuid(), Name = "Algebra", School = school };
            db.Session.Save(course);
            return course;
        }

        [Fact]
        public void UsersJoinListAndDropACourse()
        {
            using var db = new Database();
            var course = NewCourse(db, null);
            var ann = db.NewUser("ann");
            var ben = db.NewUser("ben");

            _courses.AddCourse(db.Session, ann, course);
            // The Base64 overload must reach the same row, so the counter sums both adds to 2.
            _courses.AddCourse(db.Session, ben, Database.Base64Id(course.Id));

            Assert.Equal(2, course.NumberOfPeople);
            Assert.Equal(new[] { course }, _courses.GetAllCourses(db.Session, ann));
            Assert.Equal(new[] { "ann", "ben" }, _courses.GetPeopleInThisCourse(db.Session, course).Select(u => u.UserName).OrderBy(n => n));

            _courses.DropCourse(db.Session, ann, course);
            _courses.DropCourse(db.Session, ben, Database.Base64Id(course.Id));

            Assert.Equal(0, course.NumberOfPeople);
            Assert.Empty(_courses.GetAllCourses(db.Session, ann));
            Assert.Empty(_courses.GetPeopleInThisCourse(db.Session, course));
        }

        [Fact]
        public void DroppingOnlyEndsTheActiveJoin()
        {
            using var db = new Database();
            var course = NewCourse(db, null);
            var ann = db.NewUser("ann");

            // Trace of the counter: add gives 1, drop gives 0, and add gives 1 again. The second
            // add while active keeps it at 1, so the final drop reaches 0.
            _courses.AddCourse(db.Session, ann, course);
            _courses.DropCourse(db.Session, ann, course);
            _courses.AddCourse(db.Session, ann, course);
            _courses.AddCourse(db.Session, ann, course);
            Assert.Equal(1, course.NumberOfPeople);
            _courses.DropCourse(db.Session, ann, course);

            Assert.Equal(0, course.NumberOfPeople);
            Assert.Empty(_courses.GetAllCourses(db.Session, ann));
            // A drop with no active enrollment left throws. The test pins both the exception type
            // and its message.
            var error = Assert.Throws<NullReferenceException>(() => _courses.DropCourse(db.Session, ann, course));
            Assert.Equal("User in this course", error.Message);
        }

        [Fact]
        public void CatalogueAddsListsAndUpdatesCourses()
        {
            using var db = new Database();
            var school = new School { Id = Guid.NewGuid() };
            var other = new School { Id = Guid.NewGuid() };
            var department = new Department { Id = Guid.NewGuid(), Name = "Maths", School = school };
            db.Session.Save(school);
            db.Session.Save(other);
            db.Session.Save(department);

            _courses.AddNewCourse(db.Session, school, department, "Algebra", "ALG", 1, 2026, "Noether", "Mon 9");
            // This course belongs to the other school, so the unfiltered list holds 2 and the list
            // filtered by school holds 1.
            _courses.AddNewCourse(db.Session, NewCourse(db, other));

            Assert.Equal(2, _courses.GetAllCourses(db.Session).Count);
            var course = Assert.Single(_courses.GetAllCourses(db.Session, school));
            // The field overload copies the abbreviation and department and starts the counter at
            // 0.
            Assert.Equal(("ALG", department, 0), (course.Abbreviation, course.Department, course.NumberOfPeople));

            _courses.UpdateCourseInformation(db.Session, course, "Artin", "Tue 10");
            // Flush writes the update and Clear empties the session cache, so the Get below reads
            // the row back from the database instead of the cached object.
            db.Session.Flush();
            db.Session.Clear();

            var stored = db.Session.Get<Course>(course.Id);
            Assert.Equal(("Artin", "Tue 10"), (stored.InstructorName, stored.Times));
        }
    }
}
