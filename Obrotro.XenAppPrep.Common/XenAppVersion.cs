namespace Obrotro.XenAppPrep.Common
{
    /// <summary>
    /// XenApp releases as major * 10 + minor, so releases compare in order and a release this
    /// tool does not list keeps its place between the listed ones. None means no XenApp found.
    /// </summary>
    public enum XenAppVersion
    {
        None = 0,
        XenApp40 = 40,
        XenApp45 = 45,
        XenApp50 = 50,
        XenApp60 = 60,
        XenApp65 = 65,

        // The clone initialization service names the releases by their three-digit form.
        Xa400 = XenApp40,
        Xa500 = XenApp50
    }
}
