/*
 * Declares a workflow activity for the Get-XAAccount cmdlet that takes application objects as
 * input and exposes account objects as output. Both the Input and Output properties defer storage
 * to the base class and mostly add designer attributes to it. The Output setter also removes
 * duplicates before storing: when it receives a Collection<PSObject>, only the first object for
 * each distinct ToString() text is kept. The activity validator is supplied by
 * GetXAApplicationAccountsValidator, declared elsewhere.
 */
namespace Obrotro.WorkflowStudio.Activities.XenAppActivityLibrary {
    using Obrotro.WorkflowStudio.CustomActivities.Designers;
    using Obrotro.WorkflowStudio.CustomActivities.Editors;
    using Obrotro.WorkflowStudio.Common;
    using Obrotro.WorkflowStudio.User;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Drawing;
    using System.Drawing.Design;
    using System.Management.Automation;
    using System.Management.Automation.Runspaces;
    using System.Workflow.Activities;
    using System.Workflow.ComponentModel;
    using System.Workflow.ComponentModel.Compiler;
    using System.Workflow.ComponentModel.Design;
    using System.Workflow.ComponentModel.Serialization;
    using System.Workflow.Runtime;
    
    
    // $End-Import$
    
    #region GetXAApplicationAccount Class
    [BaseActivityDesigner(ImageResourceName = "Resources.000_GetApplicationAccount_h32bit_32.png", AssemblyType=typeof(GetXAApplicationAccounts))]
    [CTXPSCmdletInfo("Get-XAAccount", "Obrotro.XenApp.Commands")]
    [ActivityValidator(typeof(GetXAApplicationAccountsValidator))]
    [ToolboxBitmap(typeof(GetXAApplicationAccounts), "Resources.000_GetApplicationAccount_h32bit_16.png")]
    [Designer(typeof(BaseActivityDesigner))]
    [LocDisplayName("DisplayName_GetApplicationAccounts", typeof(GetXAApplicationAccounts))]
    [LocDescription("Description_GetApplicationAccounts", typeof(GetXAApplicationAccounts))]
    [ActivityTreePath("ActivityTreePath", typeof(GetXAApplicationAccounts))]
    public class GetXAApplicationAccounts : XenAppActivityBase {
        
        #region GetXAApplicationAccount Constructors
        /// <summary>
        /// InitializeComponent runs here, so every new instance starts with the default activity
        /// name it sets.
        /// </summary>
        public GetXAApplicationAccounts() {
            // $Start-InitializeComponent$
            this.InitializeComponent();
            // $End-InitializeComponent$
        }
        #endregion
        
        #region GetXAApplicationAccount Properties
        /// <summary>
        /// The override only passes through to base.Input. Its attributes declare the bindable type
        /// as an XAApplication array and make the property visible, which XenAppActivityBase
        /// otherwise hides with Browsable(false).
        /// </summary>
        [LocDisplayName("PropDisplayName_Applications", typeof(GetXAApplicationAccounts))]
        [BindTypes(typeof(Obrotro.XenApp.Commands.XAApplication[]))]
        [LocCategory("PropParameters", typeof(GetXAApplicationAccounts))]
        [Browsable(true)]
        [LocDescription("PropDescription_Applications", typeof(GetXAApplicationAccounts))]
        public override object Input {
            get {
                return base.Input;
            }
            set {
                base.Input = value;
            }
        } // end-property Input
        
        /// <summary>
        /// The value is read from the OutputListProperty dependency property declared on
        /// PSActivityBase and cast to List&lt;PSObject&gt;, so that property must hold that type or
        /// be unset.
        /// </summary>
        public override List<PSObject> OutputList {
            get {
                return ((List<PSObject>)(GetValue(PSActivityBase.OutputListProperty)));
            }
        } // end-property OutputList
        
        public override Collection<PSObject> OutputCollection {
            get {
                return ((Collection<PSObject>)(GetValue(PSActivityBase.OutputCollectionProperty)));
            }
        } // end-property OutputCollection
        /// <summary>
        /// ReadOnly(true) stops the property grid from editing the value, while Output() and
        /// BindTypes let other activities bind to it as XAAccount data.
        /// </summary>
        [BindTypes(typeof(Obrotro.XenApp.Commands.XAAccount))]
        [ReadOnly(true)]
        [Browsable(true)]
        [Output()]
        [LocDescription("PropOutput_Accounts", typeof(GetXAApplicationAccounts))]
        [ShowInWFSEditors()]
        public override object Output {
            get {
                return (base.Output);
            }
            set {
                object tmpObj = value;
                
                // Any value that is not a Collection<PSObject>, null included, makes this cast
                // yield null, and the value is then stored unchanged through tmpObj.
                Collection<PSObject> tempPropertyColection = value as Collection<PSObject>;
                Collection<PSObject> FinalCollection = new Collection<PSObject>();
                
                if(tempPropertyColection != null)
                {
                    Hashtable OutputTable = new Hashtable();
                    
                    // Order is kept and the first occurrence wins. For example, if the objects
                    // print as "A", "B", "A", the Hashtable gets the keys "A" and "B" and
                    // FinalCollection holds the first two objects. The keys are compared as plain
                    // strings, so "a" and "A" both stay.
                    foreach (PSObject temp in tempPropertyColection)
                    {
                        if(!OutputTable.Contains(temp.ToString()))
                        {
                            OutputTable.Add(temp.ToString(),null);
                            FinalCollection.Add(temp);
                        }
                    }
                    tmpObj=FinalCollection;
                }
                // A new collection is stored in place of the caller's collection, so later changes
                // to the original do not reach the stored output.
                base.Output = tmpObj;
            }
        } // end-property Output
        #endregion
    
        #region GetXAApplicationAccount Methods
        
        /// <summary>
        /// Sets the default Name that identifies the activity in a workflow.
        /// </summary>
        [DebuggerNonUserCode()]
        private void InitializeComponent() {
            this.Name = "getApplicationAccount";
        }
        #endregion
        
    }
    #endregion
}

// $Start-Footer$
// $End-Footer$
