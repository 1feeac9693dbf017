/*
 * Authenticates logins against Active Directory and keeps the database Person records for AD users
 * and groups in step with the directory. A login first binds to the directory with the user's own
 * credentials. The user's object GUID, as an octet string, is then looked up as a Person login
 * name. An unknown user is created with the permissions of the first matching AD group Person from
 * this provider. A known user is checked again against their group, then given another group's
 * permissions or deleted. All other searches bind with the configured bind DN and password;
 * SetConfiguration stores that password encrypted and the Password property decrypts it on each
 * read. Browsing helpers turn search results into DataTables, and a case-insensitive cache maps
 * domain key paths to NetBIOS names.
 */
namespace Obrotro.ObtaNo.Web.Security {
    using System;
    using System.Collections;
    using System.Data;
    using System.DirectoryServices;
    using System.Globalization;
    using System.Text;
    using System.Web;
    using Obrotro.ObtaNo.BusinessLogic;
    using Obrotro.ObtaNo.Data;
    using Obrotro.ObtaNo.Web.Properties;
    using System.Collections.Specialized;

    /// <summary>
    /// Auth.manager provider for Windows Active Directory
    /// </summary>
    public class ADAuthProvider : AuthProviderBase {
        /// <summary>
        /// Gets a value indicating whether the password can be changed
        /// </summary>
        public override bool CanChangePassword {
            get {
                return false;
            }
        }

        /// <summary>
        /// Gets the password
        /// </summary>
        public string Password {
            get {
                string password = Configuration["bindpwd"];
                // SetConfiguration stores this value encrypted, so it is decrypted on every read;
                // a missing or empty value gives an empty string rather than null.
                if (password != null && password.Length > 0) {
                    return AuthManager.DecryptPassword(password);
                }
                return string.Empty;
            }
        }

        /// <summary>
        /// Gets the LDAP Path
        /// </summary>
        public string Path {
            get {
                // The bind path for both kinds of directory access: service-account searches
                // through GetRootEntry and per-user logins through GetUser.
                return Configuration["ldappath"];
            }
        }

        /// <summary>
        /// Gets the UserName
        /// </summary>
        public string UserName {
            get {
                // This bind DN is paired with Password for every directory entry that this class
                // opens with the service credentials.
                return Configuration["binddn"];
            }
        }

        /// <summary>
        /// Appends a trailing slash to a path if it has none
        /// </summary>
        /// <param name="appendTo">The path</param>
        /// <returns>The path ending with a slash</returns>
        private string AppendSlash(string appendTo) {
            if (appendTo[appendTo.Length - 1] != '/') {
                appendTo += "/";
            }
            return appendTo;
        }

        /// <summary>
        /// Gets the RootEntry for the Path and UserName
        /// </summary>
        /// <returns>DirectoryEntry of the root of the AD</returns>
        private DirectoryEntry GetRootEntry() {
            // Each call creates a new entry bound with the service credentials using Secure
            // authentication, and the caller owns that entry and must dispose it.
            return new DirectoryEntry(Path, UserName, Password, AuthenticationTypes.Secure);
        }

        /// <summary>
        /// Authenticate User and Group creation/maintenance
        /// </summary>
        /// <returns>Logged in Person</returns>
        private Person _Authenticate(string userName, string password, bool updateLastLogin, bool throwException) {
            // The result is null only when throwException is false and the user was not found or
            // belongs to no known group; with throwException set, that case throws instead.
            // GetUser can also throw on credentials the directory rejects.
            Person login = null;

            // GetUser binds with the supplied credentials, so a non-null entry means the directory
            // accepted them; the using block disposes that entry when the method leaves.
            using (DirectoryEntry de = GetUser(userName, password)) {
                // If we were able to validate the User creds
                if (de != null) {
                    // See if the user already exists
                    string guidOctetString = ConvertUtility.GuidToOctetString(de.Guid);
                    // Login names of AD Persons are the object GUID as an octet string, written by
                    // FillPersonFromDirectoryEntry, so this lookup finds a user who was already
                    // created here.
                    login = EntityManager.Instance.GetPerson(guidOctetString, true);

                    // If the record doesnt exist we need to create the AD users DB record
                    if (login == null) {
                        // We will first find the correct DB group that this user belongs to
                        Person groupPerson = FindDBGroupForUser(de);

                        // If we found a group, and thus the user is a valid Active Directory user
                        if (groupPerson != null) {
                            // Creates the Person and copies the group's permissions to it; if no
                            // known group matched, login stays null and the check below rejects
                            // the attempt.
                            login = CreatePersonGroupMapping(de, groupPerson);
                        }
                    } else {
                        // The record does exist, so we need to verify that
                        // the authenticated Person is valid by being in an
                        // AD group that we know about
                        if (login.ProviderID != this.ProviderID) {
                            // A Person with this GUID that belongs to another provider is refused
                            // rather than taken over by this provider.
                            throw new System.Exception(Web_Security.ADAuthProvider_ADLogonFailureUsersExistsInOtherProvider);
                        }

                        // If their group is no longer valid, see if
                        // they are now members of a valid group
                        if (!ValidateGroupMembership(de, login)) {
                            // Cache this Person's PID for removal
                            int pidForRemoval = login.PID;

                            // We will check to see if they are a member of a valid DB Group
                            Person validGroupPerson = FindDBGroupForUser(de);
                            if (validGroupPerson != null) {
                                // The user keeps the record and receives the newly matched group's
                                // permissions, with the same true argument used when a user is
                                // first created; the group-save path in AfterPersonSave passes
                                // false instead.
                                EntityManager.Instance.CopyPersonPerms(validGroupPerson.PID, login.PID, true);
                            } else {
                                // Delete the user
                                EntityManager.Instance.DeletePerson(login.PID);
                                // Clearing login after the delete makes the check below treat this
                                // login as failed.
                                login = null;
                            }

                            // IMPORTANT: we MUST clear this person's cache since they've been
                            // copied into another group. If we don't, the cached object could
                            // have the wrong group PID value
                            CacheUtility.ClearPersonCache(pidForRemoval);
                        }
                    }
                }

                // if the user is still invalid after all our checking, kick out
                if (login == null) {
                    // The cookie-based Authenticate passes false, so a stale cookie gives null
                    // instead of an exception.
                    if (throwException) {
                        throw new Exception(Web_Security.ADAuthProvider_ADLogonFailureBadUserOrPassword);
                    }
                } else if (updateLastLogin) {
                    // The last login time is written only after a successful login, and only when
                    // the caller asks for it.
                    EntityManager.Instance.UpdateLastLogin(login.PID);
                }
            }

            return login;
        }

