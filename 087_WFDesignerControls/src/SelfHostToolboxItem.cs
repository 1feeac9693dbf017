/*
 * Wraps a type named by class name and assembly name as an item for a designer toolbox, resolving
 * that type lazily and deriving its label, description and icon from the type's attributes.
 * ComponentClass is the single point that loads the type, and ClassName, Name, Description and
 * Glyph all read through it. Each of those four caches its result in a field once it has one, so
 * attribute lookups run at most once per successful result. When the type cannot be loaded, the
 * item still reports the requested class name, a fallback label and a fallback description instead
 * of throwing.
 */
using System;
using System.Reflection;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Interop;
using Obrotro.WorkflowStudio.CustomActivities;
using System.IO.Compression;
using System.Drawing;
using System.Windows;

namespace WFDesignerControls
{
    public class SelfHostToolboxItem 
    {
        private string componentClassName;
        /// <summary>
        /// Cache of the resolved type; it stays null when loading fails, so every later read of
        /// ComponentClass tries Assembly.Load again.
        /// </summary>
        private Type componentClass;
        private string assemblyName;
        private string name;
        private string className;
        /// <summary>
        /// Stays null when the type has no toolbox bitmap attribute, so Glyph repeats the attribute
        /// lookup on each read in that case.
        /// </summary>
        private ImageSource glyph;
        private string treePath;
        private string description;
        private IServiceProvider serviceProvider;

        public SelfHostToolboxItem(string componentClassName, string assemblyName, IServiceProvider serviceProvider) 
        {
            this.componentClassName = componentClassName;
            this.assemblyName  = assemblyName;
            this.serviceProvider = serviceProvider;
        }

        public string TreePath
        {
            get
            {
                // Defaults to "Other" on read; setting it back to null makes the next read return
                // "Other" again.
                if (this.treePath == null)
                    this.treePath = "Other";
                return this.treePath;
            }
            set
            {
                this.treePath = value;
            }
        }

        public string ClassName
        {
            get
            {
                // Prefers the full name of the loaded type, e.g. a requested "Foo" found as
                // "Ns.Foo" yields "Ns.Foo"; if loading fails the requested string is returned
                // unchanged and nothing is cached.
                if(this.className == null && this.ComponentClass != null)
                    this.className = this.ComponentClass.FullName;
                return this.className ?? this.componentClassName;
            }
        }

        public Type ComponentClass
        {
            get
            {
                if(this.componentClass == null)
                {
                    try
                    {
                        // Assembly.Load throws rather than returning null when the assembly cannot
                        // be found; the catch below absorbs that. GetType returns null for a name
                        // not in the assembly, which also leaves the cache empty.
                        Assembly assem = Assembly.Load(this.assemblyName);
                        if (assem != null)
                            this.componentClass = assem.GetType(this.componentClassName);
                    } 
					
					catch(Exception e) 
					{
						// The failure is traced and swallowed, so callers only see a null type.
						Obrotro.WorkflowStudio.Helpers.TraceHelper.TraceException(Obrotro.WorkflowStudio.Helpers.SourceNameConstants.DUI, System.Diagnostics.TraceEventType.Error, e,8307);
					}
                }
                return this.componentClass;
            }
        }

