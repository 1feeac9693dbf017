/*
 * Holds User objects for binding and delegates loading and saving to a UserSQLDataAdapter when the
 * provider is SqlServer. CreateObjectFromDataRow turns a result row into an Unchanged user with a
 * mapped role and adds it. AddNew marks a user Added so it can be told apart from loaded ones.
 */
using System;
using System.Data;
using System.Collections.Generic;

namespace DAL
{
    public class Users : System.Collections.ObjectModel.ObservableCollection<User>, IDALCollection
    {
        IDALProvider dalProvider;
        IDALDataAdapter dataAdapter;
        System.Collections.ObjectModel.ObservableCollection<ErrorItem> errors = new System.Collections.ObjectModel.ObservableCollection<ErrorItem>();

        public Users(IDALProvider provider)
        {
            dalProvider = provider;
            InitDataAdapter();
        }

        void InitDataAdapter()
        {
            // Any other provider leaves the adapter null, and QueryAll, Query and SubmitChanges
            // need it set.
            if (dalProvider.Provider == DataProvider.SqlServer)
            {
                dataAdapter = new UserSQLDataAdapter(dalProvider);
            }
        }

        #region IDALCollection Members

        public System.Collections.ObjectModel.ObservableCollection<ErrorItem> Errors
        {
            get
            {
                return errors;
            }
        }

        public void QueryAll()
        {
            dataAdapter.QueryAll(this);
        }

        public void Query(Dictionary<string, string> parameters)
        {
            dataAdapter.Query(this, parameters);
        }

        public System.Collections.ObjectModel.ObservableCollection<DALDataItem> SubmitChanges()
        {
            return dataAdapter.SubmitChanges(this);            
        }

        public void CreateObjectFromDataRow(DataRow dr)
        {
            User user = new User();
            user.MemberName = (string)dr["MemberName"];
            // MemberName and FullName are cast directly, so a DBNull in either throws
            // InvalidCastException.
            user.FullName = (string)dr["FullName"];

            // DbRole is either OPERATORS or ADMINISTRATORS
            string strRole = (string)dr["DbRole"];
            // ToUpper makes the match case-insensitive, so "administrators" maps to Admin. Any
            // other text leaves Role at the enum's default value.
            switch (strRole.ToUpper())
            {
                case "ADMINISTRATORS":
                    user.Role = RoleType.Admin;
                    break;
                case "OPERATORS":
                    user.Role = RoleType.Operator;
                    break;
            }
            // The setters marked the user Modified; resetting to Unchanged keeps a fresh load from
            // being submitted as edits.
            user.RowState = DataRowState.Unchanged;
            this.Add(user);
        }

        #endregion
        // just add the user, this does not add a new login
        // if the login does not exist, the caller must add the login
        public void AddNew(User user)
        {
            user.RowState = DataRowState.Added;
            this.Add(user);
        }
    }
    
}
