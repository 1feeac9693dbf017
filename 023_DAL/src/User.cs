/*
 * Represents a database user with a role, a member name and a full name of the form DOMAIN\USER or
 * MACHINE\USER, and tracks edits through RowState. Every setter and the two-argument constructor
 * mark the user Modified. Two helpers derive other forms of the full name.
 */
using System;
using System.Data;

namespace DAL
{
    public class User : DALDataItem
    {
        RoleType role;

        public User(RoleType role, string fullname)
        {
            Role = role;
            FullName = fullname;
            RowState = DataRowState.Modified;
        }

        public User()
        {
        }

        public string GetUserFromFullName()
        {
            string strUser = "";

            // DOMAIN\\USER or MACHINE\\USER
            int i = FullName.IndexOf("\\");
            // Only a backslash after the first character counts: "MACHINE\svc" gives "svc", while
            // "\svc" is returned whole. A null FullName throws.
            if (i > 0)
            {
                strUser = FullName.Substring(i + 1);
            }
            else
            {
                strUser = FullName;
            }

            return strUser;
        }


        public RoleType Role 
        { 
            get 
            { 
                return this.role; 
            } 
            set 
            {
                role = value;
                RowState = DataRowState.Modified; 
            }
        }

        string memberName;
        public string MemberName 
        { 
            get 
            { 
                return this.memberName; 
            } 
            set 
            {
                memberName = value;
                RowState = DataRowState.Modified; 
            }
        }

        string fullName;
        public string FullName 
        { 
            get 
            { 
                return this.fullName; 
            }
            set
            {
                fullName = value;
                RowState = DataRowState.Modified; 
            }
        }

        public string DataStoreUserName
        {
            get
            {
                // Example: "DOMAIN\svc" becomes "DOMAIN_svc"; a null full name throws
                // NullReferenceException.
                string sqlusername = fullName.Replace("\\", "_");
                return sqlusername;
            }
        }
    }    
}
