namespace WFSConfiguration
{
    using System;
    using System.Windows;

    /// <summary>
    /// Wrapper class for the AD Store
    /// </summary>
    public class ADRoleStore : DependencyObject
    {
        /// <summary>
        /// Defines the StorePath property.
        /// </summary>
        public static readonly DependencyProperty StorePathProperty =
            DependencyProperty.Register(
            "StorePath",
            typeof(string),
            typeof(ADRoleStore));

        /// <summary>
        /// Defines the StoreSimpleName property.
        /// </summary>
        public static readonly DependencyProperty StoreSimpleNameProperty =
            DependencyProperty.Register(
            "StoreSimpleName",
            typeof(string),
            typeof(ADRoleStore));

        public ADRoleStore(string storePath)
        {
            this.StorePath = storePath;
        }

        /// <summary>
        /// Gets or sets the StorePath.
        /// </summary>
        public string StorePath
        {
            get { return this.GetValue(StorePathProperty) as string; }
            // The simple name is derived only when this setter runs. Code that calls SetValue on
            // StorePathProperty directly, as bindings do, leaves it unchanged.
            set
            {
                this.SetValue(StorePathProperty, value);
                // The simple name is the text between the first "CN=" and the next comma. For
                // example, "CN=Store1,OU=Stores" gives start 3, comma 9, length 6, so "Store1".
                // With no comma after it, the rest of the path is used; with no "CN=", the whole path is used.
                int cnIndex = this.StorePath.IndexOf("CN=");
                int cnStart = cnIndex < 0 ? 0 : cnIndex + 3;
                int cnCommaDelimiter = cnIndex < 0 ? -1 : this.StorePath.IndexOf(',', cnStart);
                if (cnCommaDelimiter < 0)
                {
                    cnCommaDelimiter = this.StorePath.Length;
                }

                this.StoreSimpleName = this.StorePath.Substring(cnStart, cnCommaDelimiter - cnStart);
            }
        }

        /// <summary>
        /// Gets or sets the StoreSimpleName.
        /// </summary>
        public string StoreSimpleName
        {
            get { return this.GetValue(StoreSimpleNameProperty) as string; }
            set { this.SetValue(StoreSimpleNameProperty, value); }
        }
    }
}
