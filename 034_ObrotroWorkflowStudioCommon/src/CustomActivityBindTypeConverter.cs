/*
 * Extends the workflow ActivityBindTypeConverter so that each conversion, property and
 * standard-value query goes through a ContextProxy built around the caller's
 * ITypeDescriptorContext rather than the raw context. Every override first records entry with
 * TraceHelper under the DUI source name. It then creates a fresh proxy and returns the base class
 * result without changing it. No state is kept between calls, and the overrides can be called in
 * any order. ConvertTo is the one member that checks for a null context; it passes null straight
 * to the base instead of wrapping it.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing.Design;
using System.Globalization;
using System.Reflection;
using System.Workflow.ComponentModel;
using System.Workflow.ComponentModel.Design;
using System.Workflow.Runtime;
using System.Workflow.Activities;
using Obrotro.WorkflowStudio.Helpers;

namespace Obrotro.WorkflowStudio.Common
{
    /// <summary>
    /// Overrides the TypeConverter members that take a context, so any route into the base logic
    /// through this class reaches it with the proxy in place of the caller's context.
    /// </summary>
    public class CustomActivityBindTypeConverter : ActivityBindTypeConverter
    {
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            // Tracing comes before the proxy is built, so entry is recorded even if wrapping or
            // the base call throws.
            TraceHelper.TraceEnter(SourceNameConstants.DUI);
            bool result;
            // The proxy lives only for this call; a new one is built on each entry.
            ContextProxy proxyContext = new ContextProxy(context);
            result = base.CanConvertFrom(proxyContext, sourceType);
            return result;
        }

        /// <summary>
        /// Any exception from the base conversion propagates unchanged to the caller, since nothing
        /// here catches it.
        /// </summary>
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object valueToConvert)
        {
            TraceHelper.TraceEnter(SourceNameConstants.DUI);
            object result;
            ContextProxy proxyContext = new ContextProxy(context);
            result = base.ConvertFrom(proxyContext, culture, valueToConvert);
            return result;
        }

        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            TraceHelper.TraceEnter(SourceNameConstants.DUI);
            bool result;
            ContextProxy proxyContext = new ContextProxy(context);
            result = base.CanConvertTo(proxyContext,destinationType);
            return result;
        }

        /// <summary>
        /// This method converts a bind or value for display and editing, and it alone tests the
        /// context before use.
        /// </summary>
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            TraceHelper.TraceEnter(SourceNameConstants.DUI);
            object result = null;
            // With a non-null context the base conversion sees the proxy; with null the base
            // receives null and follows its own context-free path.
            if (context!= null)
            {
                ContextProxy proxyContext = new ContextProxy(context);
                result = base.ConvertTo(proxyContext, culture, value, destinationType);
            }
            else
            {
                result = base.ConvertTo(context, culture, value, destinationType);
            }
            return result;
        }

        /// <summary>
        /// Property values collected by the designer are forwarded as the same dictionary instance;
        /// only the context is replaced.
        /// </summary>
        public override object CreateInstance(ITypeDescriptorContext context, IDictionary propertyValues)
        {
            TraceHelper.TraceEnter(SourceNameConstants.DUI);
            object result;
            ContextProxy proxyContext = new ContextProxy(context);
            result = base.CreateInstance(proxyContext, propertyValues);
            return result;
        }

        public override bool GetCreateInstanceSupported(ITypeDescriptorContext context)
        {
            TraceHelper.TraceEnter(SourceNameConstants.DUI);
            bool result;
            ContextProxy proxyContext = new ContextProxy(context);
            result = base.GetCreateInstanceSupported(proxyContext);
            return result;
        }

        /// <summary>
        /// The property list that designers expand beneath a bound value is the base result,
        /// obtained through the proxy.
        /// </summary>
        public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes)
        {
            TraceHelper.TraceEnter(SourceNameConstants.DUI);
            PropertyDescriptorCollection result;
            ContextProxy proxyContext = new ContextProxy(context);
            result = base.GetProperties(proxyContext,value,attributes);
            return result;
        }

        public override bool GetPropertiesSupported(ITypeDescriptorContext context)
        {
            TraceHelper.TraceEnter(SourceNameConstants.DUI);
            bool result;
            ContextProxy proxyContext = new ContextProxy(context);
            result = base.GetPropertiesSupported(proxyContext);
            return result;
        }

        /// <summary>
        /// The choices offered in a drop-down are whatever the base computes from the proxy; this
        /// method does not add, remove or filter entries.
        /// </summary>
        public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            TraceHelper.TraceEnter(SourceNameConstants.DUI);
            TypeConverter.StandardValuesCollection result;
            ContextProxy proxyContext = new ContextProxy(context);
            result = base.GetStandardValues(proxyContext);
            return result;
        }

        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
        {
            TraceHelper.TraceEnter(SourceNameConstants.DUI);
            bool result;
            ContextProxy proxyContext = new ContextProxy(context);
            result = base.GetStandardValuesExclusive(proxyContext);
            return result;
        }

        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            TraceHelper.TraceEnter(SourceNameConstants.DUI);
            bool result;
            ContextProxy proxyContext = new ContextProxy(context);
            result = base.GetStandardValuesSupported(proxyContext);
            return result;
        }

        /// <summary>
        /// Validity is decided by the base class alone, with the proxy standing in for the caller's
        /// context.
        /// </summary>
        public override bool IsValid(ITypeDescriptorContext context, object value)
        {
            TraceHelper.TraceEnter(SourceNameConstants.DUI);
            bool result;
            ContextProxy proxyContext = new ContextProxy(context);
            result = base.IsValid(proxyContext, value);
            return result;
        }

    }
}
