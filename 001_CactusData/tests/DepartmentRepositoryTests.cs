/*
 * Tests DepartmentRepository on adds, lookups by id and by name within a school, listings overall
 * and per school, and both update overloads, reading the results back from the database.
 */
using System;
using Cactus.Data.Model;
using Cactus.Data.Repositories.Classes;
using Cactus.Data.Repositories.Interfaces;
using Xunit;

namespace Cactus.Data.Tests
{
    public class DepartmentRepositoryTests
    {
        [Fact]
        public void DepartmentsAreAddedFoundListedAndUpdated()
        {
            IDepartmentRepository departments = new DepartmentRepository();
            using var db = new Database();
            var school = new School { Id = Guid.NewGuid() };
            var other = new School { Id = Guid.NewGuid() };
            db.Session.Save(school);
            db.Session.Save(other);

            departments.AddDepartment(db.Session, "MA", "Maths", school);
            departments.AddDepartment(db.Session, "PH", "Physics", school);
            // The same name under another school, so the name lookup has to filter by school as
            // well.
            departments.AddDepartment(db.Session, "MX", "Maths", other);

            var maths = departments.GetDepartment(db.Session, "Maths", school);
            Assert.Equal("MA", maths.Abbreviation);
            // Assert.Same: the lookup by id must return the very instance already held in the
            // session.
            Assert.Same(maths, departments.GetDepartment(db.Session, maths.Id));
            // 3 departments across both schools, 2 of them in school.
            Assert.Equal(3, departments.GetAllDepartments(db.Session).Count);
            Assert.Equal(2, departments.GetAllDepartmentsOfSchool(db.Session, school).Count);

            maths.Abbreviation = "MAT";
            // Each change is made on the loaded entity before its update call; the reads after
            // Flush and Clear come from the database, so they prove both changes were stored.
            departments.UpdateDepartment(db.Session, maths.Id);
            departments.GetDepartment(db.Session, "Maths", other).Abbreviation = "MXX";
            departments.UpdateDepartment(db.Session, other, "Maths");
            db.Session.Flush();
            db.Session.Clear();

            Assert.Equal("MAT", departments.GetDepartment(db.Session, maths.Id).Abbreviation);
            Assert.Equal("MXX", departments.GetDepartment(db.Session, "Maths", other).Abbreviation);
        }
    }
}
