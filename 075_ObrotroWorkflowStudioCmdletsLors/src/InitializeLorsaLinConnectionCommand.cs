using System;
using System.Collections.Generic;
using System.Management.Automation;
using Obrotro.WorkflowStudio.Cmdlets.LorsaLin.Properties;
using Obrotro.WorkflowStudio.Cmdlets.LorsaLin.Utilities;

namespace Obrotro.WorkflowStudio.Cmdlets.LorsaLin
{
    /// <summary>
    /// Logs in to one device per pipeline record and registers its session cookies under the device
    /// address, then emits that address so it can be piped on.
    /// </summary>
    [Cmdlet(VerbsData.Initialize, "LorsaLin.Connection")]
    public class InitializeLorsaLinConnectionCommand : PSCmdlet 
    {
		private string _nsip;
		/// <summary>
		/// userName and password start as empty strings, so omitting -UserName or -Password lands
		/// in the credentials check in ProcessRecord rather than on a null path.
		/// </summary>
		private string userName = "";
		private string password = "";
		/// <summary>
		/// The two switches choose which services get a login; both may be set, and then both
		/// logins run, config first.
		/// </summary>
		private bool statOnly;
		private bool configOnly;
		
		/// <summary>
		/// Bound by position 0, from the pipeline or by property name, so piping several addresses
		/// initializes one connection per address.
		/// </summary>
		[ValidateNotNullOrEmpty]
		[Parameter(Position=0,Mandatory=true,ValueFromPipeline=true,ValueFromPipelineByPropertyName=true)]
		public string NSIP {
			get { return _nsip; }
			set { _nsip = value; }
		}
		
		[Alias("user")]
		[Parameter]
		public string UserName {
			get {
				return userName;
			}
			set {
				userName = value;
			}
		}
		
		[Parameter]
		[Alias("pwd")]
		public string Password {
			get {
				return password;
			}
			set {
				password = value;
			}
		}
		
		[Alias("so")]
		[Parameter]
		public SwitchParameter StatOnly {
			get {
				return statOnly;
			}
			set {
				statOnly = value;
			}
		}
		
		[Alias("co")]
		[Parameter]
		public SwitchParameter ConfigOnly {
			get {
				return configOnly;
			}
			set {
				configOnly = value;
			}
		}      
        
        protected override void BeginProcessing()
        {
            base.BeginProcessing();
        }

