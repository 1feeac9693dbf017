/*
 * Reads workflow parameter definitions from project XML into PropertyItem objects and shows them
 * as a grid of name labels and typed editors. Refresh is run on Loaded and picks an editor per
 * item by type name. It stores that editor on the item so that Validate can ask it later.
 * ExportToHash turns the items' values into a Hashtable. Set Properties before the control loads,
 * or call Refresh again afterwards.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Collections.ObjectModel;
using System.IO;
using System.Xml;

using System.Windows.Controls.Primitives;

using System.CodeDom.Compiler;
using System.Globalization;



//Property Name
//Property Value 
//Property Type

namespace UIHelper
{
    public partial class PropertyGridControl : UserControl
    {
        /// <summary>
        /// Replacing or changing this collection does not rebuild the grid; only Refresh does.
        /// </summary>
        private ObservableCollection<PropertyItem> properties = new ObservableCollection<PropertyItem>();
        public ObservableCollection<PropertyItem> Properties
        {
            get
            {
                return properties;
            }
            set
            {
                properties = value;
            }
        }


        /// <summary>
        /// Populate property grid from Workflow Project File.
        /// </summary>
        /// <param name="workflowProjectFile"></param>
        /// <returns></returns>
        public static ObservableCollection<PropertyItem> PopulateFromWorkflowProject(byte[] workflowProjectFile,bool restoreParameterDefaults)
        {
            // The result is null for null input or a WorkflowParameters element with no children.
            // It is an empty collection when no such element exists.
            ObservableCollection<PropertyItem> properties = new ObservableCollection<PropertyItem>();

            if (workflowProjectFile == null)
                return null;


            XmlDocument doc = new XmlDocument();
            // With no resolver, Load does not fetch external DTDs or entities named in the
            // document.
            doc.XmlResolver = null;
            MemoryStream str = new MemoryStream(workflowProjectFile);
            doc.Load(str);

            XmlNodeList arguments = doc.GetElementsByTagName("WorkflowParameters");
            if (arguments != null)
            {
                // Only the first WorkflowParameters element is read.
                XmlNode parameters = arguments.Item(0);
                if (parameters != null)
                {
                    if (!parameters.HasChildNodes)
                        return null;

                    XmlNodeList nodes = parameters.ChildNodes;

                    foreach (XmlNode node in nodes)
                    {
                        XmlAttribute argName = node.Attributes["Name"];
                        XmlAttribute argType = node.Attributes["Type"];
                        XmlAttribute argIsPassword = node.Attributes["IsPassword"];

                        // Child nodes lacking a Name or Type attribute are skipped.
                        if (argName != null && argType != null)
                        {
                            PropertyItem item = new PropertyItem();
                            item.Name = argName.Value;

                            // Type.GetType returns null for a name it cannot resolve. CreateEditor
                            // then throws inside Refresh's try block, so that item gets no row.
                            item.PropertyType = System.Type.GetType(argType.Value);

                            if (restoreParameterDefaults)
                            {
                                XmlAttribute defaultValue = node.Attributes["DefaultValue"];

                                if (defaultValue != null)
                                {
                                    // The default is kept as the attribute's string, whatever
                                    // PropertyType says.
                                    item.Value = defaultValue.Value;
                                }
                            }

                            if (argIsPassword != null)
                            {
                                // bool.Parse throws FormatException for any text other than true
                                // or false in any letter case, and the exception leaves this
                                // method.
                                if (bool.Parse(argIsPassword.Value))
                                {
                                    item.IsPassword = true;
                                }
                            }


                            properties.Add(item);
                        }
                    }
                }
            }

            return properties;


        }

        /// <summary>
        /// Export parameters to hashtable
        /// </summary>
        /// <returns></returns>
        public static System.Collections.Hashtable ExportToHash(ObservableCollection<PropertyItem> propertyItems)
        {
            // Items with a null Value are left out. A repeated Name makes Add throw
            // ArgumentException. Null input yields an empty table.
            Hashtable ht = new Hashtable();

            if (propertyItems != null)
            {

                foreach (PropertyItem prop in propertyItems)
                {
                    if (prop.Value != null)
                    {
                        ht.Add(prop.Name, prop.Value);
                    }
                }
            }

            return ht;
        }


        public PropertyGridControl()
        {

            InitializeComponent();

            this.Loaded += new RoutedEventHandler(PropertyGridControl_Loaded);

        }

        public void Refresh()
        {


            // Clears the previously built labels and editors so Refresh can run again.
            PropertyItemContainer.Children.Clear();
            int cnt = 0;
            foreach (var itm in this.Properties)
            {

                PropertyTextBlock theText = new PropertyTextBlock();

                theText.Content = itm.Name;
                // cnt advances only for items that get an editor, so names and rows stay
                // contiguous. Example: A, B (unsupported), C give Editor0 in row 0 and Editor1 in
                // row 1 for C.
                string editorName = "Editor" + cnt;

                UIElement theEditor = null;

                try
                {
                    theEditor = CreateEditor(itm, editorName);
                    // An editor that is not an IPropertyEditor throws InvalidCastException, and
                    // the catch below treats it as no editor.
                    itm.PropertyEditor = (IPropertyEditor)theEditor;
                    if (theEditor == null)
                    {

                        string msg = String.Format(CultureInfo.InvariantCulture, UIHelper.Properties.Resources.EditorNotLoaded, itm.Name);
                        // The catch below swallows this, so an unsupported type only leaves the
                        // property without a row.
                        throw new NotSupportedException(msg);


                    }
                }
                catch
                {
                    theEditor = null;
                }


                if (theEditor != null)
                {

                    IPropertyEditor ipc = (IPropertyEditor)theEditor;
                    // The editor gets the item itself, so it can write edits back to Value, as
                    // MaskedEditor does on each password change.
                    ipc.Initialize(itm);
                    RowDefinition rw = new RowDefinition();
                    // Auto height sizes each row to its editor's content.
                    rw.Height = new GridLength(0, GridUnitType.Auto);

                    PropertyItemContainer.RowDefinitions.Add(rw);




                    // The label stays in column 0 by default; the editor goes to column 1.
                    PropertyItemContainer.Children.Add(theText);

                    Grid.SetRow(theText, cnt);
                    PropertyItemContainer.Children.Add(theEditor);

                    Grid.SetRow(theEditor, cnt);
                    Grid.SetColumn(theEditor, 1);

                    cnt++;
                }



            }
        }

        /// <summary>
        /// Returns the items whose editor reports IsValid false. Items that got no editor are never
        /// reported, so an empty list means every shown editor is valid.
        /// </summary>
        public List<PropertyItem> Validate()
        {
            List<PropertyItem> errorList = new List<PropertyItem>();

            foreach (var itm in this.Properties)
            {
                IPropertyEditor pe = itm.PropertyEditor;
                if (pe != null && pe.IsValid == false)
                {
                    errorList.Add(itm);
                }

            }

            return errorList;



        }

        void PropertyGridControl_Loaded(object sender, RoutedEventArgs e)
        {
            Refresh();
        }

        private UIElement CreateEditor(PropertyItem property, string name)
        {




            UIElement ele = null;

            // Matching uses the full type name from Type.ToString, such as "System.Int32". A type
            // not listed, such as System.Byte or System.Guid, leaves ele null, and that property
            // gets no row.
            switch (property.PropertyType.ToString())
            {

                case "int":
                case "short":
                case "long":
                case "System.Int16":
                case "System.Int32":
                case "System.Int64":
                case "System.UInt16":
                case "System.UInt32":
                case "System.UInt64":
                case "System.Decimal":
                case "System.Double":
                case "System.Single":
                case "ulong":
                case "uint":
                case "ushort":
                    ele = new NumericOnlyEditor()
                    {
                        Name = name,
                        Margin = new Thickness(5, 0, 5, 0),
                        HorizontalAlignment = HorizontalAlignment.Stretch
                    };
                    break;
                case "System.DateTime":
                    ele = new DateEditor()
                    {
                        Name = name,
                        Margin = new Thickness(5, 0, 5, 0),
                        HorizontalAlignment = HorizontalAlignment.Stretch
                    };
                    break;
                case "System.String":
                    // Strings flagged IsPassword get the masked editor; other strings get a plain
                    // text box.
                    if (property.IsPassword)
                    {
                        ele = new MaskedEditor()
                        {
                            Name = name,
                            Margin = new Thickness(5, 0, 5, 0),
                            HorizontalAlignment = HorizontalAlignment.Stretch
                        };

                    }
                    else
                    {
                        ele = new TextBoxEditor()
                        {
                            Name = name,
                            Margin = new Thickness(5, 0, 5, 0),
                            HorizontalAlignment = HorizontalAlignment.Stretch
                        };
                    }
                    break;
                case "System.Boolean":

                    ele = new BooleanEditor()
                    {
                        Name = name,
                        Margin = new Thickness(5, 0, 5, 0),
                        HorizontalAlignment = HorizontalAlignment.Stretch
                    };
                    break;


            }
            return ele;
        }
    }



    /// <summary>
    /// Holds one parameter's name, type, current value and flags. PopulateFromWorkflowProject fills
    /// it, Refresh attaches its editor, and the editor updates Value.
    /// </summary>
    public class PropertyItem
    {
        public string Name
        {
            get;
            set;
        }

        public Type PropertyType
        {
            get;
            set;
        }
        public object Value
        {
            get;
            set;
        }

        public IPropertyEditor PropertyEditor
        {
            get;
            set;
        }

        public bool IsPassword
        {
            get;
            set;
        }
    }
}
