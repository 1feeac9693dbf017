/*
 * Wraps a workflow project's reference to a .NET assembly, which is loaded either by full display
 * name or by file path. GetAssemblyName loads the assembly, and PopulateAssemblyNameAndPath then
 * copies the loaded name's FullName into AssemblyFullName and turns its CodeBase URI into the
 * inherited Path. XML serialization writes only AssemblyFullName, so an instance made by the
 * default constructor has no loaded name until AssemblyName is read or SetValidity runs. Both of
 * those retry the load by full name. IsValid decides which tree icon TreeImage shows.
 */
using System;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace WFSDesignerLibrary
{
    public class ProjectAssemblyReference : ProjectEntry
    {
        /// <summary>
        /// Loaded assembly name. It stays null until a load succeeds, and AssemblyName and
        /// SetValidity reload it on demand from assemblyFullName.
        /// </summary>
        System.Reflection.AssemblyName assemblyName;
        string assemblyFullName;
        /// <summary>
        /// Changed only by SetValidity, so it stays false after the default constructor until
        /// SetValidity is called.
        /// </summary>
        bool isValid = false;
        System.Configuration.Configuration config = null;

        /// <summary>
        /// Leaves every field unset except the serialized AssemblyFullName, which the XML reader
        /// fills in afterwards.
        /// </summary>
        public ProjectAssemblyReference()
        {
            // Default Constructor for XML Serialization
        }

        /// <summary>
        /// Initializes the project assembly reference from either a full name or
        /// a path depending on the isFullName parameter
        /// </summary>
        public ProjectAssemblyReference(string assemblyFullNameOrPath, bool isFullName)
        {
            // If Assembly.Load or LoadFrom fails, the exception leaves the constructor here,
            // SetValidity never runs and no instance is produced.
            PopulateAssemblyNameAndPath(assemblyFullNameOrPath, isFullName);
            SetValidity();
        }
        public ProjectAssemblyReference(string assemblyFullNameOrPath, bool isFullName, System.Configuration.Configuration config)
        {
            this.config = config;
            PopulateAssemblyNameAndPath(assemblyFullNameOrPath, isFullName);
            SetValidity();
        }
        public void SetValidity()
        {
            // Reset first so that a failed retry below marks the reference as broken instead of
            // keeping an earlier true.
            isValid = false;
            try
            {
                // If assembly name was not set through a known path and an error occurred when
                // trying to load assembly by name, then this will throw an exception
                if (assemblyName == null)
                {
                    // Retries the load with the stored display name, for example after
                    // deserialization has restored only AssemblyFullName.
                    PopulateAssemblyNameAndPath(assemblyFullName, true);
                }
                if (assemblyName != null)
                {
                    isValid = true;
                }
            }
            catch (Exception ex)
            {
                // Load errors are traced with event id 8307 and swallowed, so the call returns
                // normally with isValid still false.
                Obrotro.WorkflowStudio.Helpers.TraceHelper.TraceException(Obrotro.WorkflowStudio.Helpers.SourceNameConstants.DUI, System.Diagnostics.TraceEventType.Error, ex, 8307);
            }
        }

        [System.Xml.Serialization.XmlIgnore]
        public bool IsValid
        {
            get{return isValid;}
        }

        [System.ComponentModel.Browsable(false)]
        public override System.Windows.Media.ImageSource TreeImage
        {
            get
            {
                System.Drawing.Bitmap image = null;
                if (isValid)
                {
                    image = WFSDesignerLibrary.Properties.Resources.VSObject_Assembly;
                }
                else
                {
                    image = WFSDesignerLibrary.Properties.Resources.VSProject_brokenreference;
                }

                // The bitmap is converted again on every read and stored in the inherited
                // treeImage field, so the icon always matches the current IsValid.
                treeImage = ToTreeImage(image);

                return treeImage;
            }
        }

        /// <summary>
        /// Gets/Sets the assembly name object - Setting the 
        /// assembly name also sets the assemblyFullName and the path.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public System.Reflection.AssemblyName AssemblyName
        {
            get 
            {
                if (assemblyName == null)
                {
                    try
                    {
                        // Reloads by full name on first access. On failure the error is traced and
                        // null is returned rather than thrown.
                        PopulateAssemblyNameAndPath(assemblyFullName, true);
                    }
                    catch (Exception ex)
                    {
                        Obrotro.WorkflowStudio.Helpers.TraceHelper.TraceException(Obrotro.WorkflowStudio.Helpers.SourceNameConstants.DUI, System.Diagnostics.TraceEventType.Error, ex, 8307);
                    }
                }
                return assemblyName;
            }
            set
            {
                assemblyName = value;
                assemblyFullName = assemblyName.FullName;
                Uri url = new Uri(assemblyName.CodeBase);
                Path = url.LocalPath;
            }
        }

        /// <summary>
        /// Gets the assembly name 
        /// </summary>
        [System.Xml.Serialization.XmlElement]
        public string AssemblyFullName
        {
            get{return assemblyFullName;}
            set{assemblyFullName = value;}
        }

        /// <summary>
        /// Sets the assembly name based on the full name or file path passed to it
        /// </summary>
        private void PopulateAssemblyNameAndPath(string assemblyFullNameOrPath, bool isFullName)
        {
            // The field is assigned before the AssemblyName getter is read on the next lines, so
            // that getter returns it directly instead of reloading.
            assemblyName = GetAssemblyName(assemblyFullNameOrPath, isFullName);
            AssemblyFullName = AssemblyName.FullName;
            Uri url = new Uri(AssemblyName.CodeBase);
            Path = url.LocalPath;
        }

        private System.Reflection.AssemblyName GetAssemblyName(string assemblyFullNameOrPath, bool isFullName)
        {
            System.Reflection.AssemblyName retAssemblyName = null;
            System.Reflection.Assembly refAssembly = null;
            if (isFullName)
            {
                // Load resolves the display name through the runtime's normal probing, while
                // LoadFrom loads the file at the given path. Both throw when the assembly can't be
                // found or loaded.
                refAssembly = System.Reflection.Assembly.Load(assemblyFullNameOrPath);
            }
            else
            {
                refAssembly = System.Reflection.Assembly.LoadFrom(assemblyFullNameOrPath);
            }

            if (refAssembly != null)
            {
                // Passing true asks for the CodeBase of the shadow-copied file when shadow copying
                // is on.
                retAssemblyName = refAssembly.GetName(true);
            }

            return retAssemblyName;
        }
    }
}