        /// <summary>
        /// Adds a row to a datatable based on a passed in DirectoryEntry and Columns
        /// </summary>
        /// <param name="de">The DirectoryEntry</param>
        /// <param name="dt">The DataTable</param>
        private void AddRowToDataTable(DirectoryEntry de, DataTable dt) {
            // Columns are filled by name. The two fixed columns from CreateDataTable are taken
            // from the entry itself, and every other column holds the first value of the directory
            // property of that name, or null when the entry lacks it. Example: a group entry with
            // columns schemaClassName, objectGuid and cn gives group, its GUID octet string and
            // its cn.
            DataRow dr = dt.NewRow();
            foreach (DataColumn col in dt.Columns) {
                switch (col.ColumnName) {
                    case "schemaClassName":
                        // Lower-cased to match the lower-case class names that
                        // FillPersonFromDirectoryEntry switches on.
                        dr[col] = de.SchemaClassName.ToLower();
                        break;
                    case "objectGuid":
                        dr[col] = ConvertUtility.GuidToOctetString(de.Guid);
                        break;
                    default:
                        dr[col] = GetProperty(de, col.ColumnName);
                        break;
                }
            }
            dt.Rows.Add(dr);
        }

        /// <summary>
        /// Called after saving a Person entity
        /// </summary>
        /// <param name="person">The person</param>
        /// <param name="created">True if newly created</param>
        public override void AfterPersonSave(Person person, bool created) {
            // When an existing AD group is saved, pass its permissions on to its users
            if (!created && (person.Flags & PersonFlagADGroup) != 0) {
                // Runs only when an existing Person flagged as an AD group is updated. Every user
                // that the stored procedure returns for that group is then given the group's
                // permissions again.
                int groupPID = person.PID;
                DBHelper helper = new DBHelper();
                using (IDataReader dr = helper.ExecuteReader("core_person_get_for_ad_group", DataUtility.MP("@group_pid", SqlDbType.Int, 0, groupPID))) {
                    while (dr.Read()) {
                        int userPID = (int)dr["pid"];

                        // IMPORTANT: we MUST clear this person's cache since they've been
                        // copied into another group. If we don't, the cached object could
                        // have the wrong group PID value
                        CacheUtility.ClearPersonCache(userPID);

                        // Copy the permissions
                        EntityManager.Instance.CopyPersonPerms(groupPID, userPID, false);
                    }
                }
            }
        }

        /// <summary>
        /// Authenticate the user based on the login Credentials
        /// </summary>
        /// <param name="credentials">The login credentials</param>
        /// <param name="updateLastLogin">True to update the Person's last login value</param>
        /// <returns>The logged-in Person</returns>
        public override Person Authenticate(Credentials credentials, bool updateLastLogin) {
            // Credentials rebuilt from a cookie by CredentialsFromPerm are marked encrypted, so
            // their password is decrypted before the bind; credentials from a form carry plain
            // text.
            string password = credentials.Encrypted ? AuthManager.DecryptPassword(credentials.Password) : credentials.Password;

            // Passes throwException as true, so a failed interactive login surfaces as an
            // exception with a message for the user instead of null.
            return _Authenticate(credentials.LoginID, password, updateLastLogin, true);
        }

        /// <summary>
        /// Authenticate the User
        /// </summary>
        /// <param name="perm">A cookie dictionary</param>
        /// <param name="updateLastLogin">True to update the last login value</param>
        /// <returns>The Person if the credentials exist and are valid, otherwise null.</returns>
        public override Person Authenticate(IDictionary perm, bool updateLastLogin) {
            Person person = null;
            // Both the login name key and the password key must be present; otherwise the method
            // returns null without contacting the directory.
            if (perm.Contains(LoginNameCookieKey) && perm.Contains(CookieKeys.Password)) {
                string userName = (string)perm[LoginNameCookieKey];
                // The cookie holds the password encrypted, so it is decrypted before the bind.
                string password = AuthManager.DecryptPassword((string)perm[CookieKeys.Password]);

                person = _Authenticate(userName, password, updateLastLogin, false);
            }
            return person;
        }

        /// <summary>
        /// Called before saving a person entity
        /// </summary>
        /// <param name="person">The person</param>
        /// <param name="creating">True if creating the person</param>
        public override void BeforePersonSave(Person person, bool creating) {
            // Verify that the Person is not null
            if (person == null) {
                throw new ArgumentNullException("person");
            }

            // The objectGuid is read from the current request's query string, so saving an AD
            // Person works only inside a web request.
            HttpContext context = HttpContext.Current;
            if (context == null) {
                throw new Exception("No valid HttpContext");
            }

            // Verify that we have an objectGuid
            string guidString = (string)UrlUtility.GetQSValue("guid");
            // The guid parameter is required for updates as well, although only creation reads the
            // directory.
            if (guidString == null) {
                throw new Exception("Cannot save Active Directory user without objectGuid");
            }

            // if we're creating a person, fill it in from the directory entry
            if (creating) {
                // Retrieve the directory entry and fill in the blanks
                using (DirectoryEntry de = GetEntry(guidString)) {
                    // GetEntry returns a new entry that this using block owns, or null when no
                    // object has that GUID.
                    if (de == null) {
                        throw new Exception("Unable to locate entry with objectGuid: " + guidString);
                    } else {
                        // Overwrites the login name, names, contact fields and flags from the
                        // directory before the first save.
                        FillPersonFromDirectoryEntry(person, de);
                    }
                }
            }
        }

