using System;
using System.Windows;
using System.Windows.Controls;

namespace UIHelper
{
    /// <summary>
    /// Interaction logic for DateEditor.xaml
    /// </summary>
    public partial class DateEditor : UserControl, IPropertyEditor
    {
        PropertyItem propertyItem;

        /// <summary>
        /// constructor 
        /// </summary>
        public DateEditor()
        {
            InitializeComponent();
            this.InnerDatePicker.SelectedDateChanged += new EventHandler<SelectionChangedEventArgs>(
                InnerDatePicker_SelectedDateChanged);
            this.timePickerEditor.SelectedTimeChanged += new TimeSelectedChangedEventHandler(timePickerEditor_SelectedTimeChanged);
        }

        /// <summary>
        /// initialize the editor 
        /// </summary>
        /// <param name="property"></param>
        public void Initialize(PropertyItem property)
        {
            this.propertyItem = property;

            try
            {
                if (this.propertyItem.Value != null)
                {
                    // This placeholder is always replaced below; it is never stored.
                    DateTime dateValue = DateTime.Now;
                    if (this.propertyItem.Value is string)
                    {
                        // Strings are parsed with the invariant culture, so stored text must use
                        // invariant date format regardless of the user's locale.
                        dateValue = DateTime.Parse((string)this.propertyItem.Value,
                          System.Globalization.CultureInfo.InvariantCulture);
                    }
                    else
                    {
                        // Any value that is neither string nor DateTime throws here. The catch
                        // below swallows it and leaves both pickers at their defaults.
                        dateValue = (DateTime)this.propertyItem.Value;
                    }

                    // Setting SelectedDate raises SelectedDateChanged, which writes the value back
                    // using the time picker's current time before the next line sets the time.
                    this.InnerDatePicker.SelectedDate = dateValue;
                    // Only hours, minutes and seconds are kept; milliseconds are dropped.
                    this.timePickerEditor.CurrentTime = new TimeSpan(dateValue.Hour, dateValue.Minute, dateValue.Second);
                }
            }
            catch
            {
                //  ignore            
            }
        }

        /// <summary>
        /// the standard size for all editors
        /// </summary>
        public double RowHeight
        {
            get
            {
                return 20;
            }
        }

        /// <summary>
        /// indicates if the control has valid input 
        /// </summary>
        public bool IsValid
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// update the date property value
        /// </summary>
        private void UpdatePropertyValue()
        {
            // With no date selected, the property keeps its last value, so clearing the date
            // picker does not clear the property.
            if (!this.InnerDatePicker.SelectedDate.HasValue)
            {
                return;
            }
            DateTime date = this.InnerDatePicker.SelectedDate.Value;
            TimeSpan time = this.timePickerEditor.CurrentTime;
            // The result has DateTimeKind.Unspecified and no milliseconds, whatever kind the
            // original value had.
            DateTime newDate = new DateTime(date.Year, date.Month, date.Day, time.Hours, time.Minutes, time.Seconds);
            this.propertyItem.Value = newDate;
        }

        /// <summary>
        /// event for selected date change
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void InnerDatePicker_SelectedDateChanged(object sender, SelectionChangedEventArgs e)
        {
            this.UpdatePropertyValue();
        }

        /// <summary>
        /// event for selected time change
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void timePickerEditor_SelectedTimeChanged(object sender, TimeSelectedChangedRoutedEventArgs e)
        {
            this.UpdatePropertyValue();
        }
    }
}
