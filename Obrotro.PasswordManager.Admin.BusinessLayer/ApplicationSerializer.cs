/*
 * Converts an application definition to and from a small XML document and moves it on and off
 * disk. ToXml and FromXml are the two halves of one format: an Application root with name,
 * description and type attributes, one Form or HostForm child per page, and Field children under
 * each HostForm. Read and Write wrap that format with file I/O. Copy also goes through it, so a
 * copy is a freshly built object graph. Numbers are written and parsed in the invariant culture,
 * so a file reads the same under any user culture.
 */
using System;
using System.Globalization;
using System.IO;
using System.Xml;
using Obrotro.PasswordManager.Admin.Entities;

namespace Obrotro.PasswordManager.Admin.BusinessLayer
{
	/// <summary>
	/// Reads and writes one application definition as an XML file.
	/// </summary>
	internal static class ApplicationSerializer
	{
		/// <summary>
		/// File of a definition: its name, lower-cased (names are unique regardless of case) and
		/// escaped so any name makes a valid file name.
		/// </summary>
		internal static string FileOf(string folder, string name)
		{
			// Example: " My App " becomes my%20app.xml in the given folder; a slash or colon in a
			// name is escaped to a %-code and stays part of the file name.
			return Path.Combine(folder, Uri.EscapeDataString(name.Trim().ToLowerInvariant()) + ".xml");
		}

		internal static void Write(IApplication app, string file)
		{
			XmlDocument doc = ToXml(app);
			// The new content is saved in full to a .tmp sibling before the existing file is
			// removed; File.Move won't overwrite an existing target, which is why the delete comes
			// first.
			string temp = file + ".tmp";
			doc.Save(temp);
			if (File.Exists(file))
				File.Delete(file);
			File.Move(temp, file);
		}

		internal static IApplication Read(string file)
		{
			XmlDocument doc = new XmlDocument();
			// Load throws XmlException on malformed content; ReadAllApplications catches that per
			// file when it is asked to continue on error.
			doc.Load(file);
			return FromXml(doc);
		}

		/// <summary>
		/// A copy of app under newName whose forms get new guids.
		/// </summary>
		internal static IApplication Copy(IApplication app, string newName)
		{
			XmlDocument doc = ToXml(app);
			doc.DocumentElement.SetAttribute("name", newName);
			// Only the direct children of the root, the Form and HostForm elements, get new guids;
			// Field elements carry no guid and are left as they are.
			foreach (XmlNode node in doc.DocumentElement.ChildNodes)
			{
				XmlElement form = node as XmlElement;
				if (form != null)
					form.SetAttribute("guid", Guid.NewGuid().ToString());
			}
			// Parsing back builds new Application, Page and HostPage objects, so changing the copy
			// can't affect app.
			return FromXml(doc);
		}

		private static XmlDocument ToXml(IApplication app)
		{
			XmlDocument doc = new XmlDocument();
			XmlElement root = doc.CreateElement("Application");
			root.SetAttribute("name", app.Name);
			root.SetAttribute("description", app.Description);
			// Enums are written by name through ToString and read back with Enum.Parse, which
			// matches names case-sensitively.
			root.SetAttribute("type", app.Type.ToString());
			doc.AppendChild(root);
			// A null Pages list writes a root with no children, so reading it back adds no pages.
			if (app.Pages != null)
			{
				foreach (IPage page in app.Pages)
				{
					IHostPage hostPage = page as IHostPage;
					// The element name records whether the page is a host page, and FromXml
					// chooses the class to build from it; a page of any other IPage type is
					// written as Form and read back as a plain Page.
					XmlElement form = doc.CreateElement(hostPage != null ? "HostForm" : "Form");
					form.SetAttribute("guid", page.Guid);
					form.SetAttribute("name", page.Name);
					form.SetAttribute("formType", page.FormType.ToString());
					form.SetAttribute("windowTitle", page.WindowTitle);
					if (hostPage != null)
					{
						// The invariant culture keeps the number's text the same under any user
						// culture, which is what the int.Parse in FromXml expects.
						form.SetAttribute("delay", hostPage.DelayField.ToString(CultureInfo.InvariantCulture));
						form.SetAttribute("preKey", hostPage.PreKey);
						// bool.ToString writes True or False, which bool.Parse reads back.
						form.SetAttribute("useAltTab", hostPage.UseAltTab.ToString());
						if (hostPage.Fields != null)
						{
							foreach (IHostField field in hostPage.Fields)
							{
								XmlElement f = doc.CreateElement("Field");
								f.SetAttribute("name", field.Name);
								f.SetAttribute("controlOrder", field.ControlOrder.ToString(CultureInfo.InvariantCulture));
								f.SetAttribute("keysAfter", field.KeysAfter);
								form.AppendChild(f);
							}
						}
					}
					root.AppendChild(form);
				}
			}
			return doc;
		}

		private static IApplication FromXml(XmlDocument doc)
		{
			XmlElement root = doc.DocumentElement;
			Application app = new Application();
			app.Name = root.GetAttribute("name");
			app.Description = root.GetAttribute("description");
			app.Type = (AppType)Enum.Parse(typeof(AppType), root.GetAttribute("type"));
			foreach (XmlNode node in root.ChildNodes)
			{
				XmlElement form = node as XmlElement;
				// Whitespace, comment and other non-element nodes are skipped, so a hand-edited
				// file that contains comments still loads.
				if (form == null)
					continue;
				Page page;
				// Any child element not named HostForm is read as a plain page, whatever its
				// actual element name.
				if (form.Name == "HostForm")
				{
					HostPage hostPage = new HostPage(form.GetAttribute("guid"));
					// A delay that is missing or isn't a whole number makes int.Parse throw
					// FormatException, which fails the whole read.
					hostPage.DelayField = int.Parse(form.GetAttribute("delay"), CultureInfo.InvariantCulture);
					hostPage.PreKey = form.GetAttribute("preKey");
					hostPage.UseAltTab = bool.Parse(form.GetAttribute("useAltTab"));
					foreach (XmlNode fieldNode in form.ChildNodes)
					{
						XmlElement f = fieldNode as XmlElement;
						if (f == null)
							continue;
						HostField field = new HostField();
						field.Name = f.GetAttribute("name");
						field.ControlOrder = int.Parse(f.GetAttribute("controlOrder"), CultureInfo.InvariantCulture);
						field.KeysAfter = f.GetAttribute("keysAfter");
						hostPage.Fields.Add(field);
					}
					page = hostPage;
				}
				else
				{
					page = new Page(form.GetAttribute("guid"));
				}
				// Attributes common to both kinds are set after the branch, on whichever object
				// was built.
				page.Name = form.GetAttribute("name");
				page.FormType = (FormType)Enum.Parse(typeof(FormType), form.GetAttribute("formType"));
				page.WindowTitle = form.GetAttribute("windowTitle");
				app.Pages.Add(page);
			}
			return app;
		}
	}
}
