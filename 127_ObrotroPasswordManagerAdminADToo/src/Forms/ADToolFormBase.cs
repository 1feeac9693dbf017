using System.Windows.Forms;
using Obrotro.PasswordManager.Admin.ADTool.Enumerations;
using Obrotro.PasswordManager.Admin.BusinessLayer;
using Obrotro.PasswordManager.Admin.CommonUI.Data;
using Obrotro.PasswordManager.Admin.Entities;

namespace Obrotro.PasswordManager.Admin.ADTool.Forms
{
	/// <summary>
	/// A task dialog on one entity of the store, with OK and Cancel. OK checks the input
	/// (IsValid), then runs the task (ProcessTask): SUCCEEDED closes the dialog and asks for the
	/// tree to be refreshed, FAILED closes it, and any other status keeps it open for a
	/// correction.
	/// </summary>
	internal class ADToolFormBase : Form
	{
		protected IEntityInfo entityInfo;
		private IStorageReference storageReference;
		private bool refreshTree;
		protected readonly Button buttonOK = new Button();
		protected readonly Button buttonCancel = new Button();

		public ADToolFormBase()
		{
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = MinimizeBox = false;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.CenterParent;
			buttonOK.Text = Globals.LocalizedStrings.Load("PasswordManager_Button_", "OK");
			buttonCancel.Text = Globals.LocalizedStrings.Load("PasswordManager_Button_", "Cancel");
			buttonOK.Anchor = buttonCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			buttonCancel.DialogResult = DialogResult.Cancel;
			buttonOK.Click += delegate { Run(); };
			AcceptButton = buttonOK;
			CancelButton = buttonCancel;
			Controls.Add(buttonOK);
			Controls.Add(buttonCancel);
		}

		protected override void OnLoad(System.EventArgs e)
		{
			base.OnLoad(e);
			buttonOK.SetBounds(ClientSize.Width - 168, ClientSize.Height - 32, 75, 23);
			buttonCancel.SetBounds(ClientSize.Width - 84, ClientSize.Height - 32, 75, 23);
		}

		public IStorageReference StorageReference
		{
			get { return storageReference; }
			set { storageReference = value; }
		}

		/// <summary>The entity the task works on.</summary>
		public IEntityInfo DataObject
		{
			get { return entityInfo; }
			set { entityInfo = value; }
		}

		/// <summary>True when the task changed the store, so the tree must be reloaded.</summary>
		public bool RefreshTree
		{
			get { return refreshTree; }
		}

		protected virtual bool IsValid()
		{
			return true;
		}

		protected virtual TaskStatus ProcessTask()
		{
			return TaskStatus.SUCCEEDED;
		}

		private void Run()
		{
			if (!IsValid())
				return;
			Cursor = Cursors.WaitCursor;
			TaskStatus status = ProcessTask();
			Cursor = Cursors.Default;
			if (status == TaskStatus.SUCCEEDED)
			{
				refreshTree = true;
				DialogResult = DialogResult.OK;
			}
			else if (status == TaskStatus.FAILED)
			{
				DialogResult = DialogResult.Cancel;
			}
		}
	}
}
