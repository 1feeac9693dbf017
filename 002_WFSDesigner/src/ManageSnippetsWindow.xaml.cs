/*
 * Lets the user browse, export, delete and import workflow snippets kept as Snippet elements in an
 * XML file at Globals.SnippetsFilePath. The window holds two views of the same data: the loaded
 * XmlDocument, which edits are made to and saved back to disk, and an observable list of
 * deserialized Snippet objects that the XAML binds to through ListSnippets. Deletes and imports
 * update both views and, when the service provider supplies a ToolboxService, the toolbox snippet
 * entries too. The constructor mode picks between a multi-select manage layout and a single-select
 * paste layout. The file also defines GridLengthAnimation, which animates a GridLength between
 * star values.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Drawing.Design;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media.Animation;
using System.Xml;
using System.Xml.Serialization;
using Obrotro.WorkflowStudio.CustomActivities;
using Obrotro.WorkflowStudio.Helpers;
using WFDesignerControls;
using ToolboxService = WFDesignerControls.ToolboxService;
using Res = Obrotro.WorkflowStudio.WFSResources.Properties.Resources;

using Microsoft.Win32;
namespace WFSDesigner
{
    public partial class ManageSnippetsWindow : Window
	{
		/// <summary>
		/// Lightweight objects shown in the list box; each entry matches one Snippet node in the
		/// snippets document by Id.
		/// </summary>
		private ObservableCollection<CustomActivity.Snippet> listSnippets = new ObservableCollection<CustomActivity.Snippet>();
		/// <summary>
		/// In-memory copy of the snippets file; every change is made here first and then written
		/// back to Globals.SnippetsFilePath.
		/// </summary>
		private XmlDocument snippets = new XmlDocument();		
				
		private IServiceProvider serviceProvider;

        #region Commands

        /// <summary>
        /// Export is enabled only while the list has a selection (see
        /// ExportSnippetCommandCanExecute).
        /// </summary>
        public static RoutedUICommand ExportSnippetCommand = new RoutedUICommand(Res.ExportSnippetCommandText, "ExportSnippetCommand", typeof(ManageSnippetsWindow));

        private void ExportSnippetCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            if (lbSnippets.SelectedItem == null)
            {
                e.CanExecute = false;
            }
            else
            {
                e.CanExecute = true;
            }
        }

        /// <summary>
        /// Builds a new document with the same declaration and root element layout as the snippets
        /// file, then copies in the stored node for each selected snippet.
        /// </summary>
        private void ExportSnippetCommandExecute(object sender, ExecutedRoutedEventArgs e)
        {
            SaveFileDialog dlg = new SaveFileDialog();
            dlg.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            dlg.Filter = Res.SnippetsFileFilter;              
            if (dlg.ShowDialog() == true)
                {
                    XmlDocument outputDoc = new XmlDocument();
                    XmlHelper.AddDeclaration(outputDoc, "1.0", "utf-8", null);
                    XmlNode snippetsNode = XmlHelper.CreateUnappendedNode(outputDoc, Res.Snippets);
                    XmlHelper.AppendNode(outputDoc, null, snippetsNode);

                    // The writer opens the chosen path before any node is gathered.
                    using (XmlWriter writer = XmlWriter.Create(dlg.FileName))
                    {
                        foreach (CustomActivity.Snippet snippetToExport in lbSnippets.SelectedItems)
                        {
                            if (snippetToExport != null)
                            {
                                // Looks up the full stored XML by Id, because the list items hold
                                // only the deserialized fields.
                                XmlNode xml = FindSnippetNode(snippetToExport.Id);
                                if (xml != null)
                                {
                                    // ImportNode with deep = true is needed because a node from
                                    // the snippets document cannot be appended to another
                                    // XmlDocument directly.
                                    XmlNode snippetNode = outputDoc.ImportNode(xml, true);
                                    snippetsNode.AppendChild(snippetNode);
                                }
                            }
                        }

                        if (lbSnippets.SelectedItems.Count > 0)
                        {
							outputDoc.Save(writer);
                        }
                    }
                }
        }

        public static RoutedUICommand DeleteSnippetCommand = new RoutedUICommand(Res.DeleteSnippetCommandText, "DeleteSnippetCommand", typeof(ManageSnippetsWindow));

        private void DeleteSnippetCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            if (lbSnippets.SelectedItem == null)
            {
                e.CanExecute = false;
            }
            else
            {
                e.CanExecute = true;
            }
        }

        /// <summary>
        /// Works in two passes: XML removal and saving first, then removal from the bound list and
        /// the toolbox. Removing items from listSnippets during the first loop would change
        /// SelectedItems while it is being enumerated.
        /// </summary>
        private void DeleteSnippetCommandExecute(object sender, ExecutedRoutedEventArgs e)
        {
			List<CustomActivity.Snippet> deletedSnippets = new List<CustomActivity.Snippet>();

			foreach (CustomActivity.Snippet snippetToDelete in lbSnippets.SelectedItems)
            {
				if (snippetToDelete != null)
                {
					XmlNode xml = FindSnippetNode(snippetToDelete.Id);
                    if (xml != null)
                    {
                        snippets.DocumentElement.RemoveChild(xml);
                        // The file is rewritten after each single removal, so every snippet
                        // removed before a failure is already on disk.
                        snippets.Save(Globals.SnippetsFilePath);
						// Only snippets whose XML node was found are removed from the list and the
						// toolbox; entries with no matching node stay visible.
						deletedSnippets.Add(snippetToDelete);
                    }
                }
            }

			foreach (CustomActivity.Snippet snippetToDelete in deletedSnippets)
            {
                listSnippets.Remove(snippetToDelete);
                // The toolbox step is skipped when the provider returns no ToolboxService.
                ToolboxService toolboxService = serviceProvider.GetService(typeof(IToolboxService)) as ToolboxService;
                if (toolboxService != null)
                {
                    toolboxService.RemoveSnippet(snippetToDelete.Id);
                }
            }
        }

        #endregion

        #region Constructors

		/// <summary>
		/// Order matters here: the file must exist before Load, the list is filled before
		/// InitializeComponent so bindings see the loaded items, and SetMode runs last because it
		/// touches named XAML elements.
		/// </summary>
		public ManageSnippetsWindow(ManageSnippetsWindowMode mode, IServiceProvider serviceProvider)
		{			
			this.DataContext = this;

            //Save the service provider to get the ToolboxService to manage the snippets
            this.serviceProvider = serviceProvider;

            //Create the snippets file if does not exist
            if (!File.Exists(Globals.SnippetsFilePath))
            {
                // A missing file is created with just the declaration and an empty root element,
                // so Load and the later DocumentElement calls have a root to work with.
                using (XmlWriter writer = XmlWriter.Create(Globals.SnippetsFilePath))
                {
                    XmlDocument doc = new XmlDocument();
                    XmlHelper.AddDeclaration(doc, "1.0", "utf-8", null);

                    XmlNode snippetsNode = XmlHelper.CreateUnappendedNode(doc, Res.Snippets);
                    XmlHelper.AppendNode(doc, null, snippetsNode);

                    doc.Save(writer);
                }
            }

            //Load the snippets to manage them
            snippets.Load(Globals.SnippetsFilePath);
            
            //Populate the light weight list
            PopulateSnippetsList();
            InitializeComponent();

            //Set the window mode
            SetMode(mode);            
		}		

        /// <summary>
        /// Manage mode hides the paste buttons and allows extended multi-selection; Paste mode
        /// hides the manage buttons, retitles the window and allows one selection. Any other value
        /// leaves the XAML defaults.
        /// </summary>
        private void SetMode(ManageSnippetsWindowMode mode)
        {
            switch (mode)
            {
                case ManageSnippetsWindowMode.Manage:
                    this.PasteButtonPanel.Visibility = System.Windows.Visibility.Collapsed;
                    this.lbSnippets.SelectionMode = SelectionMode.Extended;
                    break;
                case ManageSnippetsWindowMode.Paste:
                    this.ManageButtonGrid.Visibility = System.Windows.Visibility.Collapsed;
                    this.Title = Res.PasteSnippet;
					this.lbSnippets.SelectionMode = SelectionMode.Single;                    
                    break;
            }
        }		
        #endregion

        #region Properties

        /// <summary>
        /// Binding source for the list box, exposed through DataContext = this.
        /// </summary>
        public ObservableCollection<CustomActivity.Snippet> ListSnippets
        {
            get
            {
                return listSnippets;
            }
        }

        /// <summary>
        /// The //Snippet XPath matches Snippet elements at any depth, and each is deserialized on
        /// its own through an XmlNodeReader. Results that are not a Snippet are skipped.
        /// </summary>
        private void PopulateSnippetsList()
        {
            //Load the snippets in the light weight listSnippets
            XmlSerializer snippetSerializer = new XmlSerializer(typeof(CustomActivity.Snippet));
            
            XmlNodeList snippetNodes = snippets.SelectNodes("//Snippet");
            
            foreach (XmlNode snippetNode in snippetNodes)
            {
                CustomActivity.Snippet readSnippet = snippetSerializer.Deserialize(new XmlNodeReader(snippetNode)) as CustomActivity.Snippet;
                if (readSnippet != null)
                {
                    listSnippets.Add(readSnippet);
                }
            }
        }

        /// <summary>
        /// Exposes the live document, so callers see and share the same instance the window edits.
        /// </summary>
        public XmlDocument Snippets
        {
            get
            {
                return snippets;
            }
        }

        #endregion        

        #region Private Methods

        [DllImport("user32.dll")]
        private static extern int GetWindowLong(IntPtr hwnd, int index);

        [DllImport("user32.dll")]
        private static extern int SetWindowLong(IntPtr hwnd, int index, int newStyle);

        /// <summary>
        /// Runs once the native window handle exists, which GetWindowLong and SetWindowLong need.
        /// </summary>
        protected override void OnSourceInitialized(EventArgs e)
        {
            base.OnSourceInitialized(e);

            // Hide the window maximize and minimize buttons
            const int GWL_STYLE = -16;
            WindowInteropHelper wndHelper = new WindowInteropHelper(this);
            IntPtr hWnd = wndHelper.Handle;

            int val = GetWindowLong(hWnd, GWL_STYLE);

            // Clears the two style bits named in the comment above, keeps every other bit, and
            // writes the value back.
            val &= ~0x20000 & ~0x10000;

            SetWindowLong(hWnd, GWL_STYLE, val);
        }

        //Finds the stored snippet node whose Id matches, without building a query from the value
        private XmlNode FindSnippetNode(object id)
        {
            // Ids are compared as text, so the argument is turned into a string once before the
            // loop.
            string idText = Convert.ToString(id);
            foreach (XmlNode snippetNode in snippets.SelectNodes("//Snippet"))
            {
                XmlNode idNode = snippetNode.SelectSingleNode("Id");
                // The first Snippet with a matching Id child wins; later duplicates with the same
                // Id are never returned.
                if (idNode != null && idNode.InnerText == idText)
                {
                    return snippetNode;
                }
            }
            return null;
        }

        //Updates the range of the zoom slider (according to the image size)
        private void UpdateScrollView()
        {
            // The viewport check keeps the ratio divisions below from dividing by zero before
            // layout has given the viewer a size.
            if (svImage != null && svImage.ViewportWidth > 0 && svImage.ViewportHeight > 0)
            {
                // The slider is reset and a layout pass is forced so the extents read next are
                // refreshed.
                zoomSlider.Value = zoomSlider.Minimum;
                svImage.UpdateLayout();
                double wRatio = svImage.ExtentWidth / svImage.ViewportWidth;
                double hRatio = svImage.ExtentHeight / svImage.ViewportHeight;
                // The larger of the two ratios decides, so the whole image fits at the slider
                // minimum.
                double ratio = Math.Max(wRatio, hRatio);
                if (ratio <= 1)
                {
                    //The image is small. Allow ZoomOut and ZoomIn
                    zoomSlider.Minimum = 1;
                    zoomSlider.Maximum = 5;
                    zoomSlider.Value = 1;
                }
                else
                {
                    // Example: extent 2000x1000 in a 500x500 viewport gives ratios 4 and 2, ratio
                    // 4, minimum 0.25 * 0.98 = 0.245, maximum 1.25, and the value starts at 0.245.
                    zoomSlider.Minimum = (1 / ratio) * 0.98;
                    zoomSlider.Maximum = 5 * (1 / ratio);
                    zoomSlider.Value = zoomSlider.Minimum;
                }
            }
        }

        /// <summary>
        /// The zoom range is recalculated for each newly selected snippet.
        /// </summary>
        private void lbSnippets_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            UpdateScrollView();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            UpdateScrollView();
        }

        #endregion

        #region EventHandlers            

        /// <summary>
        /// Appends every Snippet element from the chosen file to the stored document, adds it to
        /// the list and the toolbox, and saves the file once after all nodes are processed.
        /// </summary>
        private void BtnImport_Click(object sender, RoutedEventArgs e)
		{
			OpenFileDialog dlg = new OpenFileDialog();
			dlg.InitialDirectory = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
			dlg.Filter = Res.SnippetsFileFilter;
			if (dlg.ShowDialog() == true)
			{
                try
                {
                    XmlSerializer snippetSerializer = new XmlSerializer(typeof(CustomActivity.Snippet));

                    //load the new snippet file
                    XmlDocument fileSnippets = new XmlDocument(); 
                    // With no resolver, loading does not fetch external resources referenced by
                    // the chosen file.
                    fileSnippets.XmlResolver = null;
                    fileSnippets.Load(dlg.FileName);
                    XmlNodeList fileSnippetNodes = fileSnippets.SelectNodes("//Snippet");

                    foreach (XmlNode fileSnippetNode in fileSnippetNodes)
                    {
                        // A deep import copies the node into the snippets document so it can be
                        // appended under its root.
                        XmlNode snippetNode = snippets.ImportNode(fileSnippetNode, true);
                        
                        if (snippetNode != null)
                        {
                            // The node is appended before deserialization, so it stays in the
                            // document even if the result is not a Snippet.
                            snippets.DocumentElement.AppendChild(snippetNode);
                            
                            CustomActivity.Snippet readSnippet = snippetSerializer.Deserialize(new XmlNodeReader(snippetNode)) as CustomActivity.Snippet;
                            
                            if (readSnippet != null)
                            {
                                listSnippets.Add(readSnippet);
                                //Select the imported element
                                lbSnippets.SelectedItem = readSnippet;

                                ToolboxService toolboxService = serviceProvider.GetService(typeof(IToolboxService)) as ToolboxService;

                                if (toolboxService != null)
                                {
                                    Assembly assembly = Assembly.GetAssembly(typeof(CustomActivity.Snippet));

                                    // Each toolbox item wraps the snippet and names the
                                    // SnippetActivity type and its assembly, and is placed under
                                    // the MySnippets tree path.
                                    SelfHostToolboxItem item = new SnippetSelfHostToolboxItem(readSnippet, typeof(CustomActivity.SnippetActivity).FullName, assembly.FullName, serviceProvider);
                                    item.TreePath = Res.MySnippets;

                                    SelfHostToolboxItemList items = toolboxService.AddToolboxItem(item);

                                    // The list returned by AddToolboxItem is re-sorted after each
                                    // addition.
                                    items.Sort(new SelfHostToolboxItemComparer());
                                }
                            }       
                        }
                    }

                    snippets.Save(Globals.SnippetsFilePath);
                }
                catch (Exception ex)
				{
					// Any failure from loading, importing or deserializing lands here, is traced,
					// and is shown to the user along with the exception message.
					TraceHelper.TraceException(SourceNameConstants.DUI, TraceEventType.Error, ex, 8307);
					string msg = Res.SnippetFileImportErrorMsg + Environment.NewLine + Environment.NewLine;
					msg += string.Format(Res.MessageWithTxt, ex.Message);
					MessageBox.Show(msg, Res.WorkflowStudio, MessageBoxButton.OK, MessageBoxImage.Hand);
				}
			}
		}

		/// <summary>
		/// Close and OK both report a DialogResult of true.
		/// </summary>
		private void BtnClose_Click(object sender, RoutedEventArgs e)
		{
			this.DialogResult = true;
			this.Close();
		}

		private void BtnOK_Click(object sender, RoutedEventArgs e)
		{
			this.DialogResult = true;
			this.Close();
		}

        #endregion       
    }

    /// <summary>
    /// Interpolates a GridLength between From and To; the result always uses star units, whatever
    /// units From and To carry.
    /// </summary>
    public class GridLengthAnimation : AnimationTimeline
    {
        public static readonly DependencyProperty FromProperty;

        public static readonly DependencyProperty ToProperty;

        static GridLengthAnimation()
        {
            // Both properties are registered in the static constructor, so they exist before any
            // instance reads or writes them.
            GridLengthAnimation.FromProperty = DependencyProperty.Register("From", typeof(GridLength), typeof(GridLengthAnimation));
            GridLengthAnimation.ToProperty = DependencyProperty.Register("To", typeof(GridLength), typeof(GridLengthAnimation));
        }

        public GridLength From
        {
            get
            {
                return (GridLength)base.GetValue(GridLengthAnimation.FromProperty);
            }
            set
            {
                base.SetValue(GridLengthAnimation.FromProperty, value);
            }
        }

        public GridLength To
        {
            get
            {
                return (GridLength)base.GetValue(GridLengthAnimation.ToProperty);
            }
            set
            {
                base.SetValue(GridLengthAnimation.ToProperty, value);
            }
        }

        /// <summary>
        /// Only the numeric Value of From and To is used. Both branches give the same linear
        /// result: From 1 to To 3 at progress 0.25 gives 0.25 * 2 + 1 = 1.5 star, and From 3 to To
        /// 1 at progress 0.25 gives 0.75 * 2 + 1 = 2.5 star.
        /// </summary>
        public override object GetCurrentValue(object defaultOriginValue, object defaultDestinationValue, AnimationClock animationClock)
        {
            double fromValue = ((GridLength)base.GetValue(GridLengthAnimation.FromProperty)).Value;
            double toValue = ((GridLength)base.GetValue(GridLengthAnimation.ToProperty)).Value;

            if (fromValue > toValue)
            {
                return new GridLength((1 - animationClock.CurrentProgress.Value) * (fromValue - toValue) + toValue, GridUnitType.Star);
            }
            else
            {
                return new GridLength(animationClock.CurrentProgress.Value * (toValue - fromValue) + fromValue, GridUnitType.Star);
            }
        }

        /// <summary>
        /// Freezable needs this factory to create copies, for example when the animation is cloned
        /// or frozen.
        /// </summary>
        protected override Freezable CreateInstanceCore()
        {
            return new GridLengthAnimation();
        }

        /// <summary>
        /// Tells the animation system this timeline can only target GridLength properties.
        /// </summary>
        public override Type TargetPropertyType
        {
            get
            {
                return typeof(GridLength);
            }
        }
    }
}
