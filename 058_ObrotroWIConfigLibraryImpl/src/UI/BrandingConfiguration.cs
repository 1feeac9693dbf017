/*
 * Stores page branding settings in three class layers: colours as strings, image and page URLs,
 * display flags and custom text. Each subclass adds fields and its own defaults. Each constructor
 * runs after its base constructor, so BrandingConfiguration50 first receives every base default
 * and then overwrites brandingColor and headingImageURL, which it can reach because they are
 * protected. Every layer keeps a private customisedText of its own concrete type and overrides
 * CustomisedText to expose it. As a result, the property returns the object made by the most
 * derived constructor. Setters store values as given; only CustomisedText checks its input.
 */
using System;
using Obrotro.WI.Configuration.UI;
namespace Obrotro.WI.ConfigLibraryImpl.UI
{  
    public class BrandingConfiguration : IBrandingConfiguration
    {
        internal const bool defaultDisplayBoxTitleBarBgImg = true;
        internal const string defaultBoxTitleBarBgImgURL = "../media/greygrad.gif";
        internal const string defaultBoxTitleBarBgColor = "#C8C8C8";
        internal const string defaultBoxTitleBarTextColor = "#000000";
        internal const string defaultMsgHeadingColor = "#DFDFDF";
        internal const string defaultMsgHeadingTextColor = "#000000";
        internal const bool defaultDisplayHeader = true;
        internal const bool defaultDisplayFooter = true;
        internal const string defaultCorpLogoURL = "../media/obrotro.gif";
        internal const string defaultBrandingColor = "#666699";

        private bool displayBoxTitleBarBgImg;
        private string boxTitleBarBgImgURL;
        private string boxTitleBarBgColor;
        private string boxTitleBarFontColor;
        private string msgHeadingColor;
        private string msgHeadingFontColor;
        private bool displayHeader;
        private bool displayFooter;
        private string corpHomePageURL;

        protected string corpLogoURL;
        protected string headingImageURL;
        protected string brandingColor;
        private CustomText customisedText;

        /// <summary>
        /// Gives every field its starting value. corpHomePageURL and headingImageURL are left null,
        /// so code that reads those two must handle null until a value is set.
        /// </summary>
        public BrandingConfiguration()
        {
            displayBoxTitleBarBgImg = defaultDisplayBoxTitleBarBgImg;
            boxTitleBarBgImgURL = defaultBoxTitleBarBgImgURL;
            boxTitleBarBgColor = defaultBoxTitleBarBgColor;
            boxTitleBarFontColor = defaultBoxTitleBarTextColor;
            msgHeadingColor = defaultMsgHeadingColor;
            msgHeadingFontColor = defaultMsgHeadingTextColor;
            displayHeader = defaultDisplayHeader;
            displayFooter = defaultDisplayFooter;
            corpHomePageURL = null;
            corpLogoURL = defaultCorpLogoURL;
            headingImageURL = null;
            brandingColor = defaultBrandingColor;
            // Subclasses still run this line, but they expose their own customisedText through the
            // overridden property, so this CustomText is not returned by CustomisedText in a
            // BrandingConfiguration45 or BrandingConfiguration50.
            customisedText = new CustomText();
        }

        public bool DisplayBoxTitleBarBgImg
        {
            get
            {
                return displayBoxTitleBarBgImg;
            }
            set
            {
                displayBoxTitleBarBgImg = value;
            }
        }

        public string BoxTitleBarBgImgURL
        {
            get
            {
                return boxTitleBarBgImgURL;
            }
            set
            {
                boxTitleBarBgImgURL = value; 
            }
        }

        public string BoxTitleBarBgColor
        {
            get
            {
                return boxTitleBarBgColor;
            }
            set
            {
                boxTitleBarBgColor = value;
            }
        }

        /// <summary>
        /// Returns the constant, not the current field, so it still reports "#C8C8C8" after
        /// BoxTitleBarBgColor has been changed. The other Default... properties behave the same
        /// way.
        /// </summary>
        public string DefaultBoxTitleBarBgColor
        {
            get
            {
                return defaultBoxTitleBarBgColor;
            }
        }

        public string BoxTitleBarTextColor
        {
            get
            {
                return boxTitleBarFontColor;
            }
            set
            {
                boxTitleBarFontColor = value;
            }
        }

        public string DefaultBoxTitleBarTextColor
        {
            get
            {
                return defaultBoxTitleBarTextColor;
            }
        }

        /// <summary>
        /// BrandingConfiguration50 overrides this property, and both versions read and write the
        /// same protected headingImageURL field.
        /// </summary>
        public virtual string HeadingImageURL
        {
            get
            {
                return headingImageURL;
            }
            set
            {
                headingImageURL = value;
            }
        }

        public string MsgHeadingColor
        {
            get
            {
                return msgHeadingColor;
            }
            set
            {
                msgHeadingColor = value;
            }
        }

        public string DefaultMsgHeadingColor
        {
            get
            {
                return defaultMsgHeadingColor;
            }
        }

        public string MsgHeadingTextColor
        {
            get { return msgHeadingFontColor; }
            set { msgHeadingFontColor = value; }
        }

