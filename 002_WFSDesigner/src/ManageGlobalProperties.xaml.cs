using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using Obrotro.WorkflowStudio;
using Obrotro.WorkflowStudio.Helpers;
using WFDesignerControls;
using ResourceStrings = Obrotro.WorkflowStudio.WFSResources.Properties.Resources;

namespace WFSDesigner
{
	/// <summary>
	/// The "Manage Global Properties" modal window of the WFSDesigner.
	/// </summary>
	public partial class ManageGlobalProperties:Window
	{
        /// <summary>
        /// An abstraction of ICommand that provides an implementation of ICommand with no parameter
        /// DeleteGlobalPropertyCommand is a command for deleting a global property
        /// </summary>
        public static RoutedUICommand DeleteGlobalPropertyCommand = new RoutedUICommand( ResourceStrings.DeleteGlobalPropertyCommandText, "DeleteGlobalPropertyCommand", typeof(ManageGlobalProperties));

        private Model model;

        /// <summary>
        /// Rows shown in the ListView: the model's properties plus any added in this session.
        /// </summary>
        private ObservableCollection<GlobalProperty> listGlobalProperties = new ObservableCollection<GlobalProperty>();
        /// <summary>
        /// Properties that already exist in the model and were deleted here. Nothing in this class
        /// applies them to the model.
        /// </summary>
        private List<GlobalProperty> listGlobalPropertiesToDelete = new List<GlobalProperty>();
        /// <summary>
        /// Properties added in this session that are not yet in the model. Deleting one of them
        /// only drops it from this list.
        /// </summary>
        private List<GlobalProperty> listGlobalPropertiesToAdd = new List<GlobalProperty>();

		/// <summary>
		/// The constructor of the ManageGlobalProperties.
		/// </summary>
        public ManageGlobalProperties(Model model)
		{
			//InitializeComponent deserialize the xaml code for building the GUI.

            //Step 1:Call InitializeComponent
			InitializeComponent();

            // Lets the ListView's ItemsSource binding to ListGlobalProperties resolve against this
            // window.
            this.DataContext = this;
            this.model = model;

            // get a reference to the services provider of the model, and then
            // get the CustomTypeProvider type and reflect all props to add them to "listGlobalProperties".
            PopulateGlobalPropertiesList();
		}

        /// <summary>
        /// A default command handler for delete a property
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.Input.ExecutedRoutedEventArgs"/> instance containing the event data.</param>
        private void DeleteGlobalPropertyCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // if thero are selected items, you can delete it.
            if (GlobalPropertyListView.SelectedItems.Count > 0)
            {
                // This result also enables or disables the Delete button bound to the command.
                e.CanExecute = true;
            }
            else
            {
                e.CanExecute = false;
            }
        }

