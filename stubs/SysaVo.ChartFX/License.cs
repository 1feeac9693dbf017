// Stand-in for the license check of the SysaVo ChartFX charting library. The vendor's key
// check cannot be had, so this provider grants no license: every chart gets the unlicensed
// state, keeps its data and API, and paints the "not licensed" message in place of the chart.
using System;
using System.ComponentModel;
using SysaVo.ChartFX.Base;

namespace SysaVo.ChartFX
{
	public class LicenseData : License, ILicense
	{
		private readonly string m_key;
		internal LicenseData(string key, string name, ValueFlags state, ValueFlags flags) { m_key = key; Name = name; State = state; Flags = flags; }
		public string Name { get; private set; }
		public override string LicenseKey { get { return m_key; } }
		internal ValueFlags State { get; private set; }
		internal ValueFlags Flags { get; private set; }
		public override void Dispose() { }
	}

	public class RegistryLicenseProvider : LicenseProvider
	{
		/// <summary>Always the unlicensed state (134217728): no key is accepted.</summary>
		public override License GetLicense(LicenseContext context, Type type, object instance, bool allowExceptions)
		{
			string key = context != null ? context.GetSavedLicenseKey(type, null) : null;
			return new LicenseData(key, "Chart control not licensed", ValueFlags.Value134217728, 0);
		}
	}
}
