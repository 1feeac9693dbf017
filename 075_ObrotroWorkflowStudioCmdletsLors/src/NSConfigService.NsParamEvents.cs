namespace Obrotro.WorkflowStudio.Cmdlets.LorsaLin {
    using System.Xml.Serialization;
    using System.Web.Services.Protocols;
    using System.Web.Services;
    
    public partial class NSConfigService : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <remarks/>
        public event unsetnsip_mgmtaccessCompletedEventHandler unsetnsip_mgmtaccessCompleted;
        
        /// <remarks/>
        public event unsetnsip_ospfCompletedEventHandler unsetnsip_ospfCompleted;
        
        /// <remarks/>
        public event unsetnsip_bgpCompletedEventHandler unsetnsip_bgpCompleted;
        
        /// <remarks/>
        public event unsetnsip_ripCompletedEventHandler unsetnsip_ripCompleted;
        
        /// <remarks/>
        public event unsetnsip_hostrouteCompletedEventHandler unsetnsip_hostrouteCompleted;
        
        /// <remarks/>
        public event unsetnsip_hostrtgwCompletedEventHandler unsetnsip_hostrtgwCompleted;
        
        /// <remarks/>
        public event unsetnsip_metricCompletedEventHandler unsetnsip_metricCompleted;
        
        /// <remarks/>
        public event unsetnsip_vserverrhilevelCompletedEventHandler unsetnsip_vserverrhilevelCompleted;
        
        /// <remarks/>
        public event unsetnsip_ospflsatypeCompletedEventHandler unsetnsip_ospflsatypeCompleted;
        
        /// <remarks/>
        public event unsetnsip_ospfareaCompletedEventHandler unsetnsip_ospfareaCompleted;
        
        /// <remarks/>
        public event enablensipCompletedEventHandler enablensipCompleted;
        
        /// <remarks/>
        public event disablensipCompletedEventHandler disablensipCompleted;
        
        /// <remarks/>
        public event getnsipCompletedEventHandler getnsipCompleted;
        
        /// <remarks/>
        public event enablensmodeCompletedEventHandler enablensmodeCompleted;
        
        /// <remarks/>
        public event disablensmodeCompletedEventHandler disablensmodeCompleted;
        
        /// <remarks/>
        public event getnsmodeCompletedEventHandler getnsmodeCompleted;
        
        /// <remarks/>
        public event setnsspparams_basethresholdCompletedEventHandler setnsspparams_basethresholdCompleted;
        
        /// <remarks/>
        public event setnsspparams_throttleCompletedEventHandler setnsspparams_throttleCompleted;
        
        /// <remarks/>
        public event unsetnsspparams_basethresholdCompletedEventHandler unsetnsspparams_basethresholdCompleted;
        
        /// <remarks/>
        public event unsetnsspparams_throttleCompletedEventHandler unsetnsspparams_throttleCompleted;
        
        /// <remarks/>
        public event getnsspparamsCompletedEventHandler getnsspparamsCompleted;
        
        /// <remarks/>
        public event setnstcpbufparam_sizeCompletedEventHandler setnstcpbufparam_sizeCompleted;
        
        /// <remarks/>
        public event setnstcpbufparam_memlimitCompletedEventHandler setnstcpbufparam_memlimitCompleted;
        
        /// <remarks/>
        public event unsetnstcpbufparam_sizeCompletedEventHandler unsetnstcpbufparam_sizeCompleted;
        
        /// <remarks/>
        public event unsetnstcpbufparam_memlimitCompletedEventHandler unsetnstcpbufparam_memlimitCompleted;
        
        /// <remarks/>
        public event getnstcpbufparamCompletedEventHandler getnstcpbufparamCompleted;
        
        /// <remarks/>
        public event setnstcpparam_wsCompletedEventHandler setnstcpparam_wsCompleted;
        
        /// <remarks/>
        public event setnstcpparam_wsvalCompletedEventHandler setnstcpparam_wsvalCompleted;
        
        /// <remarks/>
        public event setnstcpparam_sackCompletedEventHandler setnstcpparam_sackCompleted;
        
        /// <remarks/>
        public event setnstcpparam_maxburstCompletedEventHandler setnstcpparam_maxburstCompleted;
        
        /// <remarks/>
        public event setnstcpparam_initialcwndCompletedEventHandler setnstcpparam_initialcwndCompleted;
        
        /// <remarks/>
        public event setnstcpparam_recvbuffsizeCompletedEventHandler setnstcpparam_recvbuffsizeCompleted;
        
        /// <remarks/>
        public event unsetnstcpparam_wsCompletedEventHandler unsetnstcpparam_wsCompleted;
        
        /// <remarks/>
        public event unsetnstcpparam_wsvalCompletedEventHandler unsetnstcpparam_wsvalCompleted;
        
        /// <remarks/>
        public event unsetnstcpparam_sackCompletedEventHandler unsetnstcpparam_sackCompleted;
        
        /// <remarks/>
        public event unsetnstcpparam_maxburstCompletedEventHandler unsetnstcpparam_maxburstCompleted;
        
        /// <remarks/>
        public event unsetnstcpparam_initialcwndCompletedEventHandler unsetnstcpparam_initialcwndCompleted;
        
        /// <remarks/>
        public event unsetnstcpparam_recvbuffsizeCompletedEventHandler unsetnstcpparam_recvbuffsizeCompleted;
        
        /// <remarks/>
        public event getnstcpparamCompletedEventHandler getnstcpparamCompleted;
        
        /// <remarks/>
        public event setnshttpparam_dropinvalreqsCompletedEventHandler setnshttpparam_dropinvalreqsCompleted;
        
        /// <remarks/>
        public event setnshttpparam_markhttp09invalCompletedEventHandler setnshttpparam_markhttp09invalCompleted;
        
        /// <remarks/>
        public event setnshttpparam_markconnreqinvalCompletedEventHandler setnshttpparam_markconnreqinvalCompleted;
        
        /// <remarks/>
        public event unsetnshttpparam_dropinvalreqsCompletedEventHandler unsetnshttpparam_dropinvalreqsCompleted;
        
        /// <remarks/>
        public event unsetnshttpparam_markhttp09invalCompletedEventHandler unsetnshttpparam_markhttp09invalCompleted;
        
        /// <remarks/>
        public event unsetnshttpparam_markconnreqinvalCompletedEventHandler unsetnshttpparam_markconnreqinvalCompleted;
        
        /// <remarks/>
        public event getnshttpparamCompletedEventHandler getnshttpparamCompleted;
        
        /// <remarks/>
        public event setnsweblogparam_buffersizembCompletedEventHandler setnsweblogparam_buffersizembCompleted;
        
        /// <remarks/>
        public event getnsweblogparamCompletedEventHandler getnsweblogparamCompleted;
        
        /// <remarks/>
        public event setnsratecontrol_tcpthresholdCompletedEventHandler setnsratecontrol_tcpthresholdCompleted;
        
        /// <remarks/>
        public event setnsratecontrol_udpthresholdCompletedEventHandler setnsratecontrol_udpthresholdCompleted;
        
        /// <remarks/>
        public event setnsratecontrol_icmpthresholdCompletedEventHandler setnsratecontrol_icmpthresholdCompleted;
        
        /// <remarks/>
        public event unsetnsratecontrol_tcpthresholdCompletedEventHandler unsetnsratecontrol_tcpthresholdCompleted;
        
        /// <remarks/>
        public event unsetnsratecontrol_udpthresholdCompletedEventHandler unsetnsratecontrol_udpthresholdCompleted;
        
        /// <remarks/>
        public event unsetnsratecontrol_icmpthresholdCompletedEventHandler unsetnsratecontrol_icmpthresholdCompleted;
        
        /// <remarks/>
        public event getnsratecontrolCompletedEventHandler getnsratecontrolCompleted;
        
        /// <remarks/>
        public event setnsrpcnode_ipaddressCompletedEventHandler setnsrpcnode_ipaddressCompleted;
        
        /// <remarks/>
        public event setnsrpcnode_passwordCompletedEventHandler setnsrpcnode_passwordCompleted;
        
        /// <remarks/>
        public event setnsrpcnode_srcipCompletedEventHandler setnsrpcnode_srcipCompleted;
        
        /// <remarks/>
        public event setnsrpcnode_secureCompletedEventHandler setnsrpcnode_secureCompleted;
        
        /// <remarks/>
        public event unsetnsrpcnode_passwordCompletedEventHandler unsetnsrpcnode_passwordCompleted;
        
        /// <remarks/>
        public event unsetnsrpcnode_srcipCompletedEventHandler unsetnsrpcnode_srcipCompleted;
        
        /// <remarks/>
        public event unsetnsrpcnode_secureCompletedEventHandler unsetnsrpcnode_secureCompleted;
        
        /// <remarks/>
        public event getnsrpcnodeCompletedEventHandler getnsrpcnodeCompleted;
        
        /// <remarks/>
        public event setnsidletimeout_tcpsvrCompletedEventHandler setnsidletimeout_tcpsvrCompleted;
    }
}
