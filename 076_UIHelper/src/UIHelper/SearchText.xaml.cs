/*
 * A search box control that wraps a text box and two buttons, a search button and a cancel button.
 * At construction and on every text change it recomputes which button shows. The search button
 * shows while the trimmed text is blank, and the cancel button shows otherwise. Clicking cancel
 * clears the text through the Text property.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace UIHelper
{
    public partial class SearchText : UserControl
    {
        public SearchText()
        {
            InitializeComponent();
            // Run once so the buttons match the initial text before any text change arrives.
            UpdateButtonStates();
        }

        public static readonly DependencyProperty HasTextProperty;


        public static readonly DependencyProperty TextBoxInfoProperty;

        /// <summary>
        /// Change callback for SearchBoxTextInfoProperty; it casts the source back to the control
        /// and forwards the new value.
        /// </summary>
        private static void ChangeSearchInfoText(DependencyObject source, DependencyPropertyChangedEventArgs e)
        {
            (source as SearchText).UpdateSearchInfoText((string)e.NewValue);
        }

        private void UpdateSearchInfoText(string newText)
        {
        }

        private void SearchCancelButton_Click(object sender, RoutedEventArgs e)
        {
            // Goes through the Text property, which writes straight into the inner text box.
            Text = String.Empty;
        }

        private void SearchTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            this.UpdateButtonStates();
        }

        private void UpdateButtonStates()
        {
            // Because of Trim, text made only of whitespace counts as empty and keeps the search
            // button shown.
            if (SearchTextBox.Text.Trim().Length > 0)
            {
                SearchCancelButton.Visibility = Visibility.Visible;
                SearchButton.Visibility = Visibility.Collapsed;
            }
            else
            {
                SearchCancelButton.Visibility = Visibility.Collapsed;
                SearchButton.Visibility = Visibility.Visible;
            }
        }

        public string Text
        {
            get
            {
                return this.SearchTextBox.Text;
            }
            set
            {
                this.SearchTextBox.Text = value;
            }
        }

        public string SearchTextBoxInfo
        {
            get
            {
                return "";
            }
            set
            {
            }
        }

        /// <summary>
        /// Changes to this property, for example through a binding, reach ChangeSearchInfoText.
        /// </summary>
        public static readonly DependencyProperty SearchBoxTextInfoProperty =
            DependencyProperty.Register("SearchBoxTextInfo", typeof(string), typeof(SearchText), new FrameworkPropertyMetadata(ChangeSearchInfoText));
    }
}
