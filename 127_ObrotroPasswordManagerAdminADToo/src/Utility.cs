#region Using Directives
using System;
using System.Collections.Specialized;
using System.Text;
using System.Windows.Forms;

using Obrotro.PasswordManager.Admin.Entities;
#endregion


namespace Obrotro.PasswordManager.Admin.ADTool
{
	#region using directives
	#endregion
	/// <summary>
	/// Utility class with various methods to help with objects.
	/// </summary>
	internal class Utility
	{
		/// <summary>
		/// Gets the parent path of a collection.
		/// </summary>
		/// <param name="path"></param>
		/// <returns></returns>
		public static StringCollection GetParentPath(StringCollection path)
		{
			string[] initial = new string[path.Count];
			path.CopyTo(initial, 0);

			StringCollection atmp = new StringCollection();
			atmp.AddRange(initial);
			atmp.RemoveAt(path.Count-1);
			return atmp;
		}

		/// <summary>
		/// creates a unique name for application import.
		/// </summary>
		/// <param name="originalName">Name of the application from the package.xml</param>
		/// <returns></returns>
		public static string CreateApplicationUniqueName(string originalName, IApplicationList appList)
		{
			int uniqueNum = 0;
			string newName = null;
			StringCollection aList = new StringCollection();
			
			foreach(IApplication app in appList)
				aList.Add(app.Name);			
			
			do
			{
				uniqueNum++;
				StringBuilder sb = new StringBuilder(originalName);
				newName = sb.Append(" (").Append(uniqueNum).Append(")").ToString();

			}while(aList.Contains(newName));

			return newName;
		}

	    /// <summary>
	    /// Search for the node recursively with the name
	    /// </summary>
	    /// <param name="parentNode">The root tree node</param>
	    /// <param name="nameToSearch">The Node with which matching is to be done</param>
	    /// <returns>retrun the node</returns>
		public static TreeNode GetNode(TreeNode parentNode, string nameToSearch)
		{	
			TreeNode tempNode = null;
			if(parentNode.Text == nameToSearch)
			{
				return parentNode;
			}
	        if(parentNode.Nodes != null)
	        {
				foreach(TreeNode tn in parentNode.Nodes)
				{
					tempNode = GetNode(tn, nameToSearch);
	                if(tempNode != null && tempNode.Text == nameToSearch)
						break;
				}
			}	
			return tempNode;			
		}       	    	    
	}
}
