/*
 * Runs the store's user procedures through the DBManager of the provider, which it reaches by
 * casting the provider to SQLDataProvider. QueryAll empties the collection and rebuilds it by
 * passing each returned row to the collection's CreateObjectFromDataRow. SubmitChanges picks a
 * procedure from each item's row state and sends the same three parameters for every change. It
 * collects failures in the collection's Errors and then reloads through QueryAll, so the
 * collection ends up matching the database.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;

namespace DAL
{
    /// <summary>
    /// Sends store role assignments (User items) to SQL Server through stored procedures. Roles
    /// travel as the database role names that Users.CreateObjectFromDataRow reads back.
    /// </summary>
    public class UserSQLDataAdapter : IDALDataAdapter
    {
        private IDALProvider dalProvider;

        public UserSQLDataAdapter(IDALProvider dalProvider)
        {
            this.dalProvider = dalProvider;
        }

        /// <summary>
        /// Admin maps to the administrators role; every other RoleType value maps to the operators
        /// role.
        /// </summary>
        private static string GetDbRole(RoleType role)
        {
            return role == RoleType.Admin ? "Administrators" : "Operators";
        }

        #region IDALDataAdapter Members

        /// <summary>
        /// Only full reloads are offered; a filtered query always throws.
        /// </summary>
        public void Query(IDALCollection dalCollectionInterface, Dictionary<string, string> parameters)
        {
            throw new NotSupportedException();
        }

        public void QueryAll(IDALCollection dalCollectionInterface)
        {
            IList collection = (IList)dalCollectionInterface;
            // Cleared first so that a reload replaces the items instead of appending copies of
            // them.
            collection.Clear();

            // The provider must be a SQLDataProvider; any other type fails this cast with an
            // InvalidCastException.
            SQLDataProvider sqlProvider = (SQLDataProvider)dalProvider;
            DBParameters parameters = new DBParameters(sqlProvider.DBManager);
            DataSet ds = sqlProvider.DBManager.ExecuteDataSet(CommandType.StoredProcedure, parameters, "dbo.GetUsers");
            // When the procedure returns no result set, the collection stays empty.
            if (ds.Tables.Count > 0)
            {
                foreach (DataRow dr in ds.Tables[0].Rows)
                {
                    dalCollectionInterface.CreateObjectFromDataRow(dr);
                }
            }
        }

        /// <summary>
        /// Added items are granted their role, deleted ones lose it, modified ones are moved to
        /// their new role. A failure goes to Errors and the other items still run. The collection
        /// is reloaded afterwards.
        /// </summary>
        public ObservableCollection<DALDataItem> SubmitChanges(IDALCollection dalCollectionInterface)
        {
            SQLDataProvider sqlProvider = (SQLDataProvider)dalProvider;
            ObservableCollection<DALDataItem> changedItems = new ObservableCollection<DALDataItem>();

            // A null collection yields an empty list; the provider cast above has still run.
            if (dalCollectionInterface == null)
                return changedItems;

            // Errors left from an earlier submit are dropped, so Errors holds only this call's
            // failures.
            dalCollectionInterface.Errors.Clear();

            IList collection = (IList)dalCollectionInterface;
            foreach (User user in collection)
            {
                string procedure;
                switch (user.RowState)
                {
                    case DataRowState.Added:
                        procedure = "dbo.AddUser";
                        break;
                    case DataRowState.Modified:
                        procedure = "dbo.UpdateUser";
                        break;
                    case DataRowState.Deleted:
                        procedure = "dbo.DeleteUser";
                        break;
                    default:
                        // Unchanged and Detached items need no write, and continue moves on to the
                        // next user.
                        continue;
                }

                try
                {
                    DBParameters parameters = new DBParameters(sqlProvider.DBManager);
                    parameters.CreateParameters(3);
                    parameters.AddParameters(0, "@account", user.FullName);
                    parameters.AddParameters(1, "@username", user.DataStoreUserName);
                    parameters.AddParameters(2, "@role", GetDbRole(user.Role));
                    sqlProvider.DBManager.ExecuteNonQuery(CommandType.StoredProcedure, parameters, procedure);
                    // Only items whose procedure succeeded are returned; failed ones appear in
                    // Errors instead.
                    changedItems.Add(user);
                }
                catch (Exception ex)
                {
                    ErrorItem err = new ErrorItem();
                    err.Exception = ex;
                    err.DataItem = user;
                    err.Message = ErrorUtil.LookupError(ex.Message);
                    dalCollectionInterface.Errors.Add(err);
                }
            }

            // Reloaded after the loop, as clearing during the enumeration would throw.
            QueryAll(dalCollectionInterface);
            // These are the objects from before the reload, and QueryAll has replaced them in the
            // collection with new ones, so they are no longer its members.
            return changedItems;
        }

        #endregion
    }
}
