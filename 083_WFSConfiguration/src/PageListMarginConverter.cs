/*
 * Converter that gives page-list items a left margin. Items whose PageWrapper holds a
 * RuntimeConfigPage, ADHelperServiceConfig or ADSecurityConfigPage are indented by 16, and all
 * others get zero.
 */
using System;
using System.Windows.Data;
using System.Windows.Controls;
using System.Windows;

namespace WFSConfiguration
{
    public class PageListMarginConverter : IMultiValueConverter
    {
        #region IMultiValueConverter Members

        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            Thickness margin = new Thickness(0);
            // Only the first bound value is read, and it must be a ListBoxItem; any other content
            // yields zero margin.
            ListBoxItem listBoxItem = values[0] as ListBoxItem;
            PageWrapper pw;
            pw = listBoxItem.Content as PageWrapper;
            if (pw != null)
            {
                if (pw.Page is RuntimeConfigPage || pw.Page is ADHelperServiceConfig || pw.Page is ADSecurityConfigPage)
                {
                    margin.Left += 16;
                }
            }
            return margin;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        #endregion
    }
}