        protected override void ProcessRecord()
        {
            // ValidateNotNullOrEmpty lets a whitespace-only value such as "  " through; the Trim
            // check catches it and writes a non-terminating error, so the next pipeline record is
            // still processed.
            if (NSIP == null || NSIP.Trim().Length == 0) { 
               ErrorRecord er = new ErrorRecord(new ArgumentException(), Resources.ERR_InitializeLorsaLinConnectionCommand_NSIPEmpty, ErrorCategory.InvalidArgument, null);
               WriteError(er);

                return;
            }

            // Both credentials must contain a non-blank character; the untrimmed values are what
            // get sent to login.
            if ((UserName == null || UserName.Trim().Length == 0) || (Password == null || Password.Trim().Length == 0))
            {
                ErrorRecord er = new ErrorRecord(new ArgumentException(), Resources.ERR_InitializeLorsaLinConnectionCommand_CredentialsEmpty, ErrorCategory.InvalidArgument, null);
                WriteError(er);
                return;
            }
           
			string userName = this.UserName;
			string password = this.Password;

            // Starts with both cookies null; each login below fills only its own cookie, so an
            // unselected service keeps null, which the other cmdlets read as not connected.
            LorsaLinConnection conn = new LorsaLinConnection();
			simpleResult result = null;
			
			
			try
			{
				// If neither switch is set, no login runs and a connection with two null cookies
				// is still stored for this NSIP.
				if (this.configOnly == true)
				{
					NSConfigService config_client = new NSConfigService();
					config_client.Url = String.Concat("http://", this.NSIP, "/soap/");
					result =
						config_client.login(userName, password);
					// The cookie is copied before rc is checked, so it is taken from the client
					// whatever the login result.
					conn.NSConfigCookie = config_client.Cookie;

					// A nonzero rc marks a refused login; the record carries the rc text as its
					// error id, the service message as the exception message and the client as
					// target.
					if (result.rc != 0)
					{
						ErrorRecord er = new ErrorRecord(new UnauthorizedAccessException(result.message),
						                                 result.rc.ToString(), ErrorCategory.PermissionDenied, 
						                                 config_client);
                        ThrowTerminatingError(er);
					}

				}
				// When both switches are set this runs after the config login, and result then
				// holds the stat outcome.
				if (this.statOnly == true)
				{
					NSStatService stat_client = new NSStatService();
					stat_client.Url = String.Concat("http://", this.NSIP, "/soap/");
					result =
						stat_client.login(userName, password);
					conn.NSStatCookie = stat_client.Cookie;

					if (result.rc != 0)
					{
                        ErrorRecord er = new ErrorRecord(new UnauthorizedAccessException(result.message), result.rc.ToString(), ErrorCategory.PermissionDenied, stat_client);
                        ThrowTerminatingError(er);
					}
				}
			}
			catch(Exception)
			{
				// Any exception raised in the try block is reported as one non-terminating
				// DeviceError with the resource message, and nothing is stored for this NSIP.
				ErrorRecord er = new ErrorRecord(new Exception(""), Resources.ERR_InitializeLorsaLinConnectionCommand_InvalidResponse, ErrorCategory.DeviceError, null);
                WriteError(er);
                return;
			}
			
			
			LorsaLinConnections conns; 
 
            // A null value means no device has been initialized in this session yet, so a new
            // collection is created holding just this entry.
            conns = (LorsaLinConnections)this.SessionState.PSVariable.GetValue("LorsaLinConnections");
 
			if(conns == null)
			{
				conns = new LorsaLinConnections(this.NSIP, conn);
			}
			else
			{
				// An existing entry for the same NSIP is replaced, so re-initializing a device
				// overwrites both of its cookies.
				conns.AddConnection(this.NSIP, conn);
			}
			// Storing the variable again is what makes a newly created collection visible to the
			// other cmdlets.
			this.SessionState.PSVariable.Set("LorsaLinConnections",conns);			
			// With enumerateCollection true a string is still written as a single object, so the
			// pipeline receives the address.
			WriteObject(this.NSIP, true);
        
        }

 
        private void LogProgress(string TaskName, int RunResult, string LastError, string Notes)
        {
           
        }

    }
    
   /// <summary>
   /// Adds an IP address with a net mask and IP type to the device through the config service,
   /// using the cookie stored by Initialize.
   /// </summary>
   [Cmdlet(VerbsCommon.Add, "LorsaLin.IP")]
    public class AddLorsaLinIPCommand : PSCmdlet 
    {
	     
		private string _nsip;
		string ipAddress;
        string netMask;
        /// <summary>
        /// Type is typed object and defaults to the string "SNIP"; EnumWrapper.getIPTypeEnum turns
        /// whatever is passed into an iptypeEnum in ProcessRecord.
        /// </summary>
        object type = "SNIP";

