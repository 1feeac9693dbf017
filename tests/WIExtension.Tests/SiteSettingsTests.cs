/*
 * Drives three configuration forms against in-memory configurations made by ConfigurationFactory,
 * then checks what the forms left in those configurations. Modal windows are answered by timers.
 * CloseBoxes dismisses every message box from a thread-pool timer and records its text, so each
 * test can assert that no warning appeared. The redirect test adds a WinForms timer that answers
 * the redirection dialog. The self-service and client connection tests get their property pages
 * from non-public page builders through reflection, then activate or validate those pages
 * directly.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.WIExt.WIForms;
using Obrotro.CMI.WIExt.WIForms.ClientConnection;
using Obrotro.CMI.WIExt.WIForms.ManageAuth;
using Obrotro.CMI.WIExt.WIForms.ManageAuth.Pages;
using Obrotro.CMI.WIExt.WIForms.PNAServerSettings;
using Obrotro.WI.ConfigLibraryImpl;
using Obrotro.WI.Configuration;
using Obrotro.WI.Configuration.Client;
using Obrotro.WI.ConfigurationImpl;
using Obrotro.WinFormsControls.Forms;
using Xunit;

namespace WIExtension.Tests
{
    /// <summary>Saving a PNAgent client's server settings, a site's explicit authentication pages and an MCM site's client connection pages.</summary>
    public class SiteSettingsTests
    {
        private static T Find<T>(Control parent, string name) where T : Control
        {
            // Single throws when the name matches no control or more than one, so a renamed or
            // duplicated control fails the test at once.
            return (T)parent.Controls.Find(name, true).Single();
        }

        /// <summary>Closes every message box the code under test opens, and keeps their words. Mono's form timers do not tick
        /// in a box's loop opened from a posted call, so the boxes are closed from a thread-pool timer.</summary>
        private static System.Threading.Timer CloseBoxes(List<string> shown)
        {
            // First fires after 200 ms and then every 200 ms on a pool thread, so it keeps running
            // while a modal loop holds the UI thread.
            return new System.Threading.Timer(delegate
            {
                // Only boxes with a handle are taken, because BeginInvoke needs one. ToList copies
                // OpenForms so that forms closing later cannot disturb the loop.
                foreach (CtxMessageBox box in Application.OpenForms.OfType<CtxMessageBox>().Where(f => f.IsHandleCreated).ToList())
                {
                    // The box is read and closed on its own UI thread, because WinForms controls
                    // must be used from the thread that created them.
                    box.BeginInvoke(new MethodInvoker(delegate
                    {
                        // Checked again on the UI thread, so a box that an earlier tick already
                        // closed is skipped and its text is not recorded twice.
                        if (box.Visible)
                        {
                            shown.Add(box.Text);
                            box.Close();
                        }
                    }));
                }
            }, null, 200, 200);
        }

        [Fact]
        public void ARelativeRedirectToAnotherFileIsKeptWhenItsRedirectDialogIsOkayed()
        {
            // The client's source is pointed at another file with RedirectNow off. The test checks
            // that the redirect dialog shows this as next time, and that OK keeps all three
            // values.
            ConfigurationFactory.ConfigType type = new ConfigurationFactory.ConfigType(SiteType.PNA, new WIVersion("4.6.0.0"), SiteTechnology.Wing);
            IPNAConfiguration pna = (IPNAConfiguration)ConfigurationFactory.FromConfigType(type);
            IPNAClientConfiguration client = ConfigurationFactory.CreateClientConfiguration("config.xml", pna);
            client.ConfigSource.Source.FileName = "other.xml";
            client.ConfigSource.Source.RedirectNow = false;

            List<string> shown = new List<string>();
            bool okayed = false, nextTime = false;
            System.Threading.Timer closer = CloseBoxes(shown);
            // A WinForms timer ticks on the UI thread inside the redirect dialog's modal loop, so
            // it can read the dialog's controls directly.
            Timer timer = new Timer();
            timer.Interval = 200;
            // OK on the redirect dialog as shown; should it refuse, Cancel.
            timer.Tick += delegate
            {
                // Waits while any message box is showing and leaves it to CloseBoxes, so the
                // redirect dialog is answered only when no box is in front of it.
                if (Application.OpenForms.OfType<CtxMessageBox>().Any(f => f.Visible))
                    return;
                foreach (RedirectionForm redirect in Application.OpenForms.OfType<RedirectionForm>().Where(f => f.Visible).ToList())
                {
                    if (!okayed)
                    {
                        // Records how the dialog presented the saved RedirectNow=false before OK
                        // is given.
                        nextTime = Find<RadioButton>(redirect, "u_NextTime").Checked;
                        okayed = true;
                        redirect.DialogResult = DialogResult.OK;
                    }
                    else
                    {
                        redirect.DialogResult = DialogResult.Cancel;
                    }
                    // Closed from the message loop, not within the tick.
                    redirect.BeginInvoke(new MethodInvoker(redirect.Close));
                }
            };
            timer.Start();
            try
            {
                using (ServerSettingsForm45 form = new ServerSettingsForm45(pna, client))
                {
                    form.Show();
                    // The redirection dialog is expected to open within this click; the timer
                    // answers it before PerformClick returns.
                    Find<Button>(form, "u_RedirectButton").PerformClick();
                    // Set before Close so the form closes as confirmed rather than cancelled.
                    form.DialogResult = DialogResult.OK;
                    form.Close();
                }
            }
            finally
            {
                // Disposed even when the form throws; otherwise both timers would keep ticking
                // into later tests and close their windows.
                timer.Dispose();
                closer.Dispose();
            }

            Assert.True(okayed);
            Assert.True(nextTime);
            Assert.Empty(shown);
            // The file name, its relative form and the deferred redirect come back exactly as the
            // dialog was given them.
            Assert.True(client.ConfigSource.Source.IsRelative);
            Assert.Equal("other.xml", client.ConfigSource.Source.FileName);
            Assert.False(client.ConfigSource.Source.RedirectNow);
        }

        [Fact]
        public void ASelfServiceBoxThatThePasswordPolicyDisablesAsksNoURL()
        {
            ConfigurationFactory.ConfigType type = new ConfigurationFactory.ConfigType(SiteType.WI, new WIVersion("4.6.0.0"), SiteTechnology.Wing);
            IWIConfiguration config = (IWIConfiguration)ConfigurationFactory.FromConfigType(type);
            config.AuthenticationConfiguration.ExplicitUDP.Enabled = true;
            // Users may change their password, so password reset is not offered; reset was allowed before, with no URL.
            config.AuthenticationConfiguration.ExplicitUDP.PasswordChangePolicy = Obrotro.WI.Configuration.Authentication.AllowChangePassword.Always;
            ((IWIConfiguration45)config).AccountSelfServiceConfiguration.AllowUserPasswordReset = true;
            ((IWIConfiguration45)config).AccountSelfServiceConfiguration.AccountSelfServiceUrl = "";

            List<string> shown = new List<string>();
            System.Threading.Timer closer = CloseBoxes(shown);
            try
            {
                // Shown first so the form's handle and controls exist before its private page
                // builder is used.
                using (WIAuthMethodsForm form = new WIAuthMethodsForm("Site", new Transaction<IWIConfiguration>(config)))
                {
                    form.Show();
                    // m_AuthPageBuilder and BuildPages are non-public and reached by name.
                    // Renaming either makes GetField or GetMethod return null, so this line throws
                    // NullReferenceException.
                    object builder = form.GetType().GetField("m_AuthPageBuilder", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
                    IList<BasicPropertyPage> pages = (IList<BasicPropertyPage>)builder.GetType().GetMethod("BuildPages", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(builder, null);
                    SelfServicePage page = pages.OfType<SelfServicePage>().Single();
                    // Because password changes are allowed always, the reset box is disabled even
                    // though reset is allowed in the configuration.
                    Assert.False(Find<CheckBox>(page, "u_PwdReset").Enabled);
                    // Validation with OK must pass without asking for the empty self-service URL.
                    // Any box it opened would be recorded and would fail the final Empty check.
                    Assert.True(page.PageValidate(EditorNavigation.enOK));
                }
            }
            finally
            {
                closer.Dispose();
            }
            Assert.Empty(shown);
        }

        [Fact]
        public void AnMCMSitesLocalResourcesPageOpensAndSavesItsChoices()
        {
            ConfigurationFactory.ConfigType type = new ConfigurationFactory.ConfigType(SiteType.MCM, new WIVersion("4.6.0.0"), SiteTechnology.Wing);
            IMCMConfiguration config = (IMCMConfiguration)ConfigurationFactory.FromConfigType(type);
            IClientConnectionConfiguration client = config.ApplicationDeployment.RemoteClientDeploymentConfiguration.ClientConnectionConfiguration;
            bool before = client.VirtualCOMEnabled;

            // The pages of the MCM site's client connection task, built as its Activate builds them.
            System.Type builderType = typeof(LocalResourcesPage).Assembly.GetType("Obrotro.CMI.WIExt.WIForms.ClientConnection.MCMClientConnectionPageBuilder");
            // The builder is found by its full name in the page's assembly and built over a
            // transaction on the MCM configuration, so its pages edit that configuration.
            object builder = System.Activator.CreateInstance(builderType, new Transaction<IMCMConfiguration>(config));
            IList<BasicPropertyPage> pages = (IList<BasicPropertyPage>)builderType.GetMethod("BuildPages").Invoke(builder, null);
            LocalResourcesPage page = pages.OfType<LocalResourcesPage>().Single();
            // Activated before the check box is touched, so the page holds the configuration's
            // values first.
            page.PageActivate(EditorNavigation.Activated);
            // The box is set to the opposite of the stored value, so the final check cannot pass
            // just because nothing changed.
            Find<CheckBox>(page, "u_EnablePDASync").Checked = !before;
            Assert.True(page.PageValidate(EditorNavigation.OK));

            // The PDA sync box is what writes VirtualCOMEnabled on validation.
            Assert.Equal(!before, client.VirtualCOMEnabled);
        }
    }
}
