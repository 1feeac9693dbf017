using System;
using System.Collections.Specialized;
using System.Globalization;
using System.Diagnostics.CodeAnalysis;
using Obrotro.CMI.PSE.Core.Classes;
using Obrotro.CMI.PSE.Cmo.Farm;
using Obrotro.CMI.PSE.Utils;

namespace Obrotro.CMI.PSE.CommonUI.Dialogs.FileBrowser
{
	/// <summary>
	/// ImaFileSystem implements the IFileSystem interface for browsing IMA distributed files.
	/// </summary>
	public class ImaFileSystem : IFileSystem
    {
		private string m_root;
		FarmCmo m_farm;
        private StringCollection m_ServerList;

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="farm"> IMA farm </param>
		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods")]
		public ImaFileSystem(FarmCmo farm)
		{
            if (farm == null)
            {
                throw new ArgumentNullException("farm");
            }
			m_farm = farm;
			m_root = Core.ServiceManager.Services.ResString.Get(Core.ServiceManager.Resources.PSESubsystem.UTIL,"$IMAFileSystem");
			InitServers();
		}

		/// <summary>
		/// Gets the root of the IMA Filesystem.
		/// </summary>
		public string Root
		{
			get
			{
				return m_root;
			}
		}

        /// <summary>
        /// Gets file path to the IMA Filesystem for first ima server
        /// </summary>
        public string PathToFirstServer
        {
            get
            {
                return PathToServer(m_farm.ComServerName);
            }
        }

        /// <summary>
        /// Gets file path to the IMA Filesystem for serverName
        /// </summary>
        /// <param name="serverName">IMA server name</param>
        /// <returns>Returns server IMA path (with Root) </returns>
        public string PathToServer(string serverName)
        {
            return Root + serverName + @"\";
        }

		/// <summary>
		/// Returns all files within passed folder as a list of strings
		/// </summary>
		/// <param name="folder">Full directory path</param>
		/// <returns>List of files</returns>
		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods")]
        public StringCollection GetFiles(string folder)
        {
            if (null == folder)
            {
                throw new ArgumentNullException("folder");
            }
            // A path outside the root returns the shared server list itself, not a copy, so
            // callers must not modify it.
            if (!folder.StartsWith(m_root)) 
			{
				return m_ServerList;
			}
			// The remainder is lowercased and then split at the first backslash. For example, Root
			// + "Srv1\Icons\" gives server "SRV1" and path "icons\".
			folder = folder.Substring(m_root.Length).ToLower(CultureInfo.CurrentCulture);
			int i = folder.IndexOf('\\');
			// A path with no backslash after the root is treated as the root and lists the
			// servers.
			if (i < 0) {
				return m_ServerList;
			}
			string servername = folder.Substring(0, i).ToUpper(CultureInfo.CurrentCulture);
			string path = folder.Substring(i+1);
			// An unknown server returns null, unlike the server-list fallback above, so callers
			// must handle both results.
			if (!m_farm.Servers.Contains(servername)) {
				return null;
			}
			return ConvertToStrings(servername, GetFiles(servername, path));
		}

		/// <summary>
		/// Gets the icons stored in the specified file.
		/// </summary>
		/// <param name="file">Path qualified file name.</param>
		/// <returns>An IconList of the icons in the specified file.</returns>
		[SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods")]
		public IconList GetIcons(string file) 
		{
			if (file == null)
			{
                throw new ArgumentNullException("file");
			}
			IconList ret = new IconList();
            
			if (string.IsNullOrEmpty(file) || !file.StartsWith(Root))
            {
                return ret;
            }
            
			file = file.Substring(m_root.Length).ToLower(CultureInfo.CurrentCulture);
			int i = file.IndexOf('\\');
			// If the server name is followed only by a backslash, no file name is left, and an
			// empty list is returned.
			if (i < 0 || i == file.Length -1)
			{
                return ret;
			}

            String serverName = file.Substring(0, i).ToUpper(CultureInfo.CurrentCulture);
			file = file.Remove(0, i+1);
            CpsSdk.Server server = null;
            // Here the server is matched case-insensitively against ServerInventory, while the
            // directory listing goes through Servers.Contains.
            foreach (CpsSdk.Server s in m_farm.ServerInventory)
            {
                if (s.Name.Equals(serverName, StringComparison.CurrentCultureIgnoreCase))
                {
                    server = s;
                    break;
                }
            }

            if (server == null)
	        {
                return ret;
	        }

            byte[][] icons = server.QueryIconStreams(file);
            
            if (icons == null || icons.Length == 0)
            {
                return ret;
            }
            
            for (int j = 0; j < icons.Length; j++)
            {
                ret.Add(new CtxIcon(icons[j]));
            }
            return ret;
		}

		/// <summary>
		/// The list is built once from the constructor, so servers added to the farm later never
		/// appear in the top-level listing.
		/// </summary>
		private StringCollection InitServers()
        {
            m_ServerList = new StringCollection();
			foreach (Cmo.Server.ServerCmo server in m_farm.Servers)
			{
				m_ServerList.Add(Root + server.Name + @"\");
			}
			return m_ServerList;
		}

		private CpsSdk.Servers.DirEntryCollection GetFiles(string servername, string path) 
		{
            if (servername.Length == 0)
            {
                return null;
            }

			if(!(m_farm.Servers.Contains(servername)))
			{
				return null;
			}

			// Remove any trailing slashes
			while (path.EndsWith(@"\")) 
			{
				path = path.Substring(0, path.Length-1);
			}
			if(!String.IsNullOrEmpty(path))
			{
				path += @"\*";
			}
			return m_farm.Servers[servername].CpsServer.QueryDirEntries(path, null);
		}

		private StringCollection ConvertToStrings(string server, CpsSdk.Servers.DirEntryCollection files) 
		{
			if (files == null) 
			{
				return null;
			}
			System.Text.StringBuilder p = new System.Text.StringBuilder();
			p.Append(m_root);
            p.Append(server);
			p.Append(@"\");
			// j is the length of the Root + server + "\" prefix; the builder is cut back to it for
			// each entry.
			int j = p.Length;
			StringCollection retval = new StringCollection();
			foreach(CpsSdk.Servers.DirEntry f in files) 
			{
				string name = f.Name;
				// The "." and ".." entries are skipped so that only real children are returned.
				if (name == "." || name == "..") 
				{
					continue;
				}
				p.Length = j;
				p.Append(f.Path);
                // Entries whose attributes share a bit with 6 get a trailing backslash, the same
                // form used for the server entries.
                if ((((int) f.Attributes) & 6) != 0)
				{
					p.Append(@"\");
				}
				retval.Add(p.ToString());
			}
			return retval;
		}
	}
}
