using System;
using System.Collections;
using System.Drawing;
using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.CmiFramework.Discovery.Wizard.Pages;
using Obrotro.CMI.CmiFramework.Localisation;

namespace Obrotro.CMI.CmiFramework.Discovery.Wizard
{
	/// <summary>
	/// One line of the discovery wizard's product tree: a product, or a feature below it, and the
	/// extension that discovers it.
	/// </summary>
	internal class ProductEntry : IEnumerable
	{
		private readonly string m_name;
		private readonly ICmiExtension m_extension;
		private readonly ArrayList m_features = new ArrayList();
		private bool m_discover = true;
		private bool m_wasSelected;

		internal ProductEntry(string name, ICmiExtension extension)
		{
			m_name = name;
			m_extension = extension;
		}

		internal string Name
		{
			get { return m_name; }
		}

		internal ICmiExtension Extension
		{
			get { return m_extension; }
		}

		internal Image Icon
		{
			get { return m_extension.SmallIcon != null ? m_extension.SmallIcon : new Bitmap(16, 16); }
		}

		/// <summary>Whether the user wants it discovered.</summary>
		internal bool Discover
		{
			get { return m_discover; }
			set { m_discover = value; }
		}

		/// <summary>Whether it was chosen when the user last moved on from the product page.</summary>
		internal bool WasSelected
		{
			get { return m_wasSelected; }
			set { m_wasSelected = value; }
		}

		internal void Add(ProductEntry feature)
		{
			m_features.Add(feature);
		}

		public IEnumerator GetEnumerator()
		{
			return m_features.GetEnumerator();
		}
	}

	/// <summary>
	/// The registered extensions sorted for the discovery wizard: one entry per product, with the
	/// features of that product below it; features whose product has no extension of its own go below
	/// the common infrastructure entry, and extensions of no product are cross-product: always discovered.
	/// </summary>
	internal class ExtensionSorter : IEnumerable
	{
		private readonly ArrayList m_products = new ArrayList();
		private readonly ArrayList m_crossProducts = new ArrayList();
		private bool m_wasSelected;

		internal ExtensionSorter(CmiFramework framework)
		{
			Hashtable byName = new Hashtable();
			string commonName = LocalisedString.Load("Framework_", "$CommonInfrastructure_Name");
			ArrayList features = new ArrayList();
			foreach (ICmiExtension extension in framework.RegisteredExtensions)
			{
				string productName = framework.ProductNameOfExtension(extension);
				if (extension.ProductFeatureLocalisedName != null)
				{
					features.Add(extension);
				}
				else if (productName == null)
				{
					m_crossProducts.Add(new ProductEntry(extension.ProductLocalisedName, extension));
				}
				else if (!byName.ContainsKey(productName))
				{
					ProductEntry product = new ProductEntry(productName, extension);
					byName[productName] = product;
					m_products.Add(product);
				}
			}
			m_products.Sort(new EntryNameComparer());

			ProductEntry common = null;
			foreach (ICmiExtension feature in features)
			{
				string productName = framework.ProductNameOfExtension(feature);
				ProductEntry product = productName == null ? null : (ProductEntry)byName[productName];
				if (product == null)
				{
					if (common == null)
					{
						common = new ProductEntry(commonName, feature);
						m_products.Add(common);
					}
					product = common;
				}
				product.Add(new ProductEntry(feature.ProductFeatureLocalisedName, feature));
			}
		}

		internal string Name
		{
			get { return LocalisedString.Load("Framework_", "$DiscoveryWizard_AllProducts"); }
		}

		internal Image SmallIcon
		{
			get { return new Bitmap(16, 16); }
		}

		internal bool WasSelected
		{
			get { return m_wasSelected; }
			set { m_wasSelected = value; }
		}

		internal ICollection CrossProductList
		{
			get { return m_crossProducts; }
		}

		public IEnumerator GetEnumerator()
		{
			return m_products.GetEnumerator();
		}

		private sealed class EntryNameComparer : IComparer
		{
			public int Compare(object x, object y)
			{
				return string.Compare(((ProductEntry)x).Name, ((ProductEntry)y).Name, StringComparison.CurrentCultureIgnoreCase);
			}
		}
	}

