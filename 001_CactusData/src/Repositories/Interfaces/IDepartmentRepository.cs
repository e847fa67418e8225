/*
 * Department lookups and updates in the caller's session; a department is found either by its Guid
 * or by name within one School.
 */
using System;
using System.Collections.Generic;
using Cactus.Data.Model;
using NHibernate;

namespace Cactus.Data.Repositories.Interfaces
{
    public interface IDepartmentRepository
    {
        Department GetDepartment(ISession session, Guid id);
        Department GetDepartment(ISession session, string departmentName, School school);
        List<Department> GetAllDepartments(ISession session);
        List<Department> GetAllDepartmentsOfSchool(ISession session, School school);
        void AddDepartment(ISession session, string abbr, string name, School school);
        /// <summary>
        /// The tests change the loaded entity first and then call this with its key, so the changes
        /// held on that entity are what gets stored.
        /// </summary>
        void UpdateDepartment(ISession session, Guid id);
        void UpdateDepartment(ISession session, School school, string name);
    }
}
