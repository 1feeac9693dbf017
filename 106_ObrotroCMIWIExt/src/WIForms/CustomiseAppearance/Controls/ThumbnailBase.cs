using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Windows.Forms;
using static Obrotro.CMI.WIExt.Resources.IconLibrary;
using Obrotro.WI.Configuration.UI;
using Obrotro.WI.Configuration;

namespace Obrotro.CMI.WIExt.WIForms.CustomiseAppearance.Controls
{
    /// <summary>
    /// The thumbnail user control - this is the bse class for both 
    /// the web and the xen thumbnails.
    /// </summary>
    public partial class ThumbnailBase : UserControl
    {
        #region Public Members

        /// <summary>
        /// Get or sets the header title text
        /// </summary>
        public string LeftTitleText
        {
            get
            {
                return m_leftTitleText;

            }
            set
            {
                m_leftTitleText = value;
                // Each setter redraws. UpdateThumbnail does nothing here; derived thumbnails
                // override it.
                UpdateThumbnail();
            }
        }
        private string m_leftTitleText;

        /// <summary>
        /// Represents the thumbnail's brand colour
        /// </summary>
        public Color BrandingColor
        {
            get
            {
                return m_brandingColor;

            }
            set
            {
                m_brandingColor = value;
                UpdateThumbnail();
            }
        }
        /// <summary>
        /// Defaults shown until PopulateFromData or the setters replace them.
        /// </summary>
        private Color m_brandingColor=Color.DarkMagenta;

        /// <summary>
        /// Represents the thumbnail's left box background color
        /// </summary>
        public Color LeftBackColor
        {
            get
            {
                return m_leftBackColor;

            }
            set
            {
                m_leftBackColor = value;
                UpdateThumbnail();
            }
        }
        private Color m_leftBackColor=Color.LightGray;

        /// <summary>
        /// Represents the left text color of the thumbnail
        /// </summary>
        public Color LeftTextColor
        {
            get
            {
                return m_leftTextColor;

            }
            set
            {
                m_leftTextColor = value;
                UpdateThumbnail();
            }
        }
        private Color m_leftTextColor=Color.Black;

        /// <summary>
        /// Get or set the number of icons display in a single row
        /// </summary>
        public int IconsColumn
        {
            get
            {
                return m_iconsColumns;

            }
            set
            {
                // No range check; zero or negative values go straight to UpdateThumbnail.
                m_iconsColumns = value;
                UpdateThumbnail();
            }
        }
        private int m_iconsColumns = 3;

        /// <summary>
        /// Get or set the site logo image
        /// </summary>
        public ImageID SiteLogoImage
        {
            get
            {
                return u_siteLogo.ImageID;

            }
            set
            {
                // Stored on the logo control, not in a field; the designer starts it at
                // ImageID.WISite.
                u_siteLogo.ImageID = value;
                UpdateThumbnail();
            }
        }
        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the site type
        /// </summary>
        internal Obrotro.WI.Configuration.SiteType SiteType
        {
            // Unlike the other properties, setting SiteType does not call UpdateThumbnail.
            get { return m_siteType; }
            set { m_siteType = value; }
        }
        private SiteType m_siteType;

        /// <summary>
        /// Decide whether to show the header part or not.
        /// </summary>
        public bool DisplayHeader
        {
            get
            {
                return m_displayHeader;

            }
            set
            {
                // DisplaySiteLogo is not recalculated when the header is hidden through this
                // setter; only PopulateFromData ties the two together.
                m_displayHeader = value;
                UpdateThumbnail();
            }
        }
        private bool m_displayHeader=true;

        /// <summary>
        /// Decide whether to show the site logo on the header part or not.
        /// </summary>
        public bool DisplaySiteLogo
        {
            get
            {
                return m_displaySiteLogo;

            }
            set
            {
                m_displaySiteLogo = value;
                UpdateThumbnail();
            }
        }
        private bool m_displaySiteLogo=true;

        /// <summary>
        /// Decide whether to show the footer part or not.
        /// </summary>
        public bool DisplayFooter
        {
            get
            {
                return m_displayFooter;

            }
            set
            {
                m_displayFooter = value;
                UpdateThumbnail();
            }
        }
        private bool m_displayFooter=true;


        #endregion

        #region Constructors

        /// <summary>
        /// Default constructor.
        /// </summary>
        public ThumbnailBase()
        {
            InitializeComponent();
        }

        #endregion Constructors

        #region Methods

        #region Public Methods

        /// <summary>
        /// Populates the configuration from the given data
        /// </summary>
        /// <param name="brandingConfig">The configuration from which data are populated</param>
        internal virtual void PopulateFromData(IBrandingConfiguration brandingConfig)
        {
            // Header and footer fields are set without calling UpdateThumbnail; the final call
            // picks them up.
            m_displayHeader = brandingConfig.DisplayHeader;
            m_displayFooter = brandingConfig.DisplayFooter;
            // The site logo is only shown when supported and the header is displayed.
            if (brandingConfig is IBrandingConfiguration45)
            {
                IBrandingConfiguration45 brandingConfig45 = brandingConfig as IBrandingConfiguration45;
                // DisplaySiteLogo goes through its setter, so UpdateThumbnail also runs here,
                // before the colours below are read. The logo is shown only with the header, and
                // only for IBrandingConfiguration45.
                DisplaySiteLogo = m_displayHeader && brandingConfig45.DisplaySiteLogo;
            }
            else
            {
                DisplaySiteLogo = false;
            }

            // ColorTranslator.FromHtml throws on a string it cannot parse, and the matching
            // default colour is used instead. If the default also fails, the exception leaves this
            // method and the colours set so far are kept.
            try
            {
                m_brandingColor = ColorTranslator.FromHtml(brandingConfig.BrandingColor);
            }
            catch
            {
                m_brandingColor = ColorTranslator.FromHtml(brandingConfig.DefaultBrandingColor);
            }
            try
            {
                m_leftBackColor = ColorTranslator.FromHtml(brandingConfig.BoxTitleBarBgColor);
            }
            catch
            {
                m_leftBackColor = ColorTranslator.FromHtml(brandingConfig.DefaultBoxTitleBarBgColor);
            }
            try
            {
                m_leftTextColor = ColorTranslator.FromHtml(brandingConfig.BoxTitleBarTextColor);
            }
            catch
            {
                m_leftTextColor = ColorTranslator.FromHtml(brandingConfig.DefaultBoxTitleBarTextColor);
            }
            // Single redraw after all colours are set.
            UpdateThumbnail();
        }

        #endregion Public Methods

        /// <summary>
        /// Updates the thumbnail
        /// </summary>
        internal virtual void UpdateThumbnail()
        {
            // Dummy method
        }
        #endregion
    }
}