		/// <summary>
		/// Optional: when left empty, the cmdlet uses whichever stored connection GetConnection
		/// returns first.
		/// </summary>
		[Parameter]
		public string NSIP {
			get { return _nsip; }
			set { _nsip = value; }
		}
        
       
		[Parameter(Mandatory=true)]
		[Alias("addr")]
		public string IPAddress {
			get {
				return ipAddress;
			}
			set {
				ipAddress = value;
			}
		}
        
      
		[Parameter(Mandatory=true)]
		[Alias("mask")]
		public string NetMask {
			get {
				return netMask;
			}
			set {
				netMask = value;
			}
		}
		
				
		[Parameter]
		public object Type {
			get {
                return type;
			}
			set {
               type = value;
			}
		}
		
        
        protected override void BeginProcessing()
        {
            base.BeginProcessing();
        }
        
        
         protected override void ProcessRecord()
        {
            
            
            // Mandatory binding already demands values; the Trim test additionally rejects
            // whitespace-only input before any lookup.
            if ((IPAddress == null || IPAddress.Trim().Length == 0) || (NetMask == null || NetMask.Trim().Length == 0))
            {
                ErrorRecord er = new ErrorRecord(new ArgumentException(), "You must provide the IP Address and Net Mask you want to add to the LorsaLin device.", ErrorCategory.InvalidArgument, null);
                WriteError(er);
                return;
            }
            
           
    LorsaLinConnections conns = null;
            conns = (LorsaLinConnections)this.SessionState.PSVariable.GetValue("LorsaLinConnections");
            // ThrowTerminatingError stops the cmdlet here, so conns is not null past this check.
            if(conns == null)
            {
                ThrowTerminatingError(new ErrorRecord(new ArgumentException (), "Could not find an open connection to this LorsaLin device.", ErrorCategory.InvalidArgument, null));
            }
            
            
            string ip = this.NSIP;
            // ip is passed by ref: when NSIP is empty, GetConnection writes back the address key
            // it chose, and that value becomes NSIP below for the URL and the save.
            LorsaLinConnection conn = conns.GetConnection(ref ip);
            if(conn == null)
            {
                ErrorRecord er = new ErrorRecord(new ArgumentException(), "Could not find an open connection to this LorsaLin device.", ErrorCategory.InvalidArgument, null);
                WriteError(er);
                return;
            }


            // A connection stored without -ConfigOnly has no config cookie and cannot make config
            // calls, so it is rejected before any request is made.
            if (conn != null && conn.NSConfigCookie == null)
            {

                ErrorRecord er = new ErrorRecord(new ArgumentException(), "Could not find an open connection to this LorsaLin device. possible causes -- you have selected false for \"ConfigOnly\" parameter in \"connectTOdevice\" activity.", ErrorCategory.InvalidArgument, null);

                WriteError(er);

                return;

            }
            this.NSIP = ip;
            NSConfigService client = new NSConfigService();
            client.Url = "http://" + this.NSIP + "/soap/";
            client.Cookie = conn.NSConfigCookie;

            // A VALNOTSET result is treated as an invalid Type: the device call is skipped and a
            // non-terminating error is written.
            if(EnumWrapper.getIPTypeEnum(Type) == iptypeEnum.VALNOTSET)
            {
                ErrorRecord er = new ErrorRecord(new ArgumentException(), "Invalid Value Supplied for IP Type", ErrorCategory.InvalidArgument, null);
                WriteError(er);   
                return;
            }
            simpleResult result = null;    
               // getIPTypeEnum is called a second time to get the value sent along with the
               // address and mask.
               result = client.addnsip(this.IPAddress, this.NetMask, EnumWrapper.getIPTypeEnum(Type));  
            
            
            // The cookie is copied back and the collection re-saved before rc is checked, so even
            // a failed call leaves the latest client cookie stored for later cmdlets.
            conn.NSConfigCookie = client.Cookie;
            conns.AddConnection(this.NSIP, conn);
            this.SessionState.PSVariable.Set("LorsaLinConnections", conns);
            
            // A nonzero rc ends the cmdlet, with the rc as error id and the client as target; on
            // zero the added address is written to the pipeline.
            if(result.rc != 0)
            {
                                
                ErrorRecord er = new ErrorRecord(new UnauthorizedAccessException(result.message), result.rc.ToString(), ErrorCategory.InvalidOperation, client);
                    ThrowTerminatingError(er);
            }
    
            WriteObject(this.IPAddress, true);
         }   
         private void LogProgress(string TaskName, int RunResult, string LastError, string Notes)
        {
           
        }
    }

    /// <summary>
    /// Enables each named feature on the device with one config-service call per name, stopping at
    /// the first failure.
    /// </summary>
    [Cmdlet(VerbsLifecycle.Enable, "LorsaLin.Feature")]
    public class EnableLorsaLinFeature : PSCmdlet 
	{
        private string _nsip;        
        /// <summary>
        /// Each name is trimmed before EnumWrapper.getFeatureEnum maps it, so " lb " and "lb" send
        /// the same value.
        /// </summary>
        private List<string> _FeatureList;        
        
        
        [Parameter]
        public string NSIP {
            get { return _nsip; }
            set { _nsip = value; }
        }
                               
        [Parameter]
        public List<string> FeatureList {
            get {
                return _FeatureList;
            }
            set {
                _FeatureList = value;
            }
        }

