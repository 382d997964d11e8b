/*
 * Defines the master database. It checks, lists, creates and deletes databases by name and
 * EnumTelviniaDBType. It creates, updates, reads and deletes users, adds roles and changes
 * passwords. It loads projects, tasks, previous tasks and task definitions by Guid. LastError
 * exposes an Exception.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace Telvinia.Data.Base
{
    public interface TEMasterDBIF
    {
        bool DatabaseExists(string n);
        /// <summary>
        /// The list is filtered by an EnumTelviniaDBType.
        /// </summary>
        List<string> GetDatabaseList(EnumTelviniaDBType typ);
        Creds Creds { get;}
        /// <summary>
        /// The user is looked up by name together with two Guids.
        /// </summary>
        User GetUserWithEffectiveRights(string user, Guid g1, Guid g2);
        ServerPort ServerPort { get; }
        bool ChangePassword(string un, string pw);
        DataTable GetUsersAsDataTable();
        /// <summary>
        /// Takes a name, an EnumTelviniaDBType and a bool.
        /// </summary>
        void CreateDatabase(string name, EnumTelviniaDBType typ, bool b);
        bool TranslationMemoryExists(string name);
        bool TranslationDatabaseExists(string name);
        bool TerminologyExists(string name);
        bool DeleteDatabase(string name);
        /// <summary>
        /// deleted defaults to true, so a call with only a name passes true.
        /// </summary>
        bool DeleteDatabaseFinal(string name, bool deleted = true);
        Project GetProject(Guid uid);
        bool DeleteUser(string name);
        Exception LastError { get; }

        Task GetTask(Guid id);
        Task GetPreviousTask(Guid id);
        bool UpdateTask(Task t);
        List<Task> GetProjectTasks(Guid uid);
        TaskDefinition GetTaskDefinition(Guid uid);
        bool UpdateUser(User u);
        /// <summary>
        /// The new user gets a username, password, full name, info text and RoleFlags, and the
        /// method returns a User.
        /// </summary>
        User CreateUser(string username, string password, string fullname, string info, RoleFlags rf);
        User GetUser(string s);
        bool AddRole(Role role);
    }
}
