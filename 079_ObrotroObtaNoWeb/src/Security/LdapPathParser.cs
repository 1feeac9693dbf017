using System;
using System.Data.SqlClient;
using Obrotro.ObtaNo.BusinessLogic;
using Obrotro.ObtaNo.Data;
using System.DirectoryServices;

namespace Obrotro.ObtaNo.Web.Security
{
	// Provider Path Parsing
	//	Protocol://Server[:Port]/[BindingRDN/]<Services/Resource>
	//	Protocol://Server[:Port]/[RDN/]<Services/Resource>
	//	GC://Server[/[RDN/]<Services/Resource>]

	// Protocol	= "LDAP://" | "GC://"
	// Services	= "LDAP" | "WinNT"
	// RDN		= relative distinguished name comma separated list of "Attribute = Value"
	// Resource	= node name
	//			| <object type keyword>
	//			| <LDAP search filter>
	internal class LdapPathParser
	{
		private string _path;
		private string _protocol;
		private string _hostName;
		private string _portNumber;
		private bool _isGlobalCatalog;
		private string _distinguishedName;

		public string DistinguishedName
		{
			get
			{
				return _distinguishedName;
			}
		}

		public string HostName
		{
			get
			{
				return _hostName;
			}
		}

		public string PathNoDN
		{
			get
			{
				string path = _protocol + _hostName;
				
				if (_portNumber.Length > 0)
					path += ":" + _portNumber;
				
				return path;
			}
		}

		public bool IsGlobalCatalog
		{
			get
			{
				return _isGlobalCatalog;
			}
		}

		public string Path
		{
			get
			{
				return _path;
			}
		}

		public string PortNumber
		{
			get
			{
				return _portNumber;
			}
		}

		public string Protocol
		{
			get
			{
				return _protocol;
			}
		}

		/// <summary>
		/// Parses on construction and throws for any path the grammar above does not cover.
		/// </summary>
		public LdapPathParser( string path )
		{
			Parse(path);
		}

		private void Match( int index, char match )
		{
			Match(index, match, true);
		}

		/// <summary>
		/// An index past the end counts as no match.
		/// </summary>
		private bool Match( int index, char match, bool throwNoMatch )
		{
			if (index < _path.Length && _path[index] == match)
				return true;
			if (throwNoMatch)
				ThrowUnsupported();
			return false;
		}

		private void Parse( string path )
		{
			_path = path;

			_protocol = String.Empty;
			_hostName = String.Empty;
			_portNumber = String.Empty;
			_distinguishedName = String.Empty;

			int colon = path.IndexOf(':');
			if (colon < 0)
				ThrowUnsupported();

			// needs to be either LDAP or GC
			Match(++colon, '/');
			Match(++colon, '/');
			_protocol = path.Substring(0, ++colon);
			
			_isGlobalCatalog = String.Compare(_protocol, "GC://") == 0;

			if (!_isGlobalCatalog && String.Compare(_protocol, "LDAP://") != 0)
				throw new Exception("Unknown ldap protocol: " + _protocol);

			// remainder of stream must at least contain a host name
			bool done = false;
			int index = _path.IndexOfAny(new char[]{':', '/'}, colon);
			if (index < 0)
			{
				if (_path.IndexOf('=',colon) > 0) // check for a dn without a server, will default to domain
					index = colon;
				else
				{
					index = _path.Length;
					done = true;
				}
			}

			_hostName = _path.Substring(colon, index - colon);

			if (String.Compare(_hostName, "RootDSE", true) == 0)
				ThrowUnsupported();

			// optional port number
			if (!done)
			{
				colon = index;
				if (_hostName.Length > 0 && _path[colon] == ':')
				{
					// slash indicates this is the last part of the path
					index = _path.IndexOf('/', ++colon);
					if (index < 0)
					{
						index = _path.Length;
						done = true;
					}
					if (colon >= index)
                        ThrowUnsupported();
					_portNumber = _path.Substring(colon, index - colon);
				}

				if (!done) // optional distinguished name
				{
					colon = index;
					// When a host is present, a '/' must separate it from the DN.
					if (_hostName.Length > 0)
					{
						Match(colon, '/');
						++colon;
					}
					// last part of string, so copy it directly
					_distinguishedName = _path.Substring(colon);
				}
			}

            _path = path;
		}

		private void ThrowUnsupported()
		{
			throw new Exception("Unsupported provider path: " + _path);
		}
	}
}