        protected override void BeginProcessing()
        {
            base.BeginProcessing();
        }
        protected override void ProcessRecord()
        {            
            // An absent or empty list is reported without contacting the device.
            if (FeatureList == null || FeatureList.Count == 0)
            {
                ErrorRecord er = new ErrorRecord(new ArgumentException(), "You must specify atleast one feature name for the LorsaLin device that will be enabled.", ErrorCategory.InvalidArgument, null);
                WriteError(er);

                return;
            }
            LorsaLinConnections conns = null;
            conns = (LorsaLinConnections)this.SessionState.PSVariable.GetValue("LorsaLinConnections");
            if (conns == null)
            {
                ThrowTerminatingError(new ErrorRecord(new ArgumentException(), "Could not find an open connection to this LorsaLin device.", ErrorCategory.InvalidArgument, null));
            }


            string ipaddress = this.NSIP;
            // Resolved as in the other cmdlets: an empty NSIP takes the address of the first
            // stored connection through the ref argument.
            LorsaLinConnection conn = conns.GetConnection(ref ipaddress);
            
            if (conn == null)
            {
                ErrorRecord er = new ErrorRecord(new ArgumentException(), "Could not find an open connection to this LorsaLin device.", ErrorCategory.InvalidArgument, null);
                WriteError(er);
                return;
            }

            if (conn != null && conn.NSConfigCookie == null)
            {

                ErrorRecord er = new ErrorRecord(new ArgumentException(), "Could not find an open connection to this LorsaLin device. possible causes -- you have selected false for \"ConfigOnly\" parameter in \"connectTOdevice\" activity.", ErrorCategory.InvalidArgument, null);

                WriteError(er);

                return;

            }
            this.NSIP = ipaddress;
            NSConfigService client = new NSConfigService();
            client.Url = "http://" + this.NSIP + "/soap/";
            client.Cookie = conn.NSConfigCookie;
                
         
            // The connection is saved here, before the feature calls, so the stored cookie is the
            // one the client started with.
            conn.NSConfigCookie = client.Cookie;
            conns.AddConnection(this.NSIP, conn);
            SessionState.PSVariable.Set("LorsaLinConnections", conns);


            simpleResult result = null;
            // Features are enabled in list order and a nonzero rc terminates the cmdlet; features
            // enabled earlier in the loop stay enabled. Example: [LB, CS, SSL] with CS refused
            // enables LB, then stops before SSL is sent.
            foreach(string featurename in FeatureList)
            {
                result = client.enablensfeature(EnumWrapper.getFeatureEnum(featurename.Trim()));
                if (result.rc != 0)
                {

                    ErrorRecord er = new ErrorRecord(new UnauthorizedAccessException(
                        result.message),
                        result.rc.ToString(),
                        ErrorCategory.InvalidOperation, client);
                    ThrowTerminatingError(er);
                }
            }
            // enumerateCollection true writes each requested feature name as its own pipeline
            // object.
            WriteObject(this.FeatureList, true);
        }
        private void LogProgress(string TaskName, int RunResult, string LastError, string Notes)
        {

        }
   
    }
    
    /// <summary>
    /// Enables the virtual server named by Name through the config service's enablelbvserver call,
    /// using the stored config cookie.
    /// </summary>
    [Cmdlet(VerbsLifecycle.Enable, "LorsaLin.LBVServer")]
    public class EnableLorsaLinLBVServerCommand : PSCmdlet
    {
        private string name;
        private string _nsip;


        /// <summary>
        /// Name can come from the pipeline, so one server is handled per record; it is trimmed
        /// before it is sent.
        /// </summary>
        [ValidateNotNullOrEmpty]
        [Alias("na")]
        [Parameter(Position = 0, Mandatory = true, ValueFromPipeline = true, ValueFromPipelineByPropertyName = true)]
        public string Name
        {
            get
            {
                return name;
            }
            set
            {
                name = value;
            }
        }
        [Parameter]
        public string NSIP
        {
            get { return _nsip; }
            set { _nsip = value; }
        }




