/*
 * Holds a user account with its names, role id and permission flags. TaskRights reads the flags to
 * decide what the user may do.
 */
using System;

namespace Telvinia.Data.Base
{
    public class User : DBObject
    {
        /// <summary>
        /// Set from the local clock when the object is created. The other activity dates start at
        /// DateTime.MinValue until assigned.
        /// </summary>
        public DateTime CreationDate = System.DateTime.Now;

        public DateTime LastActivityDate = System.DateTime.MinValue;

        public DateTime LastLoginDate = System.DateTime.MinValue;

        public DateTime LastPasswordChangeDate = System.DateTime.MinValue;

        #region Constructors

        public User()
        {
            this.Flags = new RoleFlags();
        }

        /// <summary>
        /// Chains to the parameterless constructor, so Flags exists before the other properties are
        /// set. Its private setter leaves that constructor as the only place it is assigned.
        /// </summary>
        public User(Guid id, string username, string fullname, Guid userroleid)
        : this()
        {
            this.Id = id;
            this.UserName = username;
          
            this.FullName = fullname;
            this.UserRoleId = userroleid;
        }

        #endregion Constructors

        #region Properties

        public Guid Id { get; set; }

        public string UserName { get; set; }

        public string FullName { get; set; }

        public Guid UserRoleId { get; set; }

        public string AdditionalInfo { get; set; }

        public RoleFlags Flags { get; private set; }

        #endregion Properties
    }
}
