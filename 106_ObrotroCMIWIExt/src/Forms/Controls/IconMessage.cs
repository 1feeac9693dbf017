/*
 * A user control that shows a small icon next to a multi-line message label, for error,
 * information or warning messages. A static table loads the three small icons once. Each time an
 * icon is applied, the control makes its own bitmap copy with ToBitmap, and the Icon setter
 * disposes the image it replaces. The control hides itself whenever it is disabled.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;

using Obrotro.CMI.WIExt.Resources;
using Obrotro.WinFormsControls.Forms;

namespace Obrotro.CMI.WIExt.Forms.Controls
{
   public class IconMessage : UserControl
   {
      /// <summary>
      /// The static constructor runs before any instance is created, so the table is ready even for
      /// the argument built in a constructor chain.
      /// </summary>
      static IconMessage()
      {
         m_IconMap = new Dictionary<IconType, Icon>();
         m_IconMap.Add(IconType.Error, IconLibrary.GetSmallIcon(IconLibrary.ImageID.Error, false));
         m_IconMap.Add(IconType.Information, IconLibrary.GetSmallIcon(IconLibrary.ImageID.Information, false));
         m_IconMap.Add(IconType.Warning, IconLibrary.GetSmallIcon(IconLibrary.ImageID.Warning, false));
      }

      public IconMessage()
      {
         InitializeComponent();
         // set initial icon.
         this.Icon = m_IconMap[IconType.Information].ToBitmap();
      }

      /// <summary>
      /// The bitmap is built before the chained constructors run. this() first shows the
      /// Information icon, and that image is then replaced and disposed.
      /// </summary>
      public IconMessage(IconType icon, string message) : this(m_IconMap[icon].ToBitmap(), message)
      {
      }

      public IconMessage(Image icon, string message) : this()
      {
         this.Icon = icon;
         this.u_InfoLabel.UText = message;
      }

      [Description("Message text")]
      [Category("Appearance")]
      [DefaultValue("Message")]
      [Localizable(true)]
      [EditorAttribute(typeof(System.ComponentModel.Design.MultilineStringEditor), typeof(System.Drawing.Design.UITypeEditor))]
      public string Message
      {
         get { return this.u_InfoLabel.UText; }
         set { this.u_InfoLabel.UText = value; }
      }

      public enum IconType
      {
         Error, Information, Warning
      }

      [Description("Icon to display"), Category("Appearance"), DefaultValue(IconType.Information)]
      public IconType InfoIcon  
      {
         get { return m_IconType; }
         set 
         {
            m_IconType = value;
            this.Icon = m_IconMap[m_IconType].ToBitmap();
         }
      }

      [Browsable(false)]
      [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
      public Image Icon
      {
         get { return this.u_Icon.Image; }
         set 
         {
            // Whatever image is set becomes the control's to dispose. The replaced image is
            // disposed, so a caller must not reuse it after setting a new one.
            Image oldIcon = u_Icon.Image;
            u_Icon.Image = value; 
            if( oldIcon != null )
               oldIcon.Dispose();                    
         }
      }

      protected override void OnEnabledChanged(EventArgs e)
      {
         base.OnEnabledChanged(e);
         // Visibility follows Enabled, so disabling the control hides it.
         this.Visible = this.Enabled;
      }

      protected override void Dispose(bool disposing)
      {
         if (disposing)
         {
            if (components != null)
               components.Dispose();
            // Setting null disposes the image the control is still holding.
            Icon = null;
         }
         
         base.Dispose(disposing);
      }

      #region Component Designer generated code
      private void InitializeComponent()
      {
         System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(IconMessage));
         this.u_Icon = new System.Windows.Forms.PictureBox();
         this.u_InfoLabel = new Obrotro.WinFormsControls.Forms.TLabel();
         ((System.ComponentModel.ISupportInitialize)(this.u_Icon)).BeginInit();
         this.SuspendLayout();
         // 
         // u_Icon
         // 
         resources.ApplyResources(this.u_Icon, "u_Icon");
         this.u_Icon.Name = "u_Icon";
         this.u_Icon.TabStop = false;
         // 
         // u_InfoLabel
         // 
         this.u_InfoLabel.AccessibleName = null;
         resources.ApplyResources(this.u_InfoLabel, "u_InfoLabel");
         this.u_InfoLabel.BackColor = System.Drawing.SystemColors.Control;
         this.u_InfoLabel.LinkArea = new System.Windows.Forms.LinkArea(0, 0);
         this.u_InfoLabel.MultiLine = true;
         this.u_InfoLabel.Name = "u_InfoLabel";
         this.u_InfoLabel.TruncatedToolTipText = null;
         this.u_InfoLabel.UnTruncatedToolTipText = null;
         // 
         // IconMessage
         // 
         resources.ApplyResources(this, "$this");
         this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
         this.Controls.Add(this.u_InfoLabel);
         this.Controls.Add(this.u_Icon);
         this.Name = "IconMessage";
         ((System.ComponentModel.ISupportInitialize)(this.u_Icon)).EndInit();
         this.ResumeLayout(false);
      }
      #endregion
      
      /// <summary>
      /// The icons in this table are shared by every instance and only copied from, never given out
      /// directly.
      /// </summary>
      private static Dictionary<IconType, Icon> m_IconMap;

      private IconType m_IconType = IconType.Information;

      private IContainer components;
      private PictureBox u_Icon;
      private TLabel u_InfoLabel;
   }
}
