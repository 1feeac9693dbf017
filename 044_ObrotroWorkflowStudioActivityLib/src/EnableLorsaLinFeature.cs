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
    using DisplayNameAttribute = Obrotro.WorkflowStudio.Common.DisplayNameAttribute;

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
        /// Sets the default activity name and is called from the constructor.
        /// </summary>
        private void InitializeComponent()
        {
            this.Name = "enableLorsaLinFeature";
        }

        /// <summary>
        /// The registered name must stay "FeatureName" to match the CLR property, because
        /// LocalUtilities.GetFriendlyName finds the property by this name.
        /// </summary>
        public static DependencyProperty FeatureNameProperty = DependencyProperty.Register("FeatureName", typeof(List <string>), typeof(EnableLorsaLinFeature));

        /// <summary>
        /// Mapped to the cmdlet parameter FeatureList as a Multiple parameter, unlike the Single
        /// parameters used elsewhere, and edited through multiSelectEditor.
        /// </summary>
        [BrowsableAttribute(true)]
        [LocCategory("Parameters", typeof(EnableLorsaLinFeature))]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [CTXPSParameterInfo("FeatureList", AttributeType = CTXPSParameterInfoAttribute.CTXAttributeType.Multiple)]
        [LocDisplayName("PropName_EnableLorsaLinFeature_FeatureName", typeof(EnableLorsaLinFeature))]
        [LocDescription("PropDesc_EnableLorsaLinFeature_FeatureName", typeof(EnableLorsaLinFeature))]
        [Editor(typeof(Obrotro.WorkflowStudio.ActivityLibrary.CustomPropertyEditors.multiSelectEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public List<string> FeatureName
        {
            get
            {
                // Returns null until a list is set. The cast fails if something other than a
                // List<string> was stored.
                return ((List<string>)(base.GetValue(EnableLorsaLinFeature.FeatureNameProperty)));
            }
            set
            {
                base.SetValue(EnableLorsaLinFeature.FeatureNameProperty, value);
            }
        }

        #region implicit candidate list

        /// <summary>
        /// Hidden from the property grid. A new list is built on every get, so changes a caller
        /// makes to the returned list are not kept, and the entries always come back in the order
        /// below.
        /// </summary>
        [Browsable(false)]
        public List<string> FeatureList
        {
            get
            {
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
     
        public EnableLorsaLinFeature()
        {
            InitializeComponent();
        }
    }

    #region Activity Validator

    /// <summary>
    /// A custom activity valiator
    /// </summary>
    public class EnableLorsaLinFeatureValidator : ActivityValidator
    {        
        public override ValidationErrorCollection Validate(ValidationManager manager, object obj)
        {
            ValidationErrorCollection errs = new ValidationErrorCollection();            
            EnableLorsaLinFeature callingActivity = obj as EnableLorsaLinFeature;

            if (callingActivity != null)
            {
                // Only activities already placed in a workflow are checked.
                if (callingActivity.Parent != null)
                {
                    //Check Connection Binding exists and is associated with connect to device
                    if (!GlobalUtilities.DependentActivityValidates(callingActivity, Obrotro.WorkflowStudio.ActivityLibrary.LorsaLin.EnableLorsaLinFeature.LorsaLinConnectionProperty.Name, typeof(Obrotro.WorkflowStudio.ActivityLibrary.LorsaLin.LorsaLinActivityBase)))
                    {
                        // Format gets no arguments here, so this resource text must contain no
                        // placeholders.
                        errs.Add(new ValidationError(string.Format(Obrotro.WorkflowStudio.ActivityLibrary.LorsaLin.Properties.Resources.ERR_NoConnectToDeviceActivity), 101, false, Obrotro.WorkflowStudio.ActivityLibrary.LorsaLin.EnableLorsaLinFeature.LorsaLinConnectionProperty.Name));
                    }
                    else if (!GlobalUtilities.BindingValidates(callingActivity, Obrotro.WorkflowStudio.ActivityLibrary.LorsaLin.EnableLorsaLinFeature.LorsaLinConnectionProperty) && !GlobalUtilities.OnlyOneDependentActivityValidates(callingActivity, Obrotro.WorkflowStudio.ActivityLibrary.LorsaLin.EnableLorsaLinFeature.LorsaLinConnectionProperty.Name, typeof(Obrotro.WorkflowStudio.ActivityLibrary.LorsaLin.LorsaLinActivityBase)))
                    {
                        // This is a warning (true), raised only when the connection property is
                        // not validly bound and OnlyOneDependentActivityValidates fails.
                        errs.Add(new ValidationError(string.Format(Obrotro.WorkflowStudio.ActivityLibrary.LorsaLin.Properties.Resources.ERR_MultipleConnectToDeviceActivity, Obrotro.WorkflowStudio.Common.GlobalUtilities.GetPropertyDisplayName(callingActivity, Obrotro.WorkflowStudio.ActivityLibrary.LorsaLin.EnableLorsaLinFeature.LorsaLinConnectionProperty.Name)), 101, true, Obrotro.WorkflowStudio.ActivityLibrary.LorsaLin.EnableLorsaLinFeature.LorsaLinConnectionProperty.Name));
                    }
                                         
                    //Check Connection Binding exists and is associated with connect to device
                    if (!GlobalUtilities.OptionalBindingValidates(callingActivity, Obrotro.WorkflowStudio.ActivityLibrary.LorsaLin.EnableLorsaLinFeature.LorsaLinConnectionProperty))
                    {
                        // Independent of the checks above, so both this error and the
                        // missing-device error can appear together.
                        errs.Add(new ValidationError(string.Format(Obrotro.WorkflowStudio.ActivityLibrary.LorsaLin.Properties.Resources.ERR_InvalidConnectionBinding, Obrotro.WorkflowStudio.Common.GlobalUtilities.GetPropertyDisplayName(callingActivity, Obrotro.WorkflowStudio.ActivityLibrary.LorsaLin.EnableLorsaLinFeature.LorsaLinConnectionProperty.Name)), 101, false, Obrotro.WorkflowStudio.ActivityLibrary.LorsaLin.EnableLorsaLinFeature.LorsaLinConnectionProperty.Name));
                    }

                    ActivityUtilities.LocalUtilities.ValidateStopOnError(callingActivity, ref errs);
                }
            }

            return errs;
        }
    }
    #endregion
}
