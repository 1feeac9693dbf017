/*
 * Builds an XML tree of departments and their devices below the signed-in user's department, and
 * returns it escaped for embedding in a double-quoted string. A stored procedure returns flat rows
 * in tree order, each with a depth and a department id and optionally one device. Consecutive rows
 * with the same department id add devices to the same Department element. A change of depth moves
 * the insertion parent down to the previous department, or back up through its ancestors.
 */
using System;
using System.Text;
using System.IO;
using System.Data;
using System.Data.SqlClient;
using System.Xml;
using System.Web;
using System.Web.UI.WebControls;
using Obrotro.ObtaNo.Web.Security;

namespace Obrotro.ObtaNo.Web
{
	/// <summary>
	/// Summary description for FlexUtility
	/// </summary>
	public sealed class FlexUtility
	{
		public static StringBuilder GetDepartmentAndDeviceTree(int flag)
		{
            StringBuilder sb = new StringBuilder();
            StringWriter sw = new StringWriter(sb);
			// The session value must be a boxed int; anything else makes the unboxing cast throw.
			int deptID = (int)((CoreIdentity) HttpContext.Current.User.Identity).Session[CookieKeys.DNode];

			XmlDocument xml = new XmlDocument();
			xml.LoadXml("<Departments/>");

			XmlNode node = null;
			XmlNode root = xml.DocumentElement;
			Obrotro.ObtaNo.Data.DBHelper dbHelper = new Obrotro.ObtaNo.Data.DBHelper();
			int depth = 0;
			int oldID = -1;
			int newID;
			SqlParameter p;
            // A negative flag sends a null @flags, while zero or more sends the value itself.
            if(flag >= 0)
				p = Obrotro.ObtaNo.Data.DataUtility.MP("@flags", SqlDbType.Int, 0, flag);
			else
				p = Obrotro.ObtaNo.Data.DataUtility.MP("@flags", SqlDbType.Int, 0, null);
			using (SqlDataReader reader = dbHelper.ExecuteReader("es_troubleshooting_get_dept_and_devices", 
				new SqlParameter[] 
				{
                     Obrotro.ObtaNo.Data.DataUtility.MP("@deptid", SqlDbType.Int, 0, deptID),
					p
				}))
			{
				while(reader.Read())
				{
					int newDepth = (int)reader["depth"];
					newID = (int)reader["deptid"];
					if(newID != oldID)
					{
						// Worked example: rows A at depth 0, B at 1, C at 2 and D at 1 put A under
						// Departments, B under A and C under B. On D the code walks up from C to B
						// and then to A, so D becomes a sibling of B.
						if(newDepth > depth)
						{
							if(node != null) root = node;
							depth = newDepth;
						}
						else if(newDepth < depth)
						{
							// A lower depth relies on a department created by an earlier row,
							// since node is dereferenced here without a null check.
							if(node.ParentNode != null)
							{
								node = node.ParentNode;
								while(node != null && newDepth < depth)
								{
									node = node.ParentNode;
									depth--;
								}
							}
							if(node != null)
								root = node;
							else
								root = xml.DocumentElement;
						}

						node = xml.CreateNode(XmlNodeType.Element, "Department", null);

                        XmlAttribute name = xml.CreateAttribute("Name");
                        name.Value = reader["name"].ToString();
                        node.Attributes.Append(name);

                        XmlAttribute flags = xml.CreateAttribute("DeptFlag");
                        flags.Value = reader["dept_flags"].ToString();
                        node.Attributes.Append(flags);

                        XmlAttribute deptid = xml.CreateAttribute("DeptID");
                        deptid.Value = reader["deptid"].ToString();
                        node.Attributes.Append(deptid);

						oldID = newID;
					}
					if(reader["device_name"] != DBNull.Value)
					{
						XmlNode device = xml.CreateNode(XmlNodeType.Element, "Device", null);

						XmlAttribute instID = xml.CreateAttribute("InstID");
						instID.Value = reader["instid"].ToString();
						device.Attributes.Append(instID);

						XmlAttribute name = xml.CreateAttribute("DeviceName");
						name.Value = reader["device_name"].ToString();
						device.Attributes.Append(name);

						XmlAttribute flags = xml.CreateAttribute("Flags");
						flags.Value = reader["flags"].ToString();
						device.Attributes.Append(flags);

						XmlAttribute fqdn = xml.CreateAttribute("FQDN");
						fqdn.Value = reader["fqdn"].ToString();
						device.Attributes.Append(fqdn);

						node.AppendChild(device);
					}

					// Runs for every row, including device rows of a department already appended.
					// Appending a node that is already under the same parent moves it to the end,
					// so it is not duplicated.
					root.AppendChild(node);
				}
			}
			sw.Write(xml.InnerXml);
			sw.Close();
			// Backslashes are doubled before quotes are escaped; otherwise the backslash added
			// before each quote would itself be doubled. A name like a"b ends up as a\"b.
			sb.Replace(@"\", @"\\");
			sb.Replace(@"""", @"\""");
            return sb;
		}
	}
}
