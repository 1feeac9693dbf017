namespace Obrotro.MfcomClient
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Globalization;
    using System.IO;
    using System.Runtime.InteropServices;
    using System.Text;
    using System.Xml;
    using Obrotro.MfcomClient.WrapperTypes;
    using MetaFrameCOM;
    using ObrotroRADECOM;
    using ObrotroIMACOM;

    /// <summary>
    /// A factory object for the IComFactory interface.  It allows the creation of MFComNet.dll objects
    /// and properly format the returned values for use by the application.
    /// </summary>
    [System.CLSCompliant(false)]
    public class ComFactory : IComFactory
    {
        /// <summary>
        /// Default constructor for the com factory class.
        /// </summary>
        /// <param name="serverName">Name of the server that the underlying MFComNet.dll objects should be bound to.</param>
        public ComFactory(string serverName)
        {
            // serverName is not checked here. Every object made through GetCom is bound to it,
            // including objects for other servers reached through GetServerCom.
            m_serverName = serverName;
        }

        /// <summary>
        /// A number for the UID that represents when a UID is marked as uninitialized.
        /// </summary>
        public const long UnitializedFarmUID = 1258425417728;

        /// <summary>
        /// Encoding used when reading Xml streams from MFComNet.dll by various methods.
        /// </summary>
        private static readonly Encoding m_encoding = Encoding.UTF8;

        /// <summary>
        /// Name of the server we should be bound to.
        /// </summary>
        private readonly string m_serverName;

        #region Generic GetCom methods

        /// <summary>
        /// Returns a bound com object T that implements interface U.  The security is set to that of the current user.
        /// </summary>
        /// <typeparam name="U">A COM class that is bound to the server specified in the factory.  Doesn't need to be initialized.</typeparam>
        /// <typeparam name="T">A Com interface (to MFComNet.dll) that will be returned.</typeparam>
        /// <param name="comMgr">com manager used to set the client identity of the com object.</param>
        /// <returns>an interface pointer to the New COM instance.</returns>
        private U GetCom<U, T>(ComMgr comMgr) where U : class where T : U
        {
            // T is the COM class created on m_serverName, and U is the interface handed back. The
            // constraint T : U is what lets this cast succeed.
            U com = (U)ComUtil.GetComObjectForServer<T>(m_serverName);
            // Security is set before the object is returned, so no call on the new object runs
            // before it.
            comMgr.SetClientSecurity<U>(com);

            return com;
        }

        #endregion

        #region IComFactory Members

        /// <summary>
        /// Creates a new instance of IMetaFrameFarm7 interface that is BOUND BUT NOT LOADED.
        /// </summary>
        /// <param name="comMgr">The COM management class that is tracking the created COM interface.</param>
        /// <returns>the new instance of the IMetaFrameFarm2 interface that has NO DATA.</returns>
        public IMetaFrameFarm7 GetFarmCom(ComMgr comMgr)
        {
            if (comMgr == null)
            {
                throw new ArgumentNullException("comMgr");
            }

            IMetaFrameFarm7 farmCom = this.GetCom<IMetaFrameFarm7, MetaFrameFarmClass>(comMgr);

            // Initialize with mfObjFarm binds the object without loading any data.
            farmCom.Initialize(MetaFrameObjectType.mfObjFarm);

            return farmCom;
        }

        /// <summary>
        /// Creates a new instance of IMetaFrameWinFarm5 interface that is BOUND BUT NOT LOADED.
        /// </summary>
        /// <param name="comMgr">The COM management class that is tracking the created COM interface.</param>
        /// <returns>the new instance of the IMetaFrameWinFarm interface that has NO DATA.</returns>
        public IMetaFrameWinFarm6 GetWinFarmCom(ComMgr comMgr)
        {
            if (comMgr == null)
            {
                throw new ArgumentNullException("comMgr");
            }

            IMetaFrameFarm7 farmCom = this.GetFarmCom(comMgr);

            // The child interface is reached through the farm object, which GetFarmCom has already
            // initialized and secured.
            IMetaFrameWinFarm6 winFarmCom = farmCom.WinFarmObject6;

            // An interface obtained from a property is secured here on its own rather than relying
            // on the farm object's settings.
            comMgr.SetClientSecurity<IMetaFrameWinFarm6>(winFarmCom);

            return winFarmCom;
        }

        /// <summary>
        /// Creates the IMetaFrameWinServer interface on the COM interface instance that is BOUND BUT NOT LOADED.
        /// </summary>
        /// <param name="comMgr">The COM management class that is tracking the created COM interface.</param>
        /// <param name="serverName">name of the server that the com object will be bound to.</param>
        /// <returns>A pointer to the IMetaFrameWinServer interface of the COM object.</returns>
        public IMetaFrameWinServer6 GetWinServerCom(ComMgr comMgr, string serverName)
        {
            if (comMgr == null)
            {
                throw new ArgumentNullException("comMgr");
            }

            if (String.IsNullOrEmpty(serverName))
            {
                throw new ArgumentNullException("serverName");
            }

            // load the server object
            IMetaFrameServer6 serverCom;
            serverCom = this.GetServerCom(comMgr, serverName);

            // Reached through a fresh server object from GetServerCom, then secured separately.
            IMetaFrameWinServer6 winServerCom = serverCom.WinServerObject6;

            comMgr.SetClientSecurity<IMetaFrameWinServer6>(winServerCom);

            return winServerCom;
        }

        /// <summary>
        /// Gets a server com that is BOUND BUT NOT LOADED.
        /// </summary>
        /// <param name="comMgr">com manager used to set the client identity of the com object.</param>
        /// <param name="serverName">name of the server that the com object will be bound to.</param>
        /// <returns>a server com that is BOUND BUT NOT LOADED.</returns>
        public IMetaFrameServer6 GetServerCom(ComMgr comMgr, string serverName)
        {
            if (comMgr == null)
            {
                throw new ArgumentNullException("comMgr");
            }

            if (String.IsNullOrEmpty(serverName))
            {
                throw new ArgumentNullException("serverName");
            }

            IMetaFrameFarm7 farmCom = this.GetFarmCom(comMgr);

            // Each call builds its own farm object; no farm object is shared between calls.
            IMetaFrameServer6 serverCom = farmCom.GetServer6(MetaFrameObjectType.mfObjServer, serverName);
            comMgr.SetClientSecurity<IMetaFrameServer6>(serverCom);

            return serverCom;
        }

        /// <summary>
        /// Converts a collection of MF application UIDs to a collection of Com UIDs.
        /// </summary>
        /// <param name="mfAppUids">collection of MF application UIDs.</param>
        /// <returns>a collection of Com UIDs.</returns>
        public long[] ConvertMFAppUidsToCommonAppUids(long[] mfAppUids)
        {
            // The result is positional: element i is the common UID for input i, or 0 when the
            // lookup reported an error for it. Any exception, or a null IIMAApplication, gives an
            // array of zeros the same length as the input.
            Int32[] errors = null;

            using (ComMgr comMgr = new ComMgr())
            {
                IIMAApplication ima = this.GetCom<IIMAApplication, CIMAApplicationClass>(comMgr);
                if (ima != null)
                {
                    try
                    {
                        UInt64[] uint64mfAppUids = new UInt64[mfAppUids.Length];
                        int i = 0;
                        foreach (long appUid in mfAppUids)
                        {
                            // The cast is unchecked, so a negative UID keeps its bit pattern as an
                            // unsigned value.
                            uint64mfAppUids[i++] = (UInt64)appUid;
                        }

                        UInt64[] results = ima.GetComUIDsByAppUIDs(uint64mfAppUids, out errors);
                        long[] realResults = new long[results.Length];
                        // When the error array is missing or its length differs from the results,
                        // every element stays 0, because a new long array starts zeroed.
                        if ((errors != null) && (errors.Length == results.Length))
                        {
                            for (i = 0; i < results.Length; i++)
                            {
                                // An error code means that the application doesn't have a tied COM UID.
                                if (errors[i] != 0)
                                {
                                    realResults[i] = 0;
                                }
                                else
                                {
                                    realResults[i] = (long)results[i];
                                }
                            }
                        }
                        return realResults;
                    }
                    catch (Exception ex)
                    {
                        System.Diagnostics.Trace.WriteLine(ex);
                    }
                }

                // return all zeros if the UID couldn't be resolved
                long[] newResults = new long[mfAppUids.Length];
                for (int i = 0; i < newResults.Length; i++)
                {
                    newResults[i] = 0;
                }
                return newResults;
            }
        }

        #endregion

        #region App related methods

        /// <summary>
        /// Creates an application COM object and binds it to a specific application on a server by server name.
        /// </summary>
        /// <param name="comMgr">com manager used to set the client identity of the com object.</param>
        /// <param name="browserName">browser name of the application that the com object will be bound to.</param>
        /// <returns>The MFComNet.dll Com object that was used to interact with the smart client.</returns>
        /// <exception cref="System.Runtime.InteropServices.COMException">Thrown with HResult -2147220889 when the specified applicationName doesn't exist.</exception>
        /// <exception cref="System.Runtime.InteropServices.COMException">Thrown if the MF Com API returned an error to us.</exception>
        /// <exception cref="System.ArgumentNullException">Thrown if a required paramtner wasn't specified.</exception>
        /// <exception cref="System.ArgumentException">Thrown if a specified parameter is invalid.</exception>
        public IMetaFrameApplication6 GetAppComByBrowserName(ComMgr comMgr, string browserName)
        {
            if (comMgr == null)
            {
                throw new ArgumentNullException("comMgr");
            }

            if (String.IsNullOrEmpty(browserName))
            {
                throw new ArgumentNullException("browserName");
            }

            IMetaFrameApplication6 appCom = this.GetCom<IMetaFrameApplication6, MetaFrameApplicationClass>(comMgr);

            try
            {
                appCom.InitByBrowserName(browserName);
            }
            catch (Exception ex)
            {
                ArgumentException argExCast = ex as ArgumentException;
                COMException coExCast = ex as COMException;

                // An ArgumentException, or a COMException with code -2147467259, becomes
                // COMException -2147220889. This is the same code used for not-found by the UID
                // and folder lookups, so callers can test for one code.
                if (argExCast != null || (coExCast != null && coExCast.ErrorCode == -2147467259))
                {
                    System.Diagnostics.Trace.WriteLine(ex);
                    throw new COMException("Application not found:" + browserName, -2147220889);
                }
                else
                {
                    // if the error wasn't the one that we were expecting, bubble it up to the caller.
                    throw;
                }
            }

            // Data is loaded only after the browser-name lookup succeeds.
            appCom.LoadData((int)MetaFrameApplicationLoadLevel.mfAppLoad64HigherAccuracy);
            return appCom;
        }

        /// <summary>
        /// Gets an application com by UID
        /// </summary>
        /// <param name="comMgr">COM manager.</param>
        /// <param name="uid">the uid of the application to get.</param>
        /// <returns>the application's com object, or null if the object couldn't be found.</returns>
        public IMetaFrameApplication6 GetAppComByUid(ComMgr comMgr, long uid)
        {
            // Never returns null: a missing application surfaces as COMException -2147220889 from
            // GetAppComByUidNoLoadData, before LoadData runs.
            IMetaFrameApplication6 app = GetAppComByUidNoLoadData(comMgr, uid);
            app.LoadData((int)MetaFrameApplicationLoadLevel.mfAppLoad64HigherAccuracy);
            return app;
        }

        /// <summary>
        /// Gets an application com by UID WITHOUT loading the data in.
        /// </summary>
        /// <param name="comMgr">COM manager.</param>
        /// <param name="uid">the uid of the application to get.</param>
        /// <returns>the application's com object, or null if the object couldn't be found.</returns>
        public IMetaFrameApplication6 GetAppComByUidNoLoadData(ComMgr comMgr, long uid)
        {
            if (comMgr == null)
            {
                throw new ArgumentNullException("comMgr");
            }

            if (uid == 0 || uid == UnitializedFarmUID)
            {
                throw new ArgumentException("Invalid UID", "uid");
            }

            IMetaFrameApplication6 appCom = this.GetCom<IMetaFrameApplication6, MetaFrameApplicationClass>(comMgr);

            // GetMetaFrameId checks the UID again and secures the id object. The cast gives the
            // MetaFrameID type that InitByAppID takes.
            MetaFrameCOM.MetaFrameID id = (MetaFrameCOM.MetaFrameID)this.GetMetaFrameId(comMgr, uid);
            try
            {
                appCom.InitByAppID(id);
            }
            catch (ArgumentException ex)
            {
                System.Diagnostics.Trace.WriteLine(ex);
                // Only an ArgumentException is mapped to the not-found code; COM errors from
                // InitByAppID propagate unchanged.
                throw new COMException("Application not found:" + uid, -2147220889);
            }

            return appCom;
        }


        /// <summary>
        /// Checks if an app exists in the farm with the specified DN.
        /// </summary>
        /// <param name="DN">the DN of the application that will be checked.</param>
        /// <returns><c>true</c> if the app exists.</returns>
        public bool AppDNExists(string DN)
        {
            if (String.IsNullOrEmpty(DN))
            {
                throw new ArgumentNullException("DN");
            }

            IMetaFrameApplication6 appCom;
            try
            {
                // The ComMgr is disposed before the catch runs, on both success and failure.
                using (ComMgr comMgr = new ComMgr())
                {
                    appCom = this.GetCom<IMetaFrameApplication6, MetaFrameApplicationClass>(comMgr);

                    appCom.Initialize2(DN);

                    return true;
                }
            }
            catch (COMException coEx)
            {
                // Only -2147467259 is read as "does not exist". Other COM codes, and any non-COM
                // exception, propagate.
                if (coEx.ErrorCode == -2147467259)
                {
                    return false;
                }
                else
                {
                    throw;
                }
            }
        }

        /// <summary>
        /// Creates a MetaFrameCOM.IMetaFrameWinApp6 com object and binds it to a specfic app on a specific server.
        /// </summary>
        /// <param name="comMgr">com manager used to set the client identity of the com object.</param>
        /// <param name="appCom">the application's com object that the winapp will be returned off of.</param>
        /// <returns>a MetaFrameCOM.IMetaFrameWinApp6 com object that has data loaded that represents the winapp.</returns>
        /// <exception cref="System.Runtime.InteropServices.COMException">Thrown if the MF Com API returned an error to us.</exception>
        public IMetaFrameWinApp6 GetWinAppCom(ComMgr comMgr, IMetaFrameApplication6 appCom)
        {
            if (comMgr == null)
            {
                throw new ArgumentNullException("comMgr");
            }

            if (appCom == null)
            {
                throw new ArgumentNullException("appCom");
            }

            IMetaFrameWinApp6 winAppCom = appCom.WinAppObject6;

            comMgr.SetClientSecurity<IMetaFrameWinApp6>(winAppCom);

            winAppCom.LoadData();

            return winAppCom;
        }

        /// <summary>
        /// Creates a MetaFrameCOM.IMetaFrameStreamedApp com object and binds it to a specfic app.
        /// </summary>
        /// <param name="comMgr">com manager used to set the client identity of the com object.</param>
        /// <param name="appCom">the application's com object that the streamed app will be returned off of.</param>
        /// <returns>a MetaFrameCOM.IMetaFrameStreamedApp com object that has data loaded that represents the streamed app.</returns>
        /// <exception cref="System.Runtime.InteropServices.COMException">Thrown if the MF Com API returned an error to us.</exception>
        public IMetaFrameStreamedApp GetStreamedAppCom(ComMgr comMgr, IMetaFrameApplication6 appCom)
        {
            if (comMgr == null)
            {
                throw new ArgumentNullException("comMgr");
            }

            if (appCom == null)
            {
                throw new ArgumentNullException("appCom");
            }

            IMetaFrameStreamedApp streamedAppCom = appCom.StreamedAppObject;
            comMgr.SetClientSecurity<IMetaFrameStreamedApp>(streamedAppCom);

            return streamedAppCom;
        }

        /// <summary>
        /// Returns the MetaFrameCOM.IMetaFrameContent4 for an application.  It'll have the file data loaded in.
        /// </summary>
        /// <param name="comMgr">com manager used to set the client identity of the com object.</param>
        /// <param name="appCom">the application com object that the IMetaFrameContent4 object is parented to.</param>
        /// <returns>a completely loaded content com object for the specified application com object.</returns>
        /// <remarks>Commonly needed data to load:
        /// content.Location
        /// content.LocType
        /// content.ClientAppSidebarContentLocation
        /// content.ClientAppSidebarHelpContentLocation
        /// content.Files
        /// </remarks>
        public IMetaFrameContent4 GetContentCom(ComMgr comMgr, IMetaFrameApplication6 appCom)
        {
            if (comMgr == null)
            {
                throw new ArgumentNullException("comMgr");
            }

            if (appCom == null)
            {
                throw new ArgumentNullException("appCom");
            }

            IMetaFrameContent4 contentCom = appCom.ContentObject4;

            comMgr.SetClientSecurity<IMetaFrameContent4>(contentCom);

            contentCom.LoadData();

            return contentCom;
        }

        /// <summary>
        /// Gets a collection of the application's assocations.
        /// </summary>
        /// <param name="comMgr">com manager used to set the client identity of the com object.</param>
        /// <param name="appCom">The COM object that is used to look for the associations.</param>
        /// <returns>an object that represents the collection of application's file type associations.</returns>
        public ComFileTypeCollection GetAppFileTypes(ComMgr comMgr, IMetaFrameApplication6 appCom)
        {
            if (comMgr == null)
            {
                throw new ArgumentNullException("comMgr");
            }

            if (appCom == null)
            {
                throw new ArgumentNullException("appCom");
            }

            // get the FTAs - these are weird because you can only return them in an object array.
            object[] e = appCom.FileTypes2;

            // A null array means no associations and gives an empty collection.
            if (e == null)
            {
                return new ComFileTypeCollection(new IMetaFrameFileType3[0]);
            }
            else
            {
                List<IMetaFrameFileType3> retVal = new List<IMetaFrameFileType3>();
                // The foreach casts each element. An element that does not implement
                // IMetaFrameFileType3 throws InvalidCastException.
                foreach (IMetaFrameFileType3 item in e)
                {
                    comMgr.SetClientSecurity<IMetaFrameFileType3>(item);
                    retVal.Add(item);
                }

                return new ComFileTypeCollection(retVal);
            }
        }

        /// <summary>
        /// Creates a new com object for the MF file type info object.
        /// </summary>
        /// <param name="comMgr">com manager used to set the client identity of the com object.</param>
        /// <returns>a new com object.</returns>
        public MetaFrameFileTypes CreateAppFileTypes(ComMgr comMgr)
        {
            if (comMgr == null)
            {
                throw new ArgumentNullException("comMgr");
            }

            return this.GetCom<MetaFrameFileTypes, MetaFrameFileTypesClass>(comMgr);
        }

        /// <summary>
        /// Creates a new IMetaFrameFileType com object.
        /// </summary>
        /// <param name="comMgr">com manager used to set the client identity of the com object.</param>
        /// <returns>a new com object.</returns>
        public MetaFrameFileType CreateAppFileType(ComMgr comMgr)
        {
            if (comMgr == null)
            {
                throw new ArgumentNullException("comMgr");
            }

            return this.GetCom<MetaFrameFileType, MetaFrameFileTypeClass>(comMgr);
        }

        /// <summary>
        /// Gets the file types for an executable.
        /// </summary>
        /// <param name="comMgr">com manager used to set the client identity of the com object.</param>
        /// <param name="executable">full path to the executable to get - pass an empty string to get the farm file types.</param>
        /// <returns>the file type associations for an executable.</returns>
        public ComFileTypeCollection GetFileTypesForExecutable(ComMgr comMgr, string executable)
        {
            if (comMgr == null)
            {
                throw new ArgumentNullException("comMgr");
            }

            // Null is refused, but the empty string is allowed; GetFileTypesForFarm uses it to get
            // the farm-wide types.
            if (executable == null)
            {
                throw new ArgumentNullException("executable");
            }

            IMetaFrameFarm7 farmCom = this.GetFarmCom(comMgr);

            // This call is outside the try, so its errors propagate. Only a COMException while
            // securing the list items gives an empty collection.
            IMetaFrameFileTypes2 fta = farmCom.get_FileTypes2(executable);

            try
            {
                return new ComFileTypeCollection(comMgr.SetSecurityForList<IMetaFrameFileTypes2, IMetaFrameFileType3>(fta));
            }
            catch (COMException ex)
            {
                System.Diagnostics.Trace.WriteLine(ex);
                return new ComFileTypeCollection(new IMetaFrameFileType3[0]);
            }
        }

        /// <summary>
        /// Gets the global file types.
        /// </summary>
        /// <param name="comMgr">com manager used to set the client identity of the com object.</param>
        /// <returns>the file type associations for the farm.</returns>
        public ComFileTypeCollection GetFileTypesForFarm(ComMgr comMgr)
        {
            if (comMgr == null)
            {
                throw new ArgumentNullException("comMgr");
            }

            return this.GetFileTypesForExecutable(comMgr, "");
        }

        /// <summary>
        /// Gets the applications that use a file type.
        /// </summary>
        /// <param name="comMgr">com manager used to set the client identity of the com object.</param>
        /// <param name="fta">the file type to look up.</param>
        /// <returns>the list of applications that use the file type.</returns>
        public ComApplicationCollection GetApplicationsForFta(ComMgr comMgr, IMetaFrameFileType3 fta)
        {
            if (comMgr == null)
            {
                throw new ArgumentNullException("comMgr");
            }

            if (fta == null)
            {
                throw new ArgumentNullException("fta");
            }

            IMetaFrameApplications apps = fta.Applications;
            try
            {
                return new ComApplicationCollection(comMgr.SetSecurityForList<IMetaFrameApplications, IMetaFrameApplication6>(apps));
            }
            catch (COMException ex)
            {
                System.Diagnostics.Trace.WriteLine(ex);
                return new ComApplicationCollection(new IMetaFrameApplication6[0]);
            }
        }

        /// <summary>
        /// Creates a new application MyAccounts object.
        /// </summary>
        /// <param name="comMgr">com manager used to set the client identity of the com object.</param>
        /// <returns>a new myaccounts object for application accounts.</returns>
        public IMetaFrameMyAccounts CreateMyAccounts(ComMgr comMgr)
        {
            if (comMgr == null)
            {
                throw new ArgumentNullException("comMgr");
            }

            // we have to bind to the farm object and then use the myAccount property - this is bound to the parent farm com object.
            IMetaFrameFarm7 farmCom = this.GetFarmCom(comMgr);
            IMetaFrameMyAccounts myAccounts = farmCom.MyAccounts;
            comMgr.SetClientSecurity<IMetaFrameMyAccounts>(myAccounts);

            return myAccounts;
        }

        /// <summary>
        /// Gets a new My Account object
        /// </summary>
        /// <param name="comMgr">com manager used to set the client identity of the com object.</param>
        /// <returns>the new my account object.</returns>
        public IMetaFrameMyAccount2 CreateMyAccount(ComMgr comMgr)
        {
            if (comMgr == null)
            {
                throw new ArgumentNullException("comMgr");
            }

            return this.GetCom<IMetaFrameMyAccount2, MetaFrameMyAccountClass>(comMgr);
        }

        #region Membership info for apps and folders

        /// <summary>
        /// Gets the my accounts object for an application
        /// </summary>
        /// <param name="appCom">The com object for the application that the my accounts object will be bound to.</param>
        /// <param name="comMgr">com manager used to set the client identity of the com object.</param>
        /// <returns>the my accounts object for the application.</returns>
        [Obsolete("Use GetAppAccounts or CPSSDK instead")]
        public IMetaFrameMyAccount[] GetMyAccounts(IMetaFrameApplication6 appCom, ComMgr comMgr)
        {
            if (appCom == null)
            {
                throw new ArgumentNullException("appCom");
            }

            if (comMgr == null)
            {
                throw new ArgumentNullException("comMgr");
            }

            // the value of the myaccounts lies on the app object's instance
            object[] accounts = appCom.get_Accounts(null);
            if (accounts == null)
            {
                return new IMetaFrameMyAccount[0];
            }
            else
            {
                IMetaFrameMyAccount[] result = new IMetaFrameMyAccount[accounts.Length];
                for (int i = 0; i < accounts.Length; i++)
                {
                    result[i] = (IMetaFrameMyAccount)accounts[i];
                    comMgr.SetClientSecurity<IMetaFrameMyAccount>(result[i]);
                }

                return result;
            }
        }

        /// <summary>
        /// Gets the my accounts object for an application
        /// </summary>
        /// <param name="appCom">The com object for the application that the my accounts object will be bound to.</param>
        /// <param name="comMgr">com manager used to set the client identity of the com object.</param>
        /// <returns>the my accounts object for the application.</returns>
        public ComMyAccountCollection GetAppAccounts(ComMgr comMgr, IMetaFrameApplication6 appCom)
        {
            if (appCom == null)
            {
                throw new ArgumentNullException("appCom");
            }

            if (comMgr == null)
            {
                throw new ArgumentNullException("comMgr");
            }

            // the value of the myaccounts lies on the app object's instance
            object[] accounts = appCom.get_Accounts(null);
            if (accounts == null)
            {
                return new ComMyAccountCollection(new IMetaFrameMyAccount2[0]);
            }
            else
            {
                IMetaFrameMyAccount2[] result = new IMetaFrameMyAccount2[accounts.Length];
                for (int i = 0; i < accounts.Length; i++)
                {
                    result[i] = (IMetaFrameMyAccount2)accounts[i];
                    comMgr.SetClientSecurity<IMetaFrameMyAccount2>(result[i]);
                }

                return new ComMyAccountCollection(result);
            }
        }

        /// <summary>
        /// Gets the user members of an application
        /// </summary>
        /// <param name="appUid">UID of the application that will have its users enumerated.</param>
        /// <returns>the my accounts object for the application.</returns>
        public ImaComAccountCollection GetAppAccounts(long appUid)
        {
            // Builds the request document. For UID 42 it reads
            // <ApplicationKeys><ApplicationKey><AppUID>42</AppUID></ApplicationKey></ApplicationKeys>,
            // indented.
            StringBuilder sb = new StringBuilder();
            TextWriter outputStream = new StringWriter(sb, CultureInfo.CurrentCulture);
            XmlTextWriter writer = new XmlTextWriter(outputStream);
            writer.Formatting = Formatting.Indented;

            writer.WriteStartDocument();

            writer.WriteStartElement("ApplicationKeys");

            writer.WriteStartElement("ApplicationKey");

            // The cast to ulong writes a negative UID as its unsigned value; for example, -1
            // becomes 18446744073709551615.
            writer.WriteElementString("AppUID", ((ulong)appUid).ToString(CultureInfo.CurrentCulture));

            writer.WriteEndElement();

            writer.WriteEndElement();

            writer.WriteEndDocument();

            // Closing the writer flushes every element into sb before sb is read below.
            writer.Close();

            List<WrapperTypes.Account> usersList;

            using (ComMgr comMgr = new ComMgr())
            {
                ObrotroIMACOM.IIMAApplication iApp = GetCom<ObrotroIMACOM.IIMAApplication, ObrotroIMACOM.CIMAApplicationClass>(comMgr);
                // The request goes as UTF-8 bytes. A failure here is not caught and propagates.
                // Only an empty result moves on to the CPS query.
                usersList = GetUsersFromXml(iApp.GetApplicationUsers(m_encoding.GetBytes(sb.ToString()), " ", " ", " "));

                if (usersList.Count == 0)
                {
                    //This result was empty, so try again with CPSSDK
                    try
                    {
                        ObrotroCPSCOM.ICPSApplication cApp = GetCom<ObrotroCPSCOM.ICPSApplication, ObrotroCPSCOM.CCPSApplicationClass>(comMgr);
                        // If the CPS query throws, the empty list from the first query is kept and
                        // the exception is only traced.
                        usersList = GetUsersFromXml(cApp.GetApplicationUsers(m_encoding.GetBytes(sb.ToString()), " ", " ", " "));
                    }
                    catch (Exception ex)
                    {
                        System.Diagnostics.Trace.WriteLine(ex);
                    }
                }
            }


            return new ImaComAccountCollection(usersList);
        }

        /// <summary>
        /// Gets the offline account over the PNA.
        /// </summary>
        /// <returns>the list of offline accounts.</returns>
        public ImaComAccountCollection GetOfflineAccounts()
        {
            XmlDocument xmlDoc;
            using (ComMgr comMgr = new ComMgr())
            {
                ObrotroRADECOM.IRADEFarm iFarm = this.GetCom<ObrotroRADECOM.IRADEFarm, ObrotroRADECOM.CRADEFarmClass>(comMgr);
                xmlDoc = LoadXml(iFarm.GetOfflineUsers(null, null, null));
            }
            XmlNodeList accounts = xmlDoc.SelectNodes("Accounts/Account");

            List<WrapperTypes.Account> users = new List<WrapperTypes.Account>(accounts.Count);

            foreach (XmlNode node in accounts)
            {
                WrapperTypes.Account user = new WrapperTypes.Account(node);
                // Same filter as GetUsersFromXml: accounts with no name are dropped, and each
                // account kept gets an authority from its own node.
                if (user.Name.Length != 0)
                {
                    user.AA = new AccountAuthority(node);
                    users.Add(user);
                }
            }

            return new ImaComAccountCollection(users);
        }

        #endregion

        /// <summary>
        /// Gets the streaming object for the farm.
        /// </summary>
        /// <param name="comMgr">com manager used to set the client identity of the com object.</param>
        /// <returns>the streaming object for the farm.</returns>
        public IMetaFrameStreaming GetStreaming(ComMgr comMgr)
        {
            if (comMgr == null)
            {
                throw new ArgumentNullException("comMgr");
            }
            return this.GetCom<IMetaFrameStreaming, MetaFrameStreamingClass>(comMgr);
        }

        /// <summary>
        /// Creates a new application com object off the parent MF folder.
        /// </summary>
        /// <param name="objectType">the type of application to create, supported value are:
        /// mfObjPublishedApplication
        /// mfObjContentApplication
        /// </param>
        /// <param name="protocols">list of protocols/ICA packages to attach to the new app.</param>
        /// <param name="folderDN">parent folder that the new app will be created in.</param>
        /// <param name="comMgr">COM manager.</param>
        /// <returns>a new com object.</returns>
        public IMetaFrameApplication6 CreateNewAppCom(MetaFrameObjectType objectType, ReadOnlyCollection<MetaFrameAppProtocol> protocols, string folderDN, ComMgr comMgr)
        {
            if (comMgr == null)
            {
                throw new ArgumentNullException("comMgr");
            }

            if (String.IsNullOrEmpty(folderDN))
            {
                throw new ArgumentNullException("folderDN");
            }

            IMetaFrameFarm7 farm = this.GetFarmCom(comMgr);
            object[] oProts = null;
            // A null protocol list reaches AddAppEx as null, not as an empty array.
            if (protocols != null)
            {
                oProts = new object[protocols.Count];

                for (int i = 0; i < protocols.Count; i++)
                {
                    // Copied into object[] because AddAppEx takes an object array.
                    oProts[i] = protocols[i];
                }
            }
            IMetaFrameApplication6 newApp = (IMetaFrameApplication6)farm.AddAppEx(objectType, oProts);
            comMgr.SetClientSecurity<IMetaFrameApplication6>(newApp);

            // this needs to happen before other members are set, but after creation of the app.
            newApp.ParentFolderDN = folderDN;

            return newApp;
        }

        /// <summary>
        /// Gets the servers the application is published to.
        /// </summary>
        /// <param name="uid">UID of the application whose server list we want.</param>
        /// <returns>the list of IMA application bindings.</returns>
        public ImaComAppServerBindingCollection GetServersForApp(long uid)
        {
            if (uid == 0 || uid == UnitializedFarmUID)
            {
                throw new ArgumentException("UID is invalid", "uid");
            }

            System.Collections.Generic.List<ImaAppServerBinding> bindingsList;
            using (ComMgr comMgr = new ComMgr())
            {
                ObrotroCPSCOM.ICPSApplication iApp = GetCom<ObrotroCPSCOM.ICPSApplication, ObrotroCPSCOM.CCPSApplicationClass>(comMgr);

                byte[] comApps = iApp.GetApplicationServers((ulong)uid);
                // An empty reply means no servers. The method returns early because LoadXml cannot
                // parse zero bytes. Returning inside the using still disposes comMgr.
                if (comApps.Length == 0)
                {
                    return new ImaComAppServerBindingCollection(new List<ImaAppServerBinding>(0));
                }
                else
                {
                    XmlDocument doc = LoadXml(comApps);
                    XmlNodeList servers = doc.SelectNodes("Servers/Server");

                    bindingsList = new System.Collections.Generic.List<ImaAppServerBinding>(servers.Count);
                    foreach (XmlNode serverNode in servers)
                    {
                        bindingsList.Add(new ImaAppServerBinding(uid, serverNode));
                    }
                }
            }
            return new ImaComAppServerBindingCollection(bindingsList);
        }

        #region Application Icons

        /// <summary>
        /// Creates a Application Icon com object
        /// </summary>
        /// <param name="comMgr">com manager used to set the client identity of the com object.</param>
        /// <returns>a new Com object for an application icon.</returns>
        public IMetaFrameIcon CreateIcon(ComMgr comMgr)
        {
            if (comMgr == null)
            {
                throw new ArgumentNullException("comMgr");
            }

            return this.GetCom<IMetaFrameIcon, MetaFrameIconClass>(comMgr);
        }

        #endregion

        #region Folders

        /// <summary>
        /// Gets a folder com object using a UID.
        /// </summary>
        /// <param name="comMgr">com manager used to set the client identity of the com object.</param>
        /// <param name="uid">UID of the folder that the com object will be bound to.</param>
        /// <returns>the new folder COM object, containing no data.</returns>
        /// <exception cref="System.Runtime.InteropServices.COMException">Thrown if the MF Com API returned an error to us.</exception>
        public IMetaFrameFolder6 GetFolderCom(ComMgr comMgr, long uid)
        {
            if (comMgr == null)
            {
                throw new ArgumentNullException("comMgr");
            }

            if (uid == 0 || uid == UnitializedFarmUID)
            {
                throw new ArgumentException("Invalid UID", "uid");
            }

            IMetaFrameFolder6 folder = this.GetCom<IMetaFrameFolder6, MetaFrameFolderClass>(comMgr);

            MetaFrameCOM.MetaFrameID id = (MetaFrameCOM.MetaFrameID)this.GetMetaFrameId(comMgr, uid);
            try
            {
                // An ArgumentException from the lookup becomes COMException -2147220889, the code
                // the other lookups use for not found.
                folder.InitByFolderID(id);
            }
            catch (ArgumentException ex)
            {
                System.Diagnostics.Trace.WriteLine(ex);
                throw new COMException("Folder not found:" + uid, -2147220889);
            }

            return folder;
        }

        /// <summary>
        /// Gets a folder com object by the folder DN.
        /// </summary>
        /// <param name="comMgr">com manager used to set the client identity of the com object.</param>
        /// <param name="folderDN">DN of the folder to get the com object for.</param>
        /// <param name="objectType">the type of folder to get.</param>
        /// <returns>the new folder com object.</returns>
        /// <exception cref="System.Runtime.InteropServices.COMException">Thrown if the MF Com API returned an error to us.</exception>
        public IMetaFrameFolder6 GetFolderCom(ComMgr comMgr, string folderDN, MetaFrameObjectType objectType)
        {
            if (comMgr == null)
            {
                throw new ArgumentNullException("comMgr");
            }

            if (String.IsNullOrEmpty(folderDN))
            {
                throw new ArgumentNullException("folderDN");
            }

            // Only mfObjNone is refused here. Every other value, including mfObjUnknown, goes to
            // Initialize.
            if (objectType == MetaFrameObjectType.mfObjNone)
            {
                throw new ArgumentException("Invalid folder type", "objectType");
            }

            IMetaFrameFolder6 folder = this.GetCom<IMetaFrameFolder6, MetaFrameFolderClass>(comMgr);
            try
            {
                folder.Initialize(objectType, folderDN);
            }
            catch (NotImplementedException exp)
            {
                // Hack around the crazy MF com object bug listed in MANUI-1045.
                throw new ArgumentException("Invalid folder type", "objectType", exp);
            }
            catch (COMException ex)
            {
                // These two codes become the shared not-found code -2147220889. Other codes are
                // rethrown unchanged.
                if (ex.ErrorCode == -2147418113 || ex.ErrorCode == -2147467259)
                {
                    System.Diagnostics.Trace.WriteLine(ex);
                    throw new COMException("Folder not found:" + folderDN, -2147220889);
                }
                else
                {
                    throw;
                }
            }
            return folder;
        }

        #endregion

        #region Admins and privs

        /// <summary>
        /// Creates an instance of the <see cref="IMetaFrameAdministrator4"/> COM interface that is loaded with the UID of the user.
        /// </summary>
        /// <param name="comMgr">COM manager.</param>
        /// <param name="aaType">the type of AA the admin exists in.</param>
        /// <param name="aaName">the name of the AA.</param>
        /// <param name="userType">the type of user we want to find, local or domain.</param>
        /// <param name="userName">the name of the user to bind to.</param>
        /// <returns>the com object that represents the user.</returns>
        /// <exception cref="ArgumentNullException">Thrown if a required parameter wasn't specified.</exception>
        public IMetaFrameAdministrator4 GetAdminCom(ComMgr comMgr, MFAccountAuthorityType aaType, string aaName, MetaFrameAccountType userType, string userName)
        {
            if (comMgr == null)
            {
                throw new ArgumentNullException("comMgr");
            }

            if (String.IsNullOrEmpty(aaName))
            {
                throw new ArgumentNullException("aaName");
            }

            if (String.IsNullOrEmpty(userName))
            {
                throw new ArgumentNullException("userName");
            }

            IMetaFrameAdministrator4 admin = this.GetCom<IMetaFrameAdministrator4, MetaFrameAdministratorClass>(comMgr);

            admin.Initialize(aaType, aaName, userType, userName);

            return admin;
        }

        /// <summary>
        /// Creates an instance of the <see cref="IMetaFrameAdministrator4"/> COM interface that is loaded with the UID of the user.  SHOULD NEVER BE USED OBJECTID IS BROKEN!!!!
        /// </summary>
        /// <param name="comMgr">COM manager.</param>
        /// <param name="uid">the UID of the user to get.</param>
        /// <returns>the com object that represents the user.</returns>
        /// <exception cref="ArgumentNullException">Thrown if a required parameter wasn't specified.</exception>
        public IMetaFrameAdministrator4 GetAdminCom(ComMgr comMgr, long uid)
        {
            if (comMgr == null)
            {
                throw new ArgumentNullException("comMgr");
            }

            if (uid == 0)
            {
                throw new ArgumentException("uid can't be zero");
            }

            IMetaFrameAdministrator4 admin = this.GetCom<IMetaFrameAdministrator4, MetaFrameAdministratorClass>(comMgr);

            // InitEx takes its argument as a ref object, so the UID is boxed into a local first.
            object id = uid;

            admin.InitEx(ref id);

            return admin;
        }

        /// <summary>
        /// Gets the UID for a MetaFrame admin.
        /// </summary>
        /// <param name="comMgr">COM manager.</param>
        /// <param name="admin">the MF admin to lookup.</param>
        /// <returns>the MetaFrame admin Uid.</returns>
        public long GetUidFromAdmin(ComMgr comMgr, IMetaFrameAdministrator4 admin)
        {
            if (comMgr == null)
            {
                throw new ArgumentNullException("comMgr");
            }

            if (admin == null)
            {
                throw new ArgumentNullException("admin");
            }

            MetaFrameCOM.IMetaFrameID id = admin.AdminID;
            // The id object is secured before ID64 is read from it.
            comMgr.SetClientSecurity<MetaFrameCOM.IMetaFrameID>(id);

            return id.ID64;
        }

        /// <summary>
        /// Gets a new admin com off the parent farm object.
        /// </summary>
        /// <param name="comMgr">COM manager.</param>
        /// <returns>the COM object for the new admin.</returns>
        /// <exception cref="ArgumentNullException">Thrown if a required parameter wasn't specified.</exception>
        public IMetaFrameAdministrator4 CreateNewAdmin(ComMgr comMgr)
        {
            if (comMgr == null)
            {
                throw new ArgumentNullException("comMgr");
            }

            IMetaFrameFarm7 farm = this.GetFarmCom(comMgr);

            IMetaFrameAdministrator4 adminCom = farm.AddAdmin4();

            comMgr.SetClientSecurity<IMetaFrameAdministrator4>(adminCom);

            return adminCom;
        }

        /// <summary>
        /// Creates an instance of the <see cref="IMetaFramePrivileges4"/> COM interface that is NOT loaded.
        /// </summary>
        /// <param name="comMgr">COM manager.</param>
        /// <returns>the Privilege COM interface that is NOT loaded.</returns>
        /// <exception cref="System.Runtime.InteropServices.COMException">Thrown if the MF Com API returned an error to us.</exception>
        /// <exception cref="ArgumentNullException">Thrown if a required parameter wasn't specified.</exception>
        public IMetaFramePrivileges4 GetPrivilegesCom(ComMgr comMgr)
        {
            if (comMgr == null)
            {
                throw new ArgumentNullException("comMgr");
            }

            IMetaFramePrivileges4 privsCom = this.GetCom<IMetaFramePrivileges4, MetaFramePrivilegesClass>(comMgr);
            comMgr.SetClientSecurity<IMetaFramePrivileges4>(privsCom);

            return privsCom;
        }

        /// <summary>
        /// Creates an instance of the IMetaFramePrivileges4 COM interface that is bound and PARTIALLY loaded for the admin.
        /// </summary>
        /// <param name="comMgr">COM manager.</param>
        /// <param name="admin">admin whose privs object will be used to create the new interface.</param>
        /// <returns>the Privilege interface that is PARTIALLY loaded.</returns>
        /// <exception cref="System.Runtime.InteropServices.COMException">Thrown if the MF Com API returned an error to us.</exception>
        /// <exception cref="ArgumentNullException">Thrown if a required parameter wasn't specified.</exception>
        public IMetaFramePrivileges4 GetPrivilegesCom(ComMgr comMgr, IMetaFrameAdministrator4 admin)
        {
            if (comMgr == null)
            {
                throw new ArgumentNullException("comMgr");
            }

            if (admin == null)
            {
                throw new ArgumentNullException("admin");
            }

            IMetaFramePrivileges4 privsCom = admin.Privileges4;
            comMgr.SetClientSecurity<IMetaFramePrivileges4>(privsCom);

            return privsCom;
        }

        /// <summary>
        /// Creates an instance of the IMetaFramePrivileges4 COM interface that is bound and PARTIALLY loaded for the folder + admin.
        /// </summary>
        /// <param name="comMgr">COM manager.</param>
        /// <param name="admin">admin whose privs object will be used to create the new interface.</param>
        /// <param name="folder">the folder whose privs we'll be getting.</param>
        /// <returns>the Privilege interface that is PARTIALLY LOADED.</returns>
        /// <exception cref="System.Runtime.InteropServices.COMException">Thrown if the MF Com API returned an error to us.</exception>
        /// <exception cref="ArgumentNullException">Thrown if a required parameter wasn't specified.</exception>
        public IMetaFramePrivileges4 GetPrivilegesCom(ComMgr comMgr, IMetaFrameAdministrator4 admin, IMetaFrameFolder6 folder)
        {
            if (comMgr == null)
            {
                throw new ArgumentNullException("comMgr");
            }

            if (admin == null)
            {
                throw new ArgumentNullException("admin");
            }

            if (folder == null)
            {
                throw new ArgumentNullException("folder");
            }

            IMetaFramePrivileges4 privsCom = folder.get_Privs4ByObject(admin);
            comMgr.SetClientSecurity<IMetaFramePrivileges4>(privsCom);

            return privsCom;
        }

        /// <summary>
        /// Gets the folders that a user has the right to manage.
        /// </summary>
        /// <param name="comMgr">COM manager.</param>
        /// <param name="admin">Admin to get the folders for.</param>
        /// <returns>the collection of folders for the admin.</returns>
        /// <exception cref="System.Runtime.InteropServices.COMException">Thrown if the MF Com API returned an error to us.</exception>
        /// <exception cref="ArgumentNullException">Thrown if a required parameter wasn't specified.</exception>
        public ComFolderCollection GetFoldersForAdmin(ComMgr comMgr, IMetaFrameAdministrator4 admin)
        {
            if (comMgr == null)
            {
                throw new ArgumentNullException("comMgr");
            }

            if (admin == null)
            {
                throw new ArgumentNullException("admin");
            }

            IMetaFrameFolders2 folders = admin.Folders;

            return new ComFolderCollection(comMgr.SetSecurityForList<IMetaFrameFolders2, IMetaFrameFolder6>(folders));
        }

        /// <summary>
        /// Gets the admins for a folder.
        /// </summary>
        /// <param name="comMgr">COM manager.</param>
        /// <param name="folderUid">the folder uid whose admins would be looked up.</param>
        /// <returns>a collection of COM objects that represent the admins.</returns>
        /// <exception cref="System.Runtime.InteropServices.COMException">Thrown if the MF Com API returned an error to us.</exception>
        /// <exception cref="ArgumentNullException">Thrown if a required parameter wasn't specified.</exception>
        public ComAdministratorCollection GetAdminsForFolder(ComMgr comMgr, long folderUid)
        {
            if (comMgr == null)
            {
                throw new ArgumentNullException("comMgr");
            }

            if (folderUid == 0 || folderUid == UnitializedFarmUID)
            {
                throw new ArgumentException("Invalid folder UID", "folderUid");
            }

            IMetaFrameFolder6 folder = this.GetFolderCom(comMgr, folderUid);

            IMetaFrameAdministrators administrators = folder.Admins;

            return new ComAdministratorCollection(comMgr.SetSecurityForList<IMetaFrameAdministrators, IMetaFrameAdministrator4>(administrators));
        }

        /// <summary>
        /// Gets the admins for a folder
        /// </summary>
        /// <param name="comMgr">COM manager.</param>
        /// <param name="folderDN">the folder dn whose admins would be looked up.</param>
        /// <returns>a collection of COM objects that represent the admins.</returns>
        /// <exception cref="System.Runtime.InteropServices.COMException">Thrown if the MF Com API returned an error to us.</exception>
        /// <exception cref="ArgumentNullException">Thrown if a required parameter wasn't specified.</exception>
        public ComAdministratorCollection GetAdminsForFolder(ComMgr comMgr, string folderDN)
        {
            if (comMgr == null)
            {
                throw new ArgumentNullException("comMgr");
            }

            if (String.IsNullOrEmpty(folderDN))
            {
                throw new ArgumentNullException("folderDN");
            }

            // mfObjUnknown passes GetFolderCom's type check, which refuses only mfObjNone.
            IMetaFrameFolder6 folder = this.GetFolderCom(comMgr, folderDN, MetaFrameObjectType.mfObjUnknown);

            IMetaFrameAdministrators administrators = folder.Admins;

            return new ComAdministratorCollection(comMgr.SetSecurityForList<IMetaFrameAdministrators, IMetaFrameAdministrator4>(administrators));
        }

        /// <summary>
        /// Gets the admins for a farm.
        /// </summary>
        /// <param name="comMgr">COM manager.</param>
        /// <returns>the collection of admins for the farm.</returns>
        /// <exception cref="System.Runtime.InteropServices.COMException">Thrown if the MF Com API returned an error to us.</exception>
        /// <exception cref="ArgumentNullException">Thrown if a required parameter wasn't specified.</exception>
        public ComAdministratorCollection GetAdminsForFarm(ComMgr comMgr)
        {
            if (comMgr == null)
            {
                throw new ArgumentNullException("comMgr");
            }

            IMetaFrameFarm7 farm = this.GetFarmCom(comMgr);

            IMetaFrameAdministrators administrators = farm.Admins;

            return new ComAdministratorCollection(comMgr.SetSecurityForList<IMetaFrameAdministrators, IMetaFrameAdministrator4>(administrators));
        }

        /// <summary>
        /// Gets the farm's account authorities
        /// </summary>
        /// <param name="comMgr">COM manager.</param>
        /// <returns>the collection of farm account authorities.</returns>
        /// <exception cref="System.Runtime.InteropServices.COMException">Thrown if the MF Com API returned an error to us.</exception>
        /// <exception cref="ArgumentNullException">Thrown if a required parameter wasn't specified.</exception>
        public ComAccountAuthorityCollection GetAccountAuthorities(ComMgr comMgr)
        {
            if (comMgr == null)
            {
                throw new ArgumentNullException("comMgr");
            }

            IMetaFrameFarm7 farm = this.GetFarmCom(comMgr);

            IMetaFrameAcctAuths accountAuthorities = farm.AccountAuthorities;

            return new ComAccountAuthorityCollection(comMgr.SetSecurityForList<IMetaFrameAcctAuths, IMetaFrameAccountAuthority3>(accountAuthorities));
        }

        /// <summary>
        /// Gets a MetaFrame account authority com object.
        /// </summary>
        /// <param name="comMgr">COM manager.</param>
        /// <param name="aaName">the name of the AA to get the COM object for, USE ONLY NETBIOS NAME!!!!</param>
        /// <param name="aaType">the type of AA to look for.</param>
        /// <returns>the COM object for the MetaFrame account authority.</returns>
        /// <exception cref="System.Runtime.InteropServices.COMException">Thrown if the MF Com API returned an error to us.</exception>
        /// <exception cref="ArgumentNullException">Thrown if a required parameter wasn't specified.</exception>
        /// <exception cref="ArgumentException">Thrown if a specified parameter is invalid.</exception>
        public IMetaFrameAccountAuthority3 GetAccountAuthority(ComMgr comMgr, string aaName, MFAccountAuthorityType aaType)
        {
            if (comMgr == null)
            {
                throw new ArgumentNullException("comMgr");
            }

            if (String.IsNullOrEmpty(aaName))
            {
                throw new ArgumentException("aaName");
            }

            IMetaFrameAccountAuthority3 retVal = this.GetCom<IMetaFrameAccountAuthority3, MetaFrameAccountAuthorityClass>(comMgr);

            retVal.Initialize(aaType, aaName);

            return retVal;
        }

        /// <summary>
        /// Gets the users for an application by the application UID.
        /// </summary>
        /// <param name="comMgr">COM manager.</param>
        /// <param name="appUid">the application UID to get the users for.</param>
        /// <returns>the collection of com objects that represent users.</returns>
        /// <exception cref="System.Runtime.InteropServices.COMException">Thrown if the MF Com API returned an error to us.</exception>
        /// <exception cref="System.ArgumentNullException">Thrown if a required parameter wasn't specified.</exception>
        /// <exception cref="System.ArgumentException">Thrown if a specified parameter is invalid.</exception>
        /// <exception cref="System.Runtime.InteropServices.COMException">Thrown if the application isn't found, with error code O -2147220889.</exception>
        public ComUserCollection GetUsersForAppByUid(ComMgr comMgr, long appUid)
        {
            if (comMgr == null)
            {
                throw new ArgumentNullException("comMgr");
            }

            if (appUid == 0 || appUid == UnitializedFarmUID)
            {
                throw new ArgumentException("Invalid UID", "appUid");
            }

            // GetAppComByUid loads the application data before Users is read. A missing
            // application throws COMException -2147220889.
            IMetaFrameApplication6 appCom = this.GetAppComByUid(comMgr, appUid);

            IMetaFrameUsers users = appCom.Users;

            return new ComUserCollection(comMgr.SetSecurityForList<IMetaFrameUsers, IMetaFrameUser6>(users));
        }

        /// <summary>
        /// Gets the list of users that are a member of a group.  Akin to IMetaFrameGroup2.Users wrapper.
        /// </summary>
        /// <param name="comMgr">COM manager.</param>
        /// <param name="grp">parent group object that holds the users.</param>
        /// <returns>a collection of user objects.</returns>
        /// <exception cref="System.Runtime.InteropServices.COMException">Thrown if the MF Com API returned an error to us.</exception>
        /// <exception cref="System.ArgumentNullException">Thrown if a required parameter wasn't specified.</exception>
        public ComUserCollection GetUsersForGroup(ComMgr comMgr, IMetaFrameGroup6 grp)
        {
            if (comMgr == null)
            {
                throw new ArgumentNullException("comMgr");
            }

            if (grp == null)
            {
                throw new ArgumentNullException("grp");
            }

            IMetaFrameUsers users = grp.Users;

            return new ComUserCollection(comMgr.SetSecurityForList<IMetaFrameUsers, IMetaFrameUser6>(users));
        }

        /// <summary>
        /// Gets the groups for an application by the application UID. (looks up the MF COM objects off the farm instance)
        /// </summary>
        /// <param name="comMgr">COM manager.</param>
        /// <param name="appUid">the application UID to get the users for.</param>
        /// <returns>the collection of com objects that represent users.</returns>
        /// <exception cref="ArgumentException">Thrown if a specified parameter is invalid.</exception>
        /// <exception cref="ArgumentNullException">Thrown if a required parameter wasn't specified.</exception>
        /// <exception cref="COMException">Thrown if the MF Com API returned an error to us.</exception>
        public ComGroupCollection GetGroupsForAppByUid(ComMgr comMgr, long appUid)
        {
            if (comMgr == null)
            {
                throw new ArgumentNullException("comMgr");
            }

            if (appUid == 0 || appUid == UnitializedFarmUID)
            {
                throw new ArgumentException("Invalid UID", "appUid");
            }

            IMetaFrameApplication6 appCom = this.GetAppComByUid(comMgr, appUid);

            IMetaFrameGroups groups = appCom.Groups;

            return new ComGroupCollection(comMgr.SetSecurityForList<IMetaFrameGroups, IMetaFrameGroup6>(groups));
        }

        #endregion

        #region Credential methods

        /// <summary>
        /// Gets a new credentials object off the application parent.
        /// </summary>
        /// <param name="comMgr">COM manager.</param>
        /// <returns>the new credentials object </returns>
        /// <exception cref="System.ArgumentNullException">Thrown if a required parameter wasn't specified.</exception>
        public MetaFrameCredential CreateNewCredentials(ComMgr comMgr)
        {
            if (comMgr == null)
            {
                throw new ArgumentNullException("comMgr");
            }

            // this is not thread safe, but MF is not thread safe to begin with...and ComMgr isn't exposed on the com factory so everything is done with the same instance.
            return (MetaFrameCredential)this.GetCom<IMetaFrameCredential, MetaFrameCredentialClass>(comMgr);
        }

        #endregion

        /// <summary>
        /// Gets the LEs from a farm object interface
        /// </summary>
        /// <param name="comMgr">COM manager.</param>
        /// <returns>the Collection of LEs.</returns>
        /// <exception cref="System.ArgumentNullException">Thrown if a required parameter wasn't specified.</exception>
        public ComLoadEvaluatorCollection GetFarmLoadEvaluators(ComMgr comMgr)
        {
            if (comMgr == null)
            {
                throw new ArgumentNullException("comMgr");
            }

            IMetaFrameFarm7 farm = this.GetFarmCom(comMgr);

            IMetaFrameLoadEvaluators les = farm.LoadEvaluators;

            return new ComLoadEvaluatorCollection(comMgr.SetSecurityForList<IMetaFrameLoadEvaluators, IMetaFrameLoadEvaluator>(les));
        }

        /// <summary>
        /// Gets an LE by name
        /// </summary>
        /// <param name="comMgr">COM manager.</param>
        /// <param name="name">name of the LE to look for.</param>
        /// <returns>Com object that represents a given LE.</returns>
        /// <exception cref="System.Runtime.InteropServices.COMException">Thrown if the MF Com API returned an error to us.</exception>
        /// <exception cref="System.ArgumentNullException">Thrown if a required parameter wasn't specified.</exception>
        public IMetaFrameLoadEvaluator GetLoadEvaluator(ComMgr comMgr, string name)
        {
            if (comMgr == null)
            {
                throw new ArgumentNullException("comMgr");
            }

            if (String.IsNullOrEmpty(name))
            {
                throw new ArgumentNullException("name");
            }

            try
            {
                IMetaFrameLoadEvaluator le = this.GetCom<IMetaFrameLoadEvaluator, MetaFrameLoadEvaluatorClass>(comMgr);

                // The name must be set before LoadData, which loads the evaluator with that name.
                le.LEName = name;

                le.LoadData((int)MetaFrameLoadEvaluatorLoadLevel.mfLEAll);

                return le;
            }
            catch (COMException cEx)
            {
                // With this code the method returns null instead of throwing. Because GetCom is
                // inside the try, the same code raised during object creation also gives null.
                if (cEx.ErrorCode == -2147220904)
                {
                    System.Diagnostics.Trace.WriteLine(cEx);

                    return null;
                }
                else
                {
                    // if the error wasn't each of the expected errors, then propagate it to the caller.
                    throw;
                }
            }
        }

        /// <summary>
        /// Gets a Com object for an LE by UID
        /// </summary>
        /// <param name="comMgr">COM manager.</param>
        /// <param name="uid">UID of the LE to get the com object for.</param>
        /// <returns>the com object for the requested LE.</returns>
        /// <exception cref="System.ArgumentException">Thrown when a specified parameter is invalid.</exception>
        /// <exception cref="System.Runtime.InteropServices.COMException">Thrown if the MF COM API returned an error to us.</exception>
        /// <exception cref="System.ArgumentNullException">Thrown if a required parameter wasn't specified.</exception>
        public IMetaFrameLoadEvaluator GetLoadEvaluator(ComMgr comMgr, long uid)
        {
            if (comMgr == null)
            {
                throw new ArgumentNullException("comMgr");
            }

            if (uid == 0 || uid == UnitializedFarmUID)
            {
                throw new ArgumentException("Invalid UID", "uid");
            }

            try
            {
                IMetaFrameLoadEvaluator le = this.GetCom<IMetaFrameLoadEvaluator, MetaFrameLoadEvaluatorClass>(comMgr);

                // The UID must be set before LoadData, which loads the evaluator with that id.
                le.ID64 = uid;

                le.LoadData((int)MetaFrameLoadEvaluatorLoadLevel.mfLEAll);

                return le;
            }
            catch (COMException cEx)
            {
                // These two codes give null. Every other COM code propagates.
                if (cEx.ErrorCode == -2147418113 || cEx.ErrorCode == -2147467259)
                {
                    System.Diagnostics.Trace.WriteLine(cEx);

                    return null;
                }
                else
                {
                    // if the error wasn't each of the expected errors, then propagate it to the caller.
                    throw;
                }
            }
            catch (ArgumentException argEx)
            {
                // Rethrown against the uid parameter, with the original exception kept as the
                // inner exception.
                System.Diagnostics.Trace.WriteLine(argEx);
                throw new ArgumentException("Invalid UID", "uid", argEx);
            }
        }

        /// <summary>
        /// Gets the LE attached to a selected server object.
        /// </summary>
        /// <param name="comMgr">COM manager.</param>
        /// <param name="serverName">the server name to get the LE for.</param>
        /// <returns>com object of the attached LE, NULL if there's no LE attahced, an exception is thrown if the LE isn't found.</returns>
        /// <exception cref="System.ArgumentNullException">Thrown if a required parameter wasn't specified.</exception>
        public IMetaFrameLoadEvaluator GetAttachedLoadEvaluator(ComMgr comMgr, string serverName)
        {
            if (comMgr == null)
            {
                throw new ArgumentNullException("comMgr");
            }

            if (String.IsNullOrEmpty(serverName))
            {
                throw new ArgumentNullException("serverName");
            }

            IMetaFrameServer6 serverCom = this.GetServerCom(comMgr, serverName);

            // A null AttachedLE means no evaluator is attached, and null is returned. Security is
            // set, and data loaded, only on a non-null object.
            IMetaFrameLoadEvaluator le = (IMetaFrameLoadEvaluator)(serverCom.AttachedLE);
            if (le == null)
            {
                return null;
            }
            else
            {
                comMgr.SetClientSecurity<IMetaFrameLoadEvaluator>(le);
                le.LoadData((int)MetaFrameLoadEvaluatorLoadLevel.mfLEAll);

                return le;
            }
        }

        /// <summary>
        /// Gets the LE attached to a selected binding object.
        /// </summary>
        /// <param name="comMgr">COM manager.</param>
        /// <param name="binding">the app server binidng to get the LE for.</param>
        /// <returns>com object of the attached LE, NULL if there's no LE attahced, an exception is thrown if the LE isn't found.</returns>
        /// <exception cref="System.ArgumentNullException">Thrown if a required parameter wasn't specified.</exception>
        public IMetaFrameLoadEvaluator GetAttachedLoadEvaluator(ComMgr comMgr, IMetaFrameAppSrvBinding2 binding)
        {
            if (comMgr == null)
            {
                throw new ArgumentNullException("comMgr");
            }

            if (binding == null)
            {
                throw new ArgumentNullException("binding");
            }

            // Null passes straight through to the caller. A non-null evaluator is secured and then
            // loaded with all data.
            IMetaFrameLoadEvaluator le = binding.AttachedLE;
            if (le != null)
            {
                comMgr.SetClientSecurity<IMetaFrameLoadEvaluator>(le);
                le.LoadData((int)MetaFrameLoadEvaluatorLoadLevel.mfLEAll);
            }

            return le;
        }

        /// <summary>
        /// Returns a collection of server + LE pairs
        /// </summary>
        /// <param name="comMgr">COM manager.</param>
        /// <param name="applicationUid">uid of the app that we want the attached LEs for.</param>
        /// <returns>a list of server le pairs for an app.</returns>
        /// <exception cref="System.ArgumentNullException">Thrown if a required parameter wasn't specified.</exception>
        /// <exception cref="System.ArgumentException">Thrown if a specified parameter was invalid.</exception>
        public ServerLEPairCollection GetAllAttachedLoadEvaluators(ComMgr comMgr, long applicationUid)
        {
            if (comMgr == null)
            {
                throw new ArgumentNullException("comMgr");
            }

            // Only zero is checked here; the value goes to QueryServers as an unchecked UInt64.
            if (applicationUid == 0)
            {
                throw new ArgumentException("applicationUid is zero");
            }

            ObrotroCPSCOM.ICPSLoadManager loadManager = this.GetCom<ObrotroCPSCOM.ICPSLoadManager, ObrotroCPSCOM.CCPSLoadManagerClass>(comMgr);
            byte[] result = loadManager.QueryServers((ulong)applicationUid);
            List<ServerLEPair> pairs = new System.Collections.Generic.List<ServerLEPair>();

            // An empty reply returns an empty collection before LoadXml, which would reject zero
            // bytes.
            if (result.Length == 0)
            {
                return new ServerLEPairCollection(pairs);
            }

            XmlDocument doc = LoadXml(result);
            XmlNodeList nodes = doc.SelectNodes("Servers/Server");
            foreach (XmlNode node in nodes)
            {
                ServerLEPair pair = new ServerLEPair(node);
                pairs.Add(pair);
            }

            return new ServerLEPairCollection(pairs);
        }

        /// <summary>
        /// Attaches an LE to a server from an app com object.
        /// </summary>
        /// <param name="appCom">com object that we are attaching the LE to.</param>
        /// <param name="serverName">name of the server we will attach the LE to.</param>
        /// <param name="evaluatorUid">UID of the LE that we want to attach.</param>
        /// <exception cref="ArgumentException">Thrown if a specified parameter was invalid.</exception>
        /// <exception cref="COMException">Thrown if the MF COM API returned an error to us.</exception>
        /// <exception cref="ArgumentNullException">Thrown if a required parameter wasn't specified.</exception>
        public void AttachLoadEvaluator(IMetaFrameApplication6 appCom, string serverName, long evaluatorUid)
        {
            if (appCom == null)
            {
                throw new ArgumentNullException("appCom");
            }

            if (String.IsNullOrEmpty(serverName))
            {
                throw new ArgumentNullException("serverName");
            }

            // Only UnitializedFarmUID is refused here; zero is passed through to the call.
            if (evaluatorUid == UnitializedFarmUID)
            {
                throw new ArgumentException("Invalid UID", "evaluatorUid");
            }

            // MF35HotfixChange - attach LEs via API not internal MF methods.
            object serverNameObj = serverName;
            // AttachLEByID64 takes the server name as a ref object, so it is boxed into a local
            // first. Anything the call writes back does not reach the caller's string.
            appCom.AttachLEByID64(evaluatorUid, ref serverNameObj);
        }

        /// <summary>
        /// Attaches an LE to a server.
        /// </summary>
        /// <param name="comMgr">COM manager.</param>
        /// <param name="evaluatorUid">UID of the evaluator to attach.</param>
        /// <param name="applicationUid">UID of the application which we're looking for attached LEs for.</param>
        /// <param name="serverUids">collection of UIDs of the servers to attach the LE to.</param>
        /// <exception cref="System.ArgumentNullException">Thrown if a required parameter wasn't specified.</exception>
        /// <exception cref="System.ArgumentException">Thrown if a specified parameter was invalid.</exception>
        public void AttachLoadEvaluator(ComMgr comMgr, long evaluatorUid, long applicationUid, IList<long> serverUids)
        {
            if (comMgr == null)
            {
                throw new ArgumentNullException("comMgr");
            }

            if (serverUids == null)
            {
                throw new ArgumentNullException("serverUids");
            }

            // An empty list is refused. The evaluator and application UIDs are passed on without
            // checks.
            if (serverUids.Count == 0)
            {
                throw new ArgumentException("serverUids is empty");
            }

            UInt64[] uint64serverUids = new UInt64[serverUids.Count];
            for (int i = 0; i < serverUids.Count; i++)
            {
                // Unchecked cast: negative UIDs keep their bit pattern as UInt64.
                uint64serverUids[i] = (UInt64)serverUids[i];
            }

            // MF35HotfixChange - attach LEs via API not internal MF methods.
            ObrotroCPSCOM.ICPSLoadManager loadManager = this.GetCom<ObrotroCPSCOM.ICPSLoadManager, ObrotroCPSCOM.CCPSLoadManagerClass>(comMgr);
            loadManager.AttachLoadEvaluator((UInt64)evaluatorUid, (UInt64)applicationUid, uint64serverUids);
        }

        #region App packages

        /// <summary>
        /// Gets the alternate packages for a streamed app com object
        /// </summary>
        /// <param name="comMgr">COM manager.</param>
        /// <param name="streamedAppCom">my streamed app com object.</param>
        /// <returns>a collection of alternate packages.</returns>
        /// <exception cref="System.ArgumentNullException">Thrown if a required parameter wasn't specified.</exception>
        public ComAppPackageCollection GetAlternatePackages(ComMgr comMgr, IMetaFrameStreamedApp streamedAppCom)
        {
            if (comMgr == null)
            {
                throw new ArgumentNullException("comMgr");
            }

            if (streamedAppCom == null)
            {
                throw new ArgumentNullException("streamedAppCom");
            }

            IMetaFrameAppPackages packages = streamedAppCom.AlternatePackages;

            return new ComAppPackageCollection(comMgr.SetSecurityForList<IMetaFrameAppPackages, IMetaFrameAppPackage>(packages));
        }

        /// <summary>
        /// Creates a collection that will be filled and form the alternate packages for a streamed app.
        /// </summary>
        /// <param name="comMgr">COM manager.</param>
        /// <returns>a new list</returns>
        /// <exception cref="System.ArgumentNullException">Thrown if a required parameter wasn't specified.</exception>
        public MetaFrameAppPackages CreateAlternatePackages(ComMgr comMgr)
        {
            if (comMgr == null)
            {
                throw new ArgumentNullException("comMgr");
            }

            return this.GetCom<MetaFrameAppPackages, MetaFrameAppPackagesClass>(comMgr);
        }

        /// <summary>
        /// Creates a new alt package com object.
        /// </summary>
        /// <param name="comMgr">COM manager.</param>
        /// <returns>the com object for the new package.</returns>
        /// <exception cref="System.ArgumentNullException">Thrown if a required parameter wasn't specified.</exception>
        public IMetaFrameAppPackage CreateAlternatePackage(ComMgr comMgr)
        {
            if (comMgr == null)
            {
                throw new ArgumentNullException("comMgr");
            }

            return this.GetCom<IMetaFrameAppPackage, MetaFrameAppPackageClass>(comMgr);
        }

        #endregion

        #region Server <-> App bindings

        /// <summary>
        /// Gets the server binding for an app by server and app UID.
        /// </summary>
        /// <param name="comMgr">COM manager.</param>
        /// <param name="appUid">uid of the app for the binding.</param>
        /// <param name="serverUid">uid of the server for the binding.</param>
        /// <returns>the com object that was requested.</returns>
        public IMetaFrameAppSrvBinding2 GetServerBindingForApp(ComMgr comMgr, long appUid, long serverUid)
        {
            if (comMgr == null)
            {
                throw new ArgumentNullException("comMgr");
            }

            if (appUid == 0 || appUid == UnitializedFarmUID)
            {
                throw new ArgumentException("Invalid UID", "appUid");
            }

            if (serverUid == 0 || serverUid == UnitializedFarmUID)
            {
                throw new ArgumentException("Invalid UID", "serverUid");
            }

            IMetaFrameAppSrvBinding2 binding = this.GetCom<IMetaFrameAppSrvBinding2, MetaFrameAppSrvBindingClass>(comMgr);

            // The server UID goes first and the application UID second, the reverse of this
            // method's parameter order.
            binding.InitializeByID64(serverUid, appUid);

            return binding;
        }

        /// <summary>
        /// Gets the server bindings for an application.
        /// </summary>
        /// <param name="comMgr">COM manager.</param>
        /// <param name="appCom">the application to get the bindings for.</param>
        /// <returns>the bindings for an app.</returns>
        public ComAppSrvBindingCollection GetServerBindingsForApp(ComMgr comMgr, IMetaFrameApplication6 appCom)
        {
            if (comMgr == null)
            {
                throw new ArgumentNullException("comMgr");
            }

            if (appCom == null)
            {
                throw new ArgumentNullException("appCom");
            }

            IMetaFrameAppSrvBindings bindings = appCom.ServerBindings;

            return new ComAppSrvBindingCollection(comMgr.SetSecurityForList<IMetaFrameAppSrvBindings, IMetaFrameAppSrvBinding2>(bindings));
        }

        #endregion

        #region ID methods

        /// <summary>
        /// Gets a com object for a given UID.
        /// </summary>
        /// <param name="comMgr">COM manager.</param>
        /// <param name="uid">uid to get the com object representation for.</param>
        /// <returns>a com object for the selected UID.</returns>
        public IMetaFrameID GetMetaFrameId(ComMgr comMgr, long uid)
        {
            if (comMgr == null)
            {
                throw new ArgumentNullException("comMgr");
            }

            if (uid == 0 || uid == UnitializedFarmUID)
            {
                throw new ArgumentException("Invalid UID", "appUid");
            }

            IMetaFrameID appId = this.GetCom<IMetaFrameID, MetaFrameIDClass>(comMgr);

            appId.ID64 = uid;

            return appId;
        }

        /// <summary>
        /// Returns the IMetaFrameID for a server object.
        /// </summary>
        /// <param name="comMgr">COM manager.</param>
        /// <param name="bindingCom">server binding that we'll get the ID off of.</param>
        /// <returns>an IMetaFrameID interface that represents a server UID.</returns>
        public IMetaFrameID GetServerId(ComMgr comMgr, IMetaFrameAppSrvBinding2 bindingCom)
        {
            if (bindingCom == null)
            {
                throw new ArgumentNullException("bindingCom");
            }

            if (comMgr == null)
            {
                throw new ArgumentNullException("comMgr");
            }

            MetaFrameCOM.IMetaFrameID id = (MetaFrameCOM.IMetaFrameID)bindingCom.ServerID;
            comMgr.SetClientSecurity<MetaFrameCOM.IMetaFrameID>(id);

            return id;
        }

        /// <summary>
        /// Returns the IMetaFrameID for an app object.
        /// </summary>
        /// <param name="comMgr">COM manager.</param>
        /// <param name="appCom">the app COM object to get the ID for.</param>
        /// <returns>a MetaFrame ID for the specified app.</returns>
        public IMetaFrameID GetAppId(ComMgr comMgr, IMetaFrameApplication6 appCom)
        {
            if (appCom == null)
            {
                throw new ArgumentNullException("appCom");
            }

            if (comMgr == null)
            {
                throw new ArgumentNullException("comMgr");
            }

            MetaFrameCOM.IMetaFrameID id = appCom.AppID;
            comMgr.SetClientSecurity<MetaFrameCOM.IMetaFrameID>(id);

            return id;
        }

        /// <summary>
        /// Returns the IMetaFrameID for a server object.
        /// </summary>
        /// <param name="comMgr">COM manager.</param>
        /// <param name="serverCom">server com object to get the ID off of.</param>
        /// <returns>an IMetaFrameID interface that represents a server UID.</returns>
        public IMetaFrameID GetServerId(ComMgr comMgr, IMetaFrameServer6 serverCom)
        {
            if (serverCom == null)
            {
                throw new ArgumentNullException("serverCom");
            }

            if (comMgr == null)
            {
                throw new ArgumentNullException("comMgr");
            }

            MetaFrameCOM.IMetaFrameID id = serverCom.ServerID;
            comMgr.SetClientSecurity<MetaFrameCOM.IMetaFrameID>(id);

            return id;
        }

        #endregion

        #region Enumerate file system objects

        /// <summary>
        /// Gets a MF file object.
        /// </summary>
        /// <param name="comMgr">COM manager.</param>
        /// <param name="server">the server to enumerate the directory on.</param>
        /// <param name="path">the path to load, pass null for the default.</param>
        /// <returns>the MF file object, or null if the path doesn't exist.</returns>
        /// <exception cref="System.ArgumentNullException">Thrown if a required parameter wasn't specified.</exception>
        public IMetaFrameFile GetFile(ComMgr comMgr, string server, string path)
        {
            if (comMgr == null)
            {
                throw new ArgumentNullException("comMgr");
            }

            if (String.IsNullOrEmpty(server))
            {
                throw new ArgumentNullException("server");
            }

            // A null path is sent as an empty path rather than refused.
            if (path == null)
            {
                path = "";
            }

            IMetaFrameFile comFile = this.GetCom<IMetaFrameFile, MetaFrameFileClass>(comMgr);

            comFile.Initialize(MetaFrameObjectType.mfObjServer, server, path);
            try
            {
                comFile.LoadData(0);
            }
            catch (COMException ex)
            {
                // Only -2147220889 from LoadData gives null. Errors from Initialize are outside
                // the try and propagate.
                if (ex.ErrorCode == -2147220889)
                {
                    // The file wasn't found, this is a valid condition so just return null.
                    System.Diagnostics.Trace.WriteLine(ex);

                    return null;
                }
                else
                {
                    // Some other error was found, rethrow the exception so the caller can handle it correctly.
                    throw;
                }
            }

            return comFile;
        }

        /// <summary>
        /// Gets the children of a file or directory object and loads them from the MF API in one bulk call.
        /// </summary>
        /// <param name="comMgr">COM manager.</param>
        /// <param name="server">the server to enumerate the directory on.</param>
        /// <param name="path">the path to load, pass null for the default.</param>
        /// <returns>the collection of children for object.</returns>
        /// <exception cref="System.ArgumentNullException">Thrown if a required parameter wasn't specified.</exception>
        public ComFileCollection EnumerateDirectory(ComMgr comMgr, string server, string path)
        {
            // No argument checks of its own; GetFile makes them. A path that is not found returns
            // null, not an empty collection.
            IMetaFrameFile comFile = this.GetFile(comMgr, server, path);
            if (comFile == null)
            {
                return null;
            }

            IMetaFrameFiles children = comFile.Files;

            return new ComFileCollection(comMgr.SetSecurityForList<IMetaFrameFiles, IMetaFrameFile>(children));
        }

        #endregion

        #region IMA Configuration

        /// <summary>
        /// Gets an IMA configuration com object for the farm.
        /// </summary>
        /// <param name="comMgr">COM manager.</param>
        /// <returns>the IMA configuration com object.</returns>
        /// <summary>
        /// Creates a new (not yet saved) isolation environment in the given folder.
        /// </summary>
        public IMetaFrameAIE2 CreateIsolationEnvironment(ComMgr comMgr, string name, string parentFolderDN)
        {
            if (comMgr == null)
            {
                throw new ArgumentNullException("comMgr");
            }
            if (String.IsNullOrEmpty(name))
            {
                throw new ArgumentNullException("name");
            }
            if (String.IsNullOrEmpty(parentFolderDN))
            {
                throw new ArgumentNullException("parentFolderDN");
            }

            IMetaFrameAIE2 aie = this.GetCom<IMetaFrameAIE2, MetaFrameAIEClass>(comMgr);
            aie.AIEName = name;
            aie.ParentFolderDN = parentFolderDN;
            return aie;
        }

        /// <summary>Gets the id of an isolation environment (0 before it is saved).</summary>
        public IMetaFrameID GetIsolationEnvironmentUid(ComMgr comMgr, IMetaFrameAIE aie)
        {
            if (comMgr == null)
            {
                throw new ArgumentNullException("comMgr");
            }
            if (aie == null)
            {
                throw new ArgumentNullException("aie");
            }

            IMetaFrameID id = (IMetaFrameID)aie.AIEID;
            comMgr.SetClientSecurity<IMetaFrameID>(id);
            return id;
        }

        /// <summary>Gets the isolation environments directly in a folder.</summary>
        public ReadOnlyCollection<IMetaFrameAIE2> GetIsolationEnvironments(ComMgr comMgr, IMetaFrameFolder6 folder)
        {
            if (comMgr == null)
            {
                throw new ArgumentNullException("comMgr");
            }
            if (folder == null)
            {
                throw new ArgumentNullException("folder");
            }

            List<IMetaFrameAIE2> environments = new List<IMetaFrameAIE2>();
            foreach (object item in (System.Collections.IEnumerable)folder.IsolationEnvironments)
            {
                IMetaFrameAIE2 aie = (IMetaFrameAIE2)item;
                comMgr.SetClientSecurity<IMetaFrameAIE2>(aie);
                environments.Add(aie);
            }
            return new ReadOnlyCollection<IMetaFrameAIE2>(environments);
        }

        /// <summary>Gets the applications installed into an isolation environment.</summary>
        public ReadOnlyCollection<IMetaFrameAIEApp> GetIsolationEnvironmentApps(ComMgr comMgr, IMetaFrameAIE aie)
        {
            if (comMgr == null)
            {
                throw new ArgumentNullException("comMgr");
            }
            if (aie == null)
            {
                throw new ArgumentNullException("aie");
            }

            List<IMetaFrameAIEApp> apps = new List<IMetaFrameAIEApp>();
            foreach (object item in (System.Collections.IEnumerable)aie.Applications)
            {
                IMetaFrameAIEApp app = (IMetaFrameAIEApp)item;
                comMgr.SetClientSecurity<IMetaFrameAIEApp>(app);
                apps.Add(app);
            }
            return new ReadOnlyCollection<IMetaFrameAIEApp>(apps);
        }

        public IMetaFrameIMConfig GetIMConfig(ComMgr comMgr)
        {
            if (comMgr == null)
            {
                throw new ArgumentNullException("comMgr");
            }

            IMetaFrameIMConfig config = this.GetCom<IMetaFrameIMConfig, MetaFrameIMConfigClass>(comMgr);

            // Loaded with all configuration data before being returned.
            config.LoadData((int)MetaFrameIMConfigLoadLevel.mfIMConfigLoadAll);

            return config;
        }

        /// <summary>
        /// Gets the IMA applications for a farm.
        /// </summary>
        /// <param name="comMgr">COM manager.</param>
        /// <param name="config">the IMA configuration object off the MF farm to load the IMA apps for.</param>
        /// <returns>the collection of IMA apps interfaces, apps are enumerated already.</returns>
        public ComIMAppCollection GetIMApps(ComMgr comMgr, IMetaFrameIMConfig config)
        {
            if (comMgr == null)
            {
                throw new ArgumentNullException("comMgr");
            }

            if (config == null)
            {
                throw new ArgumentNullException("config");
            }

            MetaFrameCOM.IMetaFrameIMApps imApps = (MetaFrameCOM.IMetaFrameIMApps)config.Applications;
            comMgr.SetClientSecurity<MetaFrameCOM.IMetaFrameIMApps>(imApps);

            List<IMetaFrameIMApp> apps = new List<IMetaFrameIMApp>();

            // Items are read by index from 0 to Count - 1. Each is secured before LoadData at
            // app-ID level, so every returned object is loaded.
            for (int i = 0; i < imApps.Count; i++)
            {
                MetaFrameCOM.IMetaFrameIMApp imApp = (MetaFrameCOM.IMetaFrameIMApp)imApps[i];
                comMgr.SetClientSecurity<MetaFrameCOM.IMetaFrameIMApp>(imApp);

                imApp.LoadData((int)MetaFrameIMAppLoadLevel.mfIMAppAppID);

                apps.Add(imApp);
            }

            return new ComIMAppCollection(apps);
        }

        /// <summary>
        /// Gets a loaded IMA app object by the application UID.
        /// </summary>
        /// <param name="comMgr">COM manager.</param>
        /// <param name="appUid">UID of the application to get the IMA app for.</param>
        /// <returns>the loaded IMA app com object.</returns>
        /// <exception cref="System.ArgumentNullException">Thrown if a required parameter wasn't specified.</exception>
        /// <exception cref="System.ArgumentException">Thrown when a specified parameter is invalid.</exception>
        public IMetaFrameIMApp GetIMApp(ComMgr comMgr, long appUid)
        {
            if (comMgr == null)
            {
                throw new ArgumentNullException("comMgr");
            }

            if (appUid == 0 || appUid == UnitializedFarmUID)
            {
                throw new ArgumentException("Invalid UID", "appUid");
            }

            IMetaFrameIMApp imApp = this.GetCom<IMetaFrameIMApp, MetaFrameIMAppClass>(comMgr);

            // AppID must be set before LoadData, which loads the app with that id.
            imApp.AppID = this.GetMetaFrameId(comMgr, appUid);

            imApp.LoadData((int)MetaFrameIMAppLoadLevel.mfIMAppAppID);

            return imApp;
        }

        /// <summary>
        /// Gets the IMA packages for a farm.
        /// </summary>
        /// <param name="comMgr">COM manager.</param>
        /// <param name="config">the IMA configuration object off the MF farm to load the IMA packages for.</param>
        /// <returns>the collection of IMA package interfaces, packages are enumerated already.</returns>
        public ComIMPackageCollection GetIMPackages(ComMgr comMgr, IMetaFrameIMConfig config)
        {
            if (comMgr == null)
            {
                throw new ArgumentNullException("comMgr");
            }

            if (config == null)
            {
                throw new ArgumentNullException("config");
            }

            MetaFrameCOM.IMetaFrameIMPackages imPackages = (MetaFrameCOM.IMetaFrameIMPackages)config.Packages;
            comMgr.SetClientSecurity<MetaFrameCOM.IMetaFrameIMPackages>(imPackages);

            List<IMetaFrameIMPackage> packages = new List<IMetaFrameIMPackage>();

            // Same pattern as GetIMApps: each package is secured, then loaded at package-ID level,
            // before being added.
            for (int i = 0; i < imPackages.Count; i++)
            {
                MetaFrameCOM.IMetaFrameIMPackage imPackage = (MetaFrameCOM.IMetaFrameIMPackage)imPackages[i];
                comMgr.SetClientSecurity<MetaFrameCOM.IMetaFrameIMPackage>(imPackage);

                imPackage.LoadData((int)MetaFrameIMPackageLoadLevel.mfIMPkgPackageID);

                packages.Add(imPackage);
            }

            return new ComIMPackageCollection(packages);
        }

        /// <summary>
        /// Gets the default package for an IMA app object.
        /// </summary>
        /// <param name="comMgr">com manager used to set the client identity of the com object.</param>
        /// <param name="imApp">IMA app object that has already been enumerated and is attached to the farm.</param>
        /// <returns>an IMA package object for the default IMA package for an IMA app.</returns>
        public IMetaFrameIMPackage GetIMDefaultPackageForApp(ComMgr comMgr, IMetaFrameIMApp imApp)
        {
            if (comMgr == null)
            {
                throw new ArgumentNullException("comMgr");
            }

            if (imApp == null)
            {
                throw new ArgumentNullException("imApp");
            }

            MetaFrameCOM.IMetaFrameIMPackages packages = (MetaFrameCOM.IMetaFrameIMPackages)imApp.Packages;
            comMgr.SetClientSecurity<MetaFrameCOM.IMetaFrameIMPackages>(packages);

            // DefaultPackage is read as an unsigned 64-bit value and reinterpreted bit for bit as
            // long so it compares with ID64. For example, 0xFFFFFFFFFFFFFFFF becomes -1.
            long defaultPackageId = (long)(ulong)imApp.DefaultPackage;

            MetaFrameCOM.IMetaFrameIMPackage imPackage = null;
            MetaFrameCOM.IMetaFrameIMPackage firstPackage = null;

            for (int i = 0; i < packages.Count; i++)
            {
                MetaFrameCOM.IMetaFrameIMPackage comPackage = (MetaFrameCOM.IMetaFrameIMPackage)packages[i];
                comMgr.SetClientSecurity<MetaFrameCOM.IMetaFrameIMPackage>(comPackage);

                // A default id of 0 takes the package at index 0 and stops. Otherwise the first
                // package whose id matches wins. Ids are fetched one at a time, so this costs one
                // call per package until a match.
                if (defaultPackageId == 0 || this.GetIMPackageId(comMgr, comPackage).ID64 == defaultPackageId)
                {
                    // we've found the right package to use
                    imPackage = comPackage;

                    break;
                }
                else if (i == 0)
                {
                    // keep the first package in case there isn't really a default package defined
                    firstPackage = comPackage;
                }
            }

            // With no match, the first package is used. An empty collection leaves both variables
            // null, and the method returns null.
            if (imPackage == null)
            {
                // if there wasn't really a default defined, then use the first one
                imPackage = firstPackage;
            }

            if (imPackage != null)
            {
                // Only the chosen package is loaded, and only at package-ID level.
                imPackage.LoadData((int)MetaFrameIMPackageLoadLevel.mfIMPkgPackageID);
            }

            return imPackage;
        }

        /// <summary>
        /// Gets the IMA package groups for a farm.
        /// </summary>
        /// <param name="comMgr">COM manager.</param>
        /// <param name="config">the IMA configuration object off the MF farm to load the IMA packages for.</param>
        /// <returns>the collection of IMA app group interfaces, packages are enumerated already.</returns>
        public ComIMPackagesCollection GetIMPackageGroups(ComMgr comMgr, IMetaFrameIMConfig config)
        {
            if (comMgr == null)
            {
                throw new ArgumentNullException("comMgr");
            }

            if (config == null)
            {
                throw new ArgumentNullException("config");
            }

            MetaFrameCOM.IMetaFrameIMPackages imPackageGroups = (MetaFrameCOM.IMetaFrameIMPackages)config.PackageGroups;
            comMgr.SetClientSecurity<MetaFrameCOM.IMetaFrameIMPackages>(imPackageGroups);

            // load the package groups
            imPackageGroups.LoadData((int)MetaFrameIMPackageGroupsLoadLevel.mfIMPkgDisplayNames);

            List<IMetaFrameIMPackages> packageGroups = new List<IMetaFrameIMPackages>();

            // The group collection is loaded before Count is read. Each group is then secured and
            // loaded at display-name level.
            for (int i = 0; i < imPackageGroups.Count; i++)
            {
                MetaFrameCOM.IMetaFrameIMPackages imPackageGroup = (MetaFrameCOM.IMetaFrameIMPackages)imPackageGroups[i];
                comMgr.SetClientSecurity<MetaFrameCOM.IMetaFrameIMPackages>(imPackageGroup);

                imPackageGroup.LoadData((int)MetaFrameIMPackageGroupsLoadLevel.mfIMPkgDisplayNames);

                packageGroups.Add(imPackageGroup);
            }

            return new ComIMPackagesCollection(packageGroups);
        }

        /// <summary>
        /// Gets the collection of backup jobs loaded on the farm.
        /// </summary>
        /// <param name="comMgr">com manager used to set the client identity of the com object.</param>
        /// <param name="config">the IMA configuration object off the MF farm to load the IMA packages for.</param>
        /// <returns>the collection of jobs.</returns>
        public ComIMJobCollection GetIMJobs(ComMgr comMgr, IMetaFrameIMConfig config)
        {
            if (comMgr == null)
            {
                throw new ArgumentNullException("comMgr");
            }

            if (config == null)
            {
                throw new ArgumentNullException("config");
            }

            MetaFrameCOM.IMetaFrameIMJobs jobs = (MetaFrameCOM.IMetaFrameIMJobs)config.Jobs;
            return new ComIMJobCollection(comMgr.SetSecurityForList<MetaFrameCOM.IMetaFrameIMJobs, MetaFrameCOM.IMetaFrameIMJob>(jobs));
        }

        /// <summary>
        /// Gets the backup jobs for an app by app UID.
        /// </summary>
        /// <param name="comMgr">com manager used to set the client identity of the com object.</param>
        /// <param name="appUid">uid of the application to get the jobs for.</param>
        /// <returns>the collection of jobs for an app - empty if no jobs are found.</returns>
        /// <exception cref="System.ArgumentNullException">Thrown if a required parameter wasn't specified.</exception>
        /// <exception cref="System.ArgumentException">Thrown when a specified parameter is invalid.</exception>
        public ComIMJobCollection GetIMJobsForApp(ComMgr comMgr, long appUid)
        {
            if (comMgr == null)
            {
                throw new ArgumentNullException("comMgr");
            }

            if (appUid == 0 || appUid == UnitializedFarmUID)
            {
                throw new ArgumentException("Invalid UID", "appUid");
            }

            IMetaFrameApplication6 appCom = this.GetAppComByUid(comMgr, appUid);

            MetaFrameCOM.IMetaFrameIMJobs jobs = (MetaFrameCOM.IMetaFrameIMJobs)appCom.IMJobs;
            // A null IMJobs means no jobs are parented to the application and gives an empty
            // collection.
            if (jobs == null)
            {
                // no jobs are parented to the app
                return new ComIMJobCollection(new MetaFrameCOM.IMetaFrameIMJob[0]);
            }

            return new ComIMJobCollection(comMgr.SetSecurityForList<MetaFrameCOM.IMetaFrameIMJobs, MetaFrameCOM.IMetaFrameIMJob>(jobs));
        }

        /// <summary>
        /// Gets the server bindings for backup IMA job.
        /// </summary>
        /// <param name="comMgr">com manager used to set the client identity of the com object.</param>
        /// <param name="job">The job to fetch the bindings for.</param>
        /// <returns>the collection of binding objects for an IMA job.</returns>
        /// <exception cref="System.ArgumentNullException">Thrown if a required parameter wasn't specified.</exception>
        public ComIMPkgSrvBindingCollection GetIMPkgSrvBindings(ComMgr comMgr, IMetaFrameIMJob job)
        {
            if (comMgr == null)
            {
                throw new ArgumentNullException("comMgr");
            }

            if (job == null)
            {
                throw new ArgumentNullException("job");
            }

            MetaFrameCOM.IMetaFramePkgSrvBindings bindings = (MetaFrameCOM.IMetaFramePkgSrvBindings)job.Servers;

            return new ComIMPkgSrvBindingCollection(comMgr.SetSecurityForList<MetaFrameCOM.IMetaFramePkgSrvBindings, MetaFrameCOM.IMetaFramePkgSrvBinding>(bindings));
        }

        /// <summary>
        /// Gets the IMA packages for an IMA app.
        /// </summary>
        /// <param name="comMgr">com manager used to set the client identity of the com object.</param>
        /// <param name="imApp">IMA app object that has already been enumerated and is attached to the farm.</param>
        /// <returns>an IMA package object for the default IMA package for an IMA app.</returns>
        public ComIMPackageCollection GetIMPackagesForApp(ComMgr comMgr, MetaFrameIMApp imApp)
        {
            if (comMgr == null)
            {
                throw new ArgumentNullException("comMgr");
            }

            if (imApp == null)
            {
                throw new ArgumentNullException("imApp");
            }

            MetaFrameCOM.IMetaFrameIMPackages packages = (MetaFrameCOM.IMetaFrameIMPackages)imApp.Packages;
            comMgr.SetClientSecurity<MetaFrameCOM.IMetaFrameIMPackages>(packages);

            List<MetaFrameCOM.IMetaFrameIMPackage> packageCollection = new List<MetaFrameCOM.IMetaFrameIMPackage>();
            // Each package is secured and loaded at package-ID level before being added, so the
            // collection holds loaded objects.
            for (int i = 0; i < packages.Count; i++)
            {
                MetaFrameCOM.IMetaFrameIMPackage package = (MetaFrameCOM.IMetaFrameIMPackage)packages[i];
                comMgr.SetClientSecurity<MetaFrameCOM.IMetaFrameIMPackage>(package);
                
                package.LoadData((int)MetaFrameIMPackageLoadLevel.mfIMPkgPackageID);

                packageCollection.Add(package);
            }

            return new ComIMPackageCollection(packageCollection);
        }

        /// <summary>
        /// Creates an IMA job COm object
        /// </summary>
        /// <param name="comMgr">com manager used to set the client identity of the com object.</param>
        /// <param name="appUid">UID of the application the backup job should be bound to.</param>
        /// <param name="imPackageId">ID of the IMA package for the job.</param>
        /// <param name="imScheduledJobName">name to call the scheduled job.</param>
        /// <param name="imScheduleNow"><c>true</c> to schedule the backup job to run right away.</param>
        /// <param name="imScheduleLaterTime">time to run the backup job if imScheduledNow is false.</param>
        /// <param name="imDelayRebootUntilEnd"><c>true</c> to make sure that all servers are offline at the same time at the end of the IMA job.</param>
        /// <param name="imForceRebootAtEnd"><c>true</c> to make forcefully reboot the server bindings at the end of the IMA backup job.</param>
        /// <param name="serverUids">collection of servers that should be bound to the job.</param>
        /// <returns>a new com job object.</returns>
        public IMetaFrameIMJob CreateIMJob(ComMgr comMgr, long appUid, long imPackageId, string imScheduledJobName, bool imScheduleNow, DateTime imScheduleLaterTime, bool imDelayRebootUntilEnd, bool imForceRebootAtEnd, ReadOnlyCollection<long> serverUids)
        {
            if (comMgr == null)
            {
                throw new ArgumentNullException("comMgr");
            }

            if (String.IsNullOrEmpty(imScheduledJobName))
            {
                throw new ArgumentNullException("imScheduledJobName");
            }

            if (serverUids == null)
            {
                throw new ArgumentNullException("serverUids");
            }

            if (appUid == 0 || appUid == UnitializedFarmUID)
            {
                throw new ArgumentException("Invalid UID", "appUid");
            }

            if (imPackageId == 0 || imPackageId == UnitializedFarmUID)
            {
                throw new ArgumentException("Invalid UID", "imPackageId");
            }

            IMetaFrameIMJob job = this.GetCom<IMetaFrameIMJob, MetaFrameIMJobClass>(comMgr);

            // The package id is a separate COM object, secured by GetCom, that carries
            // imPackageId.
            MetaFrameCOM.MetaFrameID id = this.GetCom<MetaFrameCOM.MetaFrameID, MetaFrameCOM.MetaFrameIDClass>(comMgr);
            id.ID64 = imPackageId;

            List<object> serverValues = new List<object>();

            // Each UID is boxed into an object because Servers takes an object array. An empty
            // server list is accepted.
            foreach (long serverUid in serverUids)
            {
                serverValues.Add(serverUid);
            }

            job.Servers = serverValues.ToArray();
            job.Package = id;
            job.name = imScheduledJobName;
            // The COM flags take ints, so true goes as 1 and false as 0.
            job.StartNow = imScheduleNow ? 1 : 0;

            IMetaFrameTime2 time = this.GetCom<IMetaFrameTime2, MetaFrameTimeClass>(comMgr);

            // When scheduling now, the local clock at this call is used and imScheduleLaterTime is
            // ignored.
            DateTime cal = DateTime.Now;
            if (!imScheduleNow)
            {
                cal = imScheduleLaterTime;
            }

            // Fields are taken as they stand, to the second and regardless of Kind; a UTC value is
            // not converted. For example, 14:30:45.900 gives hour 14, minute 30 and second 45.
            time.Initialize((int)MetaFrameInterval.mfIntervalOnce, cal.Year, cal.Month, cal.Day, cal.Hour, cal.Minute, cal.Second);

            // The job gets exactly one schedule, set to run once.
            object[] schedules = new object[1];
            schedules[0] = time;

            job.Schedules = schedules;

            job.WinAppID = appUid;
            job.DelayReboot = imDelayRebootUntilEnd ? 1 : 0;
            job.ForceReboot = imForceRebootAtEnd ? 1 : 0;
            job.Mode = MetaFrameIMJobMode.mfIMJobModeDigital;

            return job;
        }

        /// <summary>
        /// Gets the IMA package object off a backup job.
        /// </summary>
        /// <param name="comMgr">com manager used to set the client identity of the com object.</param>
        /// <param name="package">my IMA package to get the ID off of.</param>
        /// <returns>an IMetaFrame ID representing the IMA package.</returns>
        public IMetaFrameID GetIMPackageId(ComMgr comMgr, IMetaFrameIMPackage package)
        {
            if (package == null)
            {
                throw new ArgumentNullException("package");
            }

            if (comMgr == null)
            {
                throw new ArgumentNullException("comMgr");
            }

            MetaFrameCOM.IMetaFrameID id = (MetaFrameCOM.IMetaFrameID)package.PackageID;
            comMgr.SetClientSecurity<MetaFrameCOM.IMetaFrameID>(id);

            return id;
        }

        /// <summary>
        /// Gets the IMA app object off a backup job.
        /// </summary>
        /// <param name="comMgr">com manager used to set the client identity of the com object.</param>
        /// <param name="winAppCom">an wind app COM object to get the ID off of.</param>
        /// <returns>an IMetaFrame ID representing the IMA app.</returns>
        public IMetaFrameID GetIMAppId(ComMgr comMgr, IMetaFrameWinApp6 winAppCom)
        {
            if (winAppCom == null)
            {
                throw new ArgumentNullException("winAppCom");
            }

            if (comMgr == null)
            {
                throw new ArgumentNullException("comMgr");
            }

            MetaFrameCOM.IMetaFrameID id = (MetaFrameCOM.IMetaFrameID)winAppCom.IMAppID;
            comMgr.SetClientSecurity<MetaFrameCOM.IMetaFrameID>(id);

            return id;
        }

        #endregion

        /// <summary>
        /// Returns the bound speedscreen interface.
        /// </summary>
        /// <param name="comMgr">com manager used to set the client identity of the com object.</param>
        /// <param name="winFarmObject">a winframe farm com object that we will fetch the speedscreen com object off of.</param>
        /// <returns>an IMetaFrameSpeedScreen interface.</returns>
        public IMetaFrameSpeedScreen GetSpeedScreenSettings(ComMgr comMgr, IMetaFrameWinFarm6 winFarmObject)
        {
            if (comMgr == null)
            {
                throw new ArgumentNullException("comMgr");
            }

            if (winFarmObject == null)
            {
                throw new ArgumentNullException("winFarmObject");
            }

            IMetaFrameSpeedScreen speedScreen = winFarmObject.SpeedScreen;
            comMgr.SetClientSecurity<IMetaFrameSpeedScreen>(speedScreen);
            // Loaded with all data only after security is set.
            speedScreen.LoadData((int)MetaFrameSpeedScreenLoadLevel.mfSSLoadAllData);

            return speedScreen;
        }

        /// <summary>
        /// Gets the memory optimization settings on a farm.
        /// </summary>
        /// <param name="comMgr">com manager used to set the client identity of the com object.</param>
        /// <param name="farmObject">the farm to get the MO settings for.</param>
        /// <returns>the bound MO interface.</returns>
        public IMetaFrameServerResMgmt GetMalooSettings(ComMgr comMgr, IMetaFrameFarm7 farmObject)
        {
            if (comMgr == null)
            {
                throw new ArgumentNullException("comMgr");
            }

            if (farmObject == null)
            {
                throw new ArgumentNullException("farmObject");
            }

            MetaFrameCOM.IMetaFrameServerResMgmt maloo = (MetaFrameCOM.IMetaFrameServerResMgmt)farmObject.ServerResMgmt;
            comMgr.SetClientSecurity<MetaFrameCOM.IMetaFrameServerResMgmt>(maloo);

            return maloo;
        }

        /// <summary>
        /// Gets the memory optimization settings on a farm for TS10.
        /// </summary>
        /// <param name="comMgr">com manager used to set the client identity of the com object.</param>
        /// <param name="farmObject">the farm to get the MO settings for.</param>
        /// <returns>the bound MO interface.</returns>
        public IMetaFrameServerResMgmt2 GetMaloo2Settings(ComMgr comMgr, IMetaFrameFarm7 farmObject)
        {
            if (comMgr == null)
            {
                throw new ArgumentNullException("comMgr");
            }

            if (farmObject == null)
            {
                throw new ArgumentNullException("farmObject");
            }

            // The as cast gives null when the object does not implement IMetaFrameServerResMgmt2.
            // Security is set only on a non-null object, and callers must handle null.
            MetaFrameCOM.IMetaFrameServerResMgmt2 maloo = farmObject.ServerResMgmt as MetaFrameCOM.IMetaFrameServerResMgmt2;

            if (maloo != null)
            {
                comMgr.SetClientSecurity<MetaFrameCOM.IMetaFrameServerResMgmt2>(maloo);
            }

            return maloo;
        }

        /// <summary>
        /// Logs into an Active Directory AA using an initialized com interface.
        /// </summary>
        /// <param name="comMgr">com manager used to set the client identity of the com object.</param>
        /// <param name="name">user name to pass to the MF API's login method.</param>
        /// <param name="realAA">the AA object that we're going to use for logging in and getting the local user account.</param>
        /// <returns>a com user object that represents a local account whose AA has been logged in.</returns>
        /// <exception cref="System.ArgumentNullException">Thrown if a required parameter wasn't specified.</exception>
        public IMetaFrameUser6 GetLocalUserFromAA(ComMgr comMgr, string name, IMetaFrameAccountAuthority3 realAA)
        {
            if (comMgr == null)
            {
                throw new ArgumentNullException("comMgr");
            }

            if (String.IsNullOrEmpty(name))
            {
                throw new ArgumentNullException("name");
            }

            if (realAA == null)
            {
                throw new ArgumentNullException("realAA");
            }

            IMetaFrameUser6 user = this.GetCom<IMetaFrameUser6, MetaFrameUserClass>(comMgr);

            // mark the user as local already
            user.Initialize2(realAA.AAType, realAA.AAName, MetaFrameAccountType.mfAccountTypeLocal, name, realAA.Credential);

            try
            {
                // The list is read only for the outcome of the call and then dropped. A
                // TargetInvocationException here returns null; any other exception propagates.
                MetaFrameCOM.IMetaFrameApplications apps = user.Applications;
                comMgr.SetSecurityForList<MetaFrameCOM.IMetaFrameApplications, MetaFrameCOM.IMetaFrameApplication6>(apps);
            }
            catch (System.Reflection.TargetInvocationException targEx)
            {
                // this shouldn't throw any exceptions because we've already logged in, if any happen then return null so we can cascade the failure up the right call stack
                System.Diagnostics.Trace.WriteLine(targEx);

                return null;
            }

            return user;
        }

        /// <summary>
        /// Creates a new configuration logging object for a farm.
        /// </summary>
        /// <param name="comMgr">com manager used to set the client identity of the com object.</param>
        /// <returns>a new configuration logging object.</returns>
        public IMetaFrameConfigLogging CreateConfigurationLogging(ComMgr comMgr)
        {
            if (comMgr == null)
            {
                throw new ArgumentNullException("comMgr");
            }

            IMetaFrameConfigLogging log = this.GetCom<IMetaFrameConfigLogging, MetaFrameConfigLoggingClass>(comMgr);
            // Loaded at farm load level mfFarmLoadAll right after creation, so the returned object
            // already has data.
            log.LoadData((int)MetaFrameFarmLoadLevel.mfFarmLoadAll);
            return log;
        }

        /// <summary>
        /// Gets the credentials that can be used to browse the file system from a configuration logging object.
        /// </summary>
        /// <param name="comMgr">com manager used to set the client identity of the com object.</param>
        /// <param name="audit">the farm's config logging object.</param>
        /// <returns>the user credentials, NULL if none are configured.</returns>
        public IMetaFrameCredential GetCredentialsFromAudit(ComMgr comMgr, IMetaFrameConfigLogging audit)
        {
            if (comMgr == null)
            {
                throw new ArgumentNullException("comMgr");
            }

            if (audit == null)
            {
                throw new ArgumentNullException("audit");
            }

            IMetaFrameCredential cred = (IMetaFrameCredential)audit.Account;
            // A null account means none is configured. The security call is skipped so it is never
            // made on null.
            if (cred == null)
            {
                return null;
            }
            comMgr.SetClientSecurity<IMetaFrameCredential>(cred);

            return cred;
        }

        /// <summary>
        /// Gets the credentials from the administartion object on th parent farm.
        /// </summary>
        /// <param name="comMgr">com manager used to set the client identity of the com object.</param>
        /// <param name="resMgmt">the com object for the parent farm's administration object.</param>
        /// <returns>the credentials for the admin.</returns>
        public IMetaFrameCredential GetCredentialsFromServerResMgmt(ComMgr comMgr, IMetaFrameServerResMgmt resMgmt)
        {
            if (comMgr == null)
            {
                throw new ArgumentNullException("comMgr");
            }

            if (resMgmt == null)
            {
                throw new ArgumentNullException("resMgmt");
            }

            IMetaFrameCredential cred = resMgmt.MemoryOptUserContext;
            // A null context means none is configured. Security is set only on a non-null object.
            if (cred == null)
            {
                return null;
            }
            comMgr.SetClientSecurity<IMetaFrameCredential>(cred);

            return cred;
        }

        #region Monitoring

        /// <summary>
        /// Gets the collection of server processes for a given server.
        /// </summary>
        /// <param name="comMgr">com manager used to set the client identity of the com object.</param>
        /// <param name="serverName">server name to get processes for.</param>
        /// <returns>the collection of processes.</returns>
        /// <exception cref="System.ArgumentNullException">Thrown if a required parameter wasn't specified.</exception>
        public ComProcessCollection GetServerProcesses(ComMgr comMgr, string serverName)
        {
            if (comMgr == null)
            {
                throw new ArgumentNullException("comMgr");
            }

            if (String.IsNullOrEmpty(serverName))
            {
                throw new ArgumentNullException("serverName");
            }

            IMetaFrameServer6 serverCom = this.GetServerCom(comMgr, serverName);
            MetaFrameCOM.IMetaFrameProcesses procs = serverCom.Processes;

            return new ComProcessCollection(comMgr.SetSecurityForList<MetaFrameCOM.IMetaFrameProcesses, MetaFrameCOM.IMetaFrameProcess3>(procs));
        }

        /// <summary>
        /// Gets the processes that belong to a session.
        /// </summary>
        /// <param name="comMgr">com manager used to set the client identity of the com object.</param>
        /// <param name="serverName">name of the server the session is on.</param>
        /// <param name="sessionName">winstation name of the session.</param>
        /// <param name="sessionId">winstation id of the session.</param>
        /// <returns>the collection of processes belonging to the session.</returns>
        public ComProcessCollection GetSessionProcesses(ComMgr comMgr, string serverName, string sessionName, long sessionId)
        {
            if (comMgr == null)
            {
                throw new ArgumentNullException("comMgr");
            }

            if (String.IsNullOrEmpty(serverName))
            {
                throw new ArgumentNullException("serverName");
            }

            IMetaFrameSession6 session = this.GetCom<IMetaFrameSession6, MetaFrameSessionClass>(comMgr);

            // sessionId is narrowed to int without a check; for example, 2147483648 becomes
            // -2147483648.
            session.Initialize(MetaFrameObjectType.mfObjServer, serverName, sessionName, (int)sessionId);

            MetaFrameCOM.IMetaFrameProcesses procs = session.Processes;

            return new ComProcessCollection(comMgr.SetSecurityForList<MetaFrameCOM.IMetaFrameProcesses, MetaFrameCOM.IMetaFrameProcess3>(procs));
        }

        /// <summary>
        /// Gets the Icons in a file object off MF by path.
        /// </summary>
        /// <param name="serverName">the server the file is on.</param>
        /// <param name="file">the actual file system path to the file.</param>
        /// <param name="comMgr">com manager used to set the client identity of the com object.</param>
        /// <returns>an initialized collection of icons, empty if the file wasn't found.</returns>
        /// <exception cref="System.ArgumentNullException">Thrown if a required parameter wasn't specified.</exception>
        public ComIconCollection GetIconsForFile(string serverName, string file, ComMgr comMgr)
        {
            if (comMgr == null)
            {
                throw new ArgumentNullException("comMgr");
            }

            if (String.IsNullOrEmpty(serverName))
            {
                throw new ArgumentNullException("serverName");
            }

            if (String.IsNullOrEmpty(file))
            {
                throw new ArgumentNullException("file");
            }

            IMetaFrameFile mFile = this.GetCom<IMetaFrameFile, MetaFrameFileClass>(comMgr);
            mFile.Initialize(MetaFrameObjectType.mfObjServer, serverName, file);
            // A COMException while loading the file, as for a file that is not found, or while
            // reading its icons gives an empty collection.
            try
            {
                mFile.LoadData(0);
                MetaFrameCOM.IMetaFrameIcons icons = mFile.FileIcons;
                return new ComIconCollection(comMgr.SetSecurityForList<MetaFrameCOM.IMetaFrameIcons, MetaFrameCOM.IMetaFrameIcon>(icons));
            }
            catch (COMException ex)
            {
                System.Diagnostics.Trace.WriteLine(ex);
                return new ComIconCollection(new List<MetaFrameCOM.IMetaFrameIcon>());
            }
        }

        /// <summary>
        /// Returns the AccountFolder5 object for a given application folder.
        /// </summary>
        /// <param name="comMgr">com manager used to set the client identity of the com object.</param>
        /// <param name="folder">the folder to get the AF5 object for.</param>
        /// <returns>the AF5 object for the given folder.</returns>
        public IMetaFrameAccountFolder5 GetAccountFolder(ComMgr comMgr, IMetaFrameFolder6 folder)
        {
            if (comMgr == null)
            {
                throw new ArgumentNullException("comMgr");
            }

            if (folder == null)
            {
                throw new ArgumentNullException("folder");
            }

            IMetaFrameAccountFolder5 afCom = folder.AccountFolder5;
            comMgr.SetClientSecurity<IMetaFrameAccountFolder5>(afCom);

            return afCom;
        }

        /// <summary>
        /// Get's a file's icon image data.
        /// </summary>
        /// <param name="comMgr">com manager used to set the client identity of the com object.</param>
        /// <param name="serverName">name of the server the file is on, server object type.</param>
        /// <param name="contentLocation">content location.</param>
        /// <returns>the ICO file off the server.</returns>
        public byte[] GetContentIcon(ComMgr comMgr, string serverName, string contentLocation)
        {
            if (comMgr == null)
            {
                throw new ArgumentNullException("comMgr");
            }

            if (String.IsNullOrEmpty(serverName))
            {
                throw new ArgumentNullException("serverName");
            }

            if (String.IsNullOrEmpty(contentLocation))
            {
                throw new ArgumentNullException("contentLocation");
            }

            byte[] result;
            IMetaFrameServer6 serverCom = this.GetServerCom(comMgr, serverName); 
            result = serverCom.get_FileIconData(contentLocation);
            return result;
        }

        /// <summary>
        /// Gets the session detail/process COM interface.
        /// </summary>
        /// <param name="comMgr">com manager used to set the client identity of the com object.</param>
        /// <param name="serverName">name of the server the session is on.</param>
        /// <param name="sessionName">winstation name of the session.</param>
        /// <param name="sessionId">winstation id of the session.</param>
        /// <returns>a com object that can do session detail monitoring functions.</returns>
        public IMetaFrameSession6 GetSession(ComMgr comMgr, string serverName, string sessionName, int sessionId)
        {
            if (comMgr == null)
            {
                throw new ArgumentNullException("comMgr");
            }

            if (String.IsNullOrEmpty(serverName))
            {
                throw new ArgumentNullException("serverName");
            }

            IMetaFrameSession6 session = this.GetCom<IMetaFrameSession6, MetaFrameSessionClass>(comMgr);
            
            session.Initialize(MetaFrameObjectType.mfObjServer, serverName, sessionName, sessionId);
            return session;
        }

        /// <summary>
        /// Gets the session detail/process COM interface.
        /// </summary>
        /// <param name="comMgr">com manager used to set the client identity of the com object.</param>
        /// <param name="serverName">name of the server the session is on.</param>
        /// <param name="processId">the process id of the process to get.</param>
        /// <param name="extProcInfo"><c>true</c> to load the extended process object.</param>
        /// <returns>a com object that can do session detail monitoring functions.</returns>
        public IMetaFrameProcess3 GetProcess(ComMgr comMgr, string serverName, int processId, bool extProcInfo)
        {
            if (comMgr == null)
            {
                throw new ArgumentNullException("comMgr");
            }

            if (String.IsNullOrEmpty(serverName))
            {
                throw new ArgumentNullException("serverName");
            }

            IMetaFrameProcess3 proc = this.GetCom<IMetaFrameProcess3, MetaFrameProcessClass>(comMgr);

            // The extended-info flag goes as an int, 1 or 0.
            proc.Initialize(MetaFrameObjectType.mfObjServer, serverName, processId, extProcInfo ? 1 : 0);
            return proc;
        }

        /// <summary>
        /// Gets a new zone se com object - not initialized.
        /// </summary>
        /// <param name="comMgr">com manager used to set the client identity of the com object.</param>
        /// <param name="zoneName">the name of the zone to get the com object for.</param>
        /// <returns>a new com object - not initialized.</returns>
        public IMetaFrameZone3 GetZone(ComMgr comMgr, string zoneName)
        {
            if (comMgr == null)
            {
                throw new ArgumentNullException("comMgr");
            }

            if (String.IsNullOrEmpty(zoneName))
            {
                throw new ArgumentNullException("zoneName");
            }

            IMetaFrameZone3 zone = this.GetCom<IMetaFrameZone3, MetaFrameZoneClass>(comMgr);
            zone.Initialize(zoneName);
            return zone;
        }

        /// <summary>
        /// Gets the list of enumerated and LOADED server objects for a zone by name.
        /// </summary>
        /// <param name="comMgr">com manager used to set the client identity of the com object.</param>
        /// <param name="zoneName">name of the zone to enum the list of servers for.</param>
        /// <returns>the collection of servers for the zone.</returns>
        /// <exception cref="System.ArgumentNullException">Thrown if a required parameter wasn't specified.</exception>
        public ComServerCollection GetServersForZone(ComMgr comMgr, string zoneName)
        {
            if (comMgr == null)
            {
                throw new ArgumentNullException("comMgr");
            }

            if (String.IsNullOrEmpty(zoneName))
            {
                throw new ArgumentNullException("zoneName");
            }

            IMetaFrameZone3 zone = this.GetZone(comMgr, zoneName);

            MetaFrameCOM.IMetaFrameServers servers = zone.Servers;
            comMgr.SetClientSecurity<MetaFrameCOM.IMetaFrameServers>(servers);
            // An empty server list returns an empty collection without going through
            // SetSecurityForList.
            if (servers.Count == 0)
            {
                return new ComServerCollection(new IMetaFrameServer6[0]);
            }
            else
            {
                return new ComServerCollection(comMgr.SetSecurityForList<MetaFrameCOM.IMetaFrameServers, MetaFrameCOM.IMetaFrameServer6>(servers));
            }
        }

        /// <summary>
        /// Gets the WinProcess3 object off a MF module object.
        /// </summary>
        /// <param name="comMgr">com manager used to set the client identity of the com object.</param>
        /// <param name="processCom">a process object off the session instance.</param>
        /// <returns>the WinProcess extension to the process object.</returns>
        /// <exception cref="System.ArgumentNullException">Thrown if a required parameter wasn't specified.</exception>
        public IMetaFrameWinProcess3 GetWinProcessCom(ComMgr comMgr, IMetaFrameProcess3 processCom)
        {
            if (comMgr == null)
            {
                throw new ArgumentNullException("comMgr");
            }

            if (processCom == null)
            {
                throw new ArgumentNullException("processCom");
            }

            IMetaFrameWinProcess3 comWinProcess = processCom.WinProcessObject3;
            comMgr.SetClientSecurity<IMetaFrameWinProcess3>(comWinProcess);

            return comWinProcess;
        }

        /// <summary>
        /// Gets the client modules for an MF session.
        /// </summary>
        /// <param name="comMgr">com manager used to set the client identity of the com object.</param>
        /// <param name="sessionCom">the session object that the modules are acquired of.</param>
        /// <returns>a collection of client modules.</returns>
        public ComClientModuleCollection GetClientModulesForSession(ComMgr comMgr, IMetaFrameSession6 sessionCom)
        {
            if (comMgr == null)
            {
                throw new ArgumentNullException("comMgr");
            }

            if (sessionCom == null)
            {
                throw new ArgumentNullException("sessionCom");
            }

            // ClientModules comes back as object[]. The foreach casts each element, and one of
            // another type throws InvalidCastException.
            Array clientModules = (Array)(object[])sessionCom.ClientModules;

            List<IMetaFrameClientModule2> modules = new List<IMetaFrameClientModule2>();
            foreach (IMetaFrameClientModule2 module in clientModules)
            {
                comMgr.SetClientSecurity<IMetaFrameClientModule2>(module);
                modules.Add(module);
            }

            return new ComClientModuleCollection(modules);
        }

        #endregion

        /// <summary>
        /// Gets the rules off a select LE COM object.
        /// </summary>
        /// <param name="comMgr">COM manager used to set the client security of the com objects on the object that is returned.</param>
        /// <param name="le">the com interface who's rules you want.</param>
        /// <returns>a collection of load management rules.</returns>
        /// <exception cref="System.ArgumentNullException">Thrown if one or more of the parameters is null.</exception>
        public ComLMRuleCollection GetLMRules(ComMgr comMgr, IMetaFrameLoadEvaluator le)
        {
            if (comMgr == null)
            {
                throw new ArgumentNullException("comMgr");
            }

            if (le == null)
            {
                throw new ArgumentNullException("le");
            }

            IMetaFrameLMRules ruleCom = le.Rules;
            return new ComLMRuleCollection(comMgr.SetSecurityForList<IMetaFrameLMRules, IMetaFrameLMRule2>(ruleCom));
        }

        /// <summary>
        /// Gets the list of zones for the farm, will do zone elections if a zone is offline.
        /// </summary>
        /// <param name="comMgr">com manager used to set the client identity of the com object.</param>
        /// <returns>the collection of zones for the farm.</returns>
        public ComZoneCollection GetZones(ComMgr comMgr)
        {
            if (comMgr == null)
            {
                throw new ArgumentNullException("comMgr");
            }

            IMetaFrameFarm7 farmObject = this.GetFarmCom(comMgr);

            MetaFrameCOM.IMetaFrameZones zones = farmObject.Zones;
            comMgr.SetClientSecurity<MetaFrameCOM.IMetaFrameZones>(zones);
            // An empty zone list returns an empty collection without going through
            // SetSecurityForList.
            if (zones.Count == 0)
            {
                return new ComZoneCollection(new IMetaFrameZone3[0]);
            }
            else
            {
                return new ComZoneCollection(comMgr.SetSecurityForList<MetaFrameCOM.IMetaFrameZones, MetaFrameCOM.IMetaFrameZone3>(zones));
            }
        }

        /// <summary>
        /// Gets the list of apps for the farm.
        /// </summary>
        /// <param name="comMgr">com manager used to set the client identity of the com object.</param>
        /// <returns>the collection of apps.</returns>
        public ComApplicationCollection GetAppsForFarm(ComMgr comMgr)
        {
            if (comMgr == null)
            {
                throw new ArgumentNullException("comMgr");
            }

            IMetaFrameFarm7 farmObject = this.GetFarmCom(comMgr);
            MetaFrameCOM.IMetaFrameApplications apps = farmObject.Applications;
            return new ComApplicationCollection(comMgr.SetSecurityForList<MetaFrameCOM.IMetaFrameApplications, MetaFrameCOM.IMetaFrameApplication6>(apps));
        }

        /// <summary>
        /// Gets the applications that are published to a given server.
        /// </summary>
        /// <param name="comMgr">com manager used to set the client identity of the com object.</param>
        /// <param name="serverName">name of the server to get the application child objects for.</param>
        /// <returns>the collection of applications.</returns>
        /// <exception cref="ArgumentNullException">Thrown if a required parameter wasn't specified.</exception>
        public ComApplicationCollection GetAppsForServer(ComMgr comMgr, string serverName)
        {
            if (comMgr == null)
            {
                throw new ArgumentNullException("comMgr");
            }
            if (String.IsNullOrEmpty(serverName))
            {
                throw new ArgumentNullException("serverName");
            }

            IMetaFrameServer6 serverCom = this.GetServerCom(comMgr, serverName);

            MetaFrameCOM.IMetaFrameApplications apps = serverCom.Applications;
            return new ComApplicationCollection(comMgr.SetSecurityForList<MetaFrameCOM.IMetaFrameApplications, MetaFrameCOM.IMetaFrameApplication6>(apps));
        }

        /// <summary>
        /// Gets VIP ranges for the farm.
        /// </summary>
        /// <param name="comMgr">com manager used to set the client identity of the com object.</param>
        /// <param name="farmObject">the farm to get the ranges off of.</param>
        /// <returns>the collection of vip ranges.</returns>
        public ComVipRangeCollection GetVipRanges(ComMgr comMgr, IMetaFrameFarm7 farmObject)
        {
            if (comMgr == null)
            {
                throw new ArgumentNullException("comMgr");
            }

            if (farmObject == null)
            {
                throw new ArgumentNullException("farmObject");
            }

            MetaFrameCOM.IMetaFrameVIPRanges ranges = farmObject.VIPRanges;
            return new ComVipRangeCollection(comMgr.SetSecurityForList<MetaFrameCOM.IMetaFrameVIPRanges, MetaFrameCOM.IMetaFrameVIPRange>(ranges));
        }

        /// <summary>
        /// Gets the VIP ranges for a server.
        /// </summary>
        /// <param name="comMgr">com manager used to set the client identity of the com object.</param>
        /// <param name="serverCom">a server com to get the VIP ranges off of.</param>
        /// <returns>the collection of VIP ranges.</returns>
        public ComVipRangeCollection GetVipRanges(ComMgr comMgr, IMetaFrameServer6 serverCom)
        {
            if (comMgr == null)
            {
                throw new ArgumentNullException("comMgr");
            }

            if (serverCom == null)
            {
                throw new ArgumentNullException("serverCom");
            }

            MetaFrameCOM.IMetaFrameVIPRanges ranges = serverCom.VIPRanges;
            return new ComVipRangeCollection(comMgr.SetSecurityForList<MetaFrameCOM.IMetaFrameVIPRanges, MetaFrameCOM.IMetaFrameVIPRange>(ranges));
        }

        /// <summary>
        /// Creates a new VIP range COM object.
        /// </summary>
        /// <param name="comMgr">com manager used to set the client identity of the com object.</param>
        /// <returns>sa new vip range com object.</returns>
        public IMetaFrameVIPRange CreateVipRange(ComMgr comMgr)
        {
            if (comMgr == null)
            {
                throw new ArgumentNullException("comMgr");
            }

            return this.GetCom<IMetaFrameVIPRange, MetaFrameVIPRangeClass>(comMgr);
        }

        /// <summary>
        /// Gets the server objects that are in the virtual loopback list.
        /// </summary>
        /// <param name="comMgr">com manager used to set the client identity of the com object.</param>
        /// <returns>the collection of enumerable servers.</returns>
        public ComServerCollection GetVirtualLoopbackServers(ComMgr comMgr)
        {
            if (comMgr == null)
            {
                throw new ArgumentNullException("comMgr");
            }

            IMetaFrameFarm7 farmObject = this.GetFarmCom(comMgr);
            MetaFrameCOM.IMetaFrameServers servers = farmObject.VLoopbackServers;
            return new ComServerCollection(comMgr.SetSecurityForList<MetaFrameCOM.IMetaFrameServers, MetaFrameCOM.IMetaFrameServer6>(servers));
        }

        /// <summary>
        /// Gets the servers off a VIP range already enumerated according to parent VIP Range's Enumerate Higher Accuracy
        /// </summary>
        /// <param name="comMgr">com manager used to set the client identity of the com object.</param>
        /// <param name="vipRange">a VIP range com object to get the servers off.</param>
        /// <returns>an enumerated collection of servers.</returns>
        public ComServerCollection GetServersForVIPRange(ComMgr comMgr, IMetaFrameVIPRange vipRange)
        {
            if (comMgr == null)
            {
                throw new ArgumentNullException("comMgr");
            }

            if (vipRange == null)
            {
                throw new ArgumentNullException("vipRange");
            }

            MetaFrameCOM.IMetaFrameServers servers = vipRange.Servers;
            return new ComServerCollection(comMgr.SetSecurityForList<MetaFrameCOM.IMetaFrameServers, MetaFrameCOM.IMetaFrameServer6>(servers));
        }

        /// <summary>
        /// Gets a VIP range object given a UID.
        /// </summary>
        /// <param name="comMgr">com manager used to set the client identity of the com object.</param>
        /// <param name="rangeUid">the UID of the existing VIP range object.</param>
        /// <returns>a new VIP range com object.</returns>
        /// <exception cref="System.ArgumentException">Thrown if a required parameter is invalid.</exception>
        public IMetaFrameVIPRange GetVipRange(ComMgr comMgr, long rangeUid)
        {
            if (comMgr == null)
            {
                throw new ArgumentNullException("comMgr");
            }

            if (rangeUid == 0 || rangeUid == UnitializedFarmUID)
            {
                throw new ArgumentException("Invalid UID", "rangeUid");
            }

            IMetaFrameVIPRange vipRange = this.CreateVipRange(comMgr);

            // The id must be set before LoadData. Only the name and ID are loaded; other
            // properties are not.
            vipRange.VIPRangeID = (MetaFrameCOM.MetaFrameID)this.GetMetaFrameId(comMgr, rangeUid);

            vipRange.LoadData((int)MetaFrameVIPRangeLoadLevel.mfRangeLoadNameAndID);
            return vipRange;
        }

        /// <summary>
        /// Returns the IMetaFrameID for a VIP range object.
        /// </summary>
        /// <param name="comMgr">com manager used to set the client identity of the com object.</param>
        /// <param name="vipRange">the VIP range com object to get the ID off.</param>
        /// <returns>an IMetaFrameID for the specified com object.</returns>
        public IMetaFrameID GetVipRangeUid(ComMgr comMgr, IMetaFrameVIPRange vipRange)
        {
            if (vipRange == null)
            {
                throw new ArgumentNullException("vipRange");
            }

            if (comMgr == null)
            {
                throw new ArgumentNullException("comMgr");
            }

            MetaFrameCOM.IMetaFrameID id = vipRange.VIPRangeID;
            comMgr.SetClientSecurity<MetaFrameCOM.IMetaFrameID>(id);

            return id;
        }

        /// <summary>
        /// Gets the license server object for a farm.
        /// </summary>
        /// <param name="comMgr">com manager used to set the client identity of the com object.</param>
        /// <returns>the bound com object.</returns>
        public IMetaFrameLSConfig LicenseServerSettings(ComMgr comMgr)
        {
            if (comMgr == null)
            {
                throw new ArgumentNullException("comMgr");
            }

            IMetaFrameFarm7 farmObject = this.GetFarmCom(comMgr);

            MetaFrameCOM.IMetaFrameLSConfig ls = (MetaFrameCOM.IMetaFrameLSConfig)farmObject.LicenseServer;
            comMgr.SetClientSecurity<MetaFrameCOM.IMetaFrameLSConfig>(ls);
            
            return ls;
        }

        #region Load enumeration functions - MANU uses these

        /// <summary>
        /// Gets the aggregate list of servers that we can log in to for our trust intersection.
        /// </summary>
        /// <returns>the collection of account authorities that we can log in to.</returns>
        public ImaComAccountAuthorityCollection GetAccountAuthorities()
        {
            XmlDocument xmlDoc;
            using (ComMgr comMgr = new ComMgr())
            {
                ObrotroIMACOM.IIMAUser iUser = this.GetUserEnumerator(comMgr);
                xmlDoc = LoadXml(iUser.EnumerateAAInst());
            }

            XmlNodeList AAs = xmlDoc.SelectNodes("AAs/AA");
            List<AccountAuthority> authorities = new List<AccountAuthority>(AAs.Count);
            foreach (XmlNode node in AAs)
            {
                authorities.Add(new AccountAuthority(node));
            }

            return new ImaComAccountAuthorityCollection(authorities);
        }

        /// <summary>
        /// Gets the AAs that a trust intersection is based on
        /// </summary>
        /// <param name="servers">The list of servers that we can attempt to log in to for our trust intersection.</param>
        /// <returns>the collection of account authorities that we can log in to.</returns>
        public ImaComAccountAuthorityCollection GetAccountAuthorities(string[] servers)
        {
            XmlDocument xmlDoc;
            using (ComMgr comMgr = new ComMgr())
            {
                ObrotroIMACOM.IIMAUser iUser = this.GetUserEnumerator(comMgr);
                xmlDoc = LoadXml(iUser.EnumerateAAsForTrustIntersection(1, servers));
            }

            XmlNodeList commonAAs = xmlDoc.SelectNodes("AAs/CommonPrimaryAA");
            string commonAAName = "";
            string commonAAType = "";
            // Only the first CommonPrimaryAA node is read.
            if (commonAAs.Count > 0)
            {
                commonAAName = commonAAs[0].SelectSingleNode("AAName").InnerText;
                commonAAType = commonAAs[0].SelectSingleNode("AAType").InnerText;
            }

            XmlNodeList AAs = xmlDoc.SelectNodes("AAs/AA");
            List<AccountAuthority> authorities = new List<AccountAuthority>(AAs.Count);
            foreach (XmlNode node in AAs)
            {
                AccountAuthority aa = new AccountAuthority(node);
                // An authority is marked common primary only when both name and type match,
                // compared case-sensitively.
                aa.IsCommonPrimary = aa.Name.Equals(commonAAName) && aa.Type.Equals(commonAAType);
                authorities.Add(aa);
            }

            return new ImaComAccountAuthorityCollection(authorities);
        }

        /// <summary>
        /// Lists all of the accounts given a combination of account authority, folder, and enumeration filter (called Flags in the Obrotro COM (for no apparently good reason)).
        /// </summary>
        /// <param name="aa">Account Authority to enumerate using, cannot be NULL.</param>
        /// <param name="folder">folder to enumerate from, pass NULL to enumerate upwards from the root of the path.</param>
        /// <param name="enumFlags">Flags to use when enumerating from Obrotro (only accepts accounts right now).</param>
        /// <param name="creds">credentials to use for enumeration, if they're NULL or an empty array, then the current user's credentials will be used</param>
        /// <returns>List of accounts that has dotted names and other attributes for the accounts found.</returns>
        /// <exception cref="System.ArgumentNullException">Thrown if a required parameter wasn't specified.</exception>
        public ImaComAccountCollection EnumerateAccounts(AccountAuthority aa, Account folder, AcctTypes enumFlags, ImaCredentials creds)
        {
            // Starts a fresh enumeration by seeding an empty LastDn, so first and later pages
            // share one code path. Only the first page of at most 500 accounts is returned;
            // callers check Incomplete and pass the result to ContinueAccountEnumeration for the
            // rest.
            ImaComAccountCollection initialResult = new ImaComAccountCollection();
            initialResult.AA = aa;
            initialResult.Folder = folder;
            initialResult.Creds = creds;
            initialResult.EnumFlags = (int)enumFlags;
            initialResult.LastDn = "";

            ImaComAccountCollection result = this.ContinueAccountEnumeration(initialResult);
            return result;
        }

        /// <summary>
        /// Continues an enumeration where the last enumeration left off when the 500 object limit was reached.
        /// </summary>
        /// <param name="previousEnum">previous enumeration results that you want to continue.</param>
        /// <returns>a new IMA enum has the objects that followed on from where the previous enum ended.</returns>
        public ImaComAccountCollection ContinueAccountEnumeration(ImaComAccountCollection previousEnum)
        {
            XmlDocument xmlDoc;
            // LastDn is copied because EnumerateTreeObjects rewrites it by ref. An empty value
            // starts from the first object, and the value written back marks where the next page
            // begins.
            string lastDn = previousEnum.LastDn;
            Int32 returnCode = 0;

            string username;
            String domain = "";
            // Both sides are cast to int because AA.Type and MFAccountAuthorityType are different
            // enum types, so renumbering either one breaks this test. Windows NT authorities send
            // Account plus Domain. All others send Username with an empty domain.
            if ((int)previousEnum.AA.Type == (int)MFAccountAuthorityType.mfAATypeWindowsNT)
            {
                username = previousEnum.Creds.Account;
                domain = previousEnum.Creds.Domain;
            }
            else
            {
                username = previousEnum.Creds.Username;
            }

            ObrotroIMACOM.IIMAUser iUser;
            string previousDn;
            IntPtr password;
            using (ComMgr comMgr = new ComMgr())
            {
                iUser = this.GetUserEnumerator(comMgr);

                // A null Folder is sent as an empty DN, which enumerates from the root of the
                // authority's tree.
                previousDn = previousEnum.Folder == null ? "" : previousEnum.Folder.Path;
                // The password is copied out of the secure string into unmanaged UTF-16 memory.
                // The finally below zeroes and frees it even when the enumeration call throws.
                password = Marshal.SecureStringToGlobalAllocUnicode(previousEnum.Creds.Password);
                try
                {
                    // The password is sent as Base64 of its UTF-8 bytes; for example, "ab" goes as
                    // "YWI=". The authority type is sent by enum member name, so renaming a member
                    // changes the value sent. 500 is the page size, so at most 500 accounts come
                    // back per call.
                    xmlDoc = LoadXml(iUser.EnumerateTreeObjects(previousEnum.AA.Name, previousEnum.AA.Type.ToString(), previousDn, previousEnum.EnumFlags, username, domain, Convert.ToBase64String(m_encoding.GetBytes(Marshal.PtrToStringUni(password))), 500, ref lastDn, ref returnCode));
                }
                finally
                {
                    Marshal.ZeroFreeGlobalAllocUnicode(password);
                }
            }

            XmlNodeList accounts = xmlDoc.SelectNodes("Accounts/Account");

            List<Account> users = new List<Account>(accounts.Count);

            foreach (XmlNode node in accounts)
            {
                Account user = new Account(node);
                // Every account in the page takes the authority and parent folder of the request,
                // not values from the XML.
                user.AA = previousEnum.AA;
                user.ParentFolder = previousEnum.Folder;
                users.Add(user);
            }

            // The request state is carried onto the result so the result itself can be passed back
            // into this method to fetch the next page.
            ImaComAccountCollection results = new ImaComAccountCollection(users);
            results.AA = previousEnum.AA;
            results.Folder = previousEnum.Folder;
            results.Creds = previousEnum.Creds;
            results.EnumFlags = previousEnum.EnumFlags;
            results.LastDn = lastDn;
            // More pages remain only when the call returned both a continuation DN and a nonzero
            // return code. Either one alone is treated as the end of the enumeration.
            results.Incomplete = !String.IsNullOrEmpty(lastDn) && returnCode != 0;
            return results;
        }

        /// <summary>
        /// Resolve login with sam account to Do
        /// </summary>
        /// <param name="users">list of users that need to be resolved.</param>
        /// <param name="aa">AA that the objects come from.</param>
        /// <param name="credentials">credentials.</param>
        public void ResolveAccountDNs(ImaComAccountCollection users, AccountAuthority aa, ImaCredentials credentials)
        {
            // sort the users out into an array
            string[] userNames = null;
            // Only accounts without a UserId are sent for resolution. The three lists are filled
            // together, so index i refers to the same account in each.
            List<Account> manudUsers = new List<Account>(users.Count);
            List<string> comUsers = new List<string>(users.Count);
            List<int> comTypes = new List<int>(users.Count);
            foreach (Account manUser in users)
            {
                if (String.IsNullOrEmpty(manUser.UserId))
                {
                    manudUsers.Add(manUser);
                    comUsers.Add(manUser.Name);
                    comTypes.Add((Int32)manUser.Type);
                }
            }

            using (ComMgr comMgr = new ComMgr())
            {
                ObrotroIMACOM.IIMAUser iUser = this.GetUserEnumerator(comMgr);
                // Same handling as in ContinueAccountEnumeration: the unmanaged copy of the
                // password is zeroed and freed in the finally, even if the batch call throws.
                IntPtr password = Marshal.SecureStringToGlobalAllocUnicode(credentials.Password);
                try
                {
                    // Type goes by enum member name and the password as Base64 of its UTF-8 bytes.
                    // Unlike ContinueAccountEnumeration, Username and Domain are used whatever the
                    // authority type.
                    userNames = iUser.BatchResolveAccountNamesToDNs(aa.Name, aa.Type.ToString(), credentials.Username, credentials.Domain, Convert.ToBase64String(m_encoding.GetBytes(Marshal.PtrToStringUni(password))), comUsers.ToArray(), comTypes.ToArray());
                }
                finally
                {
                    Marshal.ZeroFreeGlobalAllocUnicode(password);
                }

                // Result i is written to request i, so the returned array must be in request order
                // and no longer than the request. A shorter array leaves the remaining accounts
                // unresolved. The accounts are changed in place inside the caller's collection.
                for (int i = 0; i < userNames.Length; i++)
                {
                    // copy the new DNs back to the right element in the real array now that they've been resolved
                    manudUsers[i].UserId = userNames[i];
                }
            }
        }

        /// <summary>
        /// Gets the underlying user enumerator.
        /// </summary>
        /// <param name="comMgr">com manager used to set the client identity of the com object.</param>
        /// <returns>the com object to use for enumeration.</returns>
        public ObrotroIMACOM.IIMAUser GetUserEnumerator(ComMgr comMgr)
        {
            return this.GetCom<ObrotroIMACOM.IIMAUser, ObrotroIMACOM.CIMAUserClass>(comMgr);
        }

        /// <summary>
        /// Gets the list of online servers.
        /// </summary>
        /// <param name="zone">Zone to enumerate online servers from - pass NULL or an empty string for all zones.</param>
        /// <returns>list of online server names.</returns>
        public ReadOnlyCollection<string> GetOnlineServers(string zone)
        {
            XmlDocument xmlDoc;
            using (ComMgr comMgr = new ComMgr())
            {
                ObrotroIMACOM.IIMAServer iServer = this.GetCom<ObrotroIMACOM.IIMAServer, ObrotroIMACOM.CIMAServerClass>(comMgr);
                xmlDoc = LoadXml(iServer.GetOnlineServers(zone));
            }

            XmlNodeList servers = xmlDoc.SelectNodes("Servers/Server");

            List<string> retVal = new List<string>();
            foreach (XmlNode node in servers)
            {
                // Each Server node must have a ServerName child; its text is the only value kept.
                retVal.Add(node.SelectSingleNode("ServerName").InnerText);
            }

            return new ReadOnlyCollection<string>(retVal);
        }

        #region Session helper methods

        /// <summary>
        /// Attempts to connect/shadow one user's session to another user's.
        /// </summary>
        /// <param name="serverUid">unique ID of the server that has the sessions on it.</param>
        /// <param name="sourceSessionId">this is the target user's session id.</param>
        /// <param name="targetSessionId">this is the session that we're going to connect to the other session.</param>
        /// <param name="userName">administrator's user name.</param>
        /// <param name="clientName">admin's client name.</param>
        /// <param name="password">admin's password that they gave us.</param>
        /// <exception cref="System.ArgumentException">Thrown when a connect fails due to ICA stack not loaded.</exception>
        /// <exception cref="System.ArgumentException">Thrown if a specified parameter is invalid.</exception>
        /// <exception cref="System.ArgumentNullException">Thrown if a required parameter wasn't specified.</exception>
        /// <exception cref="System.Runtime.InteropServices.COMException">Thrown if the MF COM API returned an error to us.</exception>
        public void ConnectToSession(long serverUid, int sourceSessionId, int targetSessionId, string userName, string clientName, System.Security.SecureString password)
        {
            if (userName == null)
            {
                throw new ArgumentNullException("userName");
            }

            if (clientName == null)
            {
                throw new ArgumentNullException("clientName");
            }

            if (password == null)
            {
                throw new ArgumentNullException("password");
            }

            if (serverUid == 0 || serverUid == UnitializedFarmUID)
            {
                throw new ArgumentException("Invalid UID", "serverUid");
            }

            // Session 0 is refused for both ends, and so is connecting a session to itself. All of
            // these checks run before any COM object is created.
            if (sourceSessionId == 0)
            {
                throw new ArgumentException("sourceSessionId can't be the console", "sourceSessionId");
            }

            if (targetSessionId == 0)
            {
                throw new ArgumentException("targetSessionId can't be the console", "targetSessionId");
            }

            if (sourceSessionId == targetSessionId)
            {
                throw new ArgumentException("targetSessionId can't be the same as the sourceSessionId", "targetSessionId");
            }


            using (ComMgr comMgr = new ComMgr())
            {
                ObrotroCPSCOM.ICPSSession cpsSession = this.GetCom<ObrotroCPSCOM.ICPSSession, ObrotroCPSCOM.CCPSSessionClass>(comMgr);

                // The encoded password is created before the try so the finally can always clear
                // it. It is cleared on success too, as soon as Connect returns.
                byte[] imaPassword = SecureStringToImaMagicPassword(password);
                try
                {
                    // The target session id is passed before the source session id, the reverse of
                    // this method's parameter order. The casts to UInt64 and UInt32 are unchecked,
                    // so negative values reach the server as large unsigned numbers.
                    cpsSession.Connect((UInt64)serverUid, (UInt32)targetSessionId, (UInt32)sourceSessionId, userName, clientName, imaPassword, 0);
                }
                catch (COMException cEx)
                {
                    // strip the 0x02000000 bit from the error code and rethrow it if anything is left
                    int err = (int)(cEx.ErrorCode & 0xFDFFFFFFL);
                    // Example: an ErrorCode of 0x02000000 masks to 0, and the exception is
                    // swallowed as success. An ErrorCode of 0x82000001 masks to 0x80000001 and is
                    // rethrown under that code with the original message. The mask is applied in
                    // long arithmetic and then cast back to int, so the sign bit of a negative
                    // code is kept.
                    if (err != 0)
                    {
                        throw new COMException(cEx.Message, err);
                    }
                }
                finally
                {
                    // clear the encoded password bytes - we don't want the password to live in memory any longer than it absolutely has to
                    Array.Clear(imaPassword, 0, imaPassword.Length);
                }
            }
        }

        /// <summary>
        /// Converts a secure string to a magical password that the IMA API can use.
        /// </summary>
        /// <param name="password">secure string that the user entered.</param>
        /// <returns>a magically encrypted byte array that the MF APIs can pass to the IMA API.</returns>
        private static byte[] SecureStringToImaMagicPassword(System.Security.SecureString password)
        {
            // Works from an unmanaged UTF-16 copy of the secure string. The finally below zeroes
            // and frees that copy whether or not encoding succeeds. The returned array holds the
            // encoded password, and the caller must clear it, as ConnectToSession does.
            IntPtr bstrPassword = Marshal.SecureStringToGlobalAllocUnicode(password);
            try
            {
                int passwordLength = 0;
                // Walks the UTF-16 buffer two bytes at a time until it reads a zero unit, so
                // passwordLength counts bytes, not characters. For "ab" the loop stops at offset
                // 4. A password with an embedded null character is cut off at that character.
                while (Marshal.ReadInt16(bstrPassword, passwordLength) != 0)
                {
                    passwordLength += 2;
                }

                // include the terminating null character of the unicode string.
                passwordLength += 2;
                // For "ab" this allocates 6 bytes: 4 for the two characters and 2 for the
                // terminator, which is encoded along with the rest.
                byte[] passwrd = new Byte[passwordLength];

                // hardcoded magic from MF 4.0/DWC code
                byte bMFLMagic2 = (byte)'S';
                // 'S' is 0x53 and 'C' is 0x43, so the first key byte is 0x53 | 0x43 = 0x53.
                byte bMFLMagic1 = (byte)(bMFLMagic2 | (byte)('C'));

                // now encrypt the password
                for (int i = 0; i < passwordLength; i++)
                {
                    // Each output byte is the input byte XORed with a running key, and the next
                    // key is that output byte XORed with 'S'. Every key depends on all earlier
                    // bytes, so the bytes must be produced strictly in order from offset 0.
                    // Changing the start key, the order or the loop bounds changes every byte
                    // after that point. Example: a first input byte of 0x61 gives 0x61 ^ 0x53 =
                    // 0x32, and the next key is then 0x32 ^ 0x53 = 0x61.
                    passwrd[i] = (byte)(Marshal.ReadByte(bstrPassword, i) ^ bMFLMagic1);
                    bMFLMagic1 = (byte)((byte)(passwrd[i]) ^ bMFLMagic2);
                }

                return passwrd;
            }
            finally
            {
                Marshal.ZeroFreeGlobalAllocUnicode(bstrPassword);
            }
        }

        #endregion

        /// <summary>
        /// loads a character array from the MF COM API into an XML document.
        /// </summary>
        /// <param name="xml">the XML character array from the MF COM API.</param>
        /// <returns>the loaded XML document.</returns>
        private static XmlDocument LoadXml(byte[] xml)
        {
            XmlDocument xmlDoc = new XmlDocument();
            // A null resolver keeps the parser from fetching any external DTD or entity that the
            // returned XML names.
            xmlDoc.XmlResolver = null;

            // Bytes are decoded as UTF-8. An empty array gives an empty string, which LoadXml
            // rejects with XmlException; that is why callers that may receive no data test the
            // length first.
            xmlDoc.LoadXml(m_encoding.GetString(xml));
            return xmlDoc;
        }

        /// <summary>
        /// Generic create user object from XML stream
        /// </summary>
        /// <param name="xml">xml stream containing the users.</param>
        /// <returns>a user object).</returns>
        private static List<Account> GetUsersFromXml(byte[] xml)
        {
            XmlDocument xmlDoc = LoadXml(xml);
            XmlNodeList accounts = xmlDoc.SelectNodes("Accounts/Account");

            List<Account> users = new List<Account>(accounts.Count);

            foreach (XmlNode node in accounts)
            {
                Account user = new Account(node);
                // Accounts with an empty name are dropped. Each account kept gets an account
                // authority parsed from the same node.
                if (user.Name.Length != 0)
                {
                    user.AA = new AccountAuthority(node);
                    users.Add(user);
                }
            }

            return users;
        }

        #endregion

        #endregion
    }
}