        /// <summary>
        /// Create a DataTable from a list of strings
        /// </summary>
        /// <param name="properties">string columns</param>
        /// <returns>DataTable with name columns</returns>
        private DataTable CreateDataTable(string[] properties) {
            // Columns are schemaClassName, objectGuid, then each requested property in order;
            // AddRowToDataTable depends on the two fixed names. A requested property with one of
            // those names duplicates a column, and Add throws.
            DataTable dt = new DataTable();
            dt.Columns.Add("schemaClassName");
            dt.Columns.Add("objectGuid");
            foreach (string s in properties) {
                dt.Columns.Add(s);
            }
            return dt;
        }

        /// <summary>
        /// Creates a new person and maps them to a group based on their AD Group
        /// </summary>
        /// <param name="entry">A DirectoryEntry containing an AD user</param>
        /// <param name="group">The AD Group DB Person</param>
        /// <returns>The strongly typed Person object to be used in the application</returns>
        private Person CreatePersonGroupMapping(DirectoryEntry entry, Person group) {
            // The new user takes its provider and company from the group Person it is mapped to.
            Person person = new Person();
            person.ProviderID = group.ProviderID;
            person.CompID = group.CompID;

            // Fill in the rest of the Person instance from the AD Entry
            FillPersonFromDirectoryEntry(person, entry);

            // Create the user in the DB
            EntityManager.Instance.CreatePerson(person);
            // Must run after CreatePerson, because it uses the PID that the new Person has by
            // then.
            EntityManager.Instance.CopyPersonPerms(group.PID, person.PID, true);

            return person;
        }

        /// <summary>
        /// Build a UserCredentials from a cookie
        /// </summary>
        /// <param name="perm">cookie collection</param>
        /// <returns>Credentials</returns>
        public override Credentials CredentialsFromPerm(IDictionary perm) {
            // Marked as encrypted, which matches the decryption that Authenticate applies to
            // cookie passwords.
            return new Credentials((string)perm[LoginNameCookieKey], (string)perm[CookieKeys.Password], true);
        }

        /// <summary>
        /// Fills a DataTable from a SearchResultCollection
        /// </summary>
        /// <param name="results">Search results</param>
        /// <param name="maxEntries">Maximum Entries</param>
        /// <param name="table">DataTable</param>
        /// <returns>The count of rows</returns>
        private int FillDataTable(SearchResultCollection results, int maxEntries, DataTable table) {
            // Stops once maxEntries rows are added, whatever the page size; example: maxEntries
            // 100 with 250 hits gives 100 rows. The count is checked after each add, so a
            // maxEntries of zero or less still adds one row when any result exists.
            int count = 0;
            foreach (SearchResult result in results) {
                // Each entry is disposed as soon as its row has been copied.
                using (DirectoryEntry de = result.GetDirectoryEntry()) {
                    AddRowToDataTable(de, table);
                }
                if (++count >= maxEntries) {
                    break;
                }
            }
            return count;
        }

        /// <summary>
        /// Fills in the Person object from an AD DirectoryEntry
        /// </summary>
        /// <param name="person">The strongly typed Person object</param>
        /// <param name="entry">The AD DirectoryEntry</param>
        private void FillPersonFromDirectoryEntry(Person person, DirectoryEntry entry) {
            // The GUID octet string becomes the login name that _Authenticate and
            // FindDBGroupForUser later look up.
            person.LoginName = ConvertUtility.GuidToOctetString(entry.Guid);
            string schemaClassLower = entry.SchemaClassName.ToLower();
            // Only the user, inetOrgPerson and group classes are supported; any other class
            // throws, which stops the save or the creation.
            switch (schemaClassLower) {
                case "user":
                case "inetorgperson":
                    // First and last names default to empty strings, while email, title and phone
                    // fields stay null when the attribute is absent.
                    person.FirstName = GetProperty(entry, "givenName", "");
                    person.LastName = GetProperty(entry, "sn", "");
                    person.EmailAddress = GetProperty(entry, "mail");
                    person.Title = GetProperty(entry, "title");
                    person.Phone = GetProperty(entry, "telephoneNumber");
                    person.MobilePhone = GetProperty(entry, "mobile");
                    // The flag is OR-ed in, keeping any bits already set on the Person.
                    person.Flags |= PersonFlagADUser;
                    break;
                case "group":
                    person.FirstName = GetProperty(entry, "cn", "");
                    person.LastName = "";
                    person.EmailAddress = GetProperty(entry, "mail");
                    // AfterPersonSave looks for this group flag when it decides whether to pass
                    // permissions on to users.
                    person.Flags |= PersonFlagADGroup;
                    break;
                default:
                    throw new System.Exception("Unsupported schema class: " + schemaClassLower);
            }
        }

