using System;
using System.Collections;
using Obrotro.CMI.PSE.Core.Interfaces;
using Obrotro.CMI.PSE.Core.ServiceManager.Resources;
using Obrotro.CMI.PSE.Core.ServiceManager.Database;

namespace Obrotro.CMI.PSE.Core.ServiceManager
{
    /// <summary>
    /// Static registry of shared services keyed by type. The string and icon services are held in
    /// their own fields, outside the table.
    /// </summary>
    public static class Services
    {
        private static Hashtable s_services;
        private static IResString s_stringResService;
        private static IResIcon s_iconResService;

        /// <summary>
        /// This adds only the core services because specialized services(ie. IconResourceService)
        /// needs to do some extra work(Registration, etc).
        /// </summary>
        static Services()
        {
            s_services = new Hashtable();
            s_stringResService = null;
            s_iconResService = null;

            // Each service is initialized as it is added. A service that uses another one during
            // its own initialization must be added after it here.
            Add(new TracerService());
            Add(new PSELoaderService());
            // Added under the interface type, so it lands in s_stringResService and ResString
            // returns it.
            Add(new StringResourceService(), typeof(IResString));
            Add(new IconResourceService(), typeof(IResIcon));
            Add(new FarmService());
            Add(new FileService());
            Add(new ValidationService());
            Add(new HelpService(), typeof(IHelpService));
            Add(new DataBaseService());
            Add(new MessageBoxService(), typeof(IMessageBoxService));
            Add(new ExceptionService(), typeof(IExceptionService));
        }

        /// <summary>
        /// Add a service to the list and initialize it.
        ///
        /// This is a quick dirty function to add a service where the access key is its type.
        /// This function cannot refer to other services, thus any service cannot have link references.
        /// </summary>
        /// <param name="service"></param>
        public static void Add(IService service)
        {
            // This overload keys by the concrete class. Getters that ask for an interface type
            // will not find a service added this way.
            if (null == service)
            {
                throw new ArgumentNullException("service");
            }

            if (typeof(IResString) == service.GetType())
            {
                service.InitializeService();
                s_stringResService = (IResString)service;
            }
            else if (typeof(IResIcon) == service.GetType())
            {
                service.InitializeService();
                s_iconResService = (IResIcon)service;
            }
            else
            {
                // A second service of the same concrete type is neither stored nor initialized.
                // The first one stays.
                if (false == s_services.Contains(service.GetType()))
                {
                    // The service is stored before InitializeService runs, so Get already finds it
                    // during its own initialization.
                    s_services.Add(service.GetType(), service);
                    service.InitializeService();
                }
            }
        }

        /// <summary>
        /// Add a group of services to the list and initialize it.
        /// </summary>
        /// <param name="services"></param>
        public static void Add(IService[] services)
        {
            if (null == services)
            {
                throw new ArgumentNullException("services");
            }

            // Services are added in array order. A null element throws and stops the remaining
            // adds.
            foreach (IService service in services)
            {
                Add(service);
            }
        }

        /// <summary>
        /// Add a service to the list and initialize it.
        /// </summary>
        /// <param name="service"></param>
        /// <param name="type"></param>
        public static void Add(IService service, Type type)
        {
            if (null == service)
            {
                throw new ArgumentNullException("service");
            }

            if (null == type)
            {
                throw new ArgumentNullException("type");
            }

            //Special case where these are string and icon services
            if (typeof(IResString) == type)
            {
                // InitializeService runs before the field is set, so ResString never exposes a
                // service that has not been initialized.
                service.InitializeService();
                s_stringResService = (IResString)service;
            }
            else if (typeof(IResIcon) == type)
            {
                service.InitializeService();
                s_iconResService = (IResIcon)service;
            }
            else
            {
                //All others
                if (false == s_services.Contains(type))
                {
                    // As in Add(IService), the first service under a key wins. Later ones are
                    // ignored.
                    s_services.Add(type, service);
                    service.InitializeService();
                }
            }
        }

        /// <summary>
        /// Remove a service
        /// </summary>
        /// <param name="type"></param>
        public static void Remove(Type type)
        {
            // The reference is cleared before UnloadService, so callers stop receiving the service
            // while it shuts down. The service must have been added beforehand.
            if (typeof(IResString) == type)
            {
                IService service = (IService)s_stringResService;
                s_stringResService = null;
                service.UnloadService();
            }
            else if (typeof(IResIcon) == type)
            {
                IService service = (IService)s_iconResService;
                s_iconResService = null;
                service.UnloadService();
            }
            else
            {
                //other specialized service
                if (s_services.Contains(type))
                {
                    // A type that was never added is ignored.
                    IService service = (IService)s_services[type];
                    s_services.Remove(type);
                    service.UnloadService();
                }
            }
        }

        /// <summary>
        /// Returns null for unknown types and for IResString and IResIcon, which are not in the
        /// table.
        /// </summary>
        public static IService Get(Type serviceType)
        {
            return (IService)s_services[serviceType];
        }

        /// <summary>
        /// Handles loading and access to localizable strings
        /// </summary>
        public static IResString ResString
        {
            get
            {
                return s_stringResService;
            }
        }

        /// <summary>
        /// Handles loadings of Images and Icons of different sizes and color depths
        /// </summary>
        public static IResIcon ResIcon
        {
            get
            {
                return s_iconResService;
            }
        }

        /// <summary>
        /// Handles the loading of PSE Core(C#) and UI(C++) DLLs
        /// </summary>
        internal static PSELoaderService Extension
        {
            get
            {
                return (PSELoaderService)s_services[typeof(PSELoaderService)];
            }
        }
        /// <summary>
        /// Handles queries to global farm properties, such as Farm Name, Version, etc
        /// </summary>
        public static FarmService Farm
        {
            get
            {
                return (FarmService)s_services[typeof(FarmService)];
            }
        }
        /// <summary>
        /// Handles re-tryable, platform independent file system access
        /// </summary>
        public static FileService File
        {
            get
            {
                return (FileService)s_services[typeof(FileService)];
            }
        }

        /// <summary>
        /// Handles PSE IP address, URI/URL, UNC validation
        /// </summary>
        public static ValidationService Validation
        {
            get
            {
                return (ValidationService)s_services[typeof(ValidationService)];
            }
        }
        /// <summary>
        /// Handles applications level context-sensitive help(F1)
        /// </summary>
        public static IHelpService Help
        {
            get
            {
                // Keyed by the interface type given in the static constructor, not by the concrete
                // class.
                return (IHelpService)s_services[typeof(IHelpService)];
            }
        }

        /// <summary>
        /// Handles SQL/IMA database access and common database queries
        /// </summary>
        public static DataBaseService Database
        {
            get
            {
                return (DataBaseService)s_services[typeof(DataBaseService)];
            }
        }

        /// <summary>
        /// MessageBox is used throughout PSE and its SDK
        /// </summary>
        public static IMessageBoxService Message
        {
            get
            {
                return (IMessageBoxService)s_services[typeof(IMessageBoxService)];
            }
        }

        /// <summary>
        /// Handles display and dumping of exceptions
        /// </summary>
        public static IExceptionService Exception
        {
            get
            {
                return (IExceptionService)s_services[typeof(IExceptionService)];
            }
        }
        /// <summary>
        /// Tracer service is used throughout PSE and its SDK
        /// </summary>
        public static TracerService Tracer
        {
            get
            {
                return (TracerService)s_services[typeof(TracerService)];
            }
        }
    }
}
