/*
 * Template selectors that build a new template per cell, holding a single TextBlock that shows a
 * DateTime as text. DateColumnTemplate shows the value as it is but leaves DateTime.MinValue
 * blank; LocalDateTimeColumnTemplate converts the value to local time first.
 */
using System;
using System.Windows.Controls;
using System.Windows;
using DAL;
using UIHelper;

namespace WFSManagementUI
{
    public class DateColumnTemplate : DataTemplateSelector
    {
        private ResourceDictionary dictionary = new ResourceDictionary();
        
        public override System.Windows.DataTemplate SelectTemplate(object item, System.Windows.DependencyObject container)
        {
            DataTemplate dt = new DataTemplate();
            FrameworkElementFactory textBlock = new FrameworkElementFactory(typeof(TextBlock));
            try
            {
                // A null or non-DateTime item throws here, and the catch leaves the TextBlock with
                // no text, so the cell renders empty.
                DateTime date = (DateTime)item;
                string val = "";

                //0001-01-01
                if (date != DateTime.MinValue)
                {
                    // Uses the current culture's default format; DateTime.MinValue (0001-01-01)
                    // keeps the empty string.
                    val = date.ToString();
                }
                textBlock.SetValue(TextBlock.TextProperty, val);
            }
            catch { }
            dt.VisualTree = textBlock;
            // Sealing makes the template immutable before WPF applies it.
            dt.Seal();
            return dt;
        }
    }

    public class LocalDateTimeColumnTemplate : DataTemplateSelector
    {
        private ResourceDictionary dictionary = new ResourceDictionary();
        
        public override System.Windows.DataTemplate SelectTemplate(object item, System.Windows.DependencyObject container)
        {
            DataTemplate dt = new DataTemplate();
            FrameworkElementFactory textBlock = new FrameworkElementFactory(typeof(TextBlock));

            try
            {                
                DateTime date = (DateTime)item;
                // ToLocalTime treats a value of Unspecified kind as UTC and leaves a Local value
                // unchanged.
                string val = date.ToLocalTime().ToString();                
                textBlock.SetValue(TextBlock.TextProperty, val);
            }
            catch { }

            dt.VisualTree = textBlock;
            dt.Seal();
            return dt;
        }
    }
}