        protected override void BeginProcessing()
        {

            base.BeginProcessing();
        }
        protected override void ProcessRecord()
        {

            if (Name == null || Name.Trim().Length == 0)
            {
                ErrorRecord er = new ErrorRecord(new ArgumentException(), "You must provide the name of the virtual server on the LorsaLin device that will be enabled.", ErrorCategory.InvalidArgument, null);
                WriteError(er);
                return;
            }
            LorsaLinConnections conns = null;
            conns = (LorsaLinConnections)this.SessionState.PSVariable.GetValue("LorsaLinConnections");


            if (conns == null)
            {
                ThrowTerminatingError(new ErrorRecord(new ArgumentException(), "Could not find an open connection to this LorsaLin device.", ErrorCategory.InvalidArgument, null));
            }

            string ipAddress = this.NSIP;
            LorsaLinConnection conn = conns.GetConnection(ref ipAddress);
            
            if (conn == null)
            {
                ErrorRecord er = new ErrorRecord(new ArgumentException(), "Could not find an open connection to this LorsaLin device.", ErrorCategory.InvalidArgument, null);
                WriteError(er);
                return;
            }


            if (conn != null && conn.NSConfigCookie == null)
            {

                ErrorRecord er = new ErrorRecord(new ArgumentException(), "Could not find an open connection to this LorsaLin device. possible causes -- you have selected false for \"ConfigOnly\" parameter in \"connectTOdevice\" activity.", ErrorCategory.InvalidArgument, null);

                WriteError(er);

                return;

            }
            this.NSIP = ipAddress;
            NSConfigService client = new NSConfigService();
            client.Url = "http://" + this.NSIP + "/soap/";
            client.Cookie = conn.NSConfigCookie;
                
            simpleResult result;            
                // The call sits outside any try block, so an exception it throws propagates out of
                // ProcessRecord instead of becoming a written error.
                result = client.enablelbvserver(Name.Trim());
            

            // The cookie is copied back and the collection re-saved before rc is checked, keeping
            // the session usable for later cmdlets.
            conn.NSConfigCookie = client.Cookie;

            conns.AddConnection(this.NSIP, conn);
            SessionState.PSVariable.Set("LorsaLinConnections", conns);

            // A nonzero rc ends the cmdlet with the rc text as error id; otherwise the name is
            // written to the pipeline.
            if (result.rc != 0)
            {

                ErrorRecord er = new ErrorRecord(new UnauthorizedAccessException(
                    result.message),
                    result.rc.ToString(),
                    ErrorCategory.InvalidOperation, client);
                ThrowTerminatingError(er);
            }

            WriteObject(this.Name, true);
        }
        private void LogProgress(string TaskName, int RunResult, string LastError, string Notes)
        {

        }


    }

    /// <summary>
    /// Clears the state of the monitor named by Name and of type MonitorType via
    /// unsetlbmonitor_state, using the stored config cookie.
    /// </summary>
    [Cmdlet("Clear", "LorsaLin.LBMonitorState")]
    public class ClearLorsaLinLBMonitorStateCommand: PSCmdlet 
	{
        private string name;
        private string _nsip;
        /// <summary>
        /// MonitorType is HTTP unless -MonitorType is given.
        /// </summary>
        private monitortypeEnum monitorType = monitortypeEnum.HTTP;        

        [Parameter(Position = 0, Mandatory = true, ValueFromPipeline = true, ValueFromPipelineByPropertyName = true)]
        [Alias("na")]
        [ValidateNotNullOrEmpty]
        public string Name
        {
            get
            {
                return name;
            }
            set
            {
                name = value;
            }
        }

        [Alias("mt")]
        [Parameter]
        public monitortypeEnum MonitorType {
            get {
                return monitorType;
            }
            set {
                monitorType = value;
            }
        }
        [Parameter]
        public string NSIP {
            get { return _nsip; }
            set { _nsip = value; }
        }




        protected override void BeginProcessing()
        {
            base.BeginProcessing();
        }
        protected override void ProcessRecord()
        {
            
            if (Name == null || Name.Trim().Length == 0)
            {
                ErrorRecord er = new ErrorRecord(new ArgumentException(), "You must provide the Name of the monitor whose state you want to clear.", ErrorCategory.InvalidArgument, null);
                WriteError(er);

                return;
            }
            LorsaLinConnections conns = null;
            conns = (LorsaLinConnections)this.SessionState.PSVariable.GetValue("LorsaLinConnections");
 
            if(conns == null)
            {
                ThrowTerminatingError(new ErrorRecord(new ArgumentException(), "Could not find an open connection to this LorsaLin device.", ErrorCategory.InvalidArgument, null));
            }

            string ipaddress = this.NSIP;
            LorsaLinConnection conn = conns.GetConnection(ref ipaddress);
            
            if(conn == null)
            {
                ErrorRecord er = new ErrorRecord(new ArgumentException(), "Could not find an open connection to this LorsaLin device.", ErrorCategory.InvalidArgument, null);
                WriteError(er);
                return;
            }

            if (conn != null && conn.NSConfigCookie == null)
            {

                ErrorRecord er = new ErrorRecord(new ArgumentException(), "Could not find an open connection to this LorsaLin device. possible causes -- you have selected false for \"ConfigOnly\" parameter in \"connectTOdevice\" activity.", ErrorCategory.InvalidArgument, null);

                WriteError(er);

                return;

            }
            this.NSIP = ipaddress;
            NSConfigService client = new NSConfigService();
            client.Url = "http://" + this.NSIP + "/soap/";
            client.Cookie = conn.NSConfigCookie;
            


            simpleResult result;
                // Name is trimmed before sending; MonitorType is sent exactly as bound.
                result = client.unsetlbmonitor_state(Name.Trim(),MonitorType);
           
                

            // The cookie and collection are saved back before rc is checked, as in the other
            // config cmdlets.
            conn.NSConfigCookie = client.Cookie;

            conns.AddConnection(this.NSIP, conn);
            SessionState.PSVariable.Set("LorsaLinConnections", conns);

            if (result.rc != 0)
            {

                ErrorRecord er = new ErrorRecord(new UnauthorizedAccessException(
                    result.message),
                    result.rc.ToString(),
                    ErrorCategory.InvalidOperation, client);
                ThrowTerminatingError(er);
            }

            WriteObject(this.Name, true);
        }
        private void LogProgress(string TaskName, int RunResult, string LastError, string Notes)
        {

        }


    }

