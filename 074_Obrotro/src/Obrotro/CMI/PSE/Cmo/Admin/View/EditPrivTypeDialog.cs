/*
 * Fixed-size OK/Cancel dialog that holds one privilege-type page and passes that page's
 * AdminEnabled and PermissionType straight through as its own properties, so callers set them
 * before showing it and read them back afterwards.
 */
#region -------------- Imports  -------------------

using System;
using System.Windows.Forms;

using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.PSE.Core.ServiceManager.Resources;
using static Obrotro.CMI.PSE.Core.ServiceManager.Services;
using Obrotro.CMI.PSE.Core.Classes;
using Obrotro.CpsSdk.Common;
#endregion

/*ignore_spellcheck_start*/
namespace Obrotro.CMI.PSE.Cmo.Admin.View
{
    internal partial class EditPrivTypeDialog : Form
    {
        public EditPrivTypeDialog()
        {
            InitializeComponent();

            // Runs after InitializeComponent so that the buttons it hooks already exist.
            ButtonHandler.HookAllButtons(this);
        }

        public Boolean AdminEnabled
        {
            get { return privTypePage1.AdminEnabled; }
            set { privTypePage1.AdminEnabled = value; }
        }

        public PrivilegeType PermissionType
        {
            get { return privTypePage1.PermissionType; }
            set { privTypePage1.PermissionType = value; }
        }

    }
}
/*ignore_spellcheck_end*/