        public string DefaultMsgHeadingTextColor
        {
            get { return defaultMsgHeadingTextColor; }
        }

        public bool DisplayHeader
        {
            get { return displayHeader; }
            set { displayHeader = value; }
        }

        public bool DisplayFooter
        {
            get { return displayFooter; }
            set { displayFooter = value; }
        }

        /// <summary>
        /// The starting value depends on the concrete class: "#666699" here, replaced by "#000000"
        /// in BrandingConfiguration50's constructor.
        /// </summary>
        public virtual string BrandingColor
        {
            get { return brandingColor; }
            set { brandingColor = value; }
        }

        public string DefaultBrandingColor
        {
            get { return defaultBrandingColor; }
        }

        public string CorpHomePageURL
        {
            get { return corpHomePageURL; }
            set { corpHomePageURL = value; }
        }

        public string CorpLogoURL
        {
            get { return corpLogoURL; }
            set { corpLogoURL = value; }
        }

        /// <summary>
        /// The getter returns this layer's field. The setter rejects null with ArgumentException
        /// and casts to CustomText, so any other ICustomText implementation throws
        /// InvalidCastException, while subclasses of CustomText are accepted.
        /// </summary>
        public virtual ICustomText CustomisedText
        {
            get { return customisedText; }
            set
            {
                if (value == null)
                {
                    throw new ArgumentException();
                }

                customisedText = (CustomText)value;
            }
        }
    }

    //Implements IBrandingConfiguration45 
    internal class BrandingConfiguration45 : BrandingConfiguration, IBrandingConfiguration45
    {
        /// <summary>
        /// Adds a site-logo flag, which starts true, and replaces the custom text object with a
        /// CustomText45.
        /// </summary>
        internal const bool defaultDisplaySiteLogo = true;
        private bool displaySiteLogo;
        /// <summary>
        /// Separate from the base class's private customisedText. The base constructor's CustomText
        /// stays in that field, while the override below reads and writes only this one.
        /// </summary>
        private CustomText45 customisedText;
   
        /// <summary>
        /// The base constructor has already filled every inherited default before these two
        /// assignments run.
        /// </summary>
        public BrandingConfiguration45()
        {
            displaySiteLogo = defaultDisplaySiteLogo;
            customisedText = new CustomText45();
        }

        public bool DisplaySiteLogo
        {
            get { return displaySiteLogo; }
            set { displaySiteLogo = value; }
        }

        /// <summary>
        /// The setter casts to CustomText45, so a plain CustomText now throws InvalidCastException,
        /// while a CustomText50 passes because it derives from CustomText45. Null still throws
        /// ArgumentException, and the base setter is not called, so the base field is left as it
        /// was.
        /// </summary>
        public override ICustomText CustomisedText
        {
            get { return customisedText; }
            set
            {
                if (value == null)
                {
                    throw new ArgumentException();
                }

                customisedText = (CustomText45)value;
            }
        }
    }

    //Implements IBrandingConfiguration50 
    internal class BrandingConfiguration50 : BrandingConfiguration45, IBrandingConfiguration50
    {
        internal const bool defaultDisplayBrandingImage = true;
        internal const bool defaultDisplayContentBgImage = true;
        internal const bool defaultDisplayNavCurrentLinkBgImage = true;
        internal const bool defaultDisplayNavLinkBgImage = true;
        
        internal const string defaultBrandingImageURL = "../media/HeaderBlack.gif";
        internal const string defaultContentBgImage = "../media/CenterBlueBkg.jpg";
        internal const string defaultContentBgColor = "#003C96";
        internal const string defaultContentFontColor = "#FFFFFF"; 
        internal const string defaultNavCurrentLinkBgColor = "#52ACEE";
        internal const string defaultNavCurrentLinkFontColor = "#FFFFFF"; 
        internal const string defaultNavCurrentLinkBgImage = "../media/NavCurrentBarLink.gif";
        internal const string defaultNavLinkBgColor = "#3D3D3D";
        internal const string defaultNavLinkFontColor = "#FFFFFF";
        internal const string defaultNavLinkBgImage = "../media/NavBarLink.gif";
        internal const string defaultBrandingColor50 = "#000000";
        internal const string defaultHeadingImageURL = "../media/ObrotroLogoHeader.gif";
        internal const string defaultCompactHeaderImageURL = "../media/ObrotroLogo.gif";
     
        private string compactHeaderImageURL;
        private string headingHomePageURL;
        
        private bool displayBrandingImage;
        private string brandingImageURL;
       
        private bool displayContentBgImage;
        private string contentBgImage;
        private string contentBgColor;
        private string contentFontColor;
      
        private string navCurrentLinkFontColor;
        private string navCurrentLinkBgColor;
        private bool displayNavCurrentLinkBgImage;
        private string navCurrentLinkBgImageURL;
       
