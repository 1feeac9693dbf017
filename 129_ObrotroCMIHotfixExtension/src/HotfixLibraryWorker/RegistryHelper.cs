/*
 * Keeps a per-user record of products, servers and hotfixes under HKEY_CURRENT_USER and rebuilds
 * the interface's data objects from it. The data sits in four sibling subtrees. Products and
 * Servers refer to each other by product UID and server name. Hotfixes holds the details shared by
 * every install of a hotfix, and HotfixServer holds one key per hotfix-on-server install, named
 * "hotfix:server". The Add methods write both directions of every link and merge names into
 * multi-string lists through InsertToMultiString, so each name appears once; the Get methods walk
 * those lists back. Failures are traced and turn into null, false or skipped items rather than
 * exceptions.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using Obrotro.CMI.HotfixInterface.Data;
using Microsoft.Win32;
using RegistryKey = Microsoft.Win32.RegistryKey;
using static Obrotro.CMI.HotfixExtension.HotfixLibraryWorker.HotfixLibrary;

namespace Obrotro.CMI.HotfixExtension.HotfixLibraryWorker
{
    /// <summary>
    /// Stateless helper: every member is static and each method opens and closes its own keys, so
    /// calls share nothing but the registry contents.
    /// </summary>
    public static class RegistryHelper
    {
        /// <summary>
        /// Root of all data; ClearRegistry and RevertRegistryToBackup delete this whole tree, and
        /// BackupRegistry copies it.
        /// </summary>
        private static string c_registryPath = "Software\\Obrotro\\CMI HotfixExt";
        /// <summary>
        /// One subkey per product UID, holding Name, Language as an LCID, Version, and multi-string
        /// Servers and Hotfixes lists.
        /// </summary>
        private static string c_productsPath = "Software\\Obrotro\\CMI HotfixExt\\Products";
        /// <summary>
        /// One subkey per hotfix name, holding the details that do not depend on the server plus
        /// multi-string Servers and Products lists.
        /// </summary>
        private static string c_hotfixesPath = "Software\\Obrotro\\CMI HotfixExt\\Hotfixes";
        /// <summary>
        /// One subkey per server name, holding multi-string Products and Hotfixes lists and an
        /// optional Is64Bit DWORD.
        /// </summary>
        private static string c_serversPath = "Software\\Obrotro\\CMI HotfixExt\\Servers";
        /// <summary>
        /// One subkey per install, named hotfix name, a colon, then server name; GetHotfixes splits
        /// on that colon to get both parts back.
        /// </summary>
        private static string c_hotfixServerPath = "Software\\Obrotro\\CMI HotfixExt\\HotfixServer";
        /// <summary>
        /// Sits beside the root rather than under it, so deleting the root during a revert leaves
        /// the backup in place.
        /// </summary>
        private static string c_backupPath = "Software\\Obrotro\\Backup CMI HotfixExt";
        /// <summary>
        /// Value names inside a Products\&lt;uid&gt; key.
        /// </summary>
        private static string c_productName = "Name";
        /// <summary>
        /// Holds an int LCID, turned back into a CultureInfo on read.
        /// </summary>
        private static string c_productLanguage = "Language";
        private static string c_productVersion = "Version";
        /// <summary>
        /// Same text as c_hotfixServers and c_serverProducts shares text with c_hotfixProducts, so
        /// these names can be swapped without changing what is read or written.
        /// </summary>
        private static string c_productServers = "Servers";
        private static string c_productHotfixes = "Hotfixes";
        /// <summary>
        /// Value names inside a HotfixServer\&lt;hotfix&gt;:&lt;server&gt; key; they are the only
        /// per-install fields.
        /// </summary>
        private static string c_hotfixInstalledBy = "InstalledBy";
        /// <summary>
        /// Holds DateTime ticks; SetValue is given a long, which it stores as text, so readers
        /// parse it back with Convert.ToInt64.
        /// </summary>
        private static string c_hotfixInstalledOn = "InstalledOn";
        /// <summary>
        /// DWORD 1 or 0, turned back into a bool with nonzero meaning true.
        /// </summary>
        private static string c_hotfixValid = "Valid";
        /// <summary>
        /// Value names inside a Hotfixes\&lt;name&gt; key, written once when the key is first
        /// created.
        /// </summary>
        private static string c_hotfixType = "HotfixType";
        private static string c_hotfixLanguage = "Language";
        private static string c_hotfixReplaced = "Replaced";
        private static string c_hotfixUrl = "Url";
        private static string c_hotfixLastUpdate = "LastUpdateDate";
        private static string c_hotfixOSPlatform = "OSPlatform";
        private static string c_hotfixIs64Bit = "Is64Bit"; // REG_DWORD: 0 (false), 1 (true), or not present (unknown)
        /// <summary>
        /// Multi-string lists on a Hotfixes\&lt;name&gt; key, grown by AddHotfix and shrunk by
        /// RemoveServer.
        /// </summary>
        private static string c_hotfixServers = "Servers";
        private static string c_hotfixProducts = "Products";
        /// <summary>
        /// Value names inside a Servers\&lt;name&gt; key.
        /// </summary>
        private static string c_serverProducts = "Products";
        private static string c_serverHotfixes = "Hotfixes";
        private static string c_serverIs64Bit = "Is64Bit"; // REG_DWORD: 0 (false), 1 (true), or not present (unknown)


        #region Registry

        /// <summary>
        /// Reports true only when both the Products and the Servers keys exist; their contents and
        /// the Hotfixes keys are not checked.
        /// </summary>
        public static bool IsRegistryPopulated()
        {
            // OpenSubKey returns null for a missing key, so a null here means nothing has been
            // stored yet.
            RegistryKey key = Registry.CurrentUser.OpenSubKey(c_productsPath);
            if (key == null)
            {
                return false;
            }
            key.Close();

            key = Registry.CurrentUser.OpenSubKey(c_serversPath);
            if (key == null)
            {
                return false;
            }
            key.Close();

            return true;
        }

        #endregion Registry

        #region Get

        /// <summary>
        /// Builds one ProductServers per Products subkey. Returns an empty collection when the key
        /// is missing or cannot be listed. A product whose values cannot be read is left out rather
        /// than failing the whole call.
        /// </summary>
        public static CollectionOfProductServers GetProducts()
        {
            CollectionOfProductServers products = new CollectionOfProductServers();

            RegistryKey key = Registry.CurrentUser.OpenSubKey(c_productsPath);
            if (key == null)
            {
                return products;
            }

            string[] names = null;
            try
            {
                names = key.GetSubKeyNames();
            }
            catch (Exception ex)
            {
                Tracer.TracePrivate("GetProducts failed.\n{0}", ex.ToString());
                key.Close();
                return products;
            }

            if (names != null)
            {
                foreach (string name in names)
                {
                    // GetProductServers returns null on any read failure, such as a missing
                    // Language value, and the null check below drops that product.
                    ProductServers product = GetProductServers(name);
                    if (product != null)
                    {
                        products.Add(product);
                    }
                }
            }
            key.Close();

            return products;
        }

        /// <summary>
        /// Reads a product's metadata by UID. Returns null when the key is missing, because
        /// GetValue on a null key throws, or when a value has the wrong type or is absent, because
        /// casting null to int throws. Either way the exception is traced.
        /// </summary>
        private static Product GetProduct(string productUid)
        {
            Product product = new Product();

            RegistryKey key = null;
            try
            {
                key = Registry.CurrentUser.OpenSubKey(
                    c_productsPath + "\\" + productUid);
                product.Name = (string)key.GetValue(c_productName);
                // Language is stored as an LCID, so an int is cast here and turned back into a
                // culture.
                product.Language =
                    new CultureInfo((int)key.GetValue(c_productLanguage));
                product.Version = (string)key.GetValue(c_productVersion);
            }
            catch (Exception ex)
            {
                Tracer.TracePrivate("GetProduct failed.\n{0}", ex.ToString());
                return null;
            }
            finally
            {
                if (key != null) key.Close();
            }

            return product;
        }

        /// <summary>
        /// Like GetProduct, but also turns the product's Servers multi-string into Server objects;
        /// a missing Servers value gives an empty server list rather than a failure.
        /// </summary>
        private static ProductServers GetProductServers(string productUid)
        {
            ProductServers product = new ProductServers();

            RegistryKey key = null;
            try
            {
                key = Registry.CurrentUser.OpenSubKey(
                    c_productsPath + "\\" + productUid);
                product.Product.Name = (string)key.GetValue(c_productName);
                product.Product.Language =
                    new CultureInfo((int)key.GetValue(c_productLanguage));
                product.Product.Version = (string)key.GetValue(c_productVersion);

                string[] servers = (string[])key.GetValue(c_productServers);
                if (servers != null)
                {
                    foreach (string server in servers)
                    {
                        product.Servers.Add(new Server(server));
                    }
                }
            }
            catch (Exception ex)
            {
                Tracer.TracePrivate("GetProductServers failed.\n{0}", ex.ToString());
                return null;
            }
            finally
            {
                if (key != null) key.Close();
            }

            return product;
        }

        /// <summary>
        /// Resolves a server's Products UIDs to product names. Returns null when the server key is
        /// missing, the list is empty, or no UID resolves; it never returns an empty array. UIDs
        /// that fail to resolve are traced and skipped, so with UIDs [A, B] where only B resolves,
        /// the result holds B's name alone.
        /// </summary>
        public static string[] GetInstalledProductNames(string serverName)
        {
            RegistryKey key = null;
            string[] productUids = null;
            string[] productNames = null;
            try
            {
                key = Registry.CurrentUser.OpenSubKey(
                    c_serversPath + "\\" + serverName);
                productUids = (string[])key.GetValue(c_serverProducts);
                if (productUids != null && productUids.Length > 0)
                {
                    StringCollection names = new StringCollection();

                    foreach (string productUid in productUids)
                    {
                        Product product = GetProduct(productUid);
                        if (product == null)
                        {
                            Tracer.TracePrivate("GetProduct failed for uid = {0}.\n",
                                productUid);
                        }
                        else
                        {
                            names.Add(product.Name);
                        }
                    }

                    // An array is built only when at least one name was found; otherwise
                    // productNames stays null.
                    if (names.Count > 0)
                    {
                        productNames = new string[names.Count];
                        names.CopyTo(productNames, 0);
                    }
                }
            }
            catch (Exception ex)
            {
                Tracer.TracePrivate(
                    "GetInstalledProductNames failed.\n{0}", ex.ToString());
                return null;
            }
            finally
            {
                if (key != null) key.Close();
            }

            return productNames;
        }

        /// <summary>
        /// Returns the server's stored 64-bit flag, or null when it is absent, when the server key
        /// is missing (ReadNullableBool then throws on the null key and the catch turns that into
        /// null), or when the stored value is not an int.
        /// </summary>
        public static bool? Is64Bit(string server)
        {
            try
            {
                using (RegistryKey key = Registry.CurrentUser.OpenSubKey(c_serversPath + "\\" + server))
                {
                    return ReadNullableBool(key, c_serverIs64Bit);
                }
            }
            catch (Exception ex)
            {
                Tracer.TracePrivate("Is64Bit failed.\n{0}", ex.ToString());
            }
            return null;
        }

        #endregion Get

        #region Products

        /// <summary>
        /// Records a product and its servers. Product metadata is written only if the product key
        /// is new, and the server names are merged into its Servers list. Then each server key is
        /// created if needed and linked back to the product UID. Returns false only when the
        /// product step fails. A server that fails is traced and skipped, and true is still
        /// returned.
        /// </summary>
        private static bool AddProduct(ProductServers product)
        {
            RegistryKey sourceKey = null;
            string[] serversUid;
            try
            {
                sourceKey = GetProductRegistry(product.Product);

                serversUid = (string[])sourceKey.GetValue(c_productServers, null);
                // Each Server is converted through ToString, so the names stored here are whatever
                // Server.ToString returns.
                serversUid = InsertToMultiString(serversUid, product.Servers);
                sourceKey.SetValue(c_productServers, serversUid);
            }
            catch (Exception ex)
            {
                Tracer.TracePrivate("AddProduct failed to add product.\n{0}", ex.ToString());
                return false;
            }
            finally
            {
                if (sourceKey != null) sourceKey.Close();
            }
            
            foreach (Server server in product.Servers)
            {
                sourceKey = null;
                try
                {
                    // CreateSubKey opens the key if it already exists, so repeated calls add to an
                    // existing server rather than replacing it.
                    sourceKey = Registry.CurrentUser.CreateSubKey(c_serversPath + "\\" + server.Name);

                    string[] productUids = (string[])sourceKey.GetValue(c_serverProducts, null);
                    serversUid = InsertToMultiString(productUids, product.Product.UID);
                    sourceKey.SetValue(c_serverProducts, serversUid);

                    // Is64Bit is written only when known; an unknown value leaves any earlier
                    // stored flag untouched rather than erasing it.
                    if (server.Is64Bit.HasValue)
                    {
                        sourceKey.SetValue(c_serverIs64Bit, server.Is64Bit.Value ? 1 : 0);
                    }
                }
                catch (Exception ex)
                {
                    Tracer.TracePrivate(
                        "AddProduct failed to add server {1}.\n{0}", ex.ToString(), server);
                }
                finally
                {
                    if (sourceKey != null) sourceKey.Close();
                }
            }

            return true;
        }

        /// <summary>
        /// Returns a writable key for the product, creating it and writing Name, Language and
        /// Version on first use only; the caller must close it. Metadata of an existing product is
        /// never overwritten.
        /// </summary>
        private static RegistryKey GetProductRegistry(Product product)
        {
            RegistryKey registryKey =
                Registry.CurrentUser.OpenSubKey(
                    c_productsPath + "\\" + product.UID, true);

            if (registryKey == null)
            {
                registryKey = Registry.CurrentUser.CreateSubKey(
                    c_productsPath + "\\" + product.UID);

                registryKey.SetValue(c_productName, product.Name);
                registryKey.SetValue(c_productLanguage, product.Language.LCID);
                registryKey.SetValue(c_productVersion, product.Version);
            }
            return registryKey;
        }

        /// <summary>
        /// Links a hotfix install to its product and server in both directions: the product gains
        /// the server and hotfix name, and the server gains the product UID and hotfix name. Any
        /// failure stops the remaining writes and returns false, so links written before the
        /// failure stay in place.
        /// </summary>
        private static bool AddProduct(Product product, Hotfix hotfix)
        {
            RegistryKey productKey = null;
            RegistryKey serverKey = null;
            try
            {
                productKey = GetProductRegistry(product);

                string[] serversUid = (string[])productKey.GetValue(c_productServers, null);
                serversUid = InsertToMultiString(serversUid, hotfix.ServerName);
                productKey.SetValue(c_productServers, serversUid);

                string[] hotfixesUid = (string[])productKey.GetValue(c_productHotfixes, null);
                serversUid = InsertToMultiString(hotfixesUid, hotfix.Name);
                productKey.SetValue(c_productHotfixes, serversUid);

                serverKey = Registry.CurrentUser.CreateSubKey(
                    c_serversPath + "\\" + hotfix.ServerName);

                string[] productUids = (string[])serverKey.GetValue(c_serverProducts, null);
                // The server is linked to hotfix.TargetProduct's UID while the product key comes
                // from the product argument; AddHotfix passes TargetProduct for both, so they
                // match there.
                serversUid = InsertToMultiString(productUids, hotfix.TargetProduct.UID);
                serverKey.SetValue(c_serverProducts, serversUid);

                string[] hotfixesUids = (string[])serverKey.GetValue(c_serverHotfixes, null);
                serversUid = InsertToMultiString(hotfixesUids, hotfix.Name);
                serverKey.SetValue(c_serverHotfixes, serversUid);
            }
            catch (Exception ex)
            {
                Tracer.TracePrivate("AddProduct failed.\n{0}", ex.ToString());
                return false;
            }
            finally
            {
                if (productKey != null) productKey.Close();
                if (serverKey != null) serverKey.Close();
            }

            return true;
        }

        /// <summary>
        /// Stores each product through AddProduct; the per-product results are not collected, so
        /// this returns true whatever happens to each item.
        /// </summary>
        public static bool AddProducts(CollectionOfProductServers products)
        {
            bool ret = true;

            foreach (ProductServers product in products)
            {
                AddProduct(product);
            }
            return ret;
        }
        #endregion

        #region Hotfixes

        /// <summary>
        /// Stores each hotfix install through AddHotfix; as with AddProducts, per-item results are
        /// not collected and the return value is always true.
        /// </summary>
        public static bool AddHotfixes(CollectionOfHotfix hotfixes)
        {
            bool ret = true;

            foreach (Hotfix hotfix in hotfixes)
            {
                AddHotfix(hotfix);
            }
            return ret;
        }

        /// <summary>
        /// Rebuilds every stored install by walking HotfixServer, one entry per hotfix, server and
        /// target product. For each "hotfix:server" key it reads the per-install values, then the
        /// shared Hotfixes details, then resolves each product UID. An install with two target
        /// products therefore yields two Hotfix entries.
        /// </summary>
        public static CollectionOfHotfix GetHotfixes()
        {
            CollectionOfHotfix hotfixes = new CollectionOfHotfix();

            RegistryKey key = Registry.CurrentUser.OpenSubKey(c_hotfixServerPath);
            if (key == null)
            {
                return hotfixes;
            }

            string[] names = null;
            try
            {
                names = key.GetSubKeyNames();
            }
            catch (Exception ex)
            {
                Tracer.TracePrivate("GetHotfixes failed.\n{0}", ex.ToString());
                key.Close();
                return hotfixes;
            }

            if (names != null)
            {
                foreach (string name in names)
                {
                    // A key named "HF1:SRV01" splits into ["HF1", "SRV01"]; a name without a colon
                    // has no second part, so reading subKey[1] throws and the entry is skipped.
                    string[] subKey = name.Split(':');

                    RegistryKey serverKey = key.OpenSubKey(name);

                    if (serverKey != null)
                    {
                        // The first resolved product reuses the Hotfix just built; later products
                        // each get a new Hotfix built from it, so the entries do not share one
                        // TargetProduct.
                        bool first = true;
                        RegistryKey hotfixRegistry = null;
                        string[] products = null;
                        Hotfix hotfix = new Hotfix();
                        try
                        {
                            hotfix.Name = subKey[0];
                            hotfix.InstalledBy = (string)serverKey.GetValue(c_hotfixInstalledBy);
                            string ticksString = (string)serverKey.GetValue(c_hotfixInstalledOn);
                            // InstalledOn was stored as the text of a tick count, so it is parsed
                            // as a base-10 long before becoming a DateTime.
                            long ticks = System.Convert.ToInt64(ticksString, 10);
                            DateTime dateTime = new DateTime(ticks);
                            hotfix.InstalledOn = dateTime;
                            // Any nonzero DWORD counts as valid; a missing value makes the int
                            // cast throw, and the whole install is skipped.
                            hotfix.Valid = ((int)serverKey.GetValue(c_hotfixValid) == 0 ? false : true);

                            ticksString = (string)serverKey.GetValue(c_hotfixLastUpdate);
                            ticks = System.Convert.ToInt64(ticksString, 10);
                            hotfix.LastUpdateDate = new DateTime(ticks);

                            hotfix.ServerName = subKey[1];

                            hotfixRegistry = Registry.CurrentUser.OpenSubKey(
                                    c_hotfixesPath + "\\" + subKey[0]);

                            hotfix.HotfixType = (string)hotfixRegistry.GetValue(c_hotfixType);
                            hotfix.Language =
                                new CultureInfo((int)hotfixRegistry.GetValue(c_hotfixLanguage));

                            hotfix.HotfixesReplaced =
                                (string)hotfixRegistry.GetValue(c_hotfixReplaced);
                            hotfix.Url = (string)hotfixRegistry.GetValue(c_hotfixUrl);
                            hotfix.OSPlatform = (string)hotfixRegistry.GetValue(c_hotfixOSPlatform);
                            hotfix.Is64Bit = ReadNullableBool(hotfixRegistry, c_hotfixIs64Bit);
                            products = (string[])hotfixRegistry.GetValue(c_hotfixProducts);
                        }
                        catch (Exception ex)
                        {
                            Tracer.TracePrivate("GetHotfixes failed.\n{0}", ex.ToString());
                            // The finally block below still runs on this continue, so both keys
                            // opened so far are closed before moving to the next install.
                            continue;
                        }
                        finally
                        {
                            serverKey.Close();
                            if (hotfixRegistry != null) hotfixRegistry.Close();
                        }

                        if (products != null)
                        {
                            foreach (string product in products)
                            {
                                RegistryKey productKey = null;
                                Product targetProduct = new Product();
                                try
                                {
                                    // Reads the product inline instead of calling GetProduct; a
                                    // missing or unreadable product skips only that one target,
                                    // and first stays true so the next product still reuses the
                                    // original Hotfix.
                                    productKey = Registry.CurrentUser.OpenSubKey(
                                        c_productsPath + "\\" + product);
                                    targetProduct.Name = (string)productKey.GetValue(c_productName);
                                    targetProduct.Language =
                                        new CultureInfo((int)productKey.GetValue(c_productLanguage));
                                    targetProduct.Version =
                                        (string)productKey.GetValue(c_productVersion);
                                }
                                catch (Exception ex)
                                {
                                    Tracer.TracePrivate("GetHotfixes failed.\n{0}", ex.ToString());
                                    continue;
                                }
                                finally
                                {
                                    if (productKey != null) productKey.Close();
                                }

                                Hotfix hotfixCopy = null;
                                if (first)
                                {
                                    hotfix.TargetProduct = targetProduct;
                                    hotfixCopy = hotfix;
                                    first = false;
                                }
                                else
                                {
                                    hotfixCopy = new Hotfix(hotfix);
                                    hotfixCopy.TargetProduct = targetProduct;
                                }

                                hotfixes.Add(hotfixCopy);
                            }
                        }
                    }
                }
            }
            key.Close();

            return hotfixes;
        }

        /// <summary>
        /// Records one install of a hotfix on a server. It writes the per-install key, creates the
        /// shared hotfix key with its details on first sight only, and merges the server name and
        /// target product UID into that key's lists. It then links product and server through
        /// AddProduct. If any of the first writes fails it returns false without calling
        /// AddProduct; otherwise the result is AddProduct's.
        /// </summary>
        private static bool AddHotfix(Hotfix hotfix)
        {
            // Key name is hotfix name, colon, server name, the form GetHotfixes later splits
            // apart.
            string registryPath = c_hotfixServerPath + "\\" + hotfix.Name + ":" + hotfix.ServerName;

            RegistryKey hotfixServerKey = null;
            RegistryKey hotfixesKey = null;

            try
            {
                hotfixServerKey = Registry.CurrentUser.CreateSubKey(registryPath);
                hotfixServerKey.SetValue(c_hotfixInstalledBy, hotfix.InstalledBy);
                // Ticks are passed as a long, which SetValue stores as text; readers expect that
                // text form.
                hotfixServerKey.SetValue(c_hotfixInstalledOn, hotfix.InstalledOn.Ticks);
                hotfixServerKey.SetValue(c_hotfixValid, hotfix.Valid ? 1 : 0);
                hotfixServerKey.SetValue(c_hotfixLastUpdate, hotfix.LastUpdateDate.Ticks);

                hotfixesKey = Registry.CurrentUser.OpenSubKey(c_hotfixesPath + "\\" + hotfix.Name, true);
                // An existing hotfix key keeps its original details; only the Servers and Products
                // lists are extended below.
                if (hotfixesKey == null)
                {
                    hotfixesKey = Registry.CurrentUser.CreateSubKey(c_hotfixesPath + "\\" + hotfix.Name);
                    hotfixesKey.SetValue(c_hotfixType, hotfix.HotfixType);
                    hotfixesKey.SetValue(c_hotfixLanguage, hotfix.Language.LCID);
                    hotfixesKey.SetValue(c_hotfixReplaced, hotfix.HotfixesReplaced);
                    hotfixesKey.SetValue(c_hotfixUrl, hotfix.Url);
                    hotfixesKey.SetValue(c_hotfixOSPlatform, hotfix.OSPlatform);
                    // An unknown 64-bit flag is left unwritten, so ReadNullableBool later returns
                    // null for it.
                    if (hotfix.Is64Bit.HasValue)
                    {
                        hotfixesKey.SetValue(c_hotfixIs64Bit, hotfix.Is64Bit.Value ? 1 : 0);
                    }
                }

                string[] values = (string[])hotfixesKey.GetValue(c_hotfixServers, null);
                string[] newValues = InsertToMultiString(values, hotfix.ServerName);
                hotfixesKey.SetValue(c_hotfixServers, newValues);

                values = (string[])hotfixesKey.GetValue(c_hotfixProducts, null);
                newValues = InsertToMultiString(values, hotfix.TargetProduct.UID);
                hotfixesKey.SetValue(c_hotfixProducts, newValues);
            }
            catch (Exception ex)
            {
                Tracer.TracePrivate("AddHotfix failed.\n{0}", ex.ToString());
                return false;
            }
            finally
            {
                if (hotfixServerKey != null) hotfixServerKey.Close();
                if (hotfixesKey != null) hotfixesKey.Close();
            }

            return AddProduct(hotfix.TargetProduct, hotfix);
        }

        /// <summary>
        /// Lists the hotfixes recorded on one server. It starts from the server's Hotfixes list,
        /// reads each hotfix's shared details and then its per-install key. It emits one entry per
        /// product listed on the hotfix. A missing server key gives an empty collection, and a
        /// hotfix whose keys or values cannot be read is traced and skipped.
        /// </summary>
        public static CollectionOfHotfix GetHotfixDetails(string server)
        {
            CollectionOfHotfix hotfixes = new CollectionOfHotfix();

            RegistryKey key = Registry.CurrentUser.OpenSubKey(c_serversPath + "\\" + server);
            if (key == null)
            {
                Tracer.TraceErr("{0} Server reg key does not exist", server);
                return hotfixes;
            }

            string[] hotfixesUid = null;
            try
            {
                hotfixesUid = (string[])key.GetValue(c_serverHotfixes);
            }
            catch (Exception ex)
            {
                Tracer.TracePrivate("GetHotfixDetails failed.\n{0}", ex.ToString());
                return hotfixes;
            }
            finally
            {
                key.Close();
            }

            if (hotfixesUid != null)
            {
                foreach (string hotfixUid in hotfixesUid)
                {
                    RegistryKey hotfixKey = null;
                    RegistryKey serverKey = null;
                    Hotfix hotfix = new Hotfix();
                    string[] products = null;

                    hotfix.Name = hotfixUid;

                    try
                    {
                        hotfixKey = Registry.CurrentUser.OpenSubKey(
                            c_hotfixesPath + "\\" + hotfixUid);

                        hotfix.HotfixType = (string)hotfixKey.GetValue(c_hotfixType);
                        hotfix.Language =
                            new CultureInfo((int)hotfixKey.GetValue(c_hotfixLanguage));
                        hotfix.HotfixesReplaced = (string)hotfixKey.GetValue(c_hotfixReplaced);
                        hotfix.ServerName = server;
                        hotfix.Url = (string)hotfixKey.GetValue(c_hotfixUrl);
                        hotfix.OSPlatform = (string)hotfixKey.GetValue(c_hotfixOSPlatform);
                        hotfix.Is64Bit = ReadNullableBool(hotfixKey, c_hotfixIs64Bit);
                        products = (string[])hotfixKey.GetValue(c_hotfixProducts);

                        // The per-install key uses the same "hotfix:server" naming that AddHotfix
                        // writes.
                        string serverRegistry = c_hotfixServerPath + "\\" + hotfixUid + ":" + server;

                        serverKey =
                            Registry.CurrentUser.OpenSubKey(serverRegistry);
                        hotfix.InstalledBy = (string)serverKey.GetValue(c_hotfixInstalledBy);
                        // Convert.ToInt64 with no base parses the stored decimal tick text,
                        // matching how AddHotfix wrote it.
                        long ticks = System.Convert.ToInt64(
                            (string)serverKey.GetValue(c_hotfixInstalledOn));
                        hotfix.InstalledOn = new DateTime(ticks);

                        long lastUpdateTicks = System.Convert.ToInt64(
                            (string)serverKey.GetValue(c_hotfixLastUpdate));
                        hotfix.LastUpdateDate = new DateTime(lastUpdateTicks);

                        hotfix.Valid =
                            ((int)serverKey.GetValue(c_hotfixValid) == 0 ? false : true);
                    }
                    catch (Exception ex)
                    {
                        Tracer.TracePrivate("GetHotfixDetails failed.\n{0}", ex.ToString());
                        continue;
                    }
                    finally
                    {
                        if (hotfixKey != null) hotfixKey.Close();
                        if (serverKey != null) serverKey.Close();
                    }

                    // Both conditions are checked before the null test below, which still guards
                    // the loop when products is missing.
                    Tracer.Assert(products != null && products.Length > 0,
                        "TargetProduct registry is corrupt");

                    if (products != null)
                    {
                        // Products come from the hotfix's shared key, so every product the hotfix
                        // was ever recorded against is listed, not only those installed on this
                        // server.
                        if (products.Length > 1)
                        {
                            Hotfix hotfixCopy = hotfix;
                            foreach (string productUid in products)
                            {
                                // GetProduct returns null on failure, so TargetProduct can be null
                                // in an entry that is still added.
                                hotfixCopy.TargetProduct = GetProduct(productUid);
                                hotfixes.Add(hotfixCopy);
                                // The next entry is built from the original Hotfix, whose
                                // TargetProduct the following pass replaces.
                                hotfixCopy = new Hotfix(hotfix);
                            }
                        }
                        else
                        {
                            hotfix.TargetProduct = GetProduct(products[0]);
                            hotfixes.Add(hotfix);
                        }
                    }
                }
            }
            return hotfixes;
        }

        /// <summary>
        /// Combines GetHotfixDetails for each named server; an empty collection means every server
        /// under Servers. A missing Servers key or a failed listing gives an empty result.
        /// </summary>
        public static CollectionOfHotfix GetHotfixDetails(ICollection servers)
        {
            CollectionOfHotfix hotfixes = new CollectionOfHotfix();

            if (servers.Count != 0)
            {
                foreach (string server in servers)
                {
                    CollectionOfHotfix oneServerHotfixes = GetHotfixDetails(server);
                    hotfixes.AddRange(oneServerHotfixes);
                }
            }
            else
            {
                RegistryKey key = Registry.CurrentUser.OpenSubKey(c_serversPath);
                if (key != null)
                {
                    string[] serverNames = null;

                    try
                    {
                        serverNames = key.GetSubKeyNames();
                    }
                    catch (Exception ex)
                    {
                        Tracer.TracePrivate("GetHotfixDetails failed.\n{0}", ex.ToString());
                        return hotfixes;
                    }
                    finally
                    {
                        key.Close();
                    }

                    if (serverNames != null)
                    {
                        foreach (string server in serverNames)
                        {
                            CollectionOfHotfix oneServerHotfixes = GetHotfixDetails(server);
                            hotfixes.AddRange(oneServerHotfixes);
                        }
                    }
                }
            }
            return hotfixes;
        }

        /// <summary>
        /// Builds one summary per product recorded on the server, each with the number of the
        /// server's hotfixes that list that product. For example, with hotfixes H1 (products P1,
        /// P2) and H2 (product P1) the map holds P1=2 and P2=1. A server product no hotfix names
        /// gets a count of 0. A product missing from the server's own Products list gets no
        /// summary, even if it has a count.
        /// </summary>
        public static CollectionOfHotfixSummary GetHotfixSummary(string server)
        {
            CollectionOfHotfixSummary summaries = new CollectionOfHotfixSummary();

            RegistryKey serverReg =
                Registry.CurrentUser.OpenSubKey(c_serversPath + "\\" + server);
            if (serverReg == null)
            {
                Tracer.TraceErr("GetHotfixSummary:{0} Server reg key does not exist", server);
                return summaries;
            }

            // Count hotfixes for each product on this server
            ListDictionary productToHotfixCountMap = new ListDictionary();
            string[] hotfixesUid = null;
            string[] productsUid = null;
            try
            {
                hotfixesUid = (string[])serverReg.GetValue(c_serverHotfixes);

                productsUid = (string[])serverReg.GetValue(c_serverProducts);
            }
            catch (Exception ex)
            {
                Tracer.TracePrivate("GetHotfixSummary failed.\n{0}", ex.ToString());
                return summaries;
            }
            finally
            {
                serverReg.Close();
            }

            if (hotfixesUid != null)
            {
                foreach (string hotfixUid in hotfixesUid)
                {
                    RegistryKey hotfixReg = Registry.CurrentUser.OpenSubKey(
                                    c_hotfixesPath + "\\" + hotfixUid);
                    if (hotfixReg != null)
                    {
                        string[] hotfixProductsUid = null;
                        try
                        {
                            hotfixProductsUid = (string[])hotfixReg.GetValue(c_hotfixProducts);
                        }
                        catch (Exception ex)
                        {
                            Tracer.TracePrivate("GetHotfixSummary failed.\n{0}", ex.ToString());
                            continue;
                        }
                        finally
                        {
                            hotfixReg.Close();
                        }

                        if (hotfixProductsUid != null)
                        {
                            foreach (string hotfixProductUid in hotfixProductsUid)
                            {
                                // ListDictionary returns null for a key it does not hold, which
                                // marks the first hotfix seen for that product.
                                object pCount = productToHotfixCountMap[hotfixProductUid];
                                int count = 1; // first intance
                                if (pCount != null)
                                {
                                    // increment
                                    count = ((int)pCount) + 1;
                                }
                                productToHotfixCountMap[hotfixProductUid] = count;
                            }
                        }
                    }
                }
            }

            // Create hotfix summary array
            if (productsUid != null)
            {
                foreach (string productUid in productsUid)
                {
                    HotfixSummary summary = new HotfixSummary();
                    summary.ServerName = server;

                    // A product that cannot be read is skipped, so fewer summaries than UIDs can
                    // come back.
                    Product product = GetProduct(productUid);
                    if (product == null)
                    {
                        Tracer.TracePrivate("GetHotfixSummary GetProduct failed.\n");
                        continue;
                    }

                    summary.ProductName = product.Name;
                    summary.Version = product.Version;

                    object pCount = productToHotfixCountMap[productUid];
                    int count = 0;
                    if (pCount != null)
                    {
                        count = (int)pCount;
                    }
                    summary.HotfixCount = count;
                    summaries.Add(summary);
                }
            }
            
            return summaries;
        }

        /// <summary>
        /// Combines GetHotfixSummary for each named server; an empty collection means all servers,
        /// taken from GetAllServerNames, which yields null and so no summaries when the Servers key
        /// is missing.
        /// </summary>
        public static CollectionOfHotfixSummary GetHotfixSummary(ICollection servers)
        {
            CollectionOfHotfixSummary summaries = new CollectionOfHotfixSummary();

            if (servers.Count != 0)
            {
                foreach (string server in servers)
                {
                    CollectionOfHotfixSummary oneServerSummary = GetHotfixSummary(server);
                    summaries.AddRange(oneServerSummary);
                }
            }
            else
            {
                string[] serverNames = GetAllServerNames();
                if (serverNames != null)
                {
                    foreach (string server in serverNames)
                    {
                        CollectionOfHotfixSummary oneServerSummary = GetHotfixSummary(server);
                        summaries.AddRange(oneServerSummary);
                    }
                }
            }

            return summaries;
        }

        #endregion Hotfixes

        #region IO

        /// <summary>
        /// Deletes the whole data tree while leaving the backup key, which sits beside it. The key
        /// is opened first only to check that it exists, because DeleteSubKeyTree throws on a
        /// missing path; a deletion failure is traced and otherwise ignored.
        /// </summary>
        public static void ClearRegistry()
        {
            RegistryKey key = Registry.CurrentUser.OpenSubKey(c_registryPath);
            if (key != null)
            {
                key.Close();

                try
                {
                    Registry.CurrentUser.DeleteSubKeyTree(c_registryPath);
                }
                catch (Exception ex)
                {
                    Tracer.TracePrivate("Clear registry failed.\n{0}", ex.ToString());
                }
            }
        }

        /// <summary>
        /// Deletes the backup tree when present. Failures are only traced, so the result is true in
        /// every case.
        /// </summary>
        public static bool ClearBackupRegistry()
        {
            RegistryKey key = Registry.CurrentUser.OpenSubKey(c_backupPath);
            if (key != null)
            {
                key.Close();

                try
                {
                    Registry.CurrentUser.DeleteSubKeyTree(c_backupPath);
                }
                catch (Exception ex)
                {
                    Tracer.TracePrivate("Clear backup registry failed.\n{0}", ex.ToString());
                }
            }

            return true;
        }

        /// <summary>
        /// Replaces any earlier backup with a fresh recursive copy of the data tree. If the data
        /// tree does not exist the backup key is still created, empty, and true is returned; a copy
        /// failure returns false and may leave a partial backup.
        /// </summary>
        public static bool BackupRegistry()
        {
            ClearBackupRegistry();

            RegistryKey backupKey = null;
            RegistryKey key = null;

            try
            {
                backupKey = Registry.CurrentUser.CreateSubKey(c_backupPath);
                key = Registry.CurrentUser.OpenSubKey(c_registryPath);

                if (key != null)
                {
                    CopyRegistryKeysAndValues(key, backupKey);
                }
            }
            catch (Exception ex)
            {
                Tracer.TracePrivate("BackupRegistry failed.\n{0}", ex.ToString());
                return false;
            }
            finally
            {
                if (key != null) key.Close();
                if (backupKey != null) backupKey.Close();
            }

            return true;
        }

        /// <summary>
        /// Restores the data tree from the backup and then deletes the backup, so a backup can be
        /// restored once. Returns false when there is no backup or the copy fails; in that case the
        /// backup is kept, but the data tree may already have been deleted or only partly rebuilt.
        /// </summary>
        public static bool RevertRegistryToBackup()
        {
            RegistryKey key = Registry.CurrentUser.OpenSubKey(c_backupPath);
            if (key == null)
            {
                return false;
            }

            RegistryKey prodKey = null;

            try
            {
                // The false argument stops DeleteSubKeyTree from throwing when the data tree is
                // already absent.
                Registry.CurrentUser.DeleteSubKeyTree(c_registryPath, false);
                prodKey = Registry.CurrentUser.CreateSubKey(c_registryPath);
                CopyRegistryKeysAndValues(key, prodKey);
            }
            catch (Exception ex)
            {
                Tracer.TracePrivate("RevertRegistryToBackup failed.\n{0}", ex.ToString());
                return false;
            }
            finally
            {
                key.Close();
                if (prodKey != null) prodKey.Close();
            }

            ClearBackupRegistry();

            return true;
        }

        /// <summary>
        /// Removes a server and its links. First it reads the server's hotfix and product lists,
        /// then deletes its key. Next each listed hotfix and product has the server taken out of
        /// its Servers list, or is deleted when the server was its only entry. The server's
        /// per-install keys are also removed. The first failure returns false and stops the
        /// remaining cleanup; the server key itself is already gone by then.
        /// </summary>
        public static bool RemoveServer(string serverName)
        {
            RegistryKey serverRoot = Registry.CurrentUser.OpenSubKey(c_serversPath, true);
            if (serverRoot == null)
            {
                return false;
            }

            RegistryKey serverKey = null;
            string[] productsUid = null;
            string[] hotfixesUid = null;
            try
            {
                // serverKey is a read-only handle; deletion goes through the writable serverRoot.
                serverKey = serverRoot.OpenSubKey(serverName);
                hotfixesUid = (string[])serverKey.GetValue(c_serverHotfixes);
                productsUid = (string[])serverKey.GetValue(c_serverProducts);
                serverRoot.DeleteSubKeyTree(serverName);
            }
            catch (Exception ex)
            {
                Tracer.TracePrivate("RemoveServer failed.\n{0}", ex.ToString());
                return false;
            }
            finally
            {
                serverRoot.Close();
                if (serverKey != null) serverKey.Close();
            }

            if (hotfixesUid != null)
            {
                foreach (string hotfixUid in hotfixesUid)
                {
                    RegistryKey hotfix = null;
                    try
                    {
                        string hotfixPath = c_hotfixesPath + "\\" + hotfixUid;

                        hotfix = Registry.CurrentUser.OpenSubKey(hotfixPath, true);
                        string[] servers = (string[])hotfix.GetValue("Servers");
                        if (servers != null)
                        {
                            // A single-entry list is deleted only if it names this server; one
                            // naming another server is left as it is.
                            if (servers.Length == 1)
                            {
                                if (servers[0] == serverName)
                                {
                                    Registry.CurrentUser.DeleteSubKeyTree(hotfixPath);
                                }
                            }
                            else
                            {
                                // The shorter array expects serverName to appear exactly once,
                                // which InsertToMultiString keeps by never adding a name twice;
                                // with [A, B, C] and B removed the result is [A, C].
                                string[] newServers = new string[servers.Length - 1];
                                int i = 0;
                                foreach (string server in servers)
                                {
                                    if (server != serverName)
                                    {
                                        newServers[i++] = server;
                                    }
                                }
                                hotfix.SetValue(c_hotfixServers, newServers);
                            }
                        }

                        string hotfixServerKey = c_hotfixServerPath + "\\" + 
                            hotfixUid + ":" + serverName;
                        // DeleteSubKeyTree without the false flag throws when the install key is
                        // missing, which ends the method with false.
                        Registry.CurrentUser.DeleteSubKeyTree(hotfixServerKey);
                    }
                    catch (Exception ex)
                    {
                        Tracer.TracePrivate("RemoveServer failed.\n{0}", ex.ToString());
                        return false;
                    }
                    finally
                    {
                        if (hotfix != null) hotfix.Close();
                    }
                }
            }

            if (productsUid != null)
            {
                foreach (string productUid in productsUid)
                {
                    RegistryKey product = null;
                    string productPath = c_productsPath + "\\" + productUid;

                    try
                    {
                        product = Registry.CurrentUser.OpenSubKey(productPath, true);
                        // Reads with c_hotfixServers, whose text matches c_productServers, so this
                        // is the product's Servers list.
                        string[] servers = (string[])product.GetValue(c_hotfixServers);
                        if (servers != null)
                        {
                            if (servers.Length == 1)
                            {
                                if (servers[0] == serverName)
                                {
                                    Registry.CurrentUser.DeleteSubKeyTree(productPath);
                                }
                            }
                            else
                            {
                                string[] newServers = new string[servers.Length - 1];
                                int i = 0;
                                foreach (string server in servers)
                                {
                                    if (server != serverName)
                                    {
                                        newServers[i++] = server;
                                    }
                                }
                                product.SetValue(c_productServers, newServers);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        Tracer.TracePrivate("RemoveServer failed.\n{0}", ex.ToString());
                        return false;
                    }
                    finally
                    {
                        if (product != null) product.Close();
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Counts the servers in the hotfix's Servers list; 0 when the hotfix key or the list is
        /// missing, or the read fails.
        /// </summary>
        public static int GetInstalledServerCount(string hotfixName)
        {
            RegistryKey hotfix =
                Registry.CurrentUser.OpenSubKey(c_hotfixesPath + "\\" + hotfixName);
            if (hotfix == null)
            {
                return 0;
            }

            string[] names = null;
            try
            {
                names = (string[])hotfix.GetValue(c_hotfixServers);
            }
            catch (Exception ex)
            {
                Tracer.TracePrivate("GetInstalledServerCount failed.\n{0}", ex.ToString());
                return 0;
            }
            finally
            {
                hotfix.Close();
            }

            if (names != null)
            {
                return names.Length;
            }

            return 0;
        }

        /// <summary>
        /// Names of all recorded servers; null, not an empty array, when the Servers key is missing
        /// or cannot be listed.
        /// </summary>
        public static string[] GetAllServerNames()
        {
            RegistryKey key = Registry.CurrentUser.OpenSubKey(c_serversPath);
            if (key == null)
            {
                return null;
            }

            string[] names = null;
            try
            {
                names = key.GetSubKeyNames();
            }
            catch (Exception ex)
            {
                Tracer.TracePrivate("GetAllServerNames failed.\n{0}", ex.ToString());
                return null;
            }
            finally
            {
                key.Close();
            }

            return names;
        }

        #endregion IO

        #region Private

        /// <summary>
        /// Appends one item to a multi-string list unless an equal string is already present; the
        /// comparison is case-sensitive. ["A","B"] plus "B" returns the same array, ["A","B"] plus
        /// "C" returns a new ["A","B","C"], and a null source plus "C" gives ["C"].
        /// </summary>
        private static string[] InsertToMultiString(string[] source, string newItem)
        {
            string[] newMultiString = null;

            if (source != null)
            {
                bool foundIt = false;
                foreach (string uid in source)
                {
                    if (uid == newItem)
                    {
                        foundIt = true;
                        break;
                    }
                }

                if (foundIt)
                {
                    newMultiString = source;
                }
                else
                {
                    newMultiString = new string[source.Length + 1];
                    source.CopyTo(newMultiString, 0);
                    newMultiString[source.Length] = newItem;
                }
            }
            else
            {
                newMultiString = new string[1];
                newMultiString[0] = newItem;
            }

            return newMultiString;
        }

        /// <summary>
        /// Merges items into a multi-string list through each item's ToString. Existing entries
        /// keep their order and new strings are appended once each; duplicates already in the
        /// source stay. ["A"] merged with items whose text is "A", "B", "B" gives ["A","B"]. A null
        /// source is treated as empty.
        /// </summary>
        private static string[] InsertToMultiString(string[] source, IEnumerable newItems)
        {
            StringCollection newStrings = new StringCollection();

            if (source != null)
            {
                newStrings.AddRange(source);
            }

            foreach (object obj in newItems)
            {
                if (!(newStrings.Contains(obj.ToString())))
                {
                    newStrings.Add(obj.ToString());
                }
            }

            string[] newMultiString = new string[newStrings.Count];
            newStrings.CopyTo(newMultiString, 0);
            return newMultiString;
        }

        /// <summary>
        /// Depth-first copy of every value and subkey from src into dest. Values go through
        /// SetValue without an explicit kind, so the stored type follows the runtime type read
        /// back, such as an int becoming a DWORD and a string array a multi-string. The caller owns
        /// and closes both top-level keys.
        /// </summary>
        private static void CopyRegistryKeysAndValues(RegistryKey src, RegistryKey dest)
        {
            foreach (string valueName in src.GetValueNames())
            {
                dest.SetValue(valueName, src.GetValue(valueName));
            }

            foreach (string subKeyName in src.GetSubKeyNames())
            {
                RegistryKey srcKey = src.OpenSubKey(subKeyName);
                RegistryKey destKey = dest.CreateSubKey(subKeyName);
                CopyRegistryKeysAndValues(srcKey, destKey);
                srcKey.Close();
                destKey.Close();
            }
        }

        /// <summary>
        /// Reads a DWORD as a tri-state: absent gives null, 0 gives false, any other int such as 1
        /// or 2 gives true. A value of another type makes the int cast throw, and callers catch
        /// that.
        /// </summary>
        private static bool? ReadNullableBool(RegistryKey key, string valueName)
        {
            object value = key.GetValue(valueName);
            if (value == null)
            {
                return null;
            }
            else
            {
                return ((int)value == 0) ? false : true;
            }
        }
        #endregion Private
    }
}