	/// <summary>
	/// The discovery wizard: a welcome page (unless the user chose to skip it), the choice of products
	/// and features to discover, then the configuration pages of the chosen extensions. Finish saves
	/// their configuration; cancel drops it.
	/// </summary>
	internal class DiscoveryWizard : Obrotro.CMI.CmiLib.CustomControls.PropertyEditor.WizardDialog
	{
		private readonly CmiFramework m_framework;
		private readonly ExtensionSorter m_sorter;
		private readonly SelectComponents m_selectComponents;
		private readonly ArrayList m_configurationPages = new ArrayList();
		private readonly ArrayList m_configuredExtensions = new ArrayList();
		private ArrayList m_selectedProducts;
		private ArrayList m_selectedFeatures;

		internal DiscoveryWizard(CmiFramework framework)
		{
			m_framework = framework;
			Title = LocalisedString.Load("Framework_", "$DiscoveryWizard_Title");
			m_sorter = new ExtensionSorter(framework);
			object skip = framework.DiscoverySettings["SkipWizardWelcomePage"];
			if (!(skip is bool && (bool)skip))
			{
				AddPage(new WelcomePage(framework, false));
			}
			m_selectComponents = new SelectComponents(m_sorter, framework);
			AddPage(m_selectComponents);
		}

		/// <summary>The products chosen when the wizard finished; null means all.</summary>
		internal ArrayList SelectedProducts
		{
			get { return m_selectedProducts; }
		}

		/// <summary>The features chosen when the wizard finished; null means all.</summary>
		internal ArrayList SelectedFeatures
		{
			get { return m_selectedFeatures; }
		}

		/// <summary>Adds the configuration pages of the chosen extensions, unless they are there (going back takes them away).</summary>
		internal void AddConfigurationPages()
		{
			if (m_configurationPages.Count > 0)
			{
				return;
			}
			foreach (ProductEntry product in m_sorter)
			{
				if (product.Discover)
				{
					AddConfigurationPagesOf(product.Extension);
				}
				foreach (ProductEntry feature in product)
				{
					if (feature.Discover)
					{
						AddConfigurationPagesOf(feature.Extension);
					}
				}
			}
			foreach (ProductEntry crossProduct in m_sorter.CrossProductList)
			{
				AddConfigurationPagesOf(crossProduct.Extension);
			}
		}

		private void AddConfigurationPagesOf(ICmiExtension extension)
		{
			ICmiExtension2 extension2 = extension as ICmiExtension2;
			CollectionOfIWizardPage pages = extension2 == null ? null : extension2.ConfigurationPages;
			if (pages == null || pages.Count == 0 || m_configurationPages.Contains(pages[0]))
			{
				return;
			}
			if (!m_configuredExtensions.Contains(extension2))
			{
				m_configuredExtensions.Add(extension2);
			}
			foreach (IWizardPage page in pages)
			{
				m_configurationPages.Add(page);
				AddPage(page);
			}
		}

		/// <summary>Takes the configuration pages away again; what they hold is kept until the wizard finishes or is cancelled.</summary>
		internal void RemoveConfigurationPages()
		{
			foreach (IWizardPage page in m_configurationPages)
			{
				RemovePage(page);
			}
			m_configurationPages.Clear();
		}

		protected override bool OnFinish(EventArgs e)
		{
			// The product page is the last until the chosen extensions' configuration pages are added: Finish there moves on to them first.
			if (m_configurationPages.Count == 0)
			{
				AddConfigurationPages();
				if (m_configurationPages.Count > 0)
				{
					GoToNextPage();
					return false;
				}
			}
			foreach (ICmiExtension2 extension in m_configuredExtensions)
			{
				// Where a chosen extension requires its configuration, discovery cannot run without it.
				if (extension.RequiresDiscoveryConfiguration && m_configurationPages.Contains(extension.ConfigurationPages[0]))
				{
					return false;
				}
			}
			m_selectComponents.GetSelectedProductsAndFeatures(out m_selectedProducts, out m_selectedFeatures);
			foreach (ICmiExtension2 extension in m_configuredExtensions)
			{
				extension.SaveDiscoveryConfiguration();
			}
			return base.OnFinish(e);
		}

		protected override void OnCancel(EventArgs e)
		{
			RemoveConfigurationPages();
			foreach (ICmiExtension2 extension in m_configuredExtensions)
			{
				extension.CancelDiscoveryConfiguration();
			}
			base.OnCancel(e);
		}
	}
}
