using System;

namespace Obrotro.WorkflowStudio.Common
{

    /// <summary>
    /// PlugInContextAttribute is an attribute applied to classes implementing
    /// particular plug-in interfaces. In conjuction with PlugInAttribute, it provides
    /// a mechanism whereby plug-ins can be identified and correlated to application
    /// objects.
    /// 
    /// To link a plug-in to an object, multiple PlugInContextAttributes
    /// can be applied to a plug-in, each referring to an application object
    /// from the PlugInContexts enumeration.
    /// 
    /// The runtime console has an object model that can be used by a plugin
    /// enumerate the different types of objects on a canvas. This enumeration is:
    /// "DESIGNER_CANVAS"
    /// "DESIGN_TIME_FRAME"
    /// "DESIGNER_CANVAS_PROPERTY"
    /// "DESIGN_TIME_FRAME_PROPERTY"
    /// 
    /// Example:
    ///     [PlugInContextAttribute(PlugInContexts.DESIGNER_CANVAS_PROPERTY), 
    ///     PlugInContextAttribute(PlugInContexts.DESIGN_TIME_FRAME_PROPERTY)]   
    /// 
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Interface, AllowMultiple = true)]
    public class PlugInContextAttribute : Attribute
    {
        /// <summary>
        /// PlugInContextAttribute constructor
        /// </summary>
        /// <param name="context">plug-in context constant from PlugInContexts enumeration</param>
        public PlugInContextAttribute(string context)
        {
            // Each instance holds exactly one context; a plug-in tied to two objects carries two
            // attributes, as AllowMultiple permits. The string is not checked against the listed
            // names, so a misspelled context still compiles.
            this.context = context;
        }

        /// <summary>
        /// Gets or sets the plug-in context
        /// </summary>
        public string Context
        {
            get
            {
                return context;
            }
            set
            {
                context = value;
            }
        }

        /// <summary>
        /// Reflection on a class does not return attributes placed on its interfaces, so class and
        /// interface placements have to be read separately.
        /// </summary>
        private string context;
    }
}
