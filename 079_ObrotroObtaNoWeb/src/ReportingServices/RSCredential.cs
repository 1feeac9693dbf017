using System.Net;

namespace Obrotro.ObtaNo.Web.ReportingServices
{
	/// <summary>
	///  <see cref="RSCredential"/> contains authentication information.
	/// </summary>
	public class RSCredential : NetworkCredential
	{
		private const string FullUserNameFormat = @"{0}\{1}";
		/// <summary>
		/// A single backslash separates the domain from the user name.
		/// </summary>
		private const char FullUserNameSeparator = '\\';

		/// <summary>
		///  Initializes an instance of <see cref="RSCredential"/>.
		/// </summary>
		public RSCredential() : base() {}
		
		/// <summary>
		///  Initializes an instance of <see cref="RSCredential"/>.
		/// </summary>
		/// <param name="userName">
		///  <see cref="NetworkCredential.UserName"/>
		/// </param>
		/// <param name="password">
		///  <see cref="NetworkCredential.Password"/>
		/// </param>
		public RSCredential(string userName, string password) : this(userName, password, string.Empty) {}
		
		/// <summary>
		///  Initializes an instance of <see cref="RSCredential"/>.
		/// </summary>
		/// <param name="userName">
		///  <see cref="NetworkCredential.UserName"/>
		/// </param>
		/// <param name="password">
		///  <see cref="NetworkCredential.Password"/>
		/// </param>
		/// <param name="domain">
		///  <see cref="NetworkCredential.Domain"/>
		/// </param>
		public RSCredential
			(
			string userName, 
			string password, 
			string domain
			) : base(userName, password, domain) {}
		
		/// <summary>
		///  Retrieves or sets the full user name consisting of the domain and user name.
		/// </summary>
		/// <value>A domain\username formatted string.</value>
		/// <remarks>
		///  Can only set using the domain\username format.
		/// </remarks>
		public string FullUserName
		{
			get
			{
				return string.Format(FullUserNameFormat, Domain, UserName);
			}
			set
			{
				string[] parts = value.Split(FullUserNameSeparator);
				if(parts.Length == 1)
				{
					// With no separator, the local machine name becomes the domain. An empty
					// string leaves UserName empty.
					Domain = System.Environment.MachineName;
					UserName = parts[0];
				}
				else if(parts.Length == 2)
				{
					Domain = parts[0];
					UserName = parts[1];
				}
				else
				{
					// More than one backslash is rejected instead of being truncated.
					throw new System.ArgumentException
						(string.Format("Unexpected username format: {0}", value), "value");
				}
			}
		}
	}
}
