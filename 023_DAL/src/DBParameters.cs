/*
 * Keeps one parameter array for an IDBManager's provider; CreateParameters must run before
 * AddParameters, which names and fills an existing slot by index.
 */
using System;
using System.Data;

namespace DAL
{
    public class DBParameters
    {
        IDBManager dbManager;
        IDbDataParameter[] dbParameters;

        public DBParameters(IDBManager dbManager)
        {
            this.dbManager = dbManager;
        }

        public IDbDataParameter[] Parameters
        {
            get {
                    return dbParameters;
                }
        }

        public void CreateParameters(int paramsCount)
        {
            // Replaced on the next line by the factory's array, which is null for an unknown
            // provider.
            dbParameters = new IDbDataParameter[paramsCount];

            dbParameters = DBManagerFactory.GetParameters(dbManager.ProviderType, paramsCount);
        }

        public void AddParameters(int index, string paramName, Object objValue)
        {
            // An index at or past the length is skipped without error; a negative one throws.
            if (index < dbParameters.Length)
            {
                dbParameters[index].ParameterName = paramName;
                dbParameters[index].Value = objValue;
            }
        }

    }
}