        private string navLinkFontColor;
        private string navLinkBgColor;
        private bool displayNavLinkBgImage;
        private string navLinkBgImageURL;
        private CustomText50 customisedText;    
        /// <summary>
        /// Runs after BrandingConfiguration45's constructor, so the inherited values are already
        /// set. The first two assignments change brandingColor from "#666699" to "#000000" and
        /// headingImageURL from null to the header image path. The remaining lines set this class's
        /// own fields, where only headingHomePageURL starts null.
        /// </summary>
        public BrandingConfiguration50()
        {
            //set default values
            brandingColor = defaultBrandingColor50;
            headingImageURL = defaultHeadingImageURL;            
            compactHeaderImageURL = defaultCompactHeaderImageURL;
            headingHomePageURL = null;

            displayBrandingImage = defaultDisplayBrandingImage;
            brandingImageURL = defaultBrandingImageURL;
            
            displayContentBgImage = defaultDisplayContentBgImage;            
            contentBgImage = defaultContentBgImage;
            contentBgColor = defaultContentBgColor;
            contentFontColor = defaultContentFontColor;
            
            navCurrentLinkFontColor = defaultNavCurrentLinkFontColor;
            navCurrentLinkBgColor = defaultNavCurrentLinkBgColor;
            // Sets the plain nav link flag from defaultDisplayNavLinkBgImage. The current-link
            // flag is set further down among the nav link lines, so a change to either default
            // must follow the field name, not the grouping.
            displayNavLinkBgImage = defaultDisplayNavLinkBgImage;
            navCurrentLinkBgImageURL = defaultNavCurrentLinkBgImage;
          
            navLinkFontColor = defaultNavLinkFontColor;
            navLinkBgColor = defaultNavLinkBgColor;
            displayNavCurrentLinkBgImage = defaultDisplayNavCurrentLinkBgImage;
            navLinkBgImageURL = defaultNavLinkBgImage;
            customisedText = new CustomText50();
        }

        public string CompactHeaderImageURL
        {
            get { return compactHeaderImageURL; }
            set { compactHeaderImageURL = value; }
        }
        
        public string HeadingHomePageURL
        {
            get { return headingHomePageURL; }
            set { headingHomePageURL = value; }
        }

        /// <summary>
        /// Each Display... flag pairs with an image URL, but the two are stored independently, so
        /// turning a flag off leaves its URL unchanged.
        /// </summary>
        public bool DisplayBrandingImage
        {
            get { return displayBrandingImage; }
            set { displayBrandingImage = value; }
        }
        
        public string BrandingImageURL
        {
            get { return brandingImageURL; }
            set { brandingImageURL = value; }
        }

        public bool DisplayContentBgImage
        {
            get { return displayContentBgImage; }
            set { displayContentBgImage = value; }
        }

        /// <summary>
        /// Holds an image path like the ...URL properties, starting at
        /// "../media/CenterBlueBkg.jpg".
        /// </summary>
        public string ContentBgImage
        {
            get { return contentBgImage; }
            set { contentBgImage = value; }
        }
          
        public string ContentBgColor
        {
            get { return contentBgColor; }
            set { contentBgColor = value; }
        }
        
        public string ContentFontColor
        {
            get { return contentFontColor; }
            set { contentFontColor = value; }
        }
        
        public string NavCurrentLinkFontColor
        {
            get { return navCurrentLinkFontColor; }
            set { navCurrentLinkFontColor = value; }
        }
        
        public string NavCurrentLinkBgColor
        {
            get { return navCurrentLinkBgColor; }
            set { navCurrentLinkBgColor = value; }
        }
        

        public bool DisplayNavCurrentLinkBgImage
        {
            get { return displayNavCurrentLinkBgImage; }
            set { displayNavCurrentLinkBgImage = value; }
        }

        public string NavCurrentLinkBgImageURL
        {
            get { return navCurrentLinkBgImageURL; }
            set { navCurrentLinkBgImageURL = value; }
        }

        public string NavLinkFontColor
        {
            get { return navLinkFontColor; }
            set { navLinkFontColor = value; }
        }

        public string NavLinkBgColor
        {
            get { return navLinkBgColor; }
            set { navLinkBgColor = value; }
        }

        public bool DisplayNavLinkBgImage
        {
            get { return displayNavLinkBgImage; }
            set { displayNavLinkBgImage = value; }
        }

        public string NavLinkBgImageURL
        {
            get { return navLinkBgImageURL; }
            set { navLinkBgImageURL = value; }
        }
        
        /// <summary>
        /// Has the same body as the base property: both read and write the inherited protected
        /// headingImageURL, whose default this class's constructor replaces.
        /// </summary>
        public override string HeadingImageURL
        {
            get{ return headingImageURL; }
            set { headingImageURL = value; }
        }

        /// <summary>
        /// Requires a CustomText50 or a subclass of it: a CustomText or CustomText45 throws
        /// InvalidCastException and null throws ArgumentException. The customisedText fields of
        /// BrandingConfiguration45 and BrandingConfiguration keep the objects their constructors
        /// made.
        /// </summary>
        public override ICustomText CustomisedText
        {
            get { return customisedText; }

            set
            {
                if (value == null)
                {
                    throw new ArgumentException();
                }

                customisedText = (CustomText50)value;
            }
        }
    }

}
