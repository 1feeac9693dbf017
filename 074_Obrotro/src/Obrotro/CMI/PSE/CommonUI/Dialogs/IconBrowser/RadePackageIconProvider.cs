/*
 * Loads the icons of one application from a package file and offers them as an icon source with no
 * UI of its own. The constructor opens the package, finds the first application whose name equals
 * the given app's name, wraps each raw icon byte array in a CtxIcon and disposes the package
 * before returning. The resulting IconList is owned here and is disposed through Dispose.
 */
using System;
using System.Security;
using System.Windows.Forms;

using Obrotro.CMI.PSE.Cmo.App.CustomTypes;
using Obrotro.CMI.PSE.Core.Classes;

using NetRadePkg;
using Obrotro.CMI.PSE.Utils;

namespace Obrotro.CMI.PSE.CommonUI.Dialogs.IconBrowser
{
    public class RadePackageIconProvider : IIconProvider, IDisposable
    {
    private IconList icons;

    public RadePackageIconProvider(string packageLocation, PackagedApp packageApp)
    {
        icons = new IconList();

        using (NetRadePackage package = NetRadePackage.CreateInstance(packageLocation))
        {
            // When the package can't be opened, the provider keeps an empty icon list instead of
            // failing.
            if (package == null)
                return;

            foreach (NetRadePkgApp application in package.PkgApps)
            {
                if (application.Name == packageApp.Name)
                {
                    foreach (byte[] raw in application.Icons)
                    {
                        CtxIcon icon = new CtxIcon(raw);
                        icons.Add(icon);
                    }
                    break;
                }
            }
        }
    }

    #region IIconProvider Members

    /// <summary>
    /// Returns a fixed name token, not a display text.
    /// </summary>
    public string IconSourceNameToken
    {
        get
        {
            return "RadePkgAppIconProviderName";
        }
    }

    public UserControl IconSourceUI
    {
        get
        {
            // No configuration control is offered, so null is returned.
            return null;
        }
    }

    public IconList IconSourceIcons
    {
        get
        {
            return icons;
        }
    }

    /// <summary>
    /// This event allows clients which provide icons to work with an icon presenter to
    /// let the presenter know when its list of icons changes.
    /// </summary>
    public event EventHandler IconSourceIconsChanged;

    protected void OnIconSourceIconsChanged(EventArgs e)
    {
        if (IconSourceIconsChanged != null)
        {
            IconSourceIconsChanged(this, e);
        }
    }

    protected virtual void Dispose(bool disposing)
    {
        // The icon list is released only on explicit disposal; the finalizer path calls
        // Dispose(false) and leaves it alone.
        if (disposing)
        {
            if (icons != null)
            {
                icons.Dispose();
            }
        }
    }

    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }

    ~RadePackageIconProvider()
    {
        Dispose(false);
    }

    #endregion
    }
}
