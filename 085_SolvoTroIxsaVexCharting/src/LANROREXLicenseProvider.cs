using System;
using System.IO;
using System.Reflection;
using System.ComponentModel;
using System.ComponentModel.Design;

namespace SolvoTro.IxsaVex.Charting
{
	/// <summary>
	/// Limit instantiation of this component to users who have a license.
	/// At design time the key is read from a .lic file next to the assembly;
	/// at run time the key saved in the license context is used.
	/// </summary>
	internal class LANROREXLicenseProvider : LicFileLicenseProvider
	{
		/// <summary>
		/// The constructor.
		/// </summary>
		public LANROREXLicenseProvider()
		{
		}

		/// <summary>
		/// Tests whether license key is valid for specified Type.
		/// </summary>
		/// <param name="key">
		/// The license key, as read from the .lic file.
		/// </param>
		/// <param name="type">
		/// The licensed Type.
		/// </param>
		/// <returns>
		/// true if key is the correct license key for the specified Type.
		/// </returns>
		protected override bool IsKeyValid(string key, Type type)
		{
            // ReadLine returns null for an empty file, so an empty license file ends here and is
            // rejected.
            if (key != null)
            {
                // Only the start of the line is compared, so anything after the sentence is
                // accepted. For a type named A.B, the line must begin "A.B is a licensed
                // component."
                return key.StartsWith(String.Format("{0} is a licensed component.", type.FullName));
            }

            return false;
		}

		/// <summary>
		/// Override of base GetLicense method.
		/// </summary>
		/// <param name="context">
		/// A LicenseContext that specifies a component/AppDomain
		/// cache for runtime licenses, and a flag that specifies
		/// whether we are in design time or runtime mode.
		/// </param>
		/// <param name="type">
		/// The Type of the component the license is required for..
		/// </param>
		/// <param name="instance">
		/// The component the license is required for.
		/// </param>
		/// <param name="allowExceptions">
		/// If true, licensing failures cause exceptions to be thrown.
		/// </param>
		public override License GetLicense(LicenseContext context, Type type,
			object instance, bool allowExceptions)
		{
			// Stays null when no license is granted, and null is what the caller receives.
			LANROREXLicense lic = null;
			try
			{
				if (context != null)
				{
					if (context.UsageMode == LicenseUsageMode.Runtime)
					{
						// At run time no file is read; the key stored in the context by an earlier
						// design-time call is used instead.
						string cachedKey = context.GetSavedLicenseKey(type, null);

                        lic = new LANROREXLicense(this, cachedKey);
					}
					else if (context.UsageMode == LicenseUsageMode.Designtime)
					{
						// Get the path to the file containing this DLL and construct the
						// license file name from that plus the name of the component.
						string fileInUse=null;
						ITypeResolutionService trs;

						if (context != null)
						{
							// The designer's type resolution service reports where the project
							// references the assembly. The module path is the fallback when no
							// service is offered or it returns null.
							trs = (ITypeResolutionService)(context.GetService(typeof(ITypeResolutionService)));
							if (trs != null)
								fileInUse = trs.GetPathOfAssembly(type.Assembly.GetName());
						}
						if (fileInUse == null)
							fileInUse = type.Module.FullyQualifiedName;

						string directory = Path.GetDirectoryName(fileInUse);
						// For example, directory Lib and type A.B give Lib\A.B.lic.
						string fileName = directory + "\\" + type.FullName + ".lic";

						if (File.Exists(fileName))
						{
							// Read the key.
							Stream fs = new FileStream(fileName, FileMode.Open,
								FileAccess.Read, FileShare.Read);
							StreamReader sr = new StreamReader(fs);
							// Only the first line of the file is taken as the key.
							string key = sr.ReadLine();
							sr.Close();
							if (IsKeyValid(key, type))
							{
								lic = new LANROREXLicense(this, key);
							}
						}

						// Saving the key in the context is what lets the run-time branch find it
						// later.
						if (lic != null)
							context.SetSavedLicenseKey(type, lic.LicenseKey);
					}
				}
			}
			catch (Exception)
			{
			}

			// Exceptions inside the try are swallowed, so the result is null or whatever license
			// was built before the failure.
			return lic;
		}
	}

	/// <summary>
	/// The license granted by LANROREXLicenseProvider.
	/// </summary>

	internal class LANROREXLicense : License
	{
		protected bool propIsDemoMode = false;

		[Browsable(false), DefaultValue(false)]
		public bool IsDemoMode
		{
			get
			{
				return propIsDemoMode;
			}
			set
			{
				propIsDemoMode = value;
			}
		}


		protected LANROREXLicenseProvider licenseProvider;
		protected string licenseKey;

		/// <summary>
		/// At run time the key may be null when nothing was saved in the context.
		/// </summary>
		public LANROREXLicense(LANROREXLicenseProvider owner, string key)
		{
			licenseProvider = owner;
			licenseKey = key;
		}
		public override string LicenseKey
		{
			get { return licenseKey; }
		}
		public override void Dispose()
		{
		}
	}


}
