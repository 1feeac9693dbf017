namespace Obrotro.WorkflowStudio.Cmdlets.LorsaLin.Properties {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources
    {

        private static global::System.Resources.ResourceManager resourceMan;
        private static global::System.Globalization.CultureInfo resourceCulture;

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources()
        {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Obrotro.WorkflowStudio.Cmdlets.LorsaLin.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }
            set
            {
                resourceCulture = value;
            }
        }

        internal static string ERR_AddLorsaLinHTTPService_Name_Reqd
        {
            get
            {
                return ResourceManager.GetString("ERR_AddLorsaLinHTTPService_Name_Reqd", resourceCulture);
            }
        }

        internal static string ERR_AddLorsaLinHTTPServiceCommand_Name_Reqd
        {
            get
            {
                return ResourceManager.GetString("ERR_AddLorsaLinHTTPServiceCommand_Name_Reqd", resourceCulture);
            }
        }

        internal static string ERR_AddLorsaLinHTTPServiceCommand_ServerNameIp_Reqd
        {
            get
            {
                return ResourceManager.GetString("ERR_AddLorsaLinHTTPServiceCommand_ServerNameIp_Reqd", resourceCulture);
            }
        }

        internal static string ERR_AddLorsaLinServiceGroupCommand_ServiceGroupReqd
        {
            get
            {
                return ResourceManager.GetString("ERR_AddLorsaLinServiceGroupCommand_ServiceGroupReqd", resourceCulture);
            }
        }

        internal static string ERR_BindLorsaLinLBVServerToServiceCommand_LBVserverServiceNameReqd
        {
            get
            {
                return ResourceManager.GetString("ERR_BindLorsaLinLBVServerToServiceCommand_LBVserverServiceNameReqd", resourceCulture);
            }
        }

        internal static string ERR_BindLorsaLinServiceGroupIpCommand_ServiceGroupReqd
        {
            get
            {
                return ResourceManager.GetString("ERR_BindLorsaLinServiceGroupIpCommand_ServiceGroupReqd", resourceCulture);
            }
        }

        internal static string ERR_ConfigOnlyMissing
        {
            get
            {
                return ResourceManager.GetString("ERR_ConfigOnlyMissing", resourceCulture);
            }
        }

        internal static string ERR_DisableLorsaLinServiceCommand_ServiceNameReqd
        {
            get
            {
                return ResourceManager.GetString("ERR_DisableLorsaLinServiceCommand_ServiceNameReqd", resourceCulture);
            }
        }

        internal static string ERR_DisableLorsaLinServiceGroupCommand_ServiceGroupReqd
        {
            get
            {
                return ResourceManager.GetString("ERR_DisableLorsaLinServiceGroupCommand_ServiceGroupReqd", resourceCulture);
            }
        }

        internal static string ERR_EnableLorsaLinServiceGroupCommand_ServiceGroupReqd
        {
            get
            {
                return ResourceManager.GetString("ERR_EnableLorsaLinServiceGroupCommand_ServiceGroupReqd", resourceCulture);
            }
        }

        internal static string ERR_GetLBVServerServiceCommand_NoLBVServer
        {
            get
            {
                return ResourceManager.GetString("ERR_GetLBVServerServiceCommand_NoLBVServer", resourceCulture);
            }
        }

        internal static string ERR_GetLBVServerServiceCommand_NoLBVServerwithName
        {
            get
            {
                return ResourceManager.GetString("ERR_GetLBVServerServiceCommand_NoLBVServerwithName", resourceCulture);
            }
        }

        internal static string ERR_GetLorsaLinLBVServerCommand_No_VS_Found
        {
            get
            {
                return ResourceManager.GetString("ERR_GetLorsaLinLBVServerCommand_No_VS_Found", resourceCulture);
            }
        }

        internal static string ERR_GetLorsaLinLBVServerCommand_VS_Not_Found
        {
            get
            {
                return ResourceManager.GetString("ERR_GetLorsaLinLBVServerCommand_VS_Not_Found", resourceCulture);
            }
        }

        internal static string ERR_GetLorsaLinServiceCommand_NoService
        {
            get
            {
                return ResourceManager.GetString("ERR_GetLorsaLinServiceCommand_NoService", resourceCulture);
            }
        }

        internal static string ERR_GetLorsaLinServiceCommand_NoServiceWithName
        {
            get
            {
                return ResourceManager.GetString("ERR_GetLorsaLinServiceCommand_NoServiceWithName", resourceCulture);
            }
        }

        internal static string ERR_InitializeLorsaLinConnectionCommand_CredentialsEmpty
        {
            get
            {
                return ResourceManager.GetString("ERR_InitializeLorsaLinConnectionCommand_CredentialsEmpty", resourceCulture);
            }
        }

        internal static string ERR_InitializeLorsaLinConnectionCommand_InvalidResponse
        {
            get
            {
                return ResourceManager.GetString("ERR_InitializeLorsaLinConnectionCommand_InvalidResponse", resourceCulture);
            }
        }

        internal static string ERR_InitializeLorsaLinConnectionCommand_NSIPEmpty
        {
            get
            {
                return ResourceManager.GetString("ERR_InitializeLorsaLinConnectionCommand_NSIPEmpty", resourceCulture);
            }
        }

        internal static string ERR_NoOpenConnection
        {
            get
            {
                return ResourceManager.GetString("ERR_NoOpenConnection", resourceCulture);
            }
        }

        internal static string ERR_RemoveLorsaLinServiceCommand_ServiceNameReqd
        {
            get
            {
                return ResourceManager.GetString("ERR_RemoveLorsaLinServiceCommand_ServiceNameReqd", resourceCulture);
            }
        }

        internal static string ERR_RemoveLorsaLinServiceGroupCommand_ServiceGrpNameReqd
        {
            get
            {
                return ResourceManager.GetString("ERR_RemoveLorsaLinServiceGroupCommand_ServiceGrpNameReqd", resourceCulture);
            }
        }

        internal static string ERR_StatOnlyMissing
        {
            get
            {
                return ResourceManager.GetString("ERR_StatOnlyMissing", resourceCulture);
            }
        }

        internal static string ERR_UnbindLorsaLinLBVServerFromServiceCommand_LBVSErver_and_ServiceNameReqd
        {
            get
            {
                return ResourceManager.GetString("ERR_UnbindLorsaLinLBVServerFromServiceCommand_LBVSErver_and_ServiceNameReqd", resourceCulture);
            }
        }
    }
}
