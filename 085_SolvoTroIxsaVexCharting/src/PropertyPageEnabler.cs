/*
 * Holds the run-time choices for a chart's property pages: a flag for each of ten pages, which
 * context menu items to offer and which page to open first. Each value is a grid property marked
 * NotifyParentProperty, so an edit is reported through the owning property. SerializeToElement
 * writes the twelve values as sibling elements, and SerializeFromElement reads them back by name
 * in the same fixed sequence. Both methods swallow every exception, so a failed write or read
 * stops partway and the caller gets no signal.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Imaging;
using System.Drawing.Design;
using System.Xml;

using SolvoTro.IxsaVex.Charting;

namespace SolvoTro.IxsaVex.Charting
{
	/// <summary>
	/// Specifies which property pages and context menu items are available at run-time.
	/// </summary>
	[TypeConverter(typeof(PropertyPageEnablerConverter))]
	[Description("Expand to see possible property pages.")]
	[Browsable(true)]
	public class PropertyPageEnabler : PropertyObject
	{
		/// <summary>
		/// These initializers must equal each property's DefaultValue attribute, because the
		/// property grid and designer serialization compare against the attribute to decide whether
		/// a value has been changed.
		/// </summary>
		internal ContextMenuItem propContextMenuItems = ContextMenuItem.Both;
		internal PropertyPage propStartingPropertyPage = PropertyPage.Series;
		internal bool propDisplayAboutPage = true;
		internal bool propDisplayAnnotationPage = true;
		internal bool propDisplayAxisPage = true;
		internal bool propDisplayGalleryPage = true;
		internal bool propDisplayLegendPage = true;
		internal bool propDisplayQuickLayoutPage = true;
		internal bool propDisplaySeriesPage = true;
		internal bool propDisplayTitlePage = true;
		internal bool propDisplaySystemPage = true;
		internal bool propDisplay3DPage = true;

		/// <summary>
		/// NotifyParentProperty makes a change here refresh the parent property's row in the grid.
		/// </summary>
		[Description("Specifies which context menu items to use at run-time.")]
		[Browsable(true), NotifyParentPropertyAttribute(true), DefaultValue(ContextMenuItem.Both)]
		public ContextMenuItem ContextMenuItems {
			get {
				return propContextMenuItems;
			}
			set {
				propContextMenuItems = value;
			}
		}

		[Description("Specifies the property page to initially display when used at run-time."), DefaultValue(PropertyPage.Series)]
		[Browsable(true), NotifyParentPropertyAttribute(true)]
		public PropertyPage StartingPropertyPage {
			get {
				return propStartingPropertyPage;
			}
			set {
				propStartingPropertyPage = value;
			}
		}

		[Description("Indicates if we should display the About page at run-time."), DefaultValue(true)]
		[Browsable(true), NotifyParentPropertyAttribute(true)]
		public bool DisplayAboutPage {
			get {
				return propDisplayAboutPage;
			}
			set {
				propDisplayAboutPage = value;
			}
		}
		[Description("Indicates if we should display the Annotation page at run-time."), DefaultValue(true)]
		[Browsable(true), NotifyParentPropertyAttribute(true)]
		public bool DisplayAnnotationPage {
			get {
				return propDisplayAnnotationPage;
			}
			set {
				propDisplayAnnotationPage = value;
			}
		}
		[Description("Indicates if we should display the Axis page at run-time."), DefaultValue(true)]
		[Browsable(true), NotifyParentPropertyAttribute(true)]
		public bool DisplayAxisPage {
			get {
				return propDisplayAxisPage;
			}
			set {
				propDisplayAxisPage = value;
			}
		}
		[Description("Indicates if we should display the Gallery page at run-time."), DefaultValue(true)]
		[Browsable(true), NotifyParentPropertyAttribute(true)]
		public bool DisplayGalleryPage {
			get {
				return propDisplayGalleryPage;
			}
			set {
				propDisplayGalleryPage = value;
			}
		}
		[Description("Indicates if we should display the Legend page at run-time."), DefaultValue(true)]
		[Browsable(true), NotifyParentPropertyAttribute(true)]
		public bool DisplayLegendPage {
			get {
				return propDisplayLegendPage;
			}
			set {
				propDisplayLegendPage = value;
			}
		}
		[Description("Indicates if we should display the Quick Layout page at run-time."), DefaultValue(true)]
		[Browsable(true), NotifyParentPropertyAttribute(true)]
		public bool DisplayQuickLayoutPage {
			get {
				return propDisplayQuickLayoutPage;
			}
			set {
				propDisplayQuickLayoutPage = value;
			}
		}
		[Description("Indicates if we should display the Series page at run-time."), DefaultValue(true)]
		[Browsable(true), NotifyParentPropertyAttribute(true)]
		public bool DisplaySeriesPage {
			get {
				return propDisplaySeriesPage;
			}
			set {
				propDisplaySeriesPage = value;
			}
		}
		[Description("Indicates if we should display the Title page at run-time."), DefaultValue(true)]
		[Browsable(true), NotifyParentPropertyAttribute(true)]
		public bool DisplayTitlePage {
			get {
				return propDisplayTitlePage;
			}
			set {
				propDisplayTitlePage = value;
			}
		}
		[Description("Indicates if we should display the System page at run-time."), DefaultValue(true)]
		[Browsable(true), NotifyParentPropertyAttribute(true)]
		public bool DisplaySystemPage {
			get {
				return propDisplaySystemPage;
			}
			set {
				propDisplaySystemPage = value;
			}
		}
		[Description("Indicates if we should display the 3D page at run-time."), DefaultValue(true)]
		[Browsable(true), NotifyParentPropertyAttribute(true)]
		public bool Display3DPage {
			get {
				return propDisplay3DPage;
			}
			set {
				propDisplay3DPage = value;
			}
		}

		/// <summary>
		/// Every setting starts from its field initializer, so a new instance shows all ten pages,
		/// offers ContextMenuItem.Both and opens on the Series page.
		/// </summary>
		public PropertyPageEnabler()
		{
		}

		/// <summary>
		/// The element order written here must match the order in SerializeFromElement, because
		/// ReadElementString expects the named element to come next.
		/// </summary>
		protected override void SerializeToElement(XmlTextWriter writer, TemplateFlags flags)
		{
			try {
				// The written order is not the declaration order: Series comes before Title, and
				// Legend and Quick Layout follow 3D. A new setting should go at the end of both
				// this list and the one in SerializeFromElement.
				writer.WriteElementString("displayAboutPage", propDisplayAboutPage.ToString());
				writer.WriteElementString("displayAnnotationPage", propDisplayAnnotationPage.ToString());
				writer.WriteElementString("displayAxisPage", propDisplayAxisPage.ToString());
				writer.WriteElementString("displayGalleryPage", propDisplayGalleryPage.ToString());
				writer.WriteElementString("displaySeriesPage", propDisplaySeriesPage.ToString());
				writer.WriteElementString("displayTitlePage", propDisplayTitlePage.ToString());
				writer.WriteElementString("displaySystemPage", propDisplaySystemPage.ToString());
				writer.WriteElementString("display3DPage", propDisplay3DPage.ToString());
				writer.WriteElementString("displayLegendPage", propDisplayLegendPage.ToString());
				writer.WriteElementString("displayQuickLayoutPage", propDisplayQuickLayoutPage.ToString());
				// Enum values are written by member name, for example Both or Series, and Boolean
				// values as True or False.
				writer.WriteElementString("contextMenuItems", propContextMenuItems.ToString());
				writer.WriteElementString("startingPropertyPage", propStartingPropertyPage.ToString());
			} catch(Exception) {
			}
		}

		/// <summary>
		/// The reader must be positioned at the displayAboutPage element, because ReadElementString
		/// skips whitespace but then checks the name of the next element.
		/// </summary>
		protected override void SerializeFromElement(XmlTextReader reader, TemplateFlags flags)
		{
			try {
				// ReadElementString throws when the next element has another name, and the catch
				// below ends the read there. For example, if displayLegendPage is absent, the call
				// for it meets displayQuickLayoutPage and throws. Legend, Quick Layout, context
				// menu and starting page then keep their previous values, while the eight fields
				// before them stay as read.
				propDisplayAboutPage = Boolean.Parse(reader.ReadElementString("displayAboutPage"));
				propDisplayAnnotationPage = Boolean.Parse(reader.ReadElementString("displayAnnotationPage"));
				propDisplayAxisPage = Boolean.Parse(reader.ReadElementString("displayAxisPage"));
				propDisplayGalleryPage = Boolean.Parse(reader.ReadElementString("displayGalleryPage"));
				propDisplaySeriesPage = Boolean.Parse(reader.ReadElementString("displaySeriesPage"));
				propDisplayTitlePage = Boolean.Parse(reader.ReadElementString("displayTitlePage"));
				propDisplaySystemPage = Boolean.Parse(reader.ReadElementString("displaySystemPage"));
				propDisplay3DPage = Boolean.Parse(reader.ReadElementString("display3DPage"));
				propDisplayLegendPage = Boolean.Parse(reader.ReadElementString("displayLegendPage"));
				propDisplayQuickLayoutPage = Boolean.Parse(reader.ReadElementString("displayQuickLayoutPage"));
				// Case is ignored, so both and Both give the same member; an unknown name throws
				// and leaves this field and the starting page unchanged.
				propContextMenuItems = (ContextMenuItem)Enum.Parse(typeof(ContextMenuItem), reader.ReadElementString("contextMenuItems"), true);
				propStartingPropertyPage = (PropertyPage)Enum.Parse(typeof(PropertyPage), reader.ReadElementString("startingPropertyPage"), true);
			} catch (Exception) {
			}
		}

	}  // End class PropertyPageEnabler

}
