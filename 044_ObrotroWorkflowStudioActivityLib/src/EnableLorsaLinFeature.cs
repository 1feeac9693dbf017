/*
 * Defines a designer activity that holds the list of features for the Enable-LorsaLin.Feature
 * cmdlet named in its class attributes. The chosen features are kept in a workflow dependency
 * property. A hidden read-only property returns a fixed set of 24 feature labels. The constructor
 * gives each new instance a default name, and the class has no execution logic of its own.
 */
namespace Obrotro.WorkflowStudio.ActivityLibrary.LorsaLin
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Workflow.ComponentModel;
    using System.Workflow.ComponentModel.Compiler;
    using System.Workflow.ComponentModel.Serialization;
    using Obrotro.WorkflowStudio.ActivityLibrary.ActivityUtilities;
    using Obrotro.WorkflowStudio.Cmdlets.LorsaLin;
    using Obrotro.WorkflowStudio.Common;
    using Obrotro.WorkflowStudio.CustomActivities.Designers;
    using Obrotro.WorkflowStudio.CustomActivities.Editors;
    using Obrotro.WorkflowStudio.User;

    /// <summary>
    /// This activity runs Enable-LorsaLin.Feature from LorsaLinPSSnapIn with the features
    /// selected in FeatureName.
    /// </summary>
    [ActivityValidator(typeof(EnableLorsaLinFeatureValidator))]
    [ActivityReferenceAssemblies("Obrotro.WorkflowStudio.Cmdlets.LorsaLin, Version=1.0.0.0, Culture=neutral, PublicKeyToken=d36db2274fdf6706")]
    [BaseActivityDesignerAttribute(ImageResourceName = "Resources.000_EnableLorsaLinFeature_h32bit_32.png", AssemblyType = typeof(EnableLorsaLinFeature))]
    [Designer(typeof(BaseActivityDesigner))]
    [System.Drawing.ToolboxBitmap(typeof(EnableLorsaLinFeature), "Resources.000_EnableLorsaLinFeature_h32bit_16.png")]
    [CTXPSCmdletInfo("Enable-LorsaLin.Feature", "LorsaLinPSSnapIn")]
    [LocDescription("ActivityDesc_EnableLorsaLinFeature", typeof(EnableLorsaLinFeature))]
    [ActivityTreePath("ActivityTreePath_LorsaLin_Configuration_NS", typeof(EnableLorsaLinFeature))]
    [LocDisplayName("ActivityName_EnableLorsaLinFeature", typeof(EnableLorsaLinFeature))]
    public class EnableLorsaLinFeature : LorsaLinActivityBase
    {       
        #region Parameter Property Definitions
        /// <summary>
        /// Gives the activity its default name. The constructor calls this, so every new instance
        /// starts as "enableLorsaLinFeature" until the name is changed.
        /// </summary>
        private void InitializeComponent()
        {
            this.Name = "enableLorsaLinFeature";
        }

        /// <summary>
        /// Backing store for FeatureName, registered against this class with the type
        /// List&lt;string&gt;. The wrapper property below reads and writes the value only through
        /// this field.
        /// </summary>
        public static DependencyProperty FeatureNameProperty = DependencyProperty.Register("FeatureName", typeof(List <string>), typeof(EnableLorsaLinFeature));

        /// <summary>
        /// Holds the selected features. CTXPSParameterInfo gives it the name "FeatureList" with the
        /// StringList attribute type, and multiSelectEditor is its design-time editor.
        /// </summary>
        [BrowsableAttribute(true)]
        [LocCategory("Parameters", typeof(EnableLorsaLinFeature))]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [CTXPSParameterInfo("FeatureList", AttributeType = CTXPSParameterInfoAttribute.GALRETIAAttributeType.StringList)]
        [LocDisplayName("PropName_EnableLorsaLinFeature_FeatureName", typeof(EnableLorsaLinFeature))]
        [LocDescription("PropDesc_EnableLorsaLinFeature_FeatureName", typeof(EnableLorsaLinFeature))]
        [Editor(typeof(Obrotro.WorkflowStudio.ActivityLibrary.CustomPropertyEditors.multiSelectEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public List<string> FeatureName
        {
            get
            {
                // Casts the stored object back to List<string>. This works because the setter
                // below only accepts that type.
                return ((List<string>)(base.GetValue(EnableLorsaLinFeature.FeatureNameProperty)));
            }
            set
            {
                base.SetValue(EnableLorsaLinFeature.FeatureNameProperty, value);
            }
        }

        #region implicit candidate list

        /// <summary>
        /// Browsable(false) hides this property from the property grid. It has no setter and no
        /// backing dependency property, so nothing stored on the activity can change what it
        /// returns.
        /// </summary>
        [Browsable(false)]
        public List<string> FeatureList
        {
            get
            {
                // Builds a new list on every read. A caller that adds or removes items changes
                // only its own copy, and each read returns the same 24 labels in this order.
                List<string> result = new List<string>();
                result.Add("Web Logging");
                result.Add("Surge Protection");
                result.Add("Load Balancing");
                result.Add("Content Switching");
                result.Add("Cache Redirection");
                result.Add("Sure Connect");
                result.Add("Compression Control");
                result.Add("Priority Queuing");
                result.Add("SSL Offloading");
                result.Add("Global Server Load Balancing");
                result.Add("Http DoS Protection");
                result.Add("Content Filtering");
                result.Add("Integrated Caching");
                result.Add("SSL VPN");
                result.Add("AAA");
                result.Add("OSPF Routing");
                result.Add("RIP Routing");
                result.Add("BGP Routing");
                result.Add("Rewrite");
                result.Add("IPv6 protocol translation");
                result.Add("Application Firewall");
                result.Add("Responder");
                result.Add("HTML Injection");
                result.Add("LorsaLin Push");
                return result;
            }
        }
        #endregion

        #endregion
     
        /// <summary>
        /// Calls InitializeComponent, so the default Name is already set when construction
        /// finishes.
        /// </summary>
        public EnableLorsaLinFeature()
        {
            InitializeComponent();
        }
    }

}
