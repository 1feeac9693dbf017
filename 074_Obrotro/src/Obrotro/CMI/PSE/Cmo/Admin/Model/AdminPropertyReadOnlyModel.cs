/*
 * Presents an administrator's data as a read-only property grid model: plain strings for privilege
 * and contact details, and a permission tree built from the farm's folders. Initialize builds a
 * TreeNode tree of folders, applies the admin's permissions to it and wraps it in a
 * PermissionNodeRootCollection. An empty result is stored as null, which turns HasPermissions
 * false; the two Permissions entries depend on that flag. PermissionNodeGridCollection mirrors
 * each tree level as nested collections that describe themselves through ICustomTypeDescriptor,
 * one grid row per child through NodePropertyDescriptor. AdminDisplayablePropertyAttribute turns
 * short IDs into resource keys looked up in the admins subsystem.
 */
using System;
using System.ComponentModel;
using Obrotro.CpsSdk.Common;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.PSE.Core.Classes;
using Obrotro.CMI.PSE.Core.Resources;
using Obrotro.WinFormsControls.PropertyGrid;
using Obrotro.CMI.PSE.Utils;
using Obrotro.CMI.PSE.BaseClasses;
using Obrotro.CMI.PSE.Cmo;
using Obrotro.CMI.PSE.Cmo.Admin;
using Obrotro.CMI.PSE.Core.ServiceManager.Resources;
using static Obrotro.CMI.PSE.Core.ServiceManager.Services;

namespace Obrotro.CMI.PSE.Cmo.Admin.Model
{
    [ReadOnly(true)]
    public class AdminPropertyReadOnlyModel : ReadOnlyPropertyModel
    {
        /// <summary>
        /// Null when no folder holds a set permission; otherwise the root of the grid tree, built
        /// once by Initialize.
        /// </summary>
        private PermissionNodeRootCollection m_tree;

        public override void Initialize(ICmo cmo)
        {
            base.Initialize(cmo);

            //Get all folders
            System.Windows.Forms.TreeNode folders = FolderLibrary.CreateTree(Admin.Farm);
            // Runs before the wrap below, which only reads the tree and keeps the parts whose
            // PermissionNode leaves are checked.
            FolderLibrary.RecalcPermissions(Admin.PermissionType, folders, Admin.Permissions);

            //Create collection for grid
            m_tree = new PermissionNodeRootCollection();
            // Keeps only branches with at least one checked leaf, so an admin with no set
            // permission yields Count 0.
            m_tree.Initialize(folders);

            if (m_tree.Count == 0)
            {
                // Null makes HasPermissions false, so Permissions returns null and
                // EmptyPermissions, tied to HasPermissions with false, stands in for it.
                m_tree = null;
            }
        }

        [AdminDisplayableProperty("AdminPrivilege", "Properties")]
        public string Privilege
        {
            get
            {
                return Admin.Privilege;
            }
        }

        /// <summary>
        /// The three contact fields are IsDynamic and depend on IsRmServerPresentInFarm, which
        /// reads the farm's flag each time.
        /// </summary>
        [AdminDisplayableProperty("Email", "Properties", IsDynamic = true), DependsOn("IsRmServerPresentInFarm")]
        public string Email
        {
            get
            {
                return Admin.Email;
            }
        }

        [AdminDisplayableProperty("SmsNumber", "Properties", IsDynamic = true), DependsOn("IsRmServerPresentInFarm")]
        public string SmsNumber
        {
            get
            {
                return Admin.SmsNumber;
            }
        }

        [AdminDisplayableProperty("SmsGateway", "Properties", IsDynamic = true), DependsOn("IsRmServerPresentInFarm")]
        public string SmsGateway
        {
            get
            {
                return Admin.SmsGateway;
            }
        }

        /// <summary>
        /// Expandable lets the grid open the tree; it shares its name and category keys with
        /// EmptyPermissions and differs only in the DependsOn flag on HasPermissions.
        /// </summary>
        [AdminDisplayableProperty("Permissions", "Permissions", Expandable=true, IsDynamic=true), DependsOn("HasPermissions")]
        public PermissionNodeRootCollection Permissions
        {
            get
            {
                return m_tree;
            }
        }

        [AdminDisplayableProperty("Permissions", "Permissions", IsDynamic=true), DependsOn("HasPermissions", false)]
        public string EmptyPermissions
        {
            get
            {
                // A constant value: this row only stands for the absence of a tree.
                return ResString.GetGlobal("$None");
            }
        }

        public override bool SupportsEdition(EditionVersion edition)
        {
            return Admin.SupportsEdition(edition);
        }

        AdminCmo Admin
        {
            // Direct cast, so a Cmo that is not an AdminCmo throws InvalidCastException in every
            // member that uses Admin.
            get { return (AdminCmo)Cmo; }
        }

        internal bool HasPermissions
        {
            get { return m_tree != null; }
        }

        internal bool IsRmServerPresentInFarm
        {
            get { return Admin.Farm.IsRmServerPresentInFarm; }
        }
    } 

