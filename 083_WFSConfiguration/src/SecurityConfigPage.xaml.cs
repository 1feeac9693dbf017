/*
 * A WPF navigation page lets the user choose whether the store is kept in a file or in AD, and a
 * value converter formats runtime service names for display. Refresh sets the initial choice. If
 * the AD helper service exists, the AD option is checked and the location comes from the helpers.
 * Otherwise the location is read from the host service runtime file next to the executing
 * assembly. Choosing either option marks the page and the main window dirty, then either moves to
 * the next wizard page or enables or disables the AD-related page entries. Page_Loaded does its
 * setup once and hooks navigation events that keep the window's page list in sync and rerun
 * Refresh on request.
 */
#region

using System;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Navigation;
using System.Windows.Resources;
using Obrotro.WorkflowStudio.Helpers;
using Obrotro.WorkflowStudio.WFSResources;

#endregion

namespace WFSConfiguration
{
	public partial class SecurityConfigPage
	{
		#region Fields

		/// <summary>
		/// Bound through DataContext = this; Refresh fills it, and Info is derived from it.
		/// </summary>
		public static readonly DependencyProperty StoreLocationProperty =
			DependencyProperty.Register("StoreLocation", typeof (string), typeof (SecurityConfigPage));

		/// <summary>
		/// Message built by Refresh; a separate resource string is used when StoreLocation is null
		/// or empty.
		/// </summary>
		public static readonly DependencyProperty InfoProperty =
			DependencyProperty.Register("Info", typeof (string), typeof (SecurityConfigPage));

		public static RoutedUICommand StoreInFileCommand = new RoutedUICommand("StoreInFile", "StoreInFileCommand",
		                                                                       typeof (SecurityConfigPage));

		public static RoutedUICommand StoreInADCommand = new RoutedUICommand("StoreInADRule", "StoreInADCommand",
		                                                                     typeof (SecurityConfigPage));

		/// <summary>
		/// Page_Loaded dereferences this through the PageWrapper property, so it must be assigned
		/// before the page first loads.
		/// </summary>
		private PageWrapper pageWrapper;
		/// <summary>
		/// One-shot request: NavigationService_Navigating clears it after the refresh it triggers.
		/// </summary>
		private Boolean refreshOnNavigate = false;
		/// <summary>
		/// Lets Page_Loaded run only once, so a repeated Loaded event does not subscribe the
		/// navigation handlers a second time.
		/// </summary>
		private bool isLoaded = false;
		private bool isDirty = false;

		#endregion

		#region Construction

		public SecurityConfigPage()
		{
			InitializeComponent();

			// Makes the page's own dependency properties the binding source for the XAML.
			DataContext = this;
		}

		#endregion

		#region Method

		#region Event Handlers

		private void StoreInFileCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
		{
			e.CanExecute = true;
		}

		/// <summary>
		/// Outside wizard mode, the file choice disables the window's entries for the two
		/// AD-related pages instead of navigating.
		/// </summary>
		private void StoreInFileCommandExecute(object sender, ExecutedRoutedEventArgs e)
		{
			IsDirty = true;
			((Window1) Application.Current.MainWindow).IsDirty = true;

			if(Helpers.DisplayTypeOption.Equals(EnglishOnly.DISPLAYTYPE_VALUE_WIZARD, StringComparison.InvariantCultureIgnoreCase))
			{
				NavigateToNextPage();
			}
			else
			{
				Window1 window = Application.Current.MainWindow as Window1;

				if (window != null)
				{
					PageWrapper pageWrapper = window.GetPageWrapperByType(typeof (ADSecurityConfigPage));

					if (pageWrapper != null)
					{
						pageWrapper.IsEnabled = false;
					}

					PageWrapper pageWrapper2 = window.GetPageWrapperByType(typeof (ADHelperServiceConfig));

					if (pageWrapper2 != null)
					{
						pageWrapper2.IsEnabled = false;
					}
				}  
			}
		}

