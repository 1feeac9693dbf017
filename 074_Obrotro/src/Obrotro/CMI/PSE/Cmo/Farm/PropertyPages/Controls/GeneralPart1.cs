/*
 * A settings panel with four check boxes placed in two group boxes, whose text and layout come
 * from the resources for GeneralPart1. The constructor builds the controls first, then links the
 * use-client-time box to the estimate box through a UIController, then hands the control to
 * ButtonHandler. The check boxes are internal, so other code in the assembly can read and set them
 * directly.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Obrotro.CMI.PSE.Core.Classes;
using Obrotro.CMI.PSE.Core.Classes.UIController;
using Obrotro.CMI.PSE.Core.CommonUI;
using Obrotro.CMI.PSE.Core.ServiceManager;

namespace Obrotro.CMI.PSE.Cmo.Farm.PropertyPages.Controls
{
    /// <summary>
    /// User control for the General page.
    /// </summary>
    public class GeneralPart1 : UserControl
    {
        #region Fields

        internal CheckBox u_cbRasServers;
        private UIController m_uiController;
        internal CheckBox u_cbDataCollectors;
        internal CheckBox u_cbEstimateClientTime;
        internal CheckBox u_cbUseClientTime;

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private Container components = null;
        private GroupBox groupBox1;
        private GroupBox groupBox2;

        #endregion

        #region Constructors

        /// <summary>
        /// Required constructor.
        /// </summary>
        public GeneralPart1()
        {
            InitializeComponent();

            // This must follow InitializeComponent, because the check boxes it registers are null
            // until then.
            CreateUIController();

            ButtonHandler.HookAllButtons(this);

        }

        #endregion

        #region Methods

        private void CreateUIController()
        {
            m_uiController = new UIController();
            // Registers u_cbUseClientTime with EnableChildrenWhen.True and chains
            // u_cbEstimateClientTime under it as the control that rule governs.
            m_uiController.Add(u_cbUseClientTime, EnableChildrenWhen.True)
                .Add(u_cbEstimateClientTime);
            m_uiController.InitializeController();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.groupBox1 = new GroupBox();
            this.u_cbRasServers = new CheckBox();
            this.u_cbDataCollectors = new CheckBox();
            this.groupBox2 = new GroupBox();
            this.u_cbEstimateClientTime = new CheckBox();
            this.u_cbUseClientTime = new CheckBox();
            var resources = new ComponentResourceManager(typeof (GeneralPart1));
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            //
            // groupBox1
            //
            this.groupBox1.AccessibleDescription = null;
            this.groupBox1.AccessibleName = null;
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.BackgroundImage = null;
            this.groupBox1.Controls.Add(this.u_cbRasServers);
            this.groupBox1.Controls.Add(this.u_cbDataCollectors);
            this.groupBox1.Font = null;
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            //
            // u_cbRasServers
            //
            this.u_cbRasServers.AccessibleDescription = null;
            this.u_cbRasServers.AccessibleName = null;
            resources.ApplyResources(this.u_cbRasServers, "u_cbRasServers");
            this.u_cbRasServers.BackgroundImage = null;
            this.u_cbRasServers.Font = null;
            this.u_cbRasServers.Name = "u_cbRasServers";
            this.u_cbRasServers.UseVisualStyleBackColor = true;
            //
            // u_cbDataCollectors
            //
            this.u_cbDataCollectors.AccessibleDescription = null;
            this.u_cbDataCollectors.AccessibleName = null;
            resources.ApplyResources(this.u_cbDataCollectors, "u_cbDataCollectors");
            this.u_cbDataCollectors.BackgroundImage = null;
            this.u_cbDataCollectors.Font = null;
            this.u_cbDataCollectors.Name = "u_cbDataCollectors";
            this.u_cbDataCollectors.UseVisualStyleBackColor = true;
            //
            // groupBox2
            //
            this.groupBox2.AccessibleDescription = null;
            this.groupBox2.AccessibleName = null;
            resources.ApplyResources(this.groupBox2, "groupBox2");
            this.groupBox2.BackgroundImage = null;
            this.groupBox2.Controls.Add(this.u_cbEstimateClientTime);
            this.groupBox2.Controls.Add(this.u_cbUseClientTime);
            this.groupBox2.Font = null;
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.TabStop = false;
            //
            // u_cbEstimateClientTime
            //
            this.u_cbEstimateClientTime.AccessibleDescription = null;
            this.u_cbEstimateClientTime.AccessibleName = null;
            resources.ApplyResources(this.u_cbEstimateClientTime, "u_cbEstimateClientTime");
            this.u_cbEstimateClientTime.BackgroundImage = null;
            this.u_cbEstimateClientTime.Font = null;
            this.u_cbEstimateClientTime.Name = "u_cbEstimateClientTime";
            this.u_cbEstimateClientTime.UseVisualStyleBackColor = true;
            //
            // u_cbUseClientTime
            //
            this.u_cbUseClientTime.AccessibleDescription = null;
            this.u_cbUseClientTime.AccessibleName = null;
            resources.ApplyResources(this.u_cbUseClientTime, "u_cbUseClientTime");
            this.u_cbUseClientTime.BackgroundImage = null;
            this.u_cbUseClientTime.Font = null;
            this.u_cbUseClientTime.Name = "u_cbUseClientTime";
            this.u_cbUseClientTime.UseVisualStyleBackColor = true;
            //
            // GeneralPart1
            //
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Inherit;
            this.BackgroundImage = null;
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Font = null;
            this.Name = "GeneralPart1";
            this.Tag = "";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

    }
}
