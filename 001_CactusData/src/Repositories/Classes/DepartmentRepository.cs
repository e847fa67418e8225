using System;
using System.Collections.Generic;
using System.Linq;
using Cactus.Data.Repositories.Interfaces;
using Cactus.Data.Model;
using NHibernate;
using NHibernate.Linq;

namespace Cactus.Data.Repositories.Classes
{
    /// <summary>
    /// Implement the IDepartmentRepository
    /// </summary>
    public class DepartmentRepository : IDepartmentRepository
    {
        /// <summary>
        /// Get a department with a specific ID
        /// </summary>
        /// <param name="session"></param>
        /// <param name="id"></param>
        /// <returns></returns>
        public Department GetDepartment(ISession session, Guid id)
        {
            // SingleOrDefault returns null when no department has this id, and throws if more than
            // one row matches.
            return (from x in session.Query<Department>() where x.Id == id select x).SingleOrDefault();
        }

        /// <summary>
        /// Get a department by a name and school
        /// </summary>
        /// <param name="session"></param>
        /// <param name="departmentName"></param>
        /// <param name="school"></param>
        /// <returns></returns>
        public Department GetDepartment(ISession session, string departmentName, School school)
        {
            // Matches the name exactly and compares the school by entity. It throws if the school
            // holds two departments with the same name, and returns null if there is none.
            return (from x in session.Query<Department>() where x.Name == departmentName && x.School == school select x).SingleOrDefault();
        }

        /// <summary>
        /// Get all departments
        /// </summary>
        /// <param name="session"></param>
        /// <returns></returns>
        public List<Department> GetAllDepartments(ISession session)
        {
            return session.Query<Department>().ToList();
        }

        /// <summary>
        /// Get all the departments of a school
        /// </summary>
        /// <param name="session"></param>
        /// <param name="school"></param>
        /// <returns></returns>
        public List<Department> GetAllDepartmentsOfSchool(ISession session, School school)
        {
            // The school is compared as an entity, so this filters on its identifier in the query
            // rather than on loaded objects.
            return (from x in session.Query<Department>() where x.School == school select x).ToList();
        }

        /// <summary>
        /// Add a new department
        /// </summary>
        /// <param name="session"></param>
        /// <param name="abbr"></param>
        /// <param name="name"></param>
        /// <param name="school"></param>
        public void AddDepartment(ISession session, string abbr, string name, School school)
        {
            Department d = new Department();
            // The id is made here before Save, so the new department has its key before the
            // session flushes.
            d.Id = Guid.NewGuid();
            d.Name = name;
            d.School = school;
            d.Abbreviation = abbr;
            // Save only queues the insert in the session. The row is written when the session
            // flushes or its transaction commits.
            session.Save(d);
        }

        /// <summary>
        /// Update a department
        /// </summary>
        /// <param name="session"></param>
        /// <param name="id"></param>
        public void UpdateDepartment(ISession session, Guid id)
        {
            // If no department has this id, d is null and is passed to Update as null.
            Department d = GetDepartment(session, id);
            session.Update(d);
        }

        /// <summary>
        /// Update a department
        /// </summary>
        /// <param name="session"></param>
        /// <param name="school"></param>
        /// <param name="name"></param>
        public void UpdateDepartment(ISession session, School school, string name)
        {
            // The department is looked up by name within the school, so the name must be unique
            // there for the lookup to succeed.
            Department d = GetDepartment(session, name, school);
            session.Update(d);
        }
    }
}