		/// <summary>
		/// IsComputerInDomain is nullable, so both false and null leave the command disabled; only
		/// true enables it.
		/// </summary>
		private void StoreInADCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
		{
			if (Helpers.IsComputerInDomain == true)
			{
				e.CanExecute = true;
			}
			else
			{
				e.CanExecute = false;
			}
		}

		/// <summary>
		/// Mirrors StoreInFileCommandExecute, but outside wizard mode it re-enables the two
		/// AD-related page entries.
		/// </summary>
		private void StoreInADCommandExecute(object sender, ExecutedRoutedEventArgs e)
		{
			IsDirty = true;
			((Window1) Application.Current.MainWindow).IsDirty = true;

			if (Helpers.DisplayTypeOption.Equals(EnglishOnly.DISPLAYTYPE_VALUE_WIZARD, StringComparison.InvariantCultureIgnoreCase))
			{
				NavigateToNextPage();
			}
			else
			{
				Window1 window = Application.Current.MainWindow as Window1;

				if (window != null)
				{
					PageWrapper pageWrapper = window.GetPageWrapperByType(typeof (ADSecurityConfigPage));

					if (pageWrapper != null)
					{
						pageWrapper.IsEnabled = true;
					}

					PageWrapper pageWrapper2 = window.GetPageWrapperByType(typeof (ADHelperServiceConfig));

					if (pageWrapper2 != null)
					{
						pageWrapper2.IsEnabled = true;
					}
				}
			}
		}

		/// <summary>
		/// Scans window.Pages in order and takes the first FirewallConfigPage when clStoreInFile is
		/// checked, otherwise the first ADSecurityConfigPage. An unchecked or null state counts as
		/// AD. It then selects that wrapper in the template's "lbPages" list so the list matches
		/// the frame, and navigates. If nothing matches, nothing happens.
		/// </summary>
		private void NavigateToNextPage()
		{
			Window1 window = Application.Current.MainWindow as Window1;

			if (window != null)
			{
				PageWrapper nextPageWrapper = null;

				foreach (PageWrapper pw in window.Pages)
				{
					if (clStoreInFile.IsChecked == true)
					{
						if (pw.Page is FirewallConfigPage)
						{
							nextPageWrapper = pw;
							break;
						}
					}
					else
					{
						if (pw.Page is ADSecurityConfigPage)
						{
							nextPageWrapper = pw;
							break;
						}
					}
				}

				if (nextPageWrapper != null)
				{
					var foundObject = window.Template.FindName("lbPages", window);

					var lb = foundObject as ListBox;

					if (lb != null)
					{
						lb.SelectedItem = nextPageWrapper;
					}

					NavigationService.Navigate(nextPageWrapper.Page);
				}
			}
		}

		private void Page_Loaded(object sender, RoutedEventArgs e)
		{
			if (!isLoaded)
			{
				// Null is treated like false, so bd1 and bd2 are hidden and bd3 stays visible;
				// only true hides bd3.
				if (Helpers.IsComputerInDomain == false || Helpers.IsComputerInDomain == null)
				{
					bd1.Visibility = Visibility.Collapsed;
					bd2.Visibility = Visibility.Collapsed;
				}
				else
				{
					bd3.Visibility = Visibility.Collapsed;
				}

				this.Refresh();

				this.NavigationService.Navigating += NavigationService_Navigating;
				this.NavigationService.Navigated += NavigationService_Navigated;

				isLoaded = true;
				this.PageWrapper.HasBeenNavigatedTo = true;
			}
		}

		/// <summary>
		/// When navigation lands on this page type but the list's selected wrapper points at other
		/// content, for example after back or forward, this page's wrapper is reselected.
		/// </summary>
		private void NavigationService_Navigated(object sender, NavigationEventArgs e)
		{
			Page page = e.Content as Page;

			if (page is SecurityConfigPage)
			{
				Window1 window = Application.Current.MainWindow as Window1;
				object listBox = window.Template.FindName("lbPages", window);
				ListBox lb = listBox as ListBox;

				if (lb != null && ((PageWrapper)lb.SelectedItem).Page != this.NavigationService.Content)
				{
					lb.SelectedItem = this.PageWrapper;
				}
			}
		}

