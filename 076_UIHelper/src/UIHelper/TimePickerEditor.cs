using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;

namespace UIHelper
{
    /// <summary>
    /// Raised by TimePickerEditor when its CurrentTime changes.
    /// </summary>
    public class TimeSelectedChangedRoutedEventArgs : RoutedEventArgs
    {
        public TimeSelectedChangedRoutedEventArgs(RoutedEvent routedEvent)
            : base(routedEvent)
        {
        }
    }

    /// <summary>
    /// Edits a time of day as text (hours, minutes and seconds, e.g. 14:05:00). Text that does not
    /// read as a time of day leaves CurrentTime unchanged.
    /// </summary>
    public class TimePickerEditor : UserControl
    {
        public static readonly RoutedEvent SelectedTimeChangedEvent = EventManager.RegisterRoutedEvent(
            "SelectedTimeChanged", RoutingStrategy.Bubble, typeof(TimeSelectedChangedEventHandler), typeof(TimePickerEditor));

        private const string TimeFormat = @"hh\:mm\:ss";

        private readonly TextBox timeTextBox = new TextBox();
        private TimeSpan currentTime;
        private bool updatingText;

        public TimePickerEditor()
        {
            timeTextBox.Text = currentTime.ToString(TimeFormat, CultureInfo.InvariantCulture);
            timeTextBox.TextChanged += new TextChangedEventHandler(TimeTextBox_TextChanged);
            this.Content = timeTextBox;
        }

        public event TimeSelectedChangedEventHandler SelectedTimeChanged
        {
            add { AddHandler(SelectedTimeChangedEvent, value); }
            remove { RemoveHandler(SelectedTimeChangedEvent, value); }
        }

        /// <summary>
        /// The time of day shown; setting it shows the new time and raises SelectedTimeChanged
        /// when it differs from the old one.
        /// </summary>
        public TimeSpan CurrentTime
        {
            get { return currentTime; }
            set
            {
                updatingText = true;
                timeTextBox.Text = value.ToString(TimeFormat, CultureInfo.InvariantCulture);
                updatingText = false;
                SetTime(value);
            }
        }

        private void TimeTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            TimeSpan typed;
            if (!updatingText && TimeSpan.TryParseExact(timeTextBox.Text.Trim(), TimeFormat, CultureInfo.InvariantCulture, out typed))
            {
                SetTime(typed);
            }
        }

        private void SetTime(TimeSpan value)
        {
            TimeSpan old = currentTime;
            currentTime = value;
            if (old != value)
            {
                RaiseEvent(new TimeSelectedChangedRoutedEventArgs(SelectedTimeChangedEvent));
            }
        }
    }
}