    /// <summary>
    /// One node of the grid tree: its items are the kept children, left is the row label and right
    /// the row value that ToString returns.
    /// </summary>
    [ReadOnly(true), DefaultValue("")]
    public class PermissionNodeGridCollection : System.Collections.ObjectModel.Collection<PermissionNodeGridCollection>, ICustomTypeDescriptor
    {
        string left;
        string right;

        /// <summary>
        /// Recursive: walks child TreeNodes first, then the PermissionNode list in Tag, adding a
        /// child collection only for subtrees with a set permission, so unset branches never reach
        /// the grid.
        /// </summary>
        public void Initialize(System.Windows.Forms.TreeNode root)
        {
            foreach (System.Windows.Forms.TreeNode node in root.Nodes)
            {
                if (HasPermissions(node))
                {
                    PermissionNodeGridCollection c = new PermissionNodeGridCollection();
                    c.Initialize(node);
                    this.Add(c);
                }
            }

            // An as-cast: a null Tag or a Tag of another type just skips this part.
            System.Collections.Generic.IEnumerable<PermissionNode> subList = root.Tag as System.Collections.Generic.IEnumerable<PermissionNode>;
            if (subList != null)
            {
                foreach (PermissionNode node in subList)
                {
                    if (HasPermissions(node))
                    {
                        PermissionNodeGridCollection c = new PermissionNodeGridCollection();
                        c.Initialize(node);
                        this.Add(c);
                    }
                }
            }

            // Example: a leaf node with text T gets the localized "$EnabledTask" label and value
            // T; a folder with kept children gets its own text as label and an empty value.
            if (this.Count == 0)
            {
                this.left = ResString.Get(PSESubsystem.AdminsFolder, "$EnabledTask");
                this.right = root.Text;
            }
            else
            {
                this.left = root.Text;
                this.right = "";
            }
        }

