<%@ Application Language="C#" %>
<%@ Import Namespace="System.Collections" %>
<%@ Import Namespace="Obrotro.ObtaNo.Configuration" %>
<script runat="server">
    // Fills the application variables that the pages read: the installation's settings (ZTECH_LOC,
    // SPECT_TOP_LOC, SPECT_TEMP_PATH, ...), then the database's (BadDB, FEATURES, the hash keys).
    // A failure is kept whole as InitError, with which CoreAuthModule.Init stops every request.
    void Application_Start(object sender, EventArgs e)
    {
        try
        {
            IAppSettings settings = EsConfigurationManager.AppSettings;
            foreach (string key in (ICollection)settings)
                Application[key] = settings[key];
            DBConfig.LoadAppObject();
        }
        catch (Exception ex)
        {
            Application["InitError"] = ex;
        }
    }
</script>
