/*
 * Identifies an admin account within a farm: the base identifier takes the PSADMIN type and the
 * farm name, and UniqueSuffix returns the stored user, which is either the admin object's name or
 * aaName and accountName joined by a backslash.
 */
using System;
using Obrotro.CMI.PSE.Core.Interfaces;
using Obrotro.CMI.PSE.BaseClasses;
using System.Security.Permissions;
namespace Obrotro.CMI.PSE.Cmo.Admin {
    public class AdminCmoIdentifier : CmoIdentifier {
        private string m_user;
		
        /// <summary>
        /// The conditional passes a null farm name when cmo is null, so the base call does not read
        /// cmo.Farm and the check below can throw ArgumentNullException.
        /// </summary>
        public AdminCmoIdentifier(AdminCmo cmo) : base(CmoTypeName.PSADMIN, (cmo == null)? null : cmo.Farm.Name) {
            if (cmo == null) {
                throw new ArgumentNullException("cmo");
            }
		    m_user = cmo.Name;
		}
        public AdminCmoIdentifier(string farmName, string aaName, string accountName) : base(CmoTypeName.PSADMIN, farmName) {
			m_user = aaName + '\\' + accountName;
		}

        public override string UniqueSuffix {
            get { return this.m_user; }
        }
    }
}
