/*
 * Base class for authentication providers. It holds a provider's identity fields and
 * configuration, and gives default no-op or fixed results for the save, cookie, redirect, password
 * and cleanup hooks. Subclasses must supply the Authenticate overloads that take updateLastLogin,
 * plus CredentialsFromPerm. The one-argument Authenticate overloads forward with updateLastLogin
 * set to false. Providers sort by Name through CompareTo.
 */
using System;
using System.Collections;
using Obrotro.ObtaNo.BusinessLogic;
using System.Web.UI.WebControls;
using System.Web;
using System.Data;
using Obrotro.ObtaNo.Data;
using Obrotro.ObtaNo.Utility;

namespace Obrotro.ObtaNo.Web.Security
{
	public abstract class AuthProviderBase : IAuthProviderEntity, IComparable
	{
		private string _description;
		private bool _isDefault;
		private string _name;
		private int _providerID;
		private string _providerType;
		private string _providerTypeDisplayName;

		/// <summary>
		/// Created with the instance and never reassigned, so Configuration is never null.
		/// </summary>
		private KeyValueCollection _configuration = new KeyValueCollection();

		public virtual bool CanChangePassword
		{
			get
			{ 
				return true; 
			}
		}

		public KeyValueCollection Configuration
		{
			get
			{
				return _configuration;
			}
		}

		public string Description
		{
			get
			{
				return _description;
			}
			set
			{
				_description = value;
			}
		}

		public bool IsDefault
		{
			get
			{
				return _isDefault;
			}
			set
			{
				_isDefault = value;
			}
		}

		public string Name
		{
			get
			{
				return _name;
			}
			set
			{
				_name = value;
			}
		}

		public int ProviderID
		{
			get
			{
				return _providerID;
			}
			set
			{
				_providerID = value;
			}
		}

		public string ProviderType
		{
			get
			{
				return _providerType;
			}
			set
			{
				_providerType = value;
			}
		}

		public string ProviderTypeDisplayName
		{
			get
			{
				return _providerTypeDisplayName;
			}
			set
			{
				_providerTypeDisplayName = value;
			}
		}

		// Base

		public virtual void AfterPersonSave(Person person, bool created)
		{
		}

		public virtual Person Authenticate( Credentials credentials )
		{
			return Authenticate(credentials, false);
		}

		public abstract Person Authenticate( Credentials credentials, bool updateLastLogin );

		public virtual Person Authenticate( IDictionary perm )
		{
			return Authenticate(perm, false);
		}

		public abstract Person Authenticate( IDictionary perm, bool updateLastLogin );

		public virtual void BeforePersonSave(Person person, bool creating)
		{
		}

		public virtual string CheckUserForCleanup(DataRow row)
		{
			return String.Empty;
		}

		public abstract Credentials CredentialsFromPerm( IDictionary perm );

		/// <summary>
		/// Null sorts before any provider, and a non-provider argument fails the cast. A null Name
		/// on this instance throws, while a null Name on the other provider sorts first.
		/// </summary>
		public virtual int CompareTo( Object obj )
		{
			if (obj == null)
				return 1;
			AuthProviderBase provider = (AuthProviderBase)obj;
			return _name.CompareTo(provider._name);
		}

		public virtual string GetLoginRedirectUrl(Person person, LoginSecurity security)
		{
			return String.Empty;
		}

		public virtual void InitPermCookie(IDictionary cookie, Person person, Credentials credentials, LoginSecurity security)
		{
		}

		public virtual void InitSessionCookie(IDictionary cookie, Person person, Credentials credentials, LoginSecurity security)
		{
		}

		public virtual void ResendPermCookie(IDictionary cookie, Person person)
		{
		}

		public virtual void ResendSessionCookie(IDictionary cookie, Person person)
		{
		}

		public virtual void SetConfiguration(string configuration)
		{
			SetConfiguration(configuration, true);
		}

		/// <summary>
		/// With clearExisting false, the new string is added on top of the existing entries. The
		/// one-argument overload always clears first.
		/// </summary>
		public virtual void SetConfiguration(string configuration, bool clearExisting)
		{
			if (clearExisting)
				_configuration.Clear();
			_configuration.Add(configuration);
		}

		/// <summary>
		/// Returns false unless overridden, so such a provider rejects every password check.
		/// </summary>
		public virtual bool ValidatePassword(Person person, string password, bool encrypted)
		{
			return false;
		}
	}
}