        /// <summary>
        /// A default command handler for delete a property
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.Input.ExecutedRoutedEventArgs"/> instance containing the event data.</param>
        private void DeleteGlobalPropertyCommandExecute(object sender, ExecutedRoutedEventArgs e)
        {
            // If an exception stops the loop partway, items already processed stay removed from
            // the lists.
            try
            {
                // have to create a new list or will complain that collection was modified
                List<GlobalProperty> itemsToDelete = new List<GlobalProperty>();

                // put the selected items in the new list; these are the global properties we want to delete
                // note: selectedItems is a read only property so we have to add items one by one
                foreach (GlobalProperty p in GlobalPropertyListView.SelectedItems)
                {
                    itemsToDelete.Add(p);
                }

                // loop through all the global properties that we want to delete.
                foreach (GlobalProperty p in itemsToDelete)
                {
                    /*
                        The idea is this: new global properties are added to listGlobalPropertiesToAdd, which will at a later point be added to the model.
                        If we add a new property and then want to delete it, it doesn't make sense to add it to listGlobalPropertiesToDelete.
                        Instead, we should just remove it from listGlobalPropertiesToAdd. (ListView removal will be handled later)
                        Otherwise, if the global property exists in the model already, we cannot just remove it from the ListView.
                        Instead we need to delete the property from the model.  Therefore, we add it to the list of things to delete
                        in the model - listGlobalPropertiesToDelete.
                     */
                    
                    // Check to see whether the current Global Property we're removing exists in listGlobalPropertiesToAdd
                    GlobalProperty itemToClean = null;
                    
                    // Matches by name, case-sensitively, and only the first pending add with that
                    // name is removed.
                    foreach (GlobalProperty gp in this.ListGlobalPropertiesToAdd)
                    {
                        if (gp.Name == p.Name)
                        {
                            itemToClean = gp;
                            break;
                        }
                    }

                    // remove global property if exists in listGlobalPropertiesToAdd
                    if (itemToClean != null)
                    {
                        this.ListGlobalPropertiesToAdd.Remove(itemToClean);  
                    }
                    // otherwise, it must exist in the model (artifacts in TS / code)
                    // we'll handle ListView removal at a later point
                    else 
                    {
                        // Any property not pending as an add is treated as one that already exists
                        // in the model.
                        this.ListGlobalPropertiesToDelete.Add(p); // tell the model to delete it
                    }

                    // handle ListView data removal
                    this.ListGlobalProperties.Remove(p);
                }
            }
            catch (Exception ex)
            {
                TraceHelper.TraceException(SourceNameConstants.DUI, System.Diagnostics.TraceEventType.Error, ex,
                        8302);

                string errorMessage = ResourceStrings.GlobalPropDeleteProblemMsg + Environment.NewLine +
                                    Environment.NewLine + ResourceStrings.MessageColonSpace + ex.Message;
                MessageBox.Show(errorMessage, Properties.Resources.WorkflowStudio, MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        public ObservableCollection<GlobalProperty> ListGlobalProperties
        {
            get { return listGlobalProperties; }
        }

        public List<GlobalProperty> ListGlobalPropertiesToDelete
        {
            get { return listGlobalPropertiesToDelete; }
        }

        public List<GlobalProperty> ListGlobalPropertiesToAdd
        {
            get { return listGlobalPropertiesToAdd; }
        }

        private void PopulateGlobalPropertiesList()
        {
            try
            {
                // If the service is missing or is not a CustomTypeProvider, the list stays empty
                // and no message is shown.
                CustomTypeProvider typeProvider = model.WorkflowCore.GetService(typeof(System.Workflow.ComponentModel.Compiler.ITypeProvider)) as CustomTypeProvider;

                if (typeProvider != null)
                {
                    // use reflection to create GlobalProperty objects, and add them to the listGlobalProperties collection.
                    string qualifiedRootName = model.Project.RootNamespace + "." + model.Project.Name;

                    // If this returns null, GetProperties below throws. The catch then shows the
                    // retrieval problem message.
                    Type type = typeProvider.GetType(qualifiedRootName);
                    // DeclaredOnly limits the list to properties declared on the workflow type
                    // itself, not inherited ones.
                    System.Reflection.PropertyInfo[] properties = type.GetProperties(System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Public
                        | System.Reflection.BindingFlags.Instance);

                    foreach (System.Reflection.PropertyInfo propertyInfo in properties)
                    {
                        // check to see if the property is a password type
                        bool isPassword = false;
                        bool isWorkflowParameter = false;
                        string defaultParameterValue = null;

                        object[] attributes = propertyInfo.GetCustomAttributes(typeof(System.ComponentModel.EditorAttribute), false);

                        if (attributes != null && attributes.Length > 0)
                        {
                            // Each attribute is read as an AttributeInfoAttribute, and the editor
                            // type comes from its first raw argument.
                            foreach (System.Workflow.ComponentModel.Compiler.AttributeInfoAttribute att in attributes)
                            {
                                // can be one of 2 types, one if the codedom type, the other if a string
                                if (att.AttributeInfo.ArgumentValues[0] is System.CodeDom.CodeTypeOfExpression)
                                {
                                    System.CodeDom.CodeTypeOfExpression codeTypeOfExp =
                                            att.AttributeInfo.ArgumentValues[0] as System.CodeDom.CodeTypeOfExpression;

                                    if (codeTypeOfExp.Type.BaseType == typeof(Obrotro.WorkflowStudio.CustomActivities.Editors.PasswordEditor).FullName)
                                    {
                                        isPassword = true;
                                        break;
                                    }
                                }
                                else if (att.AttributeInfo.ArgumentValues[0] is String)
                                {
                                    String codeGen = att.AttributeInfo.ArgumentValues[0] as String;

                                    // A substring test, so a string that carries more text around
                                    // the type name still matches.
                                    if (codeGen.Contains("Obrotro.WorkflowStudio.CustomActivities.Editors.PasswordEditor"))
                                    {
                                        isPassword = true;
                                        break;
                                    }
                                }
                            }                            
                        }

                        // determine the default parameter value by looking at the description field
                        // of the dependency property descriptor. For example:
                        // public static readonly DependencyProperty SharedSecurityGroupPropertyProperty = DependencyProperty.Register("SharedSecurityGroupProperty", typeof(string), typeof(WFSDesignerLibrary.wfsEndusersharedTest1), new PropertyMetadata("(New User Shared)")); 
                        string fullName = propertyInfo.Name + "Property";
                        defaultParameterValue = typeProvider.GetDependencyPropertyDefaultValue(qualifiedRootName, fullName);

                        attributes = propertyInfo.GetCustomAttributes(typeof(Obrotro.WorkflowStudio.CustomActivities.Editors.WorkflowParameterAttribute), false);

                        if (attributes != null && attributes.Length > 0)
                        {
                            isWorkflowParameter = true;
                        }

                        // determine the display name of the type to show in the ListView
                        String typeName = "";
                        // Only these five types get a display name; any other type shows an empty
                        // Type column. The password label applies only to strings.
                        if (propertyInfo.PropertyType == typeof(System.Boolean))
                        {
                            typeName = typeof(Boolean).Name;
                        }
                        else if (propertyInfo.PropertyType == typeof(System.String))
                        {
                            if (isPassword)
                            {
                                typeName = ResourceStrings.Password;
                            }
                            else
                            {
                                typeName = typeof(String).Name;
                            }
                            
                        }
                        else if (propertyInfo.PropertyType == typeof(System.Int32))
                        {
                            typeName = ResourceStrings.Number;
                        }
                        else if (propertyInfo.PropertyType == typeof(System.Double))
                        {
                            typeName = ResourceStrings.Decimal;
                        }
                        else if (propertyInfo.PropertyType == typeof(System.DateTime))
                        {
                            typeName = ResourceStrings.DateTimeDisplayName;
                        }

                        // Rows are added in the order reflection returns the properties.
                        GlobalProperty global = new GlobalProperty(propertyInfo.Name, propertyInfo.PropertyType, typeName, isPassword, isWorkflowParameter, defaultParameterValue);
                        ListGlobalProperties.Add(global);
                    }
                }
            }
            catch (Exception ex)
            {
                TraceHelper.TraceException(SourceNameConstants.DUI, System.Diagnostics.TraceEventType.Error, ex, 
                    8302);

                string errorMessage = ResourceStrings.GlobalPropRetrievalProblemMsg + Environment.NewLine +
                                    Environment.NewLine + ResourceStrings.MessageColonSpace + ex.Message;
                MessageBox.Show(errorMessage, Properties.Resources.WorkflowStudio, MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void BtnAdd_Click(object sender, RoutedEventArgs e)
        {
            // Both pending lists are passed to the add window, so it sees the current pending
            // state.
            AddGlobalProperty addPropertyWindow = new AddGlobalProperty(model, ListGlobalPropertiesToDelete, ListGlobalPropertiesToAdd);
            addPropertyWindow.Owner = this;

            // show the AddGlobalProperty window and when it returns a dialog result of true, i.e. OK is clicked, then add it to the collection.
            if (addPropertyWindow.ShowDialog() == true)
            {
                GlobalProperty global = new GlobalProperty(addPropertyWindow.tbName.Text, ((AddGlobalProperty.TypeChoice)addPropertyWindow.cbType.SelectedItem).Type, ((AddGlobalProperty.TypeChoice)addPropertyWindow.cbType.SelectedItem).DisplayName, ((AddGlobalProperty.TypeChoice)addPropertyWindow.cbType.SelectedItem).IsPassword,
                    (Boolean)addPropertyWindow.btnWorkflowParameter.IsChecked, addPropertyWindow.DefaultValue);
                // The new property goes into both lists, which is what lets a later delete simply
                // drop it from the pending adds.
                listGlobalPropertiesToAdd.Add(global);
                ListGlobalProperties.Add(global);
            }
        }

        private void BtnOK_Click(object sender, RoutedEventArgs e)
        {
            // Only closes with a true result; the pending lists are left for whoever reads them.
            this.DialogResult = true;
            this.Close();
        }
    }

    /// <summary>
    /// One row of the Manage Global Properties list. It raises no change notifications, so editing
    /// a field after the row is shown does not refresh the ListView.
    /// </summary>
    public class GlobalProperty
    {
        private String name;
        private System.Type type;
        private String typeDisplayName;
        private Boolean isPassword;
        private Boolean isWorkflowParameter;
        private String defaultParmaterValue;

        public GlobalProperty(String name, System.Type type, String typeDisplayName, Boolean isPassword, Boolean isWorkflowParameter, String defParameterValue)
        {
            this.name = name;
            this.type = type;
            this.typeDisplayName = typeDisplayName;
            this.isPassword = isPassword;
            this.isWorkflowParameter = isWorkflowParameter;
            this.defaultParmaterValue = defParameterValue;
        }

        public String Name
        {
            get { return name; }
            set { name = value; }
        }

        public System.Type Type
        {
            get { return type; }
            set { type = value; }
        }

        public String TypeDisplayName
        {
            get { return typeDisplayName; }
            set { typeDisplayName = value; }
        }

        public Boolean IsPassword
        {
            get { return isPassword; }
            set { isPassword = value; }
        }

        public Boolean IsWorkflowParameter
        {
            get { return isWorkflowParameter; }
            set { isWorkflowParameter = value; }
        }

        public String DefaultParameterValue
        {
            get { return defaultParmaterValue; }
            set { defaultParmaterValue = value; }
        }
    }
}
