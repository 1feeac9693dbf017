/*
 * A WPF dialog collects a name, a type and a default value for a new global property, and a value
 * converter picks which default-value input is shown for the chosen type. The constructor stores
 * the model and the caller's pending add and delete lists, fills the type choices and focuses the
 * name box. The accept command is enabled only while a type is selected and the name is non-empty.
 * Executing it runs Validate, which checks the name's characters, C# keywords and duplicates, then
 * parses DefaultValue as the chosen type; only if every check passes does the dialog close with
 * DialogResult true.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Input;
using System.Windows;
using Obrotro.WorkflowStudio.WFSResources.Properties;
using System.Windows.Controls;
using System.Text.RegularExpressions;
using System.Workflow.ComponentModel.Compiler;
using System.Reflection;
using System.ServiceModel.Dispatcher;

namespace WFSDesigner
{
    public partial class AddGlobalProperty : Window
    {
        #region Fields

        /// <summary>
        /// Supplies the workflow core's service lookup and the project namespace and name that
        /// Validate uses to find the workflow type for the duplicate check.
        /// </summary>
        private Model model;
        /// <summary>
        /// Filled once by PopulateTypes and exposed through TypeChoices; the dialog is its own
        /// DataContext, so bindings resolve against this instance.
        /// </summary>
        private ObservableCollection<TypeChoice> typeChoices = new ObservableCollection<TypeChoice>();
        /// <summary>
        /// Static routed command whose enabled state and action are decided by
        /// AcceptCommandCanExecute and AcceptCommandExecute below.
        /// </summary>
        public static RoutedUICommand AcceptCommand = new RoutedUICommand(Obrotro.WorkflowStudio.WFSResources.Properties.Resources.OK, Obrotro.WorkflowStudio.WFSResources.Properties.Resources.AcceptCommand, typeof(AddGlobalProperty));
        /// <summary>
        /// Properties the caller plans to remove; a new name that matches an existing member is
        /// still accepted when one of these has the same name.
        /// </summary>
        List<GlobalProperty> listGlobalPropertiesToDelete;
        /// <summary>
        /// Properties the caller has already queued for adding; a new name must not match any of
        /// them.
        /// </summary>
        List<GlobalProperty> listGlobalPropertiesToAdd;

        #endregion

        #region Constructor

        /// <summary>
        /// The two lists are stored as references, so Validate sees whatever the caller's lists
        /// hold when it runs; the dialog only reads them.
        /// </summary>
        public AddGlobalProperty(Model model, List<GlobalProperty> listToDelete, List<GlobalProperty> listToAdd)
        {
            InitializeComponent();

            //Set the data context to myself
            DataContext = this;

            this.model = model;
            listGlobalPropertiesToAdd = listToAdd;
            listGlobalPropertiesToDelete = listToDelete;
            PopulateTypes();
            tbName.Focus();
        }

        

        #endregion

        #region Command Handlers
        /// <summary>
        /// A name made only of spaces passes this test but is rejected later by the character
        /// pattern in Validate.
        /// </summary>
        private void AcceptCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            if ((cbType.SelectedItem != null) && (!string.IsNullOrEmpty(tbName.Text)))
            {
                e.CanExecute = true;
            }
            else
            {
                e.CanExecute = false;
            }
        }

        /// <summary>
        /// When Validate fails it has already shown a message box, so the dialog just stays open
        /// for correction.
        /// </summary>
        private void AcceptCommandExecute(object sender, ExecutedRoutedEventArgs e)
        {
            if (Validate())
            {
                this.DialogResult = true;
                this.Close();
            }
        }

        #endregion

        #region public properties

        public ObservableCollection<TypeChoice> TypeChoices
        {
            get { return typeChoices; }
        }


        /// <summary>
        /// Builds the default as text from the input that matches the selected type: Boolean gives
        /// "True" or "False" from the radio button, where an unchecked or indeterminate state
        /// counts as False; DateTime combines the date picker with the time picker; every other
        /// type returns the text box as typed. It returns null when no type is selected, and also
        /// when reading the controls throws, because the exception is swallowed.
        /// </summary>
        public string DefaultValue
        {
            get
            {
                string value = null;
                try
                {
                    TypeChoice typeSelected = cbType.SelectedItem as TypeChoice;
                    if (typeSelected != null && typeSelected.Type != null)
                    {
                        if (typeSelected.Type == typeof(System.Boolean))
                        {
                            if (DefaultValueTrue.IsChecked == true)
                            {
                                value = true.ToString();
                            }
                            else
                            {
                                value = false.ToString();
                            }

                        }
                        else if (typeSelected.Type == typeof(System.DateTime))
                        {
                            // The date comes from DisplayDate, not SelectedDate. The hour, minute
                            // and second come from the time picker, so fractions of a second are
                            // dropped. Unspecified kind means no time-zone conversion, and
                            // ToString formats the value with the current culture.
                            DateTime dateValue = DefaultValueDatePicker.DisplayDate;
                            DateTime defaultValue = new DateTime(dateValue.Year, DefaultValueDatePicker.DisplayDate.Month, DefaultValueDatePicker.DisplayDate.Day, DefaultValueTimePicker.Value.Hour, DefaultValueTimePicker.Value.Minute, DefaultValueTimePicker.Value.Second, DateTimeKind.Unspecified);
                            value = defaultValue.ToString();
                        }
                        else
                        {
                            value = tbDefaultValue.Text;
                        }
                    }

                }
                catch
                {
                }
                return value;
            }
        }
        #endregion

        #region private methods

        /// <summary>
        /// Both the plain String choice and the Password choice carry typeof(String), so code that
        /// must tell them apart has to check IsPassword. Only String and Boolean show the CLR type
        /// name; the others use resource strings.
        /// </summary>
        private void PopulateTypes()
        {
            TypeChoices.Add(new TypeChoice(typeof(System.DateTime), Obrotro.WorkflowStudio.WFSResources.Properties.Resources.DateTimeDisplayName));
            TypeChoices.Add(new TypeChoice(typeof(System.Double), Obrotro.WorkflowStudio.WFSResources.Properties.Resources.Decimal));
            TypeChoices.Add(new TypeChoice(typeof(System.Int32), Obrotro.WorkflowStudio.WFSResources.Properties.Resources.Number));
            TypeChoices.Add(new TypeChoice(typeof(System.String), typeof(System.String).Name));
            TypeChoices.Add(new TypeChoice(typeof(System.String), Obrotro.WorkflowStudio.WFSResources.Properties.Resources.Password, true));
            TypeChoices.Add(new TypeChoice(typeof(System.Boolean), typeof(System.Boolean).Name));          
        }

        /// <summary>
        /// Resets the default-value inputs to a starting value for the new type: "0" for Double and
        /// Int32, True for Boolean, the current moment for DateTime, and empty text for String.
        /// </summary>
        private void cbType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            TypeChoice typeSelected = cbType.SelectedItem as TypeChoice;
            Type type = typeSelected.Type;
            if (type == typeof(System.Double) || type == typeof(System.Int32))
            {
                tbDefaultValue.Text = "0";
            }

            if (type == typeof(System.Boolean))
            {
                DefaultValueTrue.IsChecked = true;
            }

            if (type == typeof(System.DateTime))
            {
                DefaultValueDatePicker.SelectedDate = DateTime.Now;
                DefaultValueTimePicker.Value = DateTime.Now;
            }

            if (type == typeof(System.String))
            {
                tbDefaultValue.Text = "";
                if (typeSelected.IsPassword)
                {
                    // A password property keeps an empty, disabled text box, so its DefaultValue
                    // is always the empty string.
                    tbDefaultValue.IsEnabled = false;
                    lblDefaultValue.IsEnabled = false;                                            
                }
                else
                {
                    tbDefaultValue.IsEnabled = true;
                    lblDefaultValue.IsEnabled = true;                                            
                }
            }
        }

        /// <summary>
        /// Runs the checks in a fixed order and stops at the first failure, showing one message box
        /// and returning false.
        /// </summary>
        private bool Validate()
        {

            String errormsg = "";

            //check for allowable characters
            Match m = Regex.Match(tbName.Text, @"^[\p{Ll}\p{Lu}\p{Lt}\p{Lo}][\p{Ll}\p{Lu}\p{Lt}\p{Lo}\p{Nd}\p{Pc}\p{Lm}_]*$");
            // The anchored pattern requires the whole name to start with a letter (lower, upper,
            // title or other category), followed only by letters, modifier letters, decimal digits
            // or connector punctuation. For example "a_1" passes, while "_a", "1a" and "my name"
            // fail.
            if (!m.Success)
            {
                errormsg = Properties.Resources.IllegalCharactersInVariableName;
                MessageBox.Show(errormsg, Properties.Resources.WorkflowStudio, MessageBoxButton.OK, MessageBoxImage.Stop);
                return false;
            }

            //check for c# reserved keywords
            m = Regex.Match(tbName.Text, @"\b(?<KEYWORD>abstract|event|new|struct|as|explicit|null|switch|base|extern|object|this|bool|false|operator|throw|break|finally|out|true|byte|fixed|override|try|case|float|params|typeof|catch|for|private|uint|char|foreach|protected|ulong|checked|goto|public|unchecked|class|if|readonly|unsafe|const|implicit|ref|ushort|continue|in|return|using|decimal|int|sbyte|virtual|default|interface|sealed|volatile|delegate|internal|short|void|do|is|sizeof|while|double|lock|stackalloc|else|long|static|enum|namespace|string)\b");
            // A name that reaches this point holds only word characters, so the \b boundaries fall
            // only at its ends. The match therefore succeeds only when the whole name equals a
            // keyword: "int" is rejected, but "integer" and "Int" pass, because the match is
            // case-sensitive.
            if (m.Success)
            {
                errormsg = Properties.Resources.VariableNameCSharpKeyword;
                MessageBox.Show(errormsg, Properties.Resources.WorkflowNameError, MessageBoxButton.OK, MessageBoxImage.Stop);
                return false;
            }

            bool duplicate = false;
            //check for duplicate variable names
            ITypeProvider typeProvider = model.WorkflowCore.GetService(typeof(ITypeProvider)) as ITypeProvider;
            // When no ITypeProvider service is available, both duplicate checks are skipped,
            // including the one against pending additions.
            if (typeProvider != null)
            {
                // The workflow class name is the root namespace and the project name joined by a
                // dot; for example, "Root" and "Flow1" give "Root.Flow1".
                string namespaceAndClassName = model.Project.RootNamespace + "." + model.Project.Name;
                Type temporaryWorkflow = typeProvider.GetType(namespaceAndClassName);

                // These flags return properties of every visibility, both static and instance,
                // plus inherited static ones. Only properties are compared, not fields or methods.
                PropertyInfo[] members = temporaryWorkflow.GetProperties(BindingFlags.Static | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.FlattenHierarchy);
                foreach (PropertyInfo member in members)
                {
                    if (member.Name == tbName.Text)
                    {
                        //ok, so its there but is it going to be deleted by the user, meaning that its ok to have the same name as one thats about to be deleted
                        bool removing = false;
                        // The existing member is not a conflict when a property with the same name
                        // is queued for deletion.
                        foreach (GlobalProperty prop in listGlobalPropertiesToDelete)
                        {
                            if (prop.Name == tbName.Text)
                            {
                                removing = true;
                                break;
                            }
                        }

                        //same name as an existing member that is not about to be deleted
                        if (!removing)
                        {
                            duplicate = true;
                            break;
                        }
                    }
                }

                //check we are not adding two variables with the same name
                if (!duplicate)
                {
                    // Every name comparison here uses string ==, so it is ordinal and
                    // case-sensitive: "Total" and "total" do not clash.
                    foreach (GlobalProperty prop in listGlobalPropertiesToAdd)
                    {
                        if (prop.Name == tbName.Text)
                        {
                            duplicate = true;
                            break;                            
                        }
                    }
                }


            }
            if (duplicate)
            {
                errormsg = Properties.Resources.DuplicateMemberName;
                MessageBox.Show(errormsg, Properties.Resources.WorkflowStudio, MessageBoxButton.OK, MessageBoxImage.Stop);
                return false;
            }     

            //check its valid
            TypeChoice typeSelected = cbType.SelectedItem as TypeChoice;

            Type type = typeSelected.Type;
            if (type != null)
            {
                // Reads the same controls again; a null from DefaultValue's catch block is passed
                // straight to the converter.
                string defaultValue = this.DefaultValue;
                try
                {
                    //use QueryStringConverter to validate
                    QueryStringConverter converter = new QueryStringConverter();
                    // The converted value is discarded; only whether parsing throws matters. For
                    // example, "abc" with Int32 throws, which shows IncorrectFormatForValue with
                    // the text and the type name "Int32".
                    converter.ConvertStringToValue(defaultValue, type);                    
                }
                catch
                {
                    MessageBox.Show(String.Format(Obrotro.WorkflowStudio.WFSResources.Properties.Resources.IncorrectFormatForValue, defaultValue, type.Name), Properties.Resources.WorkflowStudio, MessageBoxButton.OK, MessageBoxImage.Stop);
                    return false;
                }
            }

            return true;

        }
        #endregion

        #region nested classes

        /// <summary>
        /// Pairs a CLR type with the text shown for it and a flag that marks the password variant
        /// of String.
        /// </summary>
        public class TypeChoice
        {
            private Type type;
            private string displayName;
            private bool isPassword;
            /// <summary>
            /// Leaves isPassword false, so only the three-argument constructor produces a password
            /// choice.
            /// </summary>
            public TypeChoice(Type type, string displayName)
            {
                this.type = type;
                this.displayName = displayName;
            }
            public TypeChoice(Type type, string displayName, bool isPassword)
            {
                this.type = type;
                this.displayName = displayName;
                this.isPassword = isPassword;                                
            }
            public Type Type
            {
                get { return type; }
                set { type = value; }
            }
            public string DisplayName
            {
                get { return displayName; }
                set { displayName = value; }
            }
            public bool IsPassword
            {
                get { return isPassword; }
                set { isPassword = value; }
            }
        }

        #endregion

    }  

    /// <summary>
    /// Returns Visible only when the parameter string equals the resource naming the input that
    /// fits the selected type. Boolean maps to the bool input, DateTime to the date-time input, and
    /// every other type, including the password String, to the text box. A null value, a null Type
    /// or a non-matching parameter gives Collapsed.
    /// </summary>
    public class DefaultValueInputVisibilityConverter : System.Windows.Data.IValueConverter
    {
        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            AddGlobalProperty.TypeChoice type = value as AddGlobalProperty.TypeChoice;
            Visibility visible = Visibility.Collapsed;
            if (type != null)
            {
                if (type.Type != null)
                {
                    if (type.Type == typeof(System.Boolean))
                    {
                        if (parameter != null && (string)parameter == Resources.boolInputVisibility)
                        {
                            visible = Visibility.Visible;
                        }
                    }
                    else if (type.Type == typeof(System.DateTime))
                    {
                        if (parameter != null && (string)parameter == Resources.datetimeInputVisibility)
                        {
                            visible = Visibility.Visible;
                        }
                    }
                    else
                    {
                        if (parameter != null && (string)parameter == Resources.textboxInputVisibility)
                        {
                            visible = Visibility.Visible;
                        }
                    }
                }
            }

            
            return visible;
        }

        /// <summary>
        /// The conversion is one-way; turning a visibility back into a type choice is not
        /// supported.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        #endregion
    }
}
