using System;
using System.IO;
using System.Reflection;
using System.ComponentModel;
using System.ComponentModel.Design;

namespace SolvoTro.IxsaVex.Charting
{
	/// <summary>
	/// Limit instantiation of this component to users who have a license.
	/// At design time the key is read from a .RenviTec.lic file next to the assembly;
	/// at run time the key saved in the license context is used.
	/// </summary>
	internal class LANROREXRenviTecLicenseProvider : LicFileLicenseProvider
	{
		/// <summary>
		/// The constructor.
		/// </summary>
		public LANROREXRenviTecLicenseProvider()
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
            // An empty .RenviTec.lic file gives a null first line, which is rejected here.
            if (key != null)
            {
                // The required text begins with the same sentence the LANROREX provider checks. So
                // for the same type, a line that passes here also passes that provider's prefix
                // check, but not the other way round. Text after the sentence is ignored.
                return key.StartsWith(String.Format("{0} is a licensed component. This assembly is licensed only for use within Enterprise Blocks software and can not be used in projects independent of Enterprise Blocks.", type.FullName));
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
			// Stays null when no license is granted; the caller then receives null.
			LANROREXRenviTecLicense lic = null;
			try
			{
				if (context != null)
				{
					if (context.UsageMode == LicenseUsageMode.Runtime)
					{
						// Run-time mode never touches the file system; it relies on the key saved
						// during design time.
						string cachedKey = context.GetSavedLicenseKey(type, null);

                        lic = new LANROREXRenviTecLicense(this, cachedKey);
					}
					else if (context.UsageMode == LicenseUsageMode.Designtime)
					{
						// Get the path to the file containing this DLL and construct the
						// license file name from that plus the name of the component.
						string fileInUse=null;
						ITypeResolutionService trs;

						if (context != null)
						{
							// The path comes from the designer's type resolution service if one is
							// available. Otherwise the module path below is used.
							trs = (ITypeResolutionService)(context.GetService(typeof(ITypeResolutionService)));
							if (trs != null)
								fileInUse = trs.GetPathOfAssembly(type.Assembly.GetName());
						}
						if (fileInUse == null)
							fileInUse = type.Module.FullyQualifiedName;

						string directory = Path.GetDirectoryName(fileInUse);
						// The suffix keeps this file apart from the plain .lic file the LANROREX
						// provider reads. For example, Lib and A.B give Lib\A.B.RenviTec.lic.
						string fileName = directory + "\\" + type.FullName + ".RenviTec.lic";

						if (File.Exists(fileName))
						{
							// Read the key.
							Stream fs = new FileStream(fileName, FileMode.Open,
								FileAccess.Read, FileShare.Read);
							StreamReader sr = new StreamReader(fs);
							// Only the first line counts as the key.
							string key = sr.ReadLine();
							sr.Close();
							if (IsKeyValid(key, type))
							{
								lic = new LANROREXRenviTecLicense(this, key);
							}
						}

						// Saving the key here is what the run-time branch later reads back.
						if (lic != null)
							context.SetSavedLicenseKey(type, lic.LicenseKey);
					}
				}
			}
			catch (Exception)
			{
			}

			// Any exception above is swallowed, so failures come back as null, not as a thrown
			// exception.
			return lic;
		}
	}

	/// <summary>
	/// The license granted by LANROREXRenviTecLicenseProvider.
	/// </summary>

	internal class LANROREXRenviTecLicense : License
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


		protected LANROREXRenviTecLicenseProvider licenseProvider;
		protected string licenseKey;

		public LANROREXRenviTecLicense(LANROREXRenviTecLicenseProvider owner, string key)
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