		/// <summary>
		/// Refreshes the page before it is shown again, but only when RefreshOnNavigate was set
		/// beforehand.
		/// </summary>
		private void NavigationService_Navigating(object sender, NavigatingCancelEventArgs e)
		{
			if (e.Content is SecurityConfigPage && RefreshOnNavigate)
			{
				this.Refresh();
				RefreshOnNavigate = false;
			}
		}

		#endregion

		/// <summary>
		/// Shows the wait cursor; the finally block restores it even if a helper call throws.
		/// </summary>
		public void Refresh()
		{
			Application.Current.MainWindow.Cursor = Cursors.Wait;

			try
			{
				// Both checks are cleared first so each branch below starts from the same state;
				// the AD branch leaves clStoreInFile at null.
				clStoreInAD.IsChecked = null;
				clStoreInFile.IsChecked = null;

				bool adHelperServiceExists = Helpers.DoesADHelperServiceExist();

				if (adHelperServiceExists)
				{
					clStoreInFile.IsEnabled = true;

					clStoreInAD.IsChecked = true;
					StoreLocation = Helpers.GetRoleStoreLocation();
				}
				else
				{
					// Reads the store filename from the host service runtime file in the same
					// folder as this assembly.
					string AssemblyFolder = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
					var hostServiceRuntimePath = Path.Combine(AssemblyFolder, EnglishOnly.HostService_Runtime_FileName);
					StoreLocation = InstallHelpers.GetAzmanRoleStoreFilename(hostServiceRuntimePath);
					clStoreInFile.IsEnabled = true;
					clStoreInFile.IsChecked = true;
					clStoreInAD.IsChecked = false;
				}

				if (string.IsNullOrEmpty(StoreLocation))
				{
					Info = Properties.Resources.SecurityConfigInfoWithoutLocation;
				}
				else
				{
					Info = string.Format(Properties.Resources.SecurityConfigInfo, StoreLocation);
				}

				// Values were just reloaded, so the page starts clean; the main window's dirty
				// flag is not reset here.
				IsDirty = false;
			}
			finally
			{
				Application.Current.MainWindow.Cursor = null;
			}
		}

		#endregion

		#region Properties

		public PageWrapper PageWrapper
		{
			get { return pageWrapper; }
			set { pageWrapper = value; }
		}

		public string StoreLocation
		{
			get { return GetValue(StoreLocationProperty) as string; }
			set { SetValue(StoreLocationProperty, value); }
		}

		public string Info
		{
			get { return GetValue(InfoProperty) as string; }
			set { SetValue(InfoProperty, value); }
		}

		public Boolean RefreshOnNavigate
		{
			get { return refreshOnNavigate; }
			set { refreshOnNavigate = value; }
		}

		public bool IsLoaded
		{
			get { return isLoaded; }
		}

		public bool IsDirty
		{
			get { return isDirty; }
			set { isDirty = value; }
		}

		#endregion
	}

	#region Converter
	/// <summary>
	/// Returns an empty string for null or for any value that is not a RuntimeInfo. For a default
	/// runtime, RUNTIME_DEFAULT_PREFIX is placed before the name; with a service name "X", the
	/// result is that prefix followed by "X".
	/// </summary>
	public class ServiceNameConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			RuntimeConfigPage.RuntimeInfo runtimeInfo = value as RuntimeConfigPage.RuntimeInfo;
			string serviceName = "";
			if (runtimeInfo != null)
			{
				serviceName = runtimeInfo.ServiceName;
				if (runtimeInfo.IsDefaultRuntime)
				{
					serviceName = Properties.Resources.RUNTIME_DEFAULT_PREFIX + serviceName;
				}
			}
			return serviceName;
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			// One-way only; binding back to the source is not supported.
			throw new NotSupportedException();
		}
	}

	#endregion
}