        public virtual string Name
        {
            get 
            {
                if (this.name == null)
                {
                    bool found = false;
                    if (this.ComponentClass != null)
                    {
                        foreach (Attribute attribute in this.ComponentClass.GetCustomAttributes(true))
                        {
                            // Exact type comparison, so an attribute class derived from this one
                            // is not matched here.
                            if (attribute.GetType() == typeof(Obrotro.WorkflowStudio.Common.LocDisplayNameAttribute))
                            {
                                Obrotro.WorkflowStudio.Common.LocDisplayNameAttribute displayNameAttribute = (Obrotro.WorkflowStudio.Common.LocDisplayNameAttribute)attribute;
                                this.name = displayNameAttribute.DisplayName;
                                found = true;
                                break;
                            }
                        }

                        // The standard DisplayName attribute is used only when the localized one
                        // is absent.
                        if (!found)
                        {
                            foreach (Attribute attribute in this.ComponentClass.GetCustomAttributes(true))
                            {
                                if (attribute.GetType() == typeof(System.ComponentModel.DisplayNameAttribute))
                                {
                                    System.ComponentModel.DisplayNameAttribute displayNameAttribute = (System.ComponentModel.DisplayNameAttribute)attribute;
                                    this.name = displayNameAttribute.DisplayName;
                                    found = true;
                                    break;
                                }
                            }
                        }
                    }
                    if (!found)
                    {
                        // Without any display-name attribute the short type name is used, e.g.
                        // "Foo" for "Ns.Foo"; an unloadable type gets the resource text for an
                        // unknown item.
                        if (this.ComponentClass != null)
                        {
                            this.name = this.ComponentClass.Name;
                        }
                        else
                            this.name = Obrotro.WorkflowStudio.WFSResources.Properties.Resources.UnknownItem;
                    }
                }
                return this.name;
            }
        }

        public virtual string Description
        {
            get
            {
                if (this.description == null)
                {
                    Type t = this.ComponentClass;

                    // Falls back to the Component type so the attribute lookups below still have a
                    // type to inspect.
                    if (this.ComponentClass == null)
                        t = typeof(System.ComponentModel.Component);

                    // The localized description attribute takes priority over the standard
                    // DescriptionAttribute.
                    Obrotro.WorkflowStudio.Common.LocDescriptionAttribute locDescriptionAttribute = (Obrotro.WorkflowStudio.Common.LocDescriptionAttribute)System.ComponentModel.TypeDescriptor.GetAttributes(t)[typeof(Obrotro.WorkflowStudio.Common.LocDescriptionAttribute)];
                    if (locDescriptionAttribute != null)
                    {
                        this.description = locDescriptionAttribute.Description;
                    }
                    else
                    {
                        System.ComponentModel.DescriptionAttribute descriptionAttribute = (System.ComponentModel.DescriptionAttribute)System.ComponentModel.TypeDescriptor.GetAttributes(t)[typeof(System.ComponentModel.DescriptionAttribute)];
                        if (descriptionAttribute != null)
                        {
                            this.description = descriptionAttribute.Description;
                        }
                    }
                    // A resource text is used when neither attribute supplies a description, so
                    // this property never returns null.
                    if (this.description == null)
                        this.description = Obrotro.WorkflowStudio.WFSResources.Properties.Resources.NoDescriptionAvailable;
                }
                return this.description;
            }
        }

        public virtual ImageSource Glyph
        {
            get
            {
                if (this.glyph == null)
                {
                    Type t = this.ComponentClass;

                    if (this.ComponentClass == null)
                        t = typeof(System.ComponentModel.Component);

                   System.Drawing.ToolboxBitmapAttribute toolboxBitmapAttribute = (System.Drawing.ToolboxBitmapAttribute)System.ComponentModel.TypeDescriptor.GetAttributes(t)[typeof(System.Drawing.ToolboxBitmapAttribute)];
                    if (toolboxBitmapAttribute != null)
                    {
                        // Passing false asks the attribute for its small image; the GDI bitmap is
                        // then converted into a WPF BitmapSource through its HBITMAP handle, using
                        // the full image and default size options.
                        Bitmap glyphAsBitmap = (Bitmap)toolboxBitmapAttribute.GetImage(t, false);
                        this.glyph = System.Windows.Interop.Imaging.CreateBitmapSourceFromHBitmap(
                            glyphAsBitmap.GetHbitmap(),
                            IntPtr.Zero,
                            Int32Rect.Empty,
                            System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
                    }
                }
                return this.glyph;
            }
        }

        public string AssemblyName
        {
            get { return this.assemblyName; }
        }

        public override string ToString()
        {
            // Returns the requested class name as given, without loading the type.
            return componentClassName;
        }
    }
}
