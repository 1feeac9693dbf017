/*
 * Runs a modal WinForms dialog for editing the text of one activity property in a workflow
 * designer. It pairs a SyntaxEditor text area with a side panel that lists activities and their
 * bindable properties. A constructor records the edited property, the calling activity, the
 * workflow root and the designer services. Load builds the image list and fills the activity combo
 * box through GetActivities, and each combo selection rebuilds the property tree through
 * GetActivityProperties, GetActualDataType and GetTypeProperties. The Add button or a double-click
 * inserts an entry's AttributeText at the caret, and typing a trigger fills IntelliPrompt lists
 * through ParseActivityName and FindActivity from the same lookups.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Workflow.ComponentModel;
using System.ComponentModel;
using System.Drawing;
using System.ComponentModel.Design;
using System.Reflection;
using System.Collections.ObjectModel;
using System.IO;

using ActiproSoftware.SyntaxEditor;

using Obrotro.WorkflowStudio.CustomActivities.Editors.Properties;

using static Obrotro.WorkflowStudio.Common.GlobalUtilities;
using Obrotro.WorkflowStudio.Common;
using System.Globalization;
using System.Workflow.ComponentModel.Compiler;

namespace Obrotro.WorkflowStudio.CustomActivities.Editors {

    /// <summary>
    /// Callers pass the starting text and read the result through EditorText. uxOK and uxCancel end
    /// the dialog through their DialogResult settings, so uxOK_Click has nothing to do.
    /// </summary>
    public class TextEditorForm : Form {
        /// <summary>
        /// Set by treeView1_MouseDown when two presses land on the same pixel. BeforeExpand and
        /// BeforeCollapse read it and then reset it.
        /// </summary>
        bool isDoubleClicked = false;
        /// <summary>
        /// Location of the last mouse-down in the tree. It starts at (0,0), so a first press at
        /// exactly (0,0) also counts as a repeat.
        /// </summary>
        Point mouseDownPt = new Point();
        /// <summary>
        /// Name of the edited property. GetActivityProperties pairs it with callingActivity to
        /// leave that property out of every list.
        /// </summary>
        string propertyName;
        /// <summary>
        /// Root of the workflow under design. GetActivities walks down from it, and
        /// GetActivityProperties lists the root's members from the designer's root class rather
        /// than its runtime type.
        /// </summary>
        CompositeActivity rootActivity;
        /// <summary>
        /// Gives RootComponent in the first constructor and RootComponentClassName when the root's
        /// properties are listed.
        /// </summary>
        IDesignerHost designerHost;
        /// <summary>
        /// Activity whose property is being edited.
        /// </summary>
        Activity callingActivity;
        /// <summary>
        /// Shown in the form title on Load.
        /// </summary>
        string propertyDisplayName;

        /// <summary>
        /// Only the first constructor assigns this.
        /// </summary>
        ITypeDescriptorContext context;
        /// <summary>
        /// When true, KeyTyping swallows Enter so the text stays on one line. It comes from
        /// TextEditorOptionsAttribute on the edited property.
        /// </summary>
        bool SingleLineMode;
        /// <summary>
        /// Source of ITypeProvider for the root's properties. In the second constructor the
        /// designer host itself fills this role.
        /// </summary>
        IServiceProvider provider;

        /// <summary>
        /// Indices into the image list built in TextEditorForm_Load, which adds images in the order
        /// public property, input, output, root. So 2 is the output image and 3 is the root-node
        /// image.
        /// </summary>
        int indexOutputImage = 2;
        int indexRootImage = 3;

        /// <summary>
        /// Used from a property-grid type editor. context.Instance must be a
        /// PropertyGridObjectWrapper whose SelectedObject is an Activity, or the casts throw. The
        /// provider must supply an IDesignerHost whose RootComponent is a CompositeActivity.
        /// </summary>
        public TextEditorForm(ITypeDescriptorContext context, IServiceProvider provider) {
            InitializeComponent();

            this.context = context;
            this.provider = provider;
            if (context != null) {
                this.propertyName = context.PropertyDescriptor.Name;
                this.propertyDisplayName = context.PropertyDescriptor.DisplayName;
                PropertyGridObjectWrapper wrapper = (PropertyGridObjectWrapper)context.Instance;
                callingActivity = (Activity)wrapper.SelectedObject;

                InitParameters(context);
            }
            if (provider != null) {
                this.designerHost = (IDesignerHost)provider.GetService(typeof(IDesignerHost));
                this.rootActivity = (CompositeActivity)designerHost.RootComponent;
            }
        }

        /// <summary>
        /// For callers that hold the activities directly. The designer host is fetched through the
        /// root's Site and also serves as provider. If the root has no Site, both stay null, the
        /// root's property list comes back empty, and GetActivities therefore leaves the root out.
        /// </summary>
        public TextEditorForm(CompositeActivity rootActivity, string propertyName, string propertyDisplayName, Activity callingActivity) {
            InitializeComponent();
            this.propertyName = propertyName;
            this.propertyDisplayName = propertyDisplayName;
            this.callingActivity = callingActivity;
            this.rootActivity = rootActivity;
            if (context != null) {
                InitParameters(context);
            }
            if (this.rootActivity != null && this.rootActivity.Site != null) {
                this.designerHost = this.rootActivity.Site.GetService(typeof(IDesignerHost)) as IDesignerHost;
                this.provider = designerHost;
            }

        }

        /// <summary>
        /// Copies options from a TextEditorOptionsAttribute on the property descriptor. Without the
        /// attribute SingleLineMode stays false.
        /// </summary>
        private void InitParameters(ITypeDescriptorContext context) {
            TextEditorOptionsAttribute opts = (TextEditorOptionsAttribute)context.PropertyDescriptor.Attributes[typeof(TextEditorOptionsAttribute)];
            if (opts != null) {
                this.SingleLineMode = opts.SingleLineMode;
            }
        }


        /// <summary>
        /// The node's Tag holds the ActivityInfo to insert, and the text goes in at the caret's
        /// document offset. Nodes without a Tag, such as the tree's title node, insert nothing.
        /// </summary>
        private void AddProperty(TreeNode selectedNode) {
            ActivityInfo activityInfo = (ActivityInfo)selectedNode.Tag;
            if (activityInfo != null) {
                string propToAdd = activityInfo.AttributeText;
                syntaxEditor1.Document.InsertText(DocumentModificationType.PositionBased, syntaxEditor1.Document.PositionToOffset(syntaxEditor1.Caret.DocumentPosition), propToAdd);
            }
        }

        /// <summary>
        /// Compares names case-insensitively against the GetActivities list, so only activities
        /// with at least one listed property can be found. The loop keeps going after a match, so
        /// the last match in list order wins. Returns null when nothing matches.
        /// </summary>
        private ActivityInfo FindActivity(string activityName) {
            List<ActivityInfo> activities = GetActivities();
            ActivityInfo ai = null;

            foreach (ActivityInfo activity in activities) {
                if (string.Compare(activity.ActivityName, activityName, StringComparison.OrdinalIgnoreCase) == 0) {
                    ai = activity;
                }
            }

            return ai;
        }

        /// <summary>
        /// Hides FaultHandlersActivity and any subclass of it. Every other activity, including
        /// FaultHandlerActivity, is shown.
        /// </summary>
        private bool CanShowActivity(Activity activity) {
            bool canShow = true;

            if (activity is FaultHandlerActivity) {
                canShow = true;
            }
            if (activity is FaultHandlersActivity) {
                canShow = false;
            }
            if (activity.GetType().IsSubclassOf(typeof(FaultHandlersActivity))) {
                canShow = false;
            }

            return canShow;
        }

        /// <summary>
        /// The combo box is Sorted, so entries appear by ToString (the display name), not in walk
        /// order. Setting SelectedIndex fires SelectedIndexChanged, which loads the tree for the
        /// selected entry. With no activities nothing is selected and the tree stays empty.
        /// </summary>
        private void LoadActivityComboBox() {
            List<ActivityInfo> activities = GetActivities();
            activityComboBox.BeginUpdate();
            activityComboBox.Items.Clear();
            foreach (ActivityInfo activityInfo in activities) {
                if (CanShowActivity(activityInfo.Activity)) {
                    activityComboBox.Items.Add(activityInfo);
                    activityComboBox.SelectedIndex = 0;
                }
            }
            activityComboBox.EndUpdate();
        }

        /// <summary>
        /// Collects every activity under the root and keeps those with at least one listable
        /// property. Each entry is an ActivityInfo with an empty member name and no PropertyInfo.
        /// </summary>
        private List<ActivityInfo> GetActivities() {
            List<ActivityInfo> res = new List<ActivityInfo>();
            List<Activity> allActivityList = new List<Activity>();

            // compile the list of all templates (activities) in a flat list

            Stack<Activity> activity_stack = new Stack<Activity>();
            // Iterative depth-first walk. Children are pushed in order and popped in reverse, so a
            // root with children A then B yields root, B (and B's subtree), then A.
            activity_stack.Push(rootActivity); // push the root
            while (activity_stack.Count > 0) {
                Activity activity = activity_stack.Pop();
                allActivityList.Add(activity);
                if (activity is CompositeActivity) {
                    foreach (Activity childActivity in ((CompositeActivity)activity).Activities) {
                        activity_stack.Push(childActivity);
                    }
                }
            }

            foreach (Activity temp in allActivityList) {
                string activityName = "";
                if (temp == rootActivity) {
                    // The root entry is labelled with the group-header text instead of its Name.
                    // Its ActivityName still returns the real Name.
                    activityName = BindingDropDownListEditor.RootActivityGroupHeader;
                } else {
                    activityName = temp.Name;
                }
                ActivityInfo activityInfo = new ActivityInfo(temp, "", activityName, null, "");
                List<ActivityInfo> pList = GetActivityProperties(activityInfo);
                if (pList.Count > 0) {
                    res.Add(activityInfo);
                }
            }

            return res;
        }

        /// <summary>
        /// Returns false for a null entry or a missing PropertyInfo. Otherwise it is true unless a
        /// BrowsableAttribute says false, and a ShowInWFSEditorsAttribute makes it true again even
        /// then.
        /// </summary>
        private bool IsPropertyBrowsable(ActivityInfo activityInfo) {
            bool isBrowsable = true;
            if (activityInfo == null) return false;
            if (activityInfo.PropertyInfo == null) return false;

            // check for BrowsableAttribute
            object[] attrBraws = activityInfo.PropertyInfo.GetCustomAttributes(typeof(BrowsableAttribute), true);
            if (attrBraws.GetLength(0) > 0) {
                BrowsableAttribute attrBrowsable = (BrowsableAttribute)attrBraws[0];
                isBrowsable = attrBrowsable.Browsable;
            }

            attrBraws = activityInfo.PropertyInfo.GetCustomAttributes(typeof(ShowInWFSEditorsAttribute), true);
            if (attrBraws.GetLength(0) > 0) {
                isBrowsable = true;
            }

            return isBrowsable;
        }

        /// <summary>
        /// Returns the text of the first DescriptionAttribute, inherited ones included. Returns an
        /// empty string when there is none or when propInfo is null, as for the synthetic Count
        /// member.
        /// </summary>
        private string GetPropertyDescription(PropertyInfo propInfo) {
            string description = "";

            if (propInfo == null) return description;

            object[] attrDesc = propInfo.GetCustomAttributes(typeof(DescriptionAttribute), true);
            if (attrDesc.GetLength(0) > 0) {
                DescriptionAttribute attrBrowsable = (DescriptionAttribute)attrDesc[0];
                description = attrBrowsable.Description;
            }

            return description;
        }


        /// <summary>
        /// Builds a two-level tree under an untagged title node: one node per listed property of
        /// the activity, and under each of those the public properties of that property's actual
        /// data type. The title is the display name unchanged if it already contains
        /// TEXTEDITOR_TITLE, otherwise the display name wrapped by TEXTEDITOR_TITLE_FORMAT.
        /// </summary>
        private void LoadActivityPropertiesTree(ActivityInfo activityInfo) {
            treeView1.Nodes.Clear();
            treeView1.BeginUpdate();
            string title = "";
            if (activityInfo.DisplayNameText.Contains(Obrotro.WorkflowStudio.CustomActivities.Editors.Properties.Resources.TEXTEDITOR_TITLE)) {
                title = activityInfo.DisplayNameText;
            } else {
                title = string.Format(CultureInfo.CurrentUICulture, Obrotro.WorkflowStudio.CustomActivities.Editors.Properties.Resources.TEXTEDITOR_TITLE_FORMAT, activityInfo.DisplayNameText);
            }
            TreeNode rootNode = new TreeNode(title);
            rootNode.ImageIndex = indexRootImage;
            treeView1.Nodes.Add(rootNode);
            rootNode.Expand();

            List<ActivityInfo> pList = GetActivityProperties(activityInfo);
            foreach (ActivityInfo temp in pList) {
                TreeNode actInfoNode = new TreeNode(temp.DisplayNameText);
                actInfoNode.Tag = temp;
                actInfoNode.ImageIndex = temp.ImageIndex;
                rootNode.Nodes.Add(actInfoNode);
                // Every entry from GetActivityProperties carries a PropertyInfo, which
                // GetActualDataType reads.
                Type prType = GetActualDataType(temp);
                if (prType != null) {
                    List<TextEditorForm.PropertyMember> pl = GetTypeProperties(temp.PropertyInfo, prType);
                    if (pl != null) {
                        foreach (TextEditorForm.PropertyMember p in pl) {
                            PropertyInfo pInfo = p.Property;
                            TreeNode propNode = new TreeNode(p.Name);
                            string desc = GetPropertyDescription(p.Property);
                            // Members without a DescriptionAttribute fall back to
                            // PropertyMember.Description. Only the synthetic Count member sets
                            // that.
                            if (desc.Length == 0) {
                                desc = p.Description;
                            }
                            ActivityInfo aPropInfo = new ActivityInfo(temp.Activity, p.Name, p.Name, pInfo, desc);
                            // The Parent link makes AttributeText build a member path from the
                            // parent property and this member. The child keeps the parent's
                            // Activity, so both name the same activity.
                            aPropInfo.Parent = temp;
                            propNode.Tag = aPropInfo;
                            // Image 0 is the public-property image.
                            propNode.ImageIndex = 0;
                            actInfoNode.Nodes.Add(propNode);
                        }
                    }
                }
            }
            treeView1.EndUpdate();
            // Selecting the title node fires AfterSelect, which disables Add and clears the
            // description because that node has no Tag.
            treeView1.SelectedNode = rootNode;
            rootNode.Expand();
        }

        /// <summary>
        /// Lists an activity's properties as ActivityInfo entries, sorted case-insensitively by
        /// display name. For the root, the properties come from the type the ITypeProvider resolves
        /// for the designer's root class name, so members declared in the workflow itself appear,
        /// with no browsable filter and no display-name lookup. For any other activity, the public
        /// instance properties of its runtime type are used, with display names, input/output tags
        /// and the browsable filter applied.
        /// </summary>
        private List<ActivityInfo> GetActivityProperties(ActivityInfo activityInfo) {
            List<ActivityInfo> ret = new List<ActivityInfo>();

            Activity activity = activityInfo.Activity;
            if (rootActivity == activityInfo.Activity) {
                ITypeProvider ts = provider == null ? null : provider.GetService(typeof(ITypeProvider)) as ITypeProvider;
                if (ts != null) {
                    string strRootClass = designerHost.RootComponentClassName;

                    Type tActual = ts.GetType(strRootClass);
                    if (tActual != null) {
                        PropertyInfo[] props = tActual.GetProperties();
                        foreach (PropertyInfo p in props) {
                            ActivityInfo pAi = new ActivityInfo(activity, p.Name, p.Name, p, GetPropertyDescription(p));
                            ret.Add(pAi);

                        }
                    }
                }
            } else {
                PropertyInfo[] props = activity.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance);
                foreach (PropertyInfo pInfo in props) {
                    if (activity == callingActivity && pInfo.Name == propertyName) {
                        //skip the calling activity!! so you are not binding back to itself (probably not desirable)
                    } else {
                        string displayName = "";
                        // Only an attribute whose exact type is DisplayNameAttribute counts,
                        // because the types are compared with ==. Without one, the property name
                        // is used.
                        foreach (Attribute attr in pInfo.GetCustomAttributes(true)) {
                            Type attrType = attr.GetType();
                            if (attrType == typeof(DisplayNameAttribute)) {
                                DisplayNameAttribute dispName = (DisplayNameAttribute)attr;
                                displayName = dispName.DisplayName;
                                break;
                            }
                        }
                        if (displayName.Length == 0) {
                            displayName = pInfo.Name;
                        }
                        ActivityInfo aPropInfo = new ActivityInfo(activity, pInfo.Name, displayName, pInfo, GetPropertyDescription(pInfo));
                        // Records the first InputAttribute or OutputAttribute. Output entries then
                        // get image 2 below.
                        foreach (Attribute attr in pInfo.GetCustomAttributes(true)) {
                            if (attr is InputAttribute || attr is OutputAttribute) {
                                aPropInfo.MemberAttribute = attr;
                                break;
                            }
                        }

                        // When the activity entry has an empty display name, each property entry
                        // shows the activity entry's MemberName instead of its own name.
                        if (string.IsNullOrEmpty(activityInfo.DisplayNameText)) {
                            aPropInfo.DisplayNameText = activityInfo.MemberName;
                        }


                        if (aPropInfo.MemberAttribute != null) {
                            if (aPropInfo.MemberAttribute is OutputAttribute) {
                                aPropInfo.ImageIndex = indexOutputImage;
                            }
                        }
                        if (IsPropertyBrowsable(aPropInfo)) {
                            ret.Add(aPropInfo);
                        }
                    }
                }
            }


            ret.Sort();
            return ret;
        }

        /// <summary>
        /// Picks the type whose members are shown under a property. The first type in a
        /// BindTypesAttribute on the property wins. Next comes a BindTypesOverrideAttribute on the
        /// activity class keyed by this entry. Otherwise the declared property type is used. For
        /// example, an object property marked with BindTypes(typeof(string), typeof(int)) yields
        /// string. Output properties of an IExtendedCollectionType activity use its InnerType
        /// instead.
        /// </summary>
        private Type GetActualDataType(ActivityInfo activityInfo) {
            Type actualType = null;
            List<Type> types = new List<Type>();

            MemberInfo memberInfo = activityInfo.PropertyInfo;
            foreach (Attribute attribute in memberInfo.GetCustomAttributes(true)) {
                if (attribute is BindTypesAttribute) {
                    types.AddRange(((BindTypesAttribute)attribute).Types);
                    break;
                }
            }
            if (types.Count == 0) {
                memberInfo = activityInfo.Activity.GetType();
                foreach (Attribute attribute in memberInfo.GetCustomAttributes(true)) {
                    if (attribute is BindTypesOverrideAttribute) {
                        // The key is ToString, which is the display name. It equals the property
                        // name unless a DisplayNameAttribute or the parent-name substitution
                        // changed it.
                        if (((BindTypesOverrideAttribute)attribute).PropTypes.ContainsKey(activityInfo.ToString())) {
                            Collection<Type> typeCollection = ((BindTypesOverrideAttribute)attribute).PropTypes[activityInfo.ToString()];
                            if (typeCollection != null) {
                                types.AddRange(typeCollection);
                                break;
                            }
                        }
                    }
                }
            }

            if (types.Count > 0) {
                actualType = types[0];
            } else {
                actualType = activityInfo.PropertyInfo.PropertyType;
            }

            if (activityInfo.Activity is IExtendedCollectionType) {
                bool procOut = false;
                memberInfo = activityInfo.PropertyInfo;
                foreach (Attribute attribute in memberInfo.GetCustomAttributes(true)) {
                    if (attribute is OutputAttribute) {
                        procOut = true;
                        break;
                    }
                }
                if (procOut) {
                    IExtendedCollectionType activity=(activityInfo.Activity as IExtendedCollectionType);
                    if(activity!=null){
                        actualType = activity.InnerType;
                    }
                }
            }

            return actualType;
        }

        /// <summary>
        /// Case-insensitive name match against COUNT_PROP.
        /// </summary>
        private bool HasCountProperty(List<TextEditorForm.PropertyMember> props) {
            foreach (TextEditorForm.PropertyMember prop in props) {
                if (string.Compare(prop.Name, EnglishOnly.COUNT_PROP, StringComparison.OrdinalIgnoreCase) == 0) {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// True when the property's declared type has one of three full names held in EnglishOnly
        /// (compared case-insensitively) or starts with the Collection prefix. A generic
        /// Collection&lt;T&gt; matches through the prefix, because its FullName begins with that
        /// text followed by a backtick.
        /// </summary>
        private bool IsContainerType(PropertyInfo propInfo) {
            bool isContainer = false;

            if (propInfo == null) return false;
            if (string.Compare(propInfo.PropertyType.FullName, EnglishOnly.PSOBJECT_TYPENAME, StringComparison.OrdinalIgnoreCase) == 0) {
                isContainer = true;
            }
            if (string.Compare(propInfo.PropertyType.FullName, EnglishOnly.PSVARIABLE_TYPENAME, StringComparison.OrdinalIgnoreCase) == 0) {
                isContainer = true;
            }
            if (string.Compare(propInfo.PropertyType.FullName, EnglishOnly.OBJECT_TYPENAME, StringComparison.OrdinalIgnoreCase) == 0) {
                isContainer = true;
            }
            if (propInfo.PropertyType.FullName.StartsWith("System.Collections.ObjectModel.Collection", StringComparison.OrdinalIgnoreCase)) {
                isContainer = true;
            }

            return isContainer;
        }

        /// <summary>
        /// Names are matched case-insensitively, so when reflection returns two properties with the
        /// same name, as with a member hidden by new in a derived class, only the first is kept.
        /// </summary>
        private bool PropertyExists(List<PropertyMember> props, PropertyInfo prop) {
            foreach (PropertyMember member in props) {
                if (string.Compare(member.Name, prop.Name, StringComparison.OrdinalIgnoreCase) == 0) {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Lists the public instance properties of actualType, one per name. A synthetic Count
        /// member (with no PropertyInfo) is added when the original property's declared type, not
        /// actualType, is a container and no Count exists yet. The result is sorted by name. A null
        /// actualType gives an empty list.
        /// </summary>
        private List<TextEditorForm.PropertyMember> GetTypeProperties(PropertyInfo originalPropInfo, Type actualType) {
            List<TextEditorForm.PropertyMember> ret = new List<PropertyMember>();
            if (actualType != null) {
                PropertyInfo[] props = actualType.GetProperties(BindingFlags.Public | BindingFlags.Instance);
                foreach (PropertyInfo aprop in props) {
                    if (!PropertyExists(ret, aprop)) {
                        ret.Add(new PropertyMember(aprop));
                    }
                }
                if (IsContainerType(originalPropInfo)) {
                    if (!HasCountProperty(ret)) {
                        PropertyMember pm = new PropertyMember();
                        pm.Name = EnglishOnly.COUNT_PROP;
                        pm.Description = Obrotro.WorkflowStudio.CustomActivities.Editors.Properties.Resources.COUNT_PROP_DESC;
                        ret.Add(pm);
                    }
                }
                ret.Sort();
            }
            return ret;
        }

        /// <summary>
        /// Reverses the string one char at a time. ParseActivityName uses it to undo its backward
        /// scan.
        /// </summary>
        public string Reverse(string text) {
            int length = text.Length;
            char[] charArray = new char[length];
            for (int i = 0; i < length; i++) {
                charArray[i] = text[(length - 1) - i];
            }
            return new string(charArray);
        }

        /// <summary>
        /// Scans backward from the caret, gathering characters until it meets OPENBRACKET_CHAR
        /// (kept), meets CLOSEBRACKET_CHAR, or reaches the document start. Reversing the gathered
        /// text restores reading order, from the open bracket up to just before the caret. The name
        /// is the text between the first EQUAL_CHAR and the first COMMA_CHAR after it. For example,
        /// OPENBRACKET followed by key, EQUAL, send1, COMMA and more text yields send1.
        /// </summary>
        private string ParseActivityName() {
            // Starts two characters back, skipping the character just before the caret.
            int ctr = syntaxEditor1.Caret.Offset - 2;
            string activityName = "";
            bool done = false;
            string tempText = "";
            while (!done) {
                if (ctr < 0) break;

                TextRange tr = new TextRange(ctr, ctr + 1);
                string chr = syntaxEditor1.Document.GetSubstring(tr);

                if (string.Compare(chr, EnglishOnly.OPENBRACKET_CHAR, StringComparison.OrdinalIgnoreCase) == 0) {
                    done = true;
                    tempText += chr;
                    break;
                }
                if (string.Compare(chr, EnglishOnly.CLOSEBRACKET_CHAR, StringComparison.OrdinalIgnoreCase) == 0) {
                    break;
                }
                tempText += chr;
                ctr--;
            }
            string reversedText = Reverse(tempText);
            if (reversedText.StartsWith(EnglishOnly.OPENBRACKET_CHAR, StringComparison.Ordinal)) {
                int posA = reversedText.IndexOf(EnglishOnly.EQUAL_CHAR, StringComparison.Ordinal);
                int posB = reversedText.IndexOf(EnglishOnly.COMMA_CHAR, StringComparison.Ordinal);
                // Returns an empty string when no open bracket was reached, a close bracket came
                // first, or the equal sign is missing or not followed by a comma.
                activityName = (posA >= 0 && posB > posA) ? reversedText.Substring(posA + 1, posB - posA - 1) : "";
            }

            return activityName;
        }

        /// <summary>
        /// Reads and writes the whole editor text.
        /// </summary>
        public string EditorText {
            get { return syntaxEditor1.Text; }
            set { syntaxEditor1.Text = value; }
        }


        /// <summary>
        /// One entry in the lists. It is either an activity (PropertyInfo null), one of its
        /// properties, or, with Parent set, a member of a property's type. Entries compare by
        /// DisplayNameText case-insensitively, and any non-ActivityInfo counts as greater.
        /// </summary>
        public class ActivityInfo : IComparable {
            string description = "";
            Activity activity;
            string memberName;
            Attribute memberAttribute;
            string displayNameText;
            PropertyInfo propertyInfo;
            ActivityInfo parent;
            int imageIndex = 0;

            public ActivityInfo(Activity activity, string memberName, string displayNameText, PropertyInfo propInfo, string description) {
                this.activity = activity;
                this.memberName = memberName;
                this.memberAttribute = null;
                this.displayNameText = displayNameText;
                this.Description = description;
                this.PropertyInfo = propInfo;
            }

            public int CompareTo(object obj) {
                if (obj is ActivityInfo) {
                    ActivityInfo x = (ActivityInfo)obj;
                    return string.Compare(displayNameText, x.DisplayNameText, StringComparison.OrdinalIgnoreCase);
                } else {
                    return -1;
                }
            }

            public Activity Activity {
                get { return activity; }
                set { activity = value; }
            }

            /// <summary>
            /// Goes straight to the wrapped activity, so the setter renames the activity itself.
            /// </summary>
            public string ActivityName {
                get { return activity.Name; }
                set { activity.Name = value; }
            }

            public string MemberName {
                get { return memberName; }
                set { memberName = value; }
            }

            public Attribute MemberAttribute {
                get { return memberAttribute; }
                set { memberAttribute = value; }
            }

            public string DisplayNameText {
                get { return displayNameText; }
                set { displayNameText = value; }
            }

            /// <summary>
            /// Builds the text that AddProperty inserts. The member path is MemberName alone, or
            /// the parent's MemberName combined with this one through TEXTEDITOR_MEMBER_FORMAT.
            /// That path and ActivityName are then combined through TEXTEDITOR_ACTIVTY_FORMAT.
            /// </summary>
            public string AttributeText {
                get {
                    string activityPath;
                    if (Parent != null) {
                        activityPath = string.Format(CultureInfo.InvariantCulture, EnglishOnly.TEXTEDITOR_MEMBER_FORMAT, parent.MemberName, MemberName);
                    } else {
                        activityPath = MemberName;
                    }
                    return string.Format(CultureInfo.InvariantCulture, EnglishOnly.TEXTEDITOR_ACTIVTY_FORMAT, ActivityName, activityPath);
                }
            }

            public PropertyInfo PropertyInfo {
                get { return propertyInfo; }
                set { propertyInfo = value; }
            }

            public ActivityInfo Parent {
                get {
                    return parent;
                }
                set {
                    parent = value;
                }
            }

            public string Description {
                get {
                    return description;
                }
                set {
                    description = value;
                }
            }

            public int ImageIndex {
                get { return imageIndex; }
                set { imageIndex = value; }
            }
            /// <summary>
            /// The display name. The combo box uses it for its text and sort order, and
            /// GetActualDataType uses it as the override key.
            /// </summary>
            public override string ToString() {
                return displayNameText;
            }
        } // end ActivityInfo

        /// <summary>
        /// A member of a property's type shown under that property. Property is null for the
        /// synthetic Count member, and Description is set only for that member.
        /// </summary>
        public class PropertyMember :IComparable {
            public PropertyMember() { }
            public PropertyMember(PropertyInfo propInfo) {
                this.Name = propInfo.Name;
                this.Property = propInfo;
            }

            public string Name { get; set; }
            public PropertyInfo Property { get; set; }
            public string Description { get; set; }
            public override string ToString() {
                return Name;
            }

            /// <summary>
            /// Orders by Name case-insensitively, and any non-PropertyMember counts as greater.
            /// </summary>
            public int CompareTo(object obj) {
                if (obj is PropertyMember) {
                    PropertyMember x = (PropertyMember)obj;
                    return string.Compare(Name, x.Name, StringComparison.OrdinalIgnoreCase);
                } else {
                    return -1;
                }
            }
        } // end PropMember

        #region Event Handlers
        /// <summary>
        /// Replaces the editor document with the contents of a chosen file. The file is first
        /// opened read-only so an unreadable file fails early. An encoding is picked from its first
        /// bytes, and then LoadFile reads it by name. Any exception along the way shows
        /// CantReadFile followed by the file name, and the probe stream is closed in finally.
        /// </summary>
        private void uxImport_Click(object sender, EventArgs e) {
            OpenFileDialog ofd = new OpenFileDialog();
            ofd.Title = Obrotro.WorkflowStudio.CustomActivities.Editors.Properties.Resources.ImportFileContents;
            ofd.Filter = Obrotro.WorkflowStudio.CustomActivities.Editors.Properties.Resources.TextFileMask;
            ofd.InitialDirectory = Environment.SpecialFolder.Personal.ToString();
            ofd.Multiselect = false;
            ofd.CheckFileExists = true;
            if (ofd.ShowDialog() == DialogResult.OK) {
                FileStream fileStream = null;
                try {
                    Encoding encoding = null;
                    //try to open the file just to detect failure exceptions
                    fileStream = new FileStream(ofd.FileName.ToString(), FileMode.Open, FileAccess.Read, FileShare.Read);

                    //detect the file encoding by reading at least the first four bytes of the file stream
                    //!it's okay if the file type doesn't contain a BOM; then we'll just use the wrong encoding
                    if (fileStream.CanSeek) // to exclude streams like cin/cout
                    {
                        byte[] buf = new byte[4];
                        // A file shorter than four bytes leaves the remaining buffer bytes at
                        // zero.
                        fileStream.Read(buf, 0, 4);
                        if ((buf[0] == 0xEF && buf[1] == 0xBB && buf[2] == 0xBF) // UTF8
                                || (buf[0] == 0xFF && buf[1] == 0xFE) // UTF16LE
                                || (buf[0] == 0xFE && buf[1] == 0xFF) // UTF16BE
                                || (buf[0] == 0 && buf[1] == 0 && buf[2] == 0xFE && buf[3] == 0xFF)) // UTF32BE
                        {
                            encoding = Encoding.Unicode;
                        } else {
                            encoding = Encoding.Default;
                        }
                        //reset stream position before trying to load file
                        fileStream.Seek(0, SeekOrigin.Begin);
                    } else {
                        encoding = Encoding.Default;
                    }

                    if (encoding != null) {
                        syntaxEditor1.Document.LoadFile(ofd.FileName, encoding);
                    } else {
                        syntaxEditor1.Document.LoadFile(ofd.FileName, Encoding.Default);
                    }

                    syntaxEditor1.Focus();
                } catch {
                    MessageBox.Show(Obrotro.WorkflowStudio.CustomActivities.Editors.Properties.Resources.CantReadFile + ofd.FileName.ToString());
                } finally {
                    if (fileStream != null) {
                        fileStream.Close();
                    }
                }
            }

        }

        private void uxOK_Click(object sender, EventArgs e) {
        }


        /// <summary>
        /// Builds the image list in the order the index fields expect, then fills the combo box,
        /// which loads the tree for its first entry. After that it attaches the syntax language
        /// used for highlighting and triggers.
        /// </summary>
        private void TextEditorForm_Load(object sender, EventArgs e) {
            // Title: the Edit resource, then the quoted property display name, then the Property
            // resource.
            this.Text = string.Format(CultureInfo.CurrentUICulture, Obrotro.WorkflowStudio.CustomActivities.Editors.Properties.Resources.Edit + "\"{0}\" " + Obrotro.WorkflowStudio.CustomActivities.Editors.Properties.Resources.Property, propertyDisplayName);
            ImageList myImageList = new ImageList();
            myImageList.Images.Add(Obrotro.WorkflowStudio.CustomActivities.Editors.Properties.Resources.PublicProperty);
            myImageList.Images.Add((System.Drawing.Image)(Obrotro.WorkflowStudio.CustomActivities.Editors.Properties.Resources.Input));
            myImageList.Images.Add((System.Drawing.Image)(Obrotro.WorkflowStudio.CustomActivities.Editors.Properties.Resources.Output));
            myImageList.Images.Add((System.Drawing.Image)(Obrotro.WorkflowStudio.CustomActivities.Editors.Properties.Resources.blue));
            treeView1.ImageList = myImageList;

            LoadActivityComboBox();

            TextEditorDynamicSyntaxLanguage myLanguage = new TextEditorDynamicSyntaxLanguage(EnglishOnly.TEXTEDITOR_LANGUAGE, false);
            syntaxEditor1.Document.Language = myLanguage;
            syntaxEditor1.Focus();
        }

        /// <summary>
        /// Every selection change rebuilds the tree from scratch.
        /// </summary>
        private void activityComboBox_SelectedIndexChanged(object sender, EventArgs e) {
            ActivityInfo activityInfo = (ActivityInfo)activityComboBox.SelectedItem;
            if (activityInfo != null) {
                LoadActivityPropertiesTree(activityInfo);
            }
        }

        /// <summary>
        /// Enter and Escape act only while the member list is hidden, so both still work on the
        /// list when it is open. In single-line mode Enter is cancelled. Escape sets DialogResult
        /// to Cancel and closes, which lets FormClosing ask for confirmation.
        /// </summary>
        private void syntaxEditor1_KeyTyping(object sender, KeyTypingEventArgs e) {

            if (this.SingleLineMode) {
                IntelliPromptMemberList members = syntaxEditor1.IntelliPrompt.MemberList;
                if (!members.Visible) {
                    if (e.KeyData == Keys.Enter) {
                        e.Cancel = true;
                    }
                }
            }
            if (e.KeyData == Keys.Escape) {
                // check if cursor list is active, if active let it be
                IntelliPromptMemberList members2 = syntaxEditor1.IntelliPrompt.MemberList;
                if (!members2.Visible) {
                    // cancel operation
                    this.DialogResult = DialogResult.Cancel;
                    this.Close();
                }
            }
        }

        /// <summary>
        /// Fills the member list for one of two triggers. PropertyListTrigger lists the members of
        /// a property's type when the word before that property is PATH. MemberListTrigger lists an
        /// activity's properties after PATH, or all activity names after ACTIVITY. The activity
        /// comes from ParseActivityName and FindActivity.
        /// </summary>
        private void syntaxEditor1_TriggerActivated(object sender, TriggerEventArgs e) {
            // Populate the MemberList based on the activated trigger
            SyntaxEditor myEditor = (SyntaxEditor)sender;
            switch (e.Trigger.Key) {
                case "PropertyListTrigger":
                    IntelliPromptMemberList thisList2 = myEditor.IntelliPrompt.MemberList;
                    thisList2.ResetAllowedCharacters();
                    thisList2.ImageList = SyntaxEditor.ReflectionImageList;
                    int imageIndex = 19;
                    
                    thisList2.Clear();
                    myEditor.Document.Reparse();
                    // Offset minus 2 reads the word ending just before the trigger character,
                    // which is taken as the property name.
                    string wordText = myEditor.Document.GetWordText(myEditor.Caret.Offset - 2);
                    // Steps back past that word and three more characters into the word before it.
                    // For example, caret 20 and word Result (length 6) give 20 - 6 - 3 = 11. An
                    // offset of 0 or less leaves keyWord empty, so nothing is listed.
                    int tempOffset = myEditor.Caret.Offset - wordText.Length - 3;
                    string keyWord = "";
                    if (tempOffset > 0) {
                        keyWord = myEditor.Document.GetWordText(tempOffset);
                    }
                    if (string.Compare(keyWord, EnglishOnly.PATH, StringComparison.OrdinalIgnoreCase) == 0) {
                        string activityName = ParseActivityName();
                        ActivityInfo activityInfo = FindActivity(activityName);
                        if (activityInfo != null) {
                            List<ActivityInfo> pList2 = GetActivityProperties(activityInfo);
                            foreach (ActivityInfo temp in pList2) {
                                // Matches the typed word against the real property name, not the
                                // display name.
                                if (string.Compare(temp.PropertyInfo.Name, wordText, StringComparison.OrdinalIgnoreCase) == 0) {
                                    Type prType = GetActualDataType(temp);
                                    if (prType != null) {
                                        List<TextEditorForm.PropertyMember> pl = GetTypeProperties(temp.PropertyInfo, prType);
                                        if (pl != null) {
                                            foreach (TextEditorForm.PropertyMember p in pl) {
                                                IntelliPromptMemberListItem pItem = new IntelliPromptMemberListItem(p.Name, imageIndex);
                                                thisList2.Add(pItem);
                                            }
                                        }
                                        if (thisList2.Count > 0) {
                                            thisList2.Show();
                                        }
                                    }
                                }
                            }
                        }
                    }

                    break;
                case "MemberListTrigger":
                    IntelliPromptMemberList thisList = myEditor.IntelliPrompt.MemberList;
                    thisList.ResetAllowedCharacters();
                    thisList.ImageList = SyntaxEditor.ReflectionImageList;
                    int imageIndex2 = 19;
                    thisList.Clear();
                    myEditor.Document.Reparse();
                    string wordText2 = myEditor.Document.GetWordText(myEditor.Caret.Offset - 2);
                    // The word is upper-cased invariantly, so these case labels match only if the
                    // PATH and ACTIVITY constants are upper-case.
                    switch (wordText2.ToUpper((CultureInfo.InvariantCulture))) {
                        case EnglishOnly.PATH:
                            string activityName = ParseActivityName();
                            ActivityInfo activityInfo = FindActivity(activityName);
                            if (activityInfo != null) {
                                List<ActivityInfo> pList = GetActivityProperties(activityInfo);
                                foreach (ActivityInfo temp in pList) {
                                    // Lists property names (MemberName), not display names,
                                    // because those are what get typed.
                                    IntelliPromptMemberListItem item = new IntelliPromptMemberListItem(temp.MemberName, imageIndex2);
                                    thisList.Add(item);
                                }
                            }
                            break;
                        case EnglishOnly.ACTIVITY:
                            List<ActivityInfo> activities = GetActivities();
                            foreach (ActivityInfo temp in activities) {
                                // The root appears here under its real Name, not the group header
                                // shown in the combo box.
                                IntelliPromptMemberListItem item = new IntelliPromptMemberListItem(temp.ActivityName, imageIndex2);
                                thisList.Add(item);
                            }
                            break;
                        default:
                            break;
                    } // end of case
                    if (thisList.Count > 0) {
                        thisList.Show();
                    }
                    break;

                default:
                    break;
            }
        }

        private void syntaxEditor1_DocumentModifiedChanged(object sender, EventArgs e) {

        }

        /// <summary>
        /// Asks for confirmation only when the dialog is closing with Cancel and the document was
        /// modified. Closing a modal dialog from its title bar also yields Cancel. Answering No
        /// keeps the form open. Closing with OK never asks.
        /// </summary>
        private void TextEditorForm_FormClosing(object sender, FormClosingEventArgs e) {
            // Show the "Are you sure ..." dialog box
            if (this.DialogResult == DialogResult.Cancel && syntaxEditor1.Document.Modified) {
                DialogResult result2 = MessageBox.Show(Obrotro.WorkflowStudio.CustomActivities.Editors.Properties.Resources.CancelTextEditor,
                  Obrotro.WorkflowStudio.CustomActivities.Editors.Properties.Resources.WFSTitle, MessageBoxButtons.YesNo);
                if (result2 == DialogResult.No) {
                    e.Cancel = true;
                }
            }
        }

        /// <summary>
        /// Same insertion as a double-click on the selected node.
        /// </summary>
        private void buttonAdd_Click(object sender, EventArgs e) {
            TreeNode selectedNode = treeView1.SelectedNode;
            AddProperty(selectedNode);
        }

        private void treeView1_MouseMove(object sender, MouseEventArgs e) {
        }

        /// <summary>
        /// The selected image follows the node's own image so the icon does not change on
        /// selection. Add is enabled only for nodes carrying an ActivityInfo, and the description
        /// box shows that entry's Description or is cleared.
        /// </summary>
        private void treeView1_AfterSelect(object sender, TreeViewEventArgs e) {
            TreeNode selectedNode = e.Node;
            if (selectedNode != null) {
                treeView1.SelectedImageIndex = selectedNode.ImageIndex;
                if (selectedNode.Tag == null) {
                    buttonAdd.Enabled = false;
                } else {
                    buttonAdd.Enabled = true;
                }
                ActivityInfo activityInfo = (ActivityInfo)selectedNode.Tag;
                if (activityInfo != null) {
                    textBoxDescription.Text = activityInfo.Description;
                } else {
                    textBoxDescription.Text = "";
                }
            }
        }

        private void toolTip1_Popup(object sender, PopupEventArgs e) {
           
        }

        private void toolTip1_Draw(object sender, DrawToolTipEventArgs e) {
        }

        private void treeView1_MouseLeave(object sender, EventArgs e) {
        }
        /// <summary>
        /// A double-click inserts the selected node's text. BeforeExpand and BeforeCollapse stop
        /// the same double-click from toggling the node.
        /// </summary>
        private void treeView1_DoubleClick(object sender, EventArgs e) {
            TreeNode selectedNode = treeView1.SelectedNode;
            AddProperty(selectedNode);
        }

        /// <summary>
        /// A press at the same pixel as the previous press is flagged as the second half of a
        /// double-click before the stored point is updated.
        /// </summary>
        private void treeView1_MouseDown(object sender, MouseEventArgs e) {
            this.isDoubleClicked = mouseDownPt.X == e.X && mouseDownPt.Y == e.Y;
            this.mouseDownPt = new Point(e.X, e.Y);
        }

        private void treeView1_BeforeExpand(object sender, TreeViewCancelEventArgs e) {
            if (this.isDoubleClicked && e.Action == TreeViewAction.Expand) {
                // Cancels the toggle when the press lies to the right of the node's left edge
                // minus 19. For a node at X=40, a press at X=30 is blocked and a press at X=10
                // toggles.
                e.Cancel = this.mouseDownPt.X > e.Node.Bounds.X - 19;
            }

            // Cleared so the flag affects only the first expand or collapse after the press.
            this.isDoubleClicked = false;
        }

        private void treeView1_BeforeCollapse(object sender, TreeViewCancelEventArgs e) {
            if (this.isDoubleClicked && e.Action == TreeViewAction.Collapse) {
                e.Cancel = this.mouseDownPt.X > e.Node.Bounds.X - 19;
            }

            // Same reset as in BeforeExpand.
            this.isDoubleClicked = false;
        }

        #endregion

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Disposes designer-created components before the base form.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Designer layout. The left side holds the activity combo box, the tree above a read-only
        /// description box, and the Add button. The right side holds the editor with Import, OK and
        /// Cancel. uxCancel is also the form's CancelButton.
        /// </summary>
        private void InitializeComponent() {
            ActiproSoftware.SyntaxEditor.Document document1 = new ActiproSoftware.SyntaxEditor.Document();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.panel1 = new System.Windows.Forms.Panel();
            this.buttonAdd = new System.Windows.Forms.Button();
            this.splitContainer2 = new System.Windows.Forms.SplitContainer();
            this.treeView1 = new System.Windows.Forms.TreeView();
            this.textBoxDescription = new System.Windows.Forms.TextBox();
            this.activityComboBox = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.panel2 = new System.Windows.Forms.Panel();
            this.syntaxEditor1 = new ActiproSoftware.SyntaxEditor.SyntaxEditor();
            this.label2 = new System.Windows.Forms.Label();
            this.uxImport = new System.Windows.Forms.Button();
            this.uxOK = new System.Windows.Forms.Button();
            this.uxCancel = new System.Windows.Forms.Button();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.splitContainer2.Panel1.SuspendLayout();
            this.splitContainer2.Panel2.SuspendLayout();
            this.splitContainer2.SuspendLayout();
            this.panel2.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.panel1);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.BackColor = System.Drawing.Color.Transparent;
            this.splitContainer1.Panel2.Controls.Add(this.panel2);
            this.splitContainer1.Size = new System.Drawing.Size(695, 433);
            this.splitContainer1.SplitterDistance = 231;
            this.splitContainer1.TabIndex = 9;
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.Transparent;
            this.panel1.Controls.Add(this.buttonAdd);
            this.panel1.Controls.Add(this.splitContainer2);
            this.panel1.Controls.Add(this.activityComboBox);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(231, 433);
            this.panel1.TabIndex = 8;
            // 
            // buttonAdd
            // 
            this.buttonAdd.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.buttonAdd.BackColor = System.Drawing.Color.Transparent;
            this.buttonAdd.Font = new System.Drawing.Font(Obrotro.WorkflowStudio.CustomActivities.Editors.Properties.Resources.BUTTON_FONTTYPE, 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.buttonAdd.Location = new System.Drawing.Point(5, 356);
            this.buttonAdd.Name = "buttonAdd";
            this.buttonAdd.Size = new System.Drawing.Size(223, 23);
            this.buttonAdd.TabIndex = 5;
            this.buttonAdd.Text = Obrotro.WorkflowStudio.CustomActivities.Editors.Properties.Resources.CTRL_ADD_DBARROW_BTN;
            this.buttonAdd.UseVisualStyleBackColor = false;
            this.buttonAdd.Click += new System.EventHandler(this.buttonAdd_Click);
            // 
            // splitContainer2
            // 
            this.splitContainer2.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.splitContainer2.Location = new System.Drawing.Point(6, 49);
            this.splitContainer2.Name = "splitContainer2";
            this.splitContainer2.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer2.Panel1
            // 
            this.splitContainer2.Panel1.Controls.Add(this.treeView1);
            // 
            // splitContainer2.Panel2
            // 
            this.splitContainer2.Panel2.Controls.Add(this.textBoxDescription);
            this.splitContainer2.Size = new System.Drawing.Size(222, 301);
            this.splitContainer2.SplitterDistance = 206;
            this.splitContainer2.TabIndex = 9;
            // 
            // treeView1
            // 
            this.treeView1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.treeView1.FullRowSelect = true;
            this.treeView1.HideSelection = false;
            this.treeView1.Location = new System.Drawing.Point(0, 0);
            this.treeView1.Name = "treeView1";
            this.treeView1.Size = new System.Drawing.Size(222, 206);
            this.treeView1.TabIndex = 2;
            this.treeView1.BeforeExpand += new System.Windows.Forms.TreeViewCancelEventHandler(this.treeView1_BeforeExpand);
            this.treeView1.DoubleClick += new System.EventHandler(this.treeView1_DoubleClick);
            this.treeView1.BeforeCollapse += new System.Windows.Forms.TreeViewCancelEventHandler(this.treeView1_BeforeCollapse);
            this.treeView1.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeView1_AfterSelect);
            this.treeView1.MouseMove += new System.Windows.Forms.MouseEventHandler(this.treeView1_MouseMove);
            this.treeView1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.treeView1_MouseDown);
            this.treeView1.MouseLeave += new System.EventHandler(this.treeView1_MouseLeave);
            // 
            // textBoxDescription
            // 
            this.textBoxDescription.Dock = System.Windows.Forms.DockStyle.Fill;
            this.textBoxDescription.Location = new System.Drawing.Point(0, 0);
            this.textBoxDescription.Multiline = true;
            this.textBoxDescription.Name = "textBoxDescription";
            this.textBoxDescription.ReadOnly = true;
            this.textBoxDescription.Size = new System.Drawing.Size(222, 91);
            this.textBoxDescription.TabIndex = 7;
            // 
            // activityComboBox
            // 
            this.activityComboBox.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.activityComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.activityComboBox.FormattingEnabled = true;
            this.activityComboBox.Location = new System.Drawing.Point(5, 22);
            this.activityComboBox.Name = "activityComboBox";
            this.activityComboBox.Size = new System.Drawing.Size(223, 21);
            this.activityComboBox.Sorted = true;
            this.activityComboBox.TabIndex = 1;
            this.activityComboBox.SelectedIndexChanged += new System.EventHandler(this.activityComboBox_SelectedIndexChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(3, 7);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(52, 13);
            this.label1.TabIndex = 6;
            this.label1.Text = Obrotro.WorkflowStudio.CustomActivities.Editors.Properties.Resources.CTRL_TEXT_ACTIVITIES_LABEL;
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.Color.Transparent;
            this.panel2.Controls.Add(this.syntaxEditor1);
            this.panel2.Controls.Add(this.label2);
            this.panel2.Controls.Add(this.uxImport);
            this.panel2.Controls.Add(this.uxOK);
            this.panel2.Controls.Add(this.uxCancel);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Font = new System.Drawing.Font(Obrotro.WorkflowStudio.CustomActivities.Editors.Properties.Resources.BUTTON_FONTTYPE, 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.panel2.Location = new System.Drawing.Point(0, 0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(460, 433);
            this.panel2.TabIndex = 9;
            // 
            // syntaxEditor1
            // 
            this.syntaxEditor1.AcceptsTab = false;
            this.syntaxEditor1.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this.syntaxEditor1.Document = document1;
            this.syntaxEditor1.IndentType = ActiproSoftware.SyntaxEditor.IndentType.None;
            this.syntaxEditor1.IndicatorMarginVisible = false;
            this.syntaxEditor1.Location = new System.Drawing.Point(3, 23);
            this.syntaxEditor1.Name = "syntaxEditor1";
            this.syntaxEditor1.ScrollBarType = ActiproSoftware.SyntaxEditor.ScrollBarType.None;
            this.syntaxEditor1.Size = new System.Drawing.Size(454, 366);
            this.syntaxEditor1.SplitType = ActiproSoftware.SyntaxEditor.SyntaxEditorSplitType.None;
            this.syntaxEditor1.TabIndex = 0;
            this.syntaxEditor1.UserMarginWidth = 0;
            this.syntaxEditor1.KeyTyping += new ActiproSoftware.SyntaxEditor.KeyTypingEventHandler(this.syntaxEditor1_KeyTyping);
            this.syntaxEditor1.DocumentModifiedChanged += new System.EventHandler(this.syntaxEditor1_DocumentModifiedChanged);
            this.syntaxEditor1.TriggerActivated += new ActiproSoftware.SyntaxEditor.TriggerEventHandler(this.syntaxEditor1_TriggerActivated);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(3, 7);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(89, 13);
            this.label2.TabIndex = 11;
            this.label2.Text = Obrotro.WorkflowStudio.CustomActivities.Editors.Properties.Resources.CTRL_TEXT_PROPTEXT_LABEL;
            // 
            // uxImport
            // 
            this.uxImport.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.uxImport.Location = new System.Drawing.Point(187, 401);
            this.uxImport.Name = "uxImport";
            this.uxImport.Size = new System.Drawing.Size(84, 23);
            this.uxImport.TabIndex = 8;
            this.uxImport.Text = Obrotro.WorkflowStudio.CustomActivities.Editors.Properties.Resources.CTRL_IMPORT_BTN;
            this.uxImport.UseVisualStyleBackColor = true;
            this.uxImport.Click += new System.EventHandler(this.uxImport_Click);
            // 
            // uxOK
            // 
            this.uxOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.uxOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.uxOK.Location = new System.Drawing.Point(293, 401);
            this.uxOK.Name = "uxOK";
            this.uxOK.Size = new System.Drawing.Size(75, 23);
            this.uxOK.TabIndex = 9;
            this.uxOK.Text = Obrotro.WorkflowStudio.CustomActivities.Editors.Properties.Resources.CTRL_OK_BTN;
            this.uxOK.UseVisualStyleBackColor = true;
            // 
            // uxCancel
            // 
            this.uxCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.uxCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.uxCancel.Location = new System.Drawing.Point(370, 401);
            this.uxCancel.Name = "uxCancel";
            this.uxCancel.Size = new System.Drawing.Size(75, 23);
            this.uxCancel.TabIndex = 10;
            this.uxCancel.Text = Obrotro.WorkflowStudio.CustomActivities.Editors.Properties.Resources.CTRL_CANCEL_BTN;
            this.uxCancel.UseVisualStyleBackColor = true;
            // 
            // TextEditorForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.uxCancel;
            this.ClientSize = new System.Drawing.Size(695, 433);
            this.Controls.Add(this.splitContainer1);
            this.Name = "TextEditorForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Load += new System.EventHandler(this.TextEditorForm_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.TextEditorForm_FormClosing);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            this.splitContainer1.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.splitContainer2.Panel1.ResumeLayout(false);
            this.splitContainer2.Panel2.ResumeLayout(false);
            this.splitContainer2.Panel2.PerformLayout();
            this.splitContainer2.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.SplitContainer splitContainer2;
        private System.Windows.Forms.TreeView treeView1;
        private System.Windows.Forms.TextBox textBoxDescription;
        private System.Windows.Forms.ComboBox activityComboBox;
        private System.Windows.Forms.Button buttonAdd;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Panel panel2;
        private ActiproSoftware.SyntaxEditor.SyntaxEditor syntaxEditor1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button uxImport;
        private System.Windows.Forms.Button uxOK;
        private System.Windows.Forms.Button uxCancel;
    }
}