        /// <summary>
        /// true if root or ANY child node is set
        /// </summary>
        bool HasPermissions(System.Windows.Forms.TreeNode root)
        {
            // A PermissionNode passed in under the TreeNode type is sent to the PermissionNode
            // overload here.
            PermissionNode pn = root as PermissionNode;
            if (pn != null)
            {
                return HasPermissions(pn);
            }

            // Tag must hold an IEnumerable<PermissionNode> here, since it is cast directly and
            // enumerated; Tag entries are searched before child folders and the first hit returns.
            System.Collections.Generic.IEnumerable<PermissionNode> subList = (System.Collections.Generic.IEnumerable<PermissionNode>)root.Tag;
            foreach (PermissionNode node in subList)
            {
                if (HasPermissions(node))
                {
                    return true;
                }
            }
                
            foreach (System.Windows.Forms.TreeNode node in root.Nodes)
            {
                if (HasPermissions(node))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// true if root OR ANY child node is set
        /// </summary>
        bool HasPermissions(PermissionNode root)
        {
            // Only leaves count: a node with children is judged by its descendants and its own
            // Checked is not read. Example: children A checked and B unchecked returns true at A.
            // The foreach casts each child, so every child must be a PermissionNode.
            if (root.Nodes.Count == 0)
            {
                return root.Checked;
            }
            foreach (PermissionNode n in root.Nodes)
            {
                if (HasPermissions(n))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// One descriptor per child, keyed by index; descriptors read the collection by that index
        /// later, so its items must stay as they are after this call.
        /// </summary>
        public PropertyDescriptorCollection GetProperties()
        {
            PropertyDescriptorCollection pdc =
                new PropertyDescriptorCollection(null);
            for (int i = 0; i < this.Count; i++)
            {
                NodePropertyDescriptor pd = new NodePropertyDescriptor(this, i);
                pdc.Add(pd);
            }
            return pdc;
        }

        public override string ToString()
        {
            return this.right;
        }

        /// <summary>
        /// Passing true makes TypeDescriptor skip this ICustomTypeDescriptor and use the default
        /// type data, so these calls do not come back into this class.
        /// </summary>
        public AttributeCollection GetAttributes()
        {
            return TypeDescriptor.GetAttributes(this, true);
        }

        public string GetClassName()
        {
            return TypeDescriptor.GetClassName(this, true);
        }

        public string GetComponentName()
        {
            return TypeDescriptor.GetComponentName(this, true);
        }

        public TypeConverter GetConverter()
        {
            return TypeDescriptor.GetConverter(this, true);
        }

        public EventDescriptor GetDefaultEvent()
        {
            return TypeDescriptor.GetDefaultEvent(this, true);
        }

        public PropertyDescriptor GetDefaultProperty()
        {
            return TypeDescriptor.GetDefaultProperty(this, true);
        }

        public object GetEditor(Type editorBaseType)
        {
            return TypeDescriptor.GetEditor(this, editorBaseType, true);
        }

        public EventDescriptorCollection GetEvents(Attribute[] attributes)
        {
            return TypeDescriptor.GetEvents(this, attributes, true);
        }

        public EventDescriptorCollection GetEvents()
        {
            return TypeDescriptor.GetEvents(this, true);
        }

        public PropertyDescriptorCollection GetProperties(Attribute[] attributes)
        {
            // The attribute filter is ignored; the same child rows come back.
            return GetProperties();
        }

        public object GetPropertyOwner(PropertyDescriptor pd)
        {
            return this;
        }

        /// <summary>
        /// Exposes one child collection as a read-only grid row: label from its left, value the
        /// child itself, so a child with its own children expands in turn.
        /// </summary>
        class NodePropertyDescriptor : PropertyDescriptor
        {
            PermissionNodeGridCollection collection = null;
            int index = -1;

            /// <summary>
            /// Name is overridden to return DisplayName, so the string given to the base is not the
            /// row's name; for a branch child ToString is empty and the base name is just the
            /// prefix.
            /// </summary>
            public NodePropertyDescriptor(PermissionNodeGridCollection coll, int idx)
                : base("Constr: " + coll[idx].ToString(), null)
            {
                this.collection = coll;
                this.index = idx;
            }

            private PermissionNodeGridCollection TheObject
            {
                get
                {
                    // Looks the child up by index on every read.
                    return this.collection[index];
                }
            }

            public override string Description
            {
                get
                {
                    return "";
                }
            }

            public override string DisplayName
            {
                get
                {
                    return TheObject.left;
                }
            }

            public override object GetValue(object component)
            {
                return this.TheObject;
            }

            public override AttributeCollection Attributes
            {
                get
                {
                    // The converter is added before the attributes are returned, so the grid sees
                    // whether to expand this row.
                    EnsureConverter(TypeDescriptor.GetAttributes(this.TheObject));
                    return TypeDescriptor.GetAttributes(this.TheObject);
                }
            }

            /// <summary>
            /// TypeDescriptor.AddAttributes registers the attribute for this instance, so on later
            /// calls the loop finds it and returns; each child gets its converter once.
            /// </summary>
            void EnsureConverter(AttributeCollection objAttrs)
            {
                foreach (Attribute a in objAttrs)
                {
                    if (a is TypeConverterAttribute)
                    {
                        return;
                    }
                }

                // Children with their own children get ExpandableObjectConverter and open into
                // rows; leaves get StringConverter and show their ToString text, the node's Text.
                Type converter = (TheObject.Count > 0) ? typeof(ExpandableObjectConverter) : typeof(StringConverter);
                TypeDescriptor.AddAttributes(TheObject, new TypeConverterAttribute(converter));
            }

            public override bool CanResetValue(object component)
            {
                return false;
            }

            public override Type ComponentType
            {
                get
                {
                    return this.collection.GetType();
                }
            }

            public override bool IsReadOnly
            {
                get
                {
                    return true;
                }
            }

            public override string Name
            {
                get
                {
                    return this.DisplayName;
                }
            }

            public override Type PropertyType
            {
                get
                {
                    return this.TheObject.GetType();
                }
            }

            public override void ResetValue(object component)
            {
            }

            /// <summary>
            /// Grid writes are dropped, as are resets; the row is read-only.
            /// </summary>
            public override void SetValue(object component, object value)
            {
            }

            public override bool ShouldSerializeValue(object component)
            {
                return false;
            }
        }
    }

    /// <summary>
    /// The class-level ExpandableObjectConverter makes the top Permissions row expandable; ToString
    /// returning "" leaves its value cell blank.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter)), DefaultValue(""), ReadOnly(true)]
    public class PermissionNodeRootCollection : PermissionNodeGridCollection
    {
        public override string ToString()
        {
            return "";
        }
    }

    [AttributeUsage(AttributeTargets.Property)]
    public sealed class AdminDisplayablePropertyAttribute : GalretiaDisplayablePropertyAttribute
    {
        public AdminDisplayablePropertyAttribute()
        { }

        /// <summary>
        /// Example: ("Email", "Properties") gives "$Prop_Name_Email" and
        /// "$Prop_Category_Properties"; the parameterless constructor sets neither.
        /// </summary>
        public AdminDisplayablePropertyAttribute(string localizedPropertyNameID, string localizedCategoryID)
        {
            this.LocalizedPropertyNameID = "$Prop_Name_" + localizedPropertyNameID;
            this.LocalizedCategoryID = "$Prop_Category_" + localizedCategoryID;
        }

        public override string GetLocalisedString(string localizedStringID)
        {
            // Null or empty IDs give String.Empty with no resource lookup.
            if (String.IsNullOrEmpty(localizedStringID))
            {
                return String.Empty;
            }
            return ResString.Get(PSESubsystem.AdminsFolder, localizedStringID);
        }

        /// <summary>
        /// type and part are ignored; only curPartValue is used as the resource key.
        /// </summary>
        public override string GetLocalisedString(Type type, PropertyDisplayPart part, String curPartValue)
        {
            if (String.IsNullOrEmpty(curPartValue))
            {
                return String.Empty;
            }
            return ResString.Get(PSESubsystem.AdminsFolder, curPartValue);
        }
    }
}
