/*
 * Hosts a read-only property grid that shows one object, handed out through a shared instance.
 * GetInstance keeps the current instance while it still shows an equal object and only refreshes
 * its grid; otherwise it builds a new control. Dispose clears the shared reference under the same
 * lock, so the next GetInstance builds afresh.
 */
namespace Obrotro.CMI.PSE.Cmo.App.UserControls
{
    using System;
    using System.Windows.Forms;
    using Obrotro.CMI.PSE.BaseClasses;
    using Obrotro.CMI.PSE.Core.Classes;
    using Obrotro.CMI.PSE.Core.Interfaces;
    using Obrotro.CMI.PSE.Utils;
    using Obrotro.WinFormsControls.PropertyGrid;

    [SuppressUTOnClass(UTTypes.TabsNotTabbable, "Not tabbable")]
    public partial class ReadOnlyPropertyGrid : CustomViewBase
    {
        protected ReadOnlyPropertyGrid()
        {
            InitializeComponent();
        }

        private static ReadOnlyPropertyGrid instance = null;
        private static object sync = new object();

        /// <summary>
        /// Locked on sync so concurrent callers agree on one instance. Example: a call with model A
        /// after a call with A refreshes and returns the same control; a call with B creates a new
        /// one, and the A control is not disposed here.
        /// </summary>
        public static ReadOnlyPropertyGrid GetInstance(object propertyModel)
        {
            lock (sync)
            {
                if (instance == null || instance.TheObject == null || !instance.TheObject.Equals(propertyModel))
                {
                    instance = new ReadOnlyPropertyGrid();
                    instance.TheObject = propertyModel;
                }
                else
                {
                    instance.ctxPropertyGrid.Refresh();
                }

                return instance;
            }
        }

        /// <summary>
        /// The object is kept only in the grid's SelectedObject, so reading it returns whatever the
        /// grid currently shows.
        /// </summary>
        private object TheObject
        {
            get { return this.ctxPropertyGrid.SelectedObject; }
            set { this.ctxPropertyGrid.SelectedObject = value; }
        }

        /// <summary>
        /// Asks the shown object to refresh itself when it implements IRefreshable; other objects
        /// are left alone, and the grid itself is not redrawn here.
        /// </summary>
        public override void OnRefresh()
        {
            IRefreshable refreshable = TheObject as IRefreshable;
            if (refreshable != null)
            {
                refreshable.Refresh();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                lock (sync)
                {
                    instance = null;
                }
            }

            if (disposing && (components != null))
            {
                components.Dispose();
            }

            base.Dispose(disposing);
        }
    }
}