    /// <summary>
    /// Mirrors the enable cmdlet but calls disablelbvserver; validation, connection lookup, cookie
    /// save and rc handling follow the same sequence.
    /// </summary>
    [Cmdlet(VerbsLifecycle.Disable, "LorsaLin.LBVServer")]
    public class DisableLorsaLinLBVServerCommand : PSCmdlet 
    {	    
		private string name;
        private string _nsip;
        
        [Parameter(Position=0,Mandatory=true,ValueFromPipeline=true,ValueFromPipelineByPropertyName=true)]
		[ValidateNotNullOrEmpty]
        [Alias("na")]
        public string Name {
			get {
				return name;
			}
			set {
				name = value;
			}
        }
        [Parameter]
        public string NSIP {
            get { return _nsip; }
            set { _nsip = value; }
        }
        
        
        
 
        protected override void BeginProcessing()
        {
            
            base.BeginProcessing();
        }
        protected override void ProcessRecord()
        {
            
            if (Name == null || Name.Trim().Length == 0)
            {
                ErrorRecord er = new ErrorRecord(new ArgumentException(), "You must provide the name of the virtual server on the LorsaLin device that will be disabled.", ErrorCategory.InvalidArgument, null);
                WriteError(er);

                return;
            }
            LorsaLinConnections conns = null;
            conns = (LorsaLinConnections)this.SessionState.PSVariable.GetValue("LorsaLinConnections");
 
            if(conns == null)
            {
                ThrowTerminatingError(new ErrorRecord(new ArgumentException(), "Could not find an open connection to this LorsaLin device.", ErrorCategory.InvalidArgument, null));
            }

            string ipAddress = this.NSIP;
            LorsaLinConnection conn = conns.GetConnection(ref ipAddress);
            
            if(conn == null)
            {
                ErrorRecord er = new ErrorRecord(new ArgumentException(), "Could not find an open connection to this LorsaLin device.", ErrorCategory.InvalidArgument, null);
                WriteError(er);
                return;
            }
            
 
            if (conn != null && conn.NSConfigCookie == null)
            {

                ErrorRecord er = new ErrorRecord(new ArgumentException(), "Could not find an open connection to this LorsaLin device. possible causes -- you have selected false for \"ConfigOnly\" parameter in \"connectTOdevice\" activity.", ErrorCategory.InvalidArgument, null);

                WriteError(er);

                return;

            }
            this.NSIP = ipAddress;
            
            NSConfigService client = new NSConfigService();
            client.Url = "http://" + this.NSIP + "/soap/";
            client.Cookie = conn.NSConfigCookie;


                      
            simpleResult result;            
				// Only the trimmed name is sent; surrounding spaces from the pipeline do not reach
				// the device.
				result = client.disablelbvserver(Name.Trim());			
			
            // Saving the cookie before the rc check keeps the latest session value stored even
            // when the device refuses the request.
            conn.NSConfigCookie = client.Cookie;
            
            conns.AddConnection(this.NSIP, conn);
            SessionState.PSVariable.Set("LorsaLinConnections", conns);

            if(result.rc != 0)
            {
                
                ErrorRecord er = new ErrorRecord(new UnauthorizedAccessException(
                    result.message),
                    result.rc.ToString(),
                    ErrorCategory.InvalidOperation, client);
                ThrowTerminatingError(er);
            }

            WriteObject(this.Name, true);
        }   
         private void LogProgress(string TaskName, int RunResult, string LastError, string Notes)
        {
           
        }
    }
}
