/*
 * Lets the user pick one or more servers from a ServerMultiSelectControl tree and confirm with OK
 * or Cancel. Servers in ServersToSkip are hidden through a filter registered in the constructor.
 * SelectedServers turns the tree's selected nodes into ServerCmo objects, and OK is enabled while
 * at least one node is selected. No AcceptButton is set and KeyPreview is on, so the form's
 * KeyPress handler sends Enter to the OK logic itself, except when focus is inside a ListView.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Forms;

using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.PSE.Cmo.Server;
using Obrotro.CMI.PSE.Core.Classes;

namespace Obrotro.CMI.PSE.CommonUI.Dialogs.CmoBrowsers
{
   /// <summary>
   /// Dialog for selecting one or more servers
   /// </summary>
   [SuppressUTOnClass(UTTypes.ManualCode,"Contains framework controls that have bugs")]
   [SuppressUTOnClass(UTTypes.Layout, "Handles Enter manually to deal with framework bugs")]
   public class ServerMultiSelectDialog : Form
   {
      /// <summary>
      /// Backing list for ServersToSkip; ExcludeTreeNode reads it each time the filter is called.
      /// </summary>
      private readonly List<ServerCmo> serversToSkip = new List<ServerCmo>();

      public ServerMultiSelectDialog()
      {
         // Must run first, because it creates okButton, cancelButton and serverControl, which the
         // next two lines use.
         InitializeComponent();
         ButtonHandler.CreateButtonGroup(new ButtonBase[] { okButton, cancelButton });
         serverControl.AddFilter(new ExcludeCmoTreeNodeDelegate(ExcludeTreeNode));
      }

      public ServerMultiSelectControl Selector
      {
         get { return serverControl; }
      }

      public ReadOnlyCollection<ServerCmo> SelectedServers
      {
         get
         {
            List<ServerCmo> servers = new List<ServerCmo>();

            foreach (CmoTreeNode node in serverControl.SelectedNodes)
            {
               // The cast throws InvalidCastException if a selected node holds a Cmo that is not a
               // ServerCmo. A new list is built on every read.
               servers.Add((ServerCmo)node.Cmo);
            }

            return new ReadOnlyCollection<ServerCmo>(servers);
         }
      }

      public Collection<ServerCmo> ServersToSkip
      {
         // Collection<T> built from an IList wraps it without copying, so items added to the
         // returned collection go into serversToSkip.
         get { return new Collection<ServerCmo>(this.serversToSkip); }
      }

      private bool ExcludeTreeNode(CmoTreeNode target)
      {
         var cmo = target.Cmo as ServerCmo;
         // Hides a node only when its Cmo is a ServerCmo found in the skip list; nodes of other
         // types are never hidden by this filter.
         return cmo != null && serversToSkip != null && serversToSkip.Contains(cmo);
      }

      private void serverControl_SelectedNodesChanged(object sender, System.EventArgs e)
      {
         okButton.Enabled = serverControl.SelectedNodes.Count > 0;
      }


      /// <summary>
      /// Special enter handling logic, because if the enter key press is handled by the
      /// tree view, the dialog will be unaware of it.
      /// </summary>
      private void ServerMultiSelectDialog_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
      {
         // Enter arrives as '\r'. It is ignored while OK is disabled or while the innermost
         // focused control is a ListView. A null result from FindActiveControl does not block it.
         if (e.KeyChar == '\r' && okButton.Enabled && !(FindActiveControl(this) is ListView))
         {
            okButton_Click(sender, e);
            e.Handled = true;
         }
      }

      private void okButton_Click(object sender, System.EventArgs e)
      {
         this.DialogResult = DialogResult.OK;
         Close();
      }

      /// <summary>
      /// Follows ActiveControl down through nested ContainerControls to the control that actually
      /// has focus. Returns null when focus is outside the container.
      /// </summary>
      private static Control FindActiveControl(ContainerControl container)
      {
         if (container.Focused)
         {
            return container;
         }

         if (container.ContainsFocus)
         {
            ContainerControl next = container.ActiveControl as ContainerControl;
            if (next != null)
            {
               return FindActiveControl(next);
            }
            else
            {
               return container.ActiveControl;
            }
         }

         return null;
      }

      #region " Windows Form Designer generated code "

      private IContainer components;
      private ServerMultiSelectControl serverControl;
      private Button okButton;
      private Button cancelButton;

      /// <summary>
      /// Clean up any resources being used.
      /// </summary>
      protected override void Dispose(bool disposing)
      {
         if (disposing)
         {
            if (components != null)
            {
               components.Dispose();
            }
         }
         base.Dispose(disposing);
      }

      private void InitializeComponent()
      {
         ComponentResourceManager resources = new ComponentResourceManager(typeof(ServerMultiSelectDialog));
         this.okButton = new Button();
         this.cancelButton = new Button();
         this.serverControl = new ServerMultiSelectControl();
         this.SuspendLayout();
         // 
         // okButton
         // 
         resources.ApplyResources(this.okButton, "okButton");
         this.okButton.DialogResult = DialogResult.OK;
         this.okButton.Name = "okButton";
         this.okButton.UseVisualStyleBackColor = true;
         this.okButton.Click += new System.EventHandler(this.okButton_Click);
         // 
         // cancelButton
         // 
         resources.ApplyResources(this.cancelButton, "cancelButton");
         this.cancelButton.DialogResult = DialogResult.Cancel;
         this.cancelButton.Name = "cancelButton";
         this.cancelButton.UseVisualStyleBackColor = true;
         // 
         // serverControl
         // 
         resources.ApplyResources(this.serverControl, "serverControl");
         this.serverControl.MultiSelect = true;
         ((Control)this.serverControl).Name = "serverControl";
         this.serverControl.ShowFlatCmoList = false;
         this.serverControl.SelectedNodesChanged += new System.EventHandler(this.serverControl_SelectedNodesChanged);
         // 
         // ServerMultiSelectDialog
         // 
         resources.ApplyResources(this, "$this");
         this.AutoScaleMode = AutoScaleMode.Font;
         this.CancelButton = this.cancelButton;
         this.Controls.Add(this.cancelButton);
         this.Controls.Add(this.okButton);
         this.Controls.Add(this.serverControl);
         this.FormBorderStyle = FormBorderStyle.FixedDialog;
         this.KeyPreview = true;
         this.MaximizeBox = false;
         this.MinimizeBox = false;
         this.Name = "ServerMultiSelectDialog";
         this.ShowIcon = false;
         this.ShowInTaskbar = false;
         this.SizeGripStyle = SizeGripStyle.Hide;
         this.KeyPress += new KeyPressEventHandler(this.ServerMultiSelectDialog_KeyPress);
         this.ResumeLayout(false);
      }

      #endregion
   }
}
