namespace Obrotro.CMI.PSE.Properties
{
    using System.Globalization;
    using System.Resources;

    /// <summary>
    /// The extension's own strings (Resources.resx beside this file).
    /// </summary>
    internal class Resources
    {
        private static ResourceManager s_resourceManager;

        internal static ResourceManager ResourceManager
        {
            get
            {
                if (s_resourceManager == null)
                    s_resourceManager = new ResourceManager("Obrotro.CMI.PSE.Properties.Resources", typeof(Resources).Assembly);
                return s_resourceManager;
            }
        }

        internal static CultureInfo Culture { get; set; }

        /// <summary>The title of a wizard about one object: {0} the object's name, {1} the wizard's title.</summary>
        internal static string DefaultTitleFormat
        {
            get { return ResourceManager.GetString("DefaultTitleFormat", Culture); }
        }
    }
}