        /// <summary>
        /// Locates the correct user for winnt paths where each domain is in the path.
        /// If there are multiple SearchResult(s), the one that matches the domain
        /// is returned.
        /// </summary>
        /// <param name="ds">DirectorySearch</param>
        /// <param name="domainName">Domain name or empty string</param>
        /// <returns>SearchResult or null if not found</returns>
        private SearchResult FindCorrectUser(DirectorySearcher ds, string domainName) {

            // With a domain from a DOMAIN\name login, each hit's path is resolved to a NetBIOS
            // domain name and compared without regard to case. Without a domain, as for
            // userPrincipalName logins, the first hit is taken. Returns null when nothing matches.
            using (SearchResultCollection users = ds.FindAll()) {
                if (users.Count > 0) {
                    // if there's no domainName, short-circuit this loop and jsut return the first search result
                    if (domainName.Length == 0) {
                        // The loop returns on its first element, so only the first result is ever
                        // used.
                        foreach (SearchResult user in users) {
                            return user;
                        }
                    } else {
                        // if there IS a domainName, try to find a matching domain
                        foreach (SearchResult user in users) {
                            string userDomain = GetNetBiosNameForDomain(user.Path);
                            if (String.Compare(domainName, userDomain, true, CultureInfo.InvariantCulture) == 0) {
                                return user;
                            }
                        }
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Returns a single search result from a DirectorySearcher
        /// </summary>
        /// <param name="ds">DirectorySearch</param>
        /// <returns>SearchResult or null if not found</returns>
        private SearchResult FindOne(DirectorySearcher ds) {
            // Runs a full search and keeps only the first result, or null when there are none.
            SearchResult result = null;
            using (SearchResultCollection users = ds.FindAll()) {
                if (users.Count > 0) {
                    result = users[0];
                }
            }
            return result;
        }

        /// <summary>
        /// Returns the Person object from the EntityManager which corresponds to the
        /// the group for an AD user
        /// </summary>
        /// <param name="userEntry">The DirectoryEntry for the user</param>
        /// <returns>The Person object for the AD user's group</returns>
        private Person FindDBGroupForUser(DirectoryEntry userEntry) {
            // Returns the first DB group, in the order the stored procedure returns them, whose
            // login name is among the user's directory group GUIDs. Returns null when the provider
            // has no AD groups or the user is in none of them.
            Person groupPerson = null;

            // First we will see if we have any groups from this provider
            DBHelper helper = new DBHelper();
            using (DataTable table = helper.ExecuteDataTable("core_person_get_provider_ad_groups", DataUtility.MP("@providerid", SqlDbType.Int, 0, ProviderID))) {
                // if there are at least 1 group, then continue with auth
                if (table.Rows.Count > 0) {
                    // Get the Guids (octet strings) of the user's groups
                    ArrayList userGuids = GetGroupGuidsForUser(userEntry);

                    // Only continue auth if the user has defined groups
                    if (userGuids.Count > 0) {
                        // Go through the login names of all our DB groups
                        for (int i = 0; i < table.Rows.Count; i++) {
                            // Get the login name (string) for the group
                            string groupGuid = (string)table.Rows[i]["login_name"];

                            // Check to see if the user's groups contain this group
                            if (userGuids.Contains(groupGuid)) {
                                // Get the DB Person for this group
                                groupPerson = EntityManager.Instance.GetPerson(groupGuid, true);

                                // we've found that groups associated DB entry, end loop
                                break;
                            }
                        }
                    }
                }
            }

            return groupPerson;
        }

        /// <summary>
        /// Gets the configuraton path for the root of the Active Directory Domain
        /// </summary>
        /// <returns>LDAP Path to the configuration</returns>
        private string GetConfigurationPath() {
            // Takes the server part of the configured bind path, PathNoDN with a trailing slash,
            // to bind to RootDSE. It returns the Partitions container under that server's
            // configurationNamingContext.
            string configPath = String.Empty;

            // Get the configuration root element
            using (DirectoryEntry config = GetRootEntry()) {
                // Build and configure the LDAP path
                LdapPathParser ldapPath = new LdapPathParser(config.Path);
                string newPath = this.AppendSlash(ldapPath.PathNoDN);

                using (DirectoryEntry root = new DirectoryEntry(newPath + "RootDSE", this.UserName, this.Password, AuthenticationTypes.Secure)) {
                    // Get the configuration naming context for the configurationPath
                    configPath = string.Format(CultureInfo.InvariantCulture, "{0}CN=Partitions,{1}", newPath, GetProperty(root, "configurationNamingContext", ""));
                }
            }

            // If we didnt find a partitions path something unusual happened
            if (configPath.Length == 0) {
                throw new Exception("Unsupported provider path: " + configPath);
            }

            return configPath;
        }

        /// <summary>
        /// Returns a list of AD Entries filtered by entry type
        /// </summary>
        /// <param name="entryType">The Entry Type: Group, User, or Both</param>
        /// <returns>The resulting search results</returns>
        public SearchResultCollection GetEntries(ADEntryType entryType) {
            // Uses DefaultMaxEntries and no extra properties or filter.
            return GetEntries(entryType, DefaultMaxEntries, null, null);
        }

        /// <summary>
        /// Returns a list of AD Entries filtered by entry type
        /// </summary>
        /// <param name="entryType">The Entry Type: Group, User, or Both</param>
        /// <param name="maxEntries">The maximum number of entries to return</param>
        /// <returns>The resulting search results</returns>
        public SearchResultCollection GetEntries(ADEntryType entryType, int maxEntries) {
            return GetEntries(entryType, maxEntries, null, null);
        }

        /// <summary>
        /// Returns a list of AD Entries filtered by entry type
        /// </summary>
        /// <param name="entryType">The Entry Type: Group, User, or Both</param>
        /// <param name="maxEntries">The maximum number of entries to return</param>
        /// <param name="propertiesToLoad">Properties whose values should be loaded when the search is executed.</param>
        /// <param name="filter">LDAP filter to be applied on the AD query.</param>
        /// <returns>The resulting search results</returns>
        public SearchResultCollection GetEntries(ADEntryType entryType, int maxEntries, string[] propertiesToLoad, string filter) {
            // A caller's filter is joined with AND to the type filter; example: filter cn=Sales*
            // with Groups gives (&<groups filter>(cn=Sales*)). The filter is inserted unescaped
            // and also becomes part of a format string, so it must be valid LDAP syntax and
            // contain no braces.
            string ldapFormat = filter == null || filter.Length == 0 ? "{0}" : "(&{0}(" + filter + "))";
            string ldapPath = string.Empty;

            switch (entryType) {
                case ADEntryType.Users:
                    ldapPath = string.Format(CultureInfo.InvariantCulture, ldapFormat, AD_ACTIVEUSERS_FILTER);
                    break;
                case ADEntryType.Groups:
                    ldapPath = string.Format(CultureInfo.InvariantCulture, ldapFormat, AD_SECURITYGROUPS_FILTER);
                    break;
                case ADEntryType.UsersAndGroups:
                    // The users and groups filters are wrapped in one more AND clause
                    // to avoid three wild cards put together
                    ldapPath = string.Format(CultureInfo.InvariantCulture, ldapFormat, "(&(|(&(objectCategory=person)(objectClass=user)(!UserAccountControl:1.2.840.113556.1.4.803:=2))" +
                                                                                       "(&(objectCategory=group)(groupType:1.2.840.113556.1.4.803:=2147483648))))");
                    break;
                default:
                    throw new Exception("Invalid active directory entry type: " + entryType.ToString());
            }

            // Assemble the LDAP Search entry
            DirectorySearcher ds = new DirectorySearcher(this.GetRootEntry(), ldapPath);

            // Optionally set the properties to load for this search
            if (propertiesToLoad != null) {
                // Left unset, the searcher loads every property.
                ds.PropertiesToLoad.AddRange(propertiesToLoad);
            }

            // Set the rest of the search properties
            ds.SearchScope = SearchScope.Subtree;
            // PageSize only makes the server return results in pages of this size; FillDataTable
            // enforces the row limit.
            ds.PageSize = maxEntries;

            // Find all the results
            return ds.FindAll();
        }

        /// <summary>
        /// Gets a DataTable based on the entry type
        /// </summary>
        /// <param name="entryType">The Entry Type: Group, User, or Both</param>
        /// <returns>A DataTable containing the entries</returns>
        public DataTable GetEntriesTable(ADEntryType entryType) {
            // Uses the default columns: sAMAccountName, cn and description.
            return GetEntriesTable(entryType, DefaultMaxEntries, DefaultEntriesProperties, null);
        }

        /// <summary>
        /// Gets a DataTable based on the entry type
        /// </summary>
        /// <param name="entryType">The Entry Type: Group, User, or Both</param>
        /// <param name="maxEntries">The max number of records to return</param>
        /// <returns>A DataTable containing the entries</returns>
        public DataTable GetEntriesTable(ADEntryType entryType, int maxEntries) {
            return GetEntriesTable(entryType, maxEntries, DefaultEntriesProperties, null);
        }

        /// <summary>
        /// Gets a DataTable based on the entry type
        /// </summary>
        /// <param name="entryType">The Entry Type: Group, User, or Both</param>
        /// <param name="maxEntries">The max number of records to return</param>
        /// <returns>A DataTable containing the entries</returns>
        public DataTable GetEntriesTable(ADEntryType entryType, int maxEntries, string[] properties, string filter) {
            // The same property names define both the table columns and the properties the search
            // loads.
            DataTable dt = CreateDataTable(properties);
            using (SearchResultCollection results = GetEntries(entryType, maxEntries, properties, filter)) {
                FillDataTable(results, maxEntries, dt);
            }
            return dt;
        }

        /// <summary>
        /// Returns a single directory entry by object Guid
        /// </summary>
        /// <param name="objectGuid">The object Guid as an octet string</param>
        /// <returns>The single search result</returns>
        private DirectoryEntry GetEntry(string objectGuid) {
            // The objectGuid is an octet string like the ones GuidToOctetString produces. The
            // result is bound again from its path with the service credentials and returned to the
            // caller, who must dispose it, while the root entry is disposed here.
            using (DirectoryEntry de = this.GetRootEntry()) {
                // Build the filter path
                string ldapPath = "(&(objectGuid=" + EscapeOctetFilterValue(objectGuid) + "))";

                DirectorySearcher ds = new DirectorySearcher(de, ldapPath);
                ds.SearchScope = SearchScope.Subtree;

                SearchResult result = FindOne(ds);
                return result == null ? null : new DirectoryEntry(result.Path, this.UserName, this.Password, AuthenticationTypes.Secure);
            }
        }

        /// <summary>
        /// Gets the group guids for a given user DirectoryEntry
        /// </summary>
        /// <param name="userEntry">The DirectoryEntry for the user</param>
        /// <returns>The octet strings of the user's group guids</returns>
        private ArrayList GetGroupGuidsForUser(DirectoryEntry userEntry) {
            ArrayList groupGuids = new ArrayList();

            // Refresh tokenGroups of the userEntry
            userEntry.RefreshCache(new string[] { "tokenGroups" });
            // tokenGroups is a computed attribute that the directory supplies only when it is
            // requested explicitly, as RefreshCache does above. It holds the SIDs of every group
            // the user belongs to, nested groups included.
            PropertyValueCollection tokenGroups = userEntry.Properties["tokenGroups"];

            // Make sure that this user is in some groups
            if (tokenGroups.Count > 0) {
                // Convert the tokenGroups object into an ArrayList
                ArrayList tokenArray = new ArrayList(tokenGroups.Count);
                tokenArray.AddRange(tokenGroups);

                // Each SID becomes an (objectSid=...) clause, and the clauses are OR-ed so that
                // one search resolves every group. A user with no token groups skips the search
                // and gets an empty list.
                StringBuilder groupLookup = new StringBuilder(tokenArray.Count);
                for (int i = 0; i < tokenArray.Count; i++) {
                    string octetString = ConvertUtility.ByteArrayToOctetString((byte[])tokenArray[i]);
                    groupLookup.AppendFormat(CultureInfo.InvariantCulture, "(objectSid={0})", octetString);
                }

                // Perform a lookup on groups using tokenGroups
                string objectSid = string.Format(CultureInfo.InvariantCulture, "(&(objectCategory=group)(|{0}))", groupLookup.ToString());
                using (DirectoryEntry de = GetRootEntry()) {
                    DirectorySearcher ds = new DirectorySearcher(de, objectSid);
                    ds.SearchScope = SearchScope.Subtree;
                    // Only the GUID of each group is needed from the search.
                    ds.PropertiesToLoad.Add("objectGuid");

                    // Foreach result, create a directory entry and add the guids back
                    using (SearchResultCollection results = ds.FindAll()) {
                        for (int i = 0; i < results.Count; i++) {
                            using (DirectoryEntry result = results[i].GetDirectoryEntry()) {
                                // Stored in the same octet string form as DB group login names, so
                                // the Contains checks in FindDBGroupForUser and
                                // ValidateGroupMembership compare like with like.
                                groupGuids.Add(ConvertUtility.GuidToOctetString(result.Guid));
                            }
                        }
                    }
                }
            }

            return groupGuids;
        }

        /// <summary>
        /// Gets the key path for a NetBIOS name
        /// </summary>
        /// <param name="path">The path for an entry</param>
        /// <returns>The keypath</returns>
        private string GetKeyPath(string path) {
            string keyPath = string.Empty;
            int iKeyPath = path.IndexOf("DC=", StringComparison.Ordinal);
            if (iKeyPath >= 0) {
                keyPath = path.Substring(iKeyPath);
            }
            return keyPath;
        }

        /// <summary>
        /// Gets the LDAP path for a given domain
        /// </summary>
        /// <param name="path">The encompassing selected path</param>
        /// <returns>The LDAP path to the given domain</returns>
        private string GetLDAPPathForDomain(string path) {
            // Gather the DCs pertaining to the domain
            string domainPath = string.Empty;
            char[] equalsDelimiter = new char[] { '=' };
            string[] pathElements = path.Split(new char[] { ',' });
            foreach (string element in pathElements) {
                string[] elementSplit = element.Split(equalsDelimiter);
                if (string.Compare(elementSplit[0], "DC", StringComparison.OrdinalIgnoreCase) == 0) {
                    if (domainPath.Length > 0) {
                        domainPath += ".";
                    }
                    domainPath += elementSplit[1];
                }
            }

            // If we at least have one DC
            if (domainPath.Length == 0) {
                return string.Empty;
            } else {
                return string.Format(CultureInfo.InvariantCulture, "LDAP://{0}/{1}", domainPath, path);
            }
        }

        /// <summary>
        /// Gets the NetBIOS name by looking through the config sections
        /// </summary>
        /// <param name="path">The path for a domain entry we wish to get the NETBIOS Name For</param>
        /// <returns>The NetBIOS name for the domain</returns>
        private string GetNetBiosNameForDomain(string path) {
            // Only continue if there exists a domain name
            string netBiosName = string.Empty;

            // A path without a slash gives an empty name, which never matches a non-empty domain
            // in FindCorrectUser.
            if (path.LastIndexOf('/') > -1) {
                // Determine the key lookup path based on the incoming path
                // (i.e. everything after the DC=)
                string keyPath = GetKeyPath(path);

                // Check to see if the cache already has the netbios
                netBiosName = (string)_netBiosNameCache[keyPath];
                // The cache is keyed by key path, without regard to case, and only successful
                // matches are stored. A key path with no matching partition repeats the full scan
                // on every call.
                if (netBiosName == null) {
                    // Default to an empty string
                    netBiosName = string.Empty;

                    // Determine if this is global catalog based on the given path
                    bool isGlobalCatalogPath = path.StartsWith("GC:");

                    // Build the LDAP path to the Configuration root.
                    // This path can be used to look up all the partition records
                    string configurationPath = GetConfigurationPath();

                    // Locate a DirectoryEntry for the trusted domains from the configuration root.
                    using (DirectoryEntry configurationEntry = new DirectoryEntry(configurationPath, this.UserName, this.Password, AuthenticationTypes.Secure)) {
                        // Go through all the children in the root entry list
                        IEnumerator childEnumerator = configurationEntry.Children.GetEnumerator();
                        // Looks through each partition under CN=Partitions for one that has a
                        // NetBIOS name and whose nCName equals the key path.
                        while (childEnumerator.MoveNext()) {
                            // Acquire a direct reference to the DirectoryEntry
                            DirectoryEntry childEntry = (DirectoryEntry)childEnumerator.Current;

                            // If this is a global catalog path, fix it
                            if (isGlobalCatalogPath) {
                                // GC paths use CN instead of DC for the path, so
                                // we'll fix the path so it can be picked up
                                // properly
                                string fixedPath = GetLDAPPathForDomain(GetProperty(childEntry, "distinguishedName", string.Empty));

                                // Once we have a new, GC-fixed path, get the new
                                // entry
                                childEntry.Dispose();
                                // The replacement entry is disposed on every path out of the loop
                                // body, just as the original would have been.
                                childEntry = new DirectoryEntry(fixedPath, this.UserName, this.Password, AuthenticationTypes.Secure);
                            }

                            // Determine if this child entry has a NetBIOS name matching the key path
                            string netBIOSName = GetProperty(childEntry, "nETBIOSName", string.Empty);
                            if (netBIOSName.Length > 0) {
                                string nCName = GetProperty(childEntry, "nCName", string.Empty);
                                if (String.Compare(nCName, keyPath, true, CultureInfo.InvariantCulture) == 0) {
                                    // Add is used rather than the indexer because the key was just
                                    // found to be absent from the cache.
                                    _netBiosNameCache.Add(keyPath, netBIOSName);
                                    netBiosName = netBIOSName;
                                    childEntry.Dispose();
                                    break;
                                }
                            }
                            childEntry.Dispose();
                        }
                    }
                }
            }
            return netBiosName;
        }

        /// <summary>
        /// Gets the value of a DirectoryEntry's property
        /// </summary>
        /// <param name="de">The DirectoryEntry</param>
        /// <param name="propertyName">The property name</param>
        /// <returns>The value of the property</returns>
        private string GetProperty(DirectoryEntry de, string propertyName) {
            // Returns null when the property is missing.
            return GetProperty(de, propertyName, null);
        }

        /// <summary>
        /// Gets the value of a DirectoryEntry's property
        /// </summary>
        /// <param name="de">The DirectoryEntry</param>
        /// <param name="propertyName">The property name</param>
        /// <returns>The value of the property</returns>
        private string GetProperty(DirectoryEntry de, string propertyName, string defaultValue) {
            // Only the first value of a multi-valued attribute is returned, converted with
            // ToString.
            if (!de.Properties.Contains(propertyName)) {
                return defaultValue;
            }

            return de.Properties[propertyName][0].ToString();
        }

        /// <summary>
        /// Gets the value of a SearchResult's property
        /// </summary>
        /// <param name="result">The result</param>
        /// <param name="propertyName">The property name</param>
        /// <returns>The value of the property</returns>
        private string GetProperty(SearchResult result, string propertyName) {
            // Returns null when the property is missing.
            return GetProperty(result, propertyName, null);
        }

        /// <summary>
        /// Gets the value of a SearchResult's property
        /// </summary>
        /// <param name="result">The result</param>
        /// <param name="propertyName">The property name</param>
        /// <returns>The value of the property</returns>
        private string GetProperty(SearchResult result, string propertyName, string defaultValue) {
            // Reads the first value from the properties loaded with the result, converted with
            // ToString.
            if (!result.Properties.Contains(propertyName)) {
                return defaultValue;
            }
            return result.Properties[propertyName][0].ToString();
        }

        /// <summary>
        /// Gets a search filter and domain name for a given username
        /// </summary>
        /// <param name="userName">The user name</param>
        /// <param name="domainName">The OUT return of the domain</param>
        /// <returns>The search filter</returns>
        private string GetSearchFilterForName(string userName, out string domainName) {
            // Two login forms are accepted. Anything containing @ is matched as a
            // userPrincipalName with no domain, and DOMAIN\name is split into a domain and a
            // sAMAccountName. Example: CORP\jo gives domain CORP and sAMAccountName=jo. A bare
            // name or a leading backslash gives null, which GetUser treats as not found.
            domainName = string.Empty;
            string searchFilter = null;
            if (userName.IndexOf('@') >= 0) {
                searchFilter = "userPrincipalName=" + EscapeFilterValue(userName);
            } else {
                int idx = userName.IndexOf('\\');
                if (idx > 0) {
                    domainName = userName.Substring(0, idx);
                    searchFilter = string.Format(CultureInfo.InvariantCulture, "sAMAccountName={0}", EscapeFilterValue(userName.Substring(idx + 1)));
                }
            }
            return searchFilter;
        }

        /// <summary>
        /// Escapes the characters that have a special meaning in an LDAP filter value
        /// </summary>
        /// <param name="value">The filter value</param>
        /// <returns>The escaped filter value</returns>
        private static string EscapeFilterValue(string value) {
            // Each special character becomes a backslash followed by two hex digits, handled one
            // character at a time so the backslashes added here are never escaped again. Example:
            // a*b(c) becomes a\2ab\28c\29.
            StringBuilder escaped = new StringBuilder(value.Length);
            foreach (char ch in value) {
                switch (ch) {
                    case '\\':
                        escaped.Append("\\5c");
                        break;
                    case '*':
                        escaped.Append("\\2a");
                        break;
                    case '(':
                        escaped.Append("\\28");
                        break;
                    case ')':
                        escaped.Append("\\29");
                        break;
                    case '\0':
                        escaped.Append("\\00");
                        break;
                    default:
                        escaped.Append(ch);
                        break;
                }
            }
            return escaped.ToString();
        }

        /// <summary>
        /// Escapes an octet string filter value, keeping its \hh byte sequences
        /// </summary>
        /// <param name="value">The octet string filter value</param>
        /// <returns>The escaped filter value</returns>
        private static string EscapeOctetFilterValue(string value) {
            // An existing backslash followed by two hex digits is copied as a unit, and every
            // other character goes through EscapeFilterValue. Example: \0a\ff stays as it is,
            // while * or a backslash without two hex digits after it is escaped.
            StringBuilder escaped = new StringBuilder(value.Length);
            for (int i = 0; i < value.Length; i++) {
                if (value[i] == '\\' && i + 2 < value.Length && Uri.IsHexDigit(value[i + 1]) && Uri.IsHexDigit(value[i + 2])) {
                    escaped.Append(value, i, 3);
                    i += 2;
                } else {
                    escaped.Append(EscapeFilterValue(value[i].ToString()));
                }
            }
            return escaped.ToString();
        }

        /// <summary>
        /// Gets a directory entry for a user 
        /// </summary>
        /// <param name="userName">The username</param>
        /// <param name="password">The password</param>
        /// <returns>The directory entry for the given user and password</returns>
        private DirectoryEntry GetUser(string userName, string password) {
            try {
                // Binding with the user's own credentials is the password check; reading
                // NativeObject forces the bind, which throws when the directory rejects the
                // credentials.
                using (DirectoryEntry entry = new DirectoryEntry(Path, userName, password, AuthenticationTypes.Secure)) {
                    // Bind to the native AdsObject to force authentication.
                    object obj = entry.NativeObject;

                    // Get a search filter and domain name
                    string domainName;
                    // Logins in neither the @ form nor the DOMAIN\name form end here as not found,
                    // after the bind has already succeeded.
                    string searchFilter = GetSearchFilterForName(userName, out domainName);
                    if (searchFilter == null) {
                        return null;
                    }

                    // Create a directory searcher for the user
                    DirectorySearcher search = new DirectorySearcher(entry, "(&(objectClass=user)(objectCategory=person)(" + searchFilter + "))");
                    search.SearchScope = SearchScope.Subtree;
                    // The search runs under the user's own bind and is limited to enabled and
                    // disabled person users alike, since no account-control condition is added.
                    SearchResult result = FindCorrectUser(search, domainName);

                    // If we found user, return him
                    return result == null ? null : new DirectoryEntry(result.Path, userName, password, AuthenticationTypes.Secure);
                }
            } catch (DirectoryServicesCOMException e) {
                // Only this one extended error code becomes the bad-credentials message; all other
                // directory errors are rethrown unchanged.
                if (unchecked((int)0x8009030C) == e.ExtendedError) {
                    throw new System.Exception(Web_Security.ADAuthProvider_ADLogonFailureBadUserOrPassword);
                }
                throw;
            }
        }

        /// <summary>
        /// Populates the permission cookie
        /// </summary>
        /// <param name="cookie">The cookie to initialize</param>
        /// <param name="person">The person</param>
        /// <param name="credentials">The user credentials</param>
        /// <param name="security">The user's login security ararngements</param>
        public override void InitPermCookie(IDictionary cookie, Person person, Credentials credentials, LoginSecurity security) {
            // Only the login name is added here; Authenticate(IDictionary) also reads a password
            // key, which this method does not set.
            cookie.Add(LoginNameCookieKey, credentials.LoginID);
        }

        /// <summary>
        /// Sets the configuration, parsing the configuration parameter
        /// </summary>
        /// <param name="configuration">The configuration to get set</param>
        /// <param name="clearExisting">Boolean indicating if you should clear the existing configuration</param>
        public override void SetConfiguration(string configuration, bool clearExisting) {
            // The format is key=value pairs separated by |, as in
            // ldappath=...|binddn=...|bindpwd=.... Items without = are skipped, and a value may
            // itself contain = because only the first one splits the pair.
            if (clearExisting) {
                Configuration.Clear();
            }

            string[] configItems = configuration.Split('|');
            foreach (string configItem in configItems) {
                int pos = configItem.IndexOf('=');
                if (pos >= 0) {
                    string key = configItem.Substring(0, pos);
                    string value = configItem.Substring(pos + 1);

                    // bindpwd is matched without regard to case and encrypted before it is stored,
                    // which is why Password decrypts it; an empty value is stored as it is.
                    if (String.Compare(key, "bindpwd", true, CultureInfo.InvariantCulture) == 0) {
                        if (value.Length > 0) {
                            value = AuthManager.EncryptPassword(value);
                        }
                    }

                    Configuration.Add(key, value);
                }
            }
        }

        /// <summary>
        /// Validates group membership. This item checks to see if the user is
        /// really in an AD group stored in the DB.
        /// </summary>
        /// <returns>Boolean true if the user is still in their group.</returns>
        private bool ValidateGroupMembership(DirectoryEntry entry, Person person) {
            // Only the first group row returned for the person is checked, and a person with no AD
            // group row counts as valid.
            bool isValid = true;

            // From the person instance see if they are really in a group
            // reference that exists in our DB
            DBHelper helper = new DBHelper();
            using (IDataReader dr = helper.ExecuteReader("core_person_get_ad_groups", DataUtility.MP("@pid", SqlDbType.Int, 0, person.PID))) {
                if (dr.Read()) {
                    ArrayList guids = GetGroupGuidsForUser(entry);
                    if (!guids.Contains((string)dr["login_name"])) {
                        isValid = false;
                    }
                }
            }

            return isValid;
        }

        #region Private Members

        /// <summary>
        /// HashTable for cached NetBios names
        /// </summary>
        private HybridDictionary _netBiosNameCache = new HybridDictionary(true);

        #region Constants

        /// <summary>
        /// Person flag of an Active Directory user
        /// </summary>
        private const int PersonFlagADUser = 65536;

        /// <summary>
        /// Person flag of an Active Directory group
        /// </summary>
        private const int PersonFlagADGroup = 131072;

        /// <summary>
        /// The bitwise AND (& operator) string.
        /// </summary>
        private const string LDAP_MATCHING_RULE_BIT_AND = "1.2.840.113556.1.4.803";

        /// <summary>
        /// The bitwise OR (| operator) string.
        /// </summary>
        private const string LDAP_MATCHING_RULE_BIT_OR = "1.2.840.113556.1.4.804";

        /// <summary>
        /// Filter for user accounts
        /// </summary>
        private const string AD_ACTIVEUSERS_FILTER = "(&(objectCategory=person)(objectClass=user)(!UserAccountControl:" + LDAP_MATCHING_RULE_BIT_AND + ":=2))";

        /// <summary>
        /// Filter for security groups that are not distribution groups
        /// </summary>
        private const string AD_SECURITYGROUPS_FILTER = "(&(objectCategory=group)(groupType:" + LDAP_MATCHING_RULE_BIT_AND + ":=2147483648))";

        #endregion Constants

        #endregion Private Members

        #region Constants

        /// <summary>
        /// Default maximum entries
        /// </summary>
        public const int DefaultMaxEntries = 100;

        /// <summary>
        /// The login name cookie key
        /// </summary>
        public const string LoginNameCookieKey = "adln";

        /// <summary>
        /// Default AD Entries properties returned if none specified
        /// </summary>
        public static string[] DefaultEntriesProperties = new string[] { "sAMAccountName", "cn", "description" };

        #endregion Constants
    }
}
