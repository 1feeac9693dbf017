namespace Obrotro.WorkflowStudio.Cmdlets.LorsaLin {
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "2.0.50727.832")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="urn:NSConfig")]
    public class protocoltcpstats {
        
        private uint tcpcurclientconnestablishedField;
        
        private uint tcpcurserverconnestablishedField;
        
        private ulong tcptotrxpktsField;
        
        private uint tcprxpktsrateField;
        
        private ulong tcptotrxbytesField;
        
        private uint tcprxbytesrateField;
        
        private ulong tcptottxpktsField;
        
        private uint tcptxpktsrateField;
        
        private ulong tcptottxbytesField;
        
        private uint tcptxbytesrateField;
        
        private uint tcpcurclientconnField;
        
        private uint tcpcurclientconnopeningField;
        
        private uint tcpcurclientconnclosingField;
        
        private ulong tcptotclientconnopenedField;
        
        private uint tcpclientconnopenedrateField;
        
        private uint tcpcurserverconnField;
        
        private uint tcpcurserverconnopeningField;
        
        private uint tcpcurserverconnclosingField;
        
        private ulong tcptotserverconnopenedField;
        
        private uint tcpserverconnopenedrateField;
        
        private uint tcpsurgequeuelenField;
        
        private uint tcpspareconnField;
        
        private uint tcpactiveserverconnField;
        
        private ulong tcptotzombiecltconnflushedField;
        
        private uint tcpzombiecltconnflushedrateField;
        
        private ulong tcptotzombiehalfopencltconnflushedField;
        
        private uint tcpzombiehalfopencltconnflushedrateField;
        
        private ulong tcptotzombieactivehalfclosecltconnflushedField;
        
        private uint tcpzombieactivehalfclosecltconnflushedrateField;
        
        private ulong tcptotzombiepassivehalfclosecltconnflushedField;
        
        private uint tcpzombiepassivehalfclosecltconnflushedrateField;
        
        private ulong tcptotzombiesvrconnflushedField;
        
        private uint tcpzombiesvrconnflushedrateField;
        
        private ulong tcptotzombiehalfopensvrconnflushedField;
        
        private uint tcpzombiehalfopensvrconnflushedrateField;
        
        private ulong tcptotzombieactivehalfclosesvrconnflushedField;
        
        private uint tcpzombieactivehalfclosesvrconnflushedrateField;
        
        private ulong tcptotzombiepassivehalfclosesrvconnflushedField;
        
        private uint tcpzombiepassivehalfclosesrvconnflushedrateField;
        
        private ulong pcbtotzombiecallField;
        
        private uint pcbzombiecallrateField;
        
        private ulong tcptotsynField;
        
        private uint tcpsynrateField;
        
        private ulong tcptotsynprobeField;
        
        private uint tcpsynproberateField;
        
        private ulong tcptotsvrfinField;
        
        private uint tcpsvrfinrateField;
        
        private ulong tcptotcltfinField;
        
        private uint tcpcltfinrateField;
        
        private ulong tcpwaittosynField;
        
        private uint tcpwaittosynrateField;
        
        private ulong tcpwaittosyn2Field;
        
        private uint tcpwaittosyn2rateField;
        
        private ulong tcptotsynheldField;
        
        private uint tcpsynheldrateField;
        
        private ulong tcptotsynflushField;
        
        private uint tcpsynflushrateField;
        
        private ulong tcptotfinwaitclosedField;
        
        private uint tcpfinwaitclosedrateField;
        
        private ulong tcperrbadchecksumField;
        
        private uint tcperrbadchecksumrateField;
        
        private ulong tcperrdataafterfinField;
        
        private uint tcperrdataafterfinrateField;
        
        private ulong tcperrsyninsynrcvdField;
        
        private uint tcperrsyninsynrcvdrateField;
        
        private ulong tcperrsyninestField;
        
        private uint tcperrsyninestrateField;
        
        private ulong tcperrsynsentbadackField;
        
        private uint tcperrsynsentbadackrateField;
        
        private ulong tcperrrstField;
        
        private uint tcperrrstrateField;
        
        private ulong tcperrrstnonestField;
        
        private uint tcperrrstnonestrateField;
        
        private ulong tcperrrstoutofwindowField;
        
        private uint tcperrrstoutofwindowrateField;
        
        private ulong tcperrrstintimewaitField;
        
        private uint tcperrrstintimewaitrateField;
        
        private ulong tcperrsvroutoforderField;
        
        private uint tcperrsvroutoforderrateField;
        
        private ulong tcperrcltoutoforderField;
        
        private uint tcperrcltoutoforderrateField;
        
        private ulong tcperrcltholeField;
        
        private uint tcperrcltholerateField;
        
        private ulong tcperrsvrholeField;
        
        private uint tcperrsvrholerateField;
        
        private ulong tcperrcookiepktseqrejectField;
        
        private uint tcperrcookiepktseqrejectrateField;
        
        private ulong tcperrcookiepktsigrejectField;
        
        private uint tcperrcookiepktsigrejectrateField;
        
        private ulong tcperrcookiepktseqdropField;
        
        private uint tcperrcookiepktseqdroprateField;
        
        private ulong tcperrcookiepktmssrejectField;
        
        private uint tcperrcookiepktmssrejectrateField;
        
        private ulong tcperranyportfailField;
        
        private uint tcperranyportfailrateField;
        
        private ulong tcperripportfailField;
        
        private uint tcperripportfailrateField;
        
        private ulong tcperripportfail2Field;
        
        private uint tcperripportfail2rateField;
        
        private ulong tcperrsentrstField;
        
        private uint tcperrsentrstrateField;
        
        private ulong tcperrbadstateconnField;
        
        private uint tcperrbadstateconnrateField;
        
        private ulong tcperrrstthresholdField;
        
        private uint tcperrrstthresholdrateField;
        
        private ulong tcperroutofwindowpktsField;
        
        private uint tcperroutofwindowpktsrateField;
        
        private ulong tcperrsyndroppedcongestionField;
        
        private uint tcperrsyndroppedcongestionrateField;
        
        private ulong tcperrcltretrasmitField;
        
        private uint tcperrcltretrasmitrateField;
        
        private ulong tcperrfullretrasmitField;
        
        private uint tcperrfullretrasmitrateField;
        
        private ulong tcperrsynretryField;
        
        private uint tcperrsynretryrateField;
        
        private ulong tcperrsyngiveupField;
        
        private uint tcperrsyngiveuprateField;
        
        private ulong tcperrretransmitField;
        
        private uint tcperrretransmitrateField;
        
        private ulong tcperrfirstretransmissionsField;
        
        private uint tcperrfirstretransmissionsrateField;
        
        private ulong tcperrthirdretransmissionsField;
        
        private uint tcperrthirdretransmissionsrateField;
        
        private ulong tcperrfifthretransmissionsField;
        
        private uint tcperrfifthretransmissionsrateField;
        
        private ulong tcperrseventhretransmissionsField;
        
        private uint tcperrseventhretransmissionsrateField;
        
        private ulong tcperrfastretransmissionsField;
        
        private uint tcperrfastretransmissionsrateField;
        
        private ulong tcperrsvrretrasmitField;
        
        private uint tcperrsvrretrasmitrateField;
        
        private ulong tcperrpartialretrasmitField;
        
        private uint tcperrpartialretrasmitrateField;
        
        private ulong tcperrfinretryField;
        
        private uint tcperrfinretryrateField;
        
        private ulong tcperrfingiveupField;
        
        private uint tcperrfingiveuprateField;
        
        private ulong tcperrsecondretransmissionsField;
        
        private uint tcperrsecondretransmissionsrateField;
        
        private ulong tcperrforthretransmissionsField;
        
        private uint tcperrforthretransmissionsrateField;
        
        private ulong tcperrsixthretransmissionsField;
        
        private uint tcperrsixthretransmissionsrateField;
        
        private ulong tcperrretransmitgiveupField;
        
        private uint tcperrretransmitgiveuprateField;
        
        public uint tcpcurclientconnestablished {
            get {
                return this.tcpcurclientconnestablishedField;
            }
            set {
                this.tcpcurclientconnestablishedField = value;
            }
        }
        
        public uint tcpcurserverconnestablished {
            get {
                return this.tcpcurserverconnestablishedField;
            }
            set {
                this.tcpcurserverconnestablishedField = value;
            }
        }
        
        public ulong tcptotrxpkts {
            get {
                return this.tcptotrxpktsField;
            }
            set {
                this.tcptotrxpktsField = value;
            }
        }
        
        public uint tcprxpktsrate {
            get {
                return this.tcprxpktsrateField;
            }
            set {
                this.tcprxpktsrateField = value;
            }
        }
        
        public ulong tcptotrxbytes {
            get {
                return this.tcptotrxbytesField;
            }
            set {
                this.tcptotrxbytesField = value;
            }
        }
        
        public uint tcprxbytesrate {
            get {
                return this.tcprxbytesrateField;
            }
            set {
                this.tcprxbytesrateField = value;
            }
        }
        
        public ulong tcptottxpkts {
            get {
                return this.tcptottxpktsField;
            }
            set {
                this.tcptottxpktsField = value;
            }
        }
        
        public uint tcptxpktsrate {
            get {
                return this.tcptxpktsrateField;
            }
            set {
                this.tcptxpktsrateField = value;
            }
        }
        
        public ulong tcptottxbytes {
            get {
                return this.tcptottxbytesField;
            }
            set {
                this.tcptottxbytesField = value;
            }
        }
        
        public uint tcptxbytesrate {
            get {
                return this.tcptxbytesrateField;
            }
            set {
                this.tcptxbytesrateField = value;
            }
        }
        
        public uint tcpcurclientconn {
            get {
                return this.tcpcurclientconnField;
            }
            set {
                this.tcpcurclientconnField = value;
            }
        }
        
        public uint tcpcurclientconnopening {
            get {
                return this.tcpcurclientconnopeningField;
            }
            set {
                this.tcpcurclientconnopeningField = value;
            }
        }
        
        public uint tcpcurclientconnclosing {
            get {
                return this.tcpcurclientconnclosingField;
            }
            set {
                this.tcpcurclientconnclosingField = value;
            }
        }
        
        public ulong tcptotclientconnopened {
            get {
                return this.tcptotclientconnopenedField;
            }
            set {
                this.tcptotclientconnopenedField = value;
            }
        }
        
        public uint tcpclientconnopenedrate {
            get {
                return this.tcpclientconnopenedrateField;
            }
            set {
                this.tcpclientconnopenedrateField = value;
            }
        }
        
        public uint tcpcurserverconn {
            get {
                return this.tcpcurserverconnField;
            }
            set {
                this.tcpcurserverconnField = value;
            }
        }
        
        public uint tcpcurserverconnopening {
            get {
                return this.tcpcurserverconnopeningField;
            }
            set {
                this.tcpcurserverconnopeningField = value;
            }
        }
        
        public uint tcpcurserverconnclosing {
            get {
                return this.tcpcurserverconnclosingField;
            }
            set {
                this.tcpcurserverconnclosingField = value;
            }
        }
        
        public ulong tcptotserverconnopened {
            get {
                return this.tcptotserverconnopenedField;
            }
            set {
                this.tcptotserverconnopenedField = value;
            }
        }
        
        public uint tcpserverconnopenedrate {
            get {
                return this.tcpserverconnopenedrateField;
            }
            set {
                this.tcpserverconnopenedrateField = value;
            }
        }
        
        public uint tcpsurgequeuelen {
            get {
                return this.tcpsurgequeuelenField;
            }
            set {
                this.tcpsurgequeuelenField = value;
            }
        }
        
        public uint tcpspareconn {
            get {
                return this.tcpspareconnField;
            }
            set {
                this.tcpspareconnField = value;
            }
        }
        
        public uint tcpactiveserverconn {
            get {
                return this.tcpactiveserverconnField;
            }
            set {
                this.tcpactiveserverconnField = value;
            }
        }
        
        public ulong tcptotzombiecltconnflushed {
            get {
                return this.tcptotzombiecltconnflushedField;
            }
            set {
                this.tcptotzombiecltconnflushedField = value;
            }
        }
        
        public uint tcpzombiecltconnflushedrate {
            get {
                return this.tcpzombiecltconnflushedrateField;
            }
            set {
                this.tcpzombiecltconnflushedrateField = value;
            }
        }
        
        public ulong tcptotzombiehalfopencltconnflushed {
            get {
                return this.tcptotzombiehalfopencltconnflushedField;
            }
            set {
                this.tcptotzombiehalfopencltconnflushedField = value;
            }
        }
        
        public uint tcpzombiehalfopencltconnflushedrate {
            get {
                return this.tcpzombiehalfopencltconnflushedrateField;
            }
            set {
                this.tcpzombiehalfopencltconnflushedrateField = value;
            }
        }
        
        public ulong tcptotzombieactivehalfclosecltconnflushed {
            get {
                return this.tcptotzombieactivehalfclosecltconnflushedField;
            }
            set {
                this.tcptotzombieactivehalfclosecltconnflushedField = value;
            }
        }
        
        public uint tcpzombieactivehalfclosecltconnflushedrate {
            get {
                return this.tcpzombieactivehalfclosecltconnflushedrateField;
            }
            set {
                this.tcpzombieactivehalfclosecltconnflushedrateField = value;
            }
        }
        
        public ulong tcptotzombiepassivehalfclosecltconnflushed {
            get {
                return this.tcptotzombiepassivehalfclosecltconnflushedField;
            }
            set {
                this.tcptotzombiepassivehalfclosecltconnflushedField = value;
            }
        }
        
        public uint tcpzombiepassivehalfclosecltconnflushedrate {
            get {
                return this.tcpzombiepassivehalfclosecltconnflushedrateField;
            }
            set {
                this.tcpzombiepassivehalfclosecltconnflushedrateField = value;
            }
        }
        
        public ulong tcptotzombiesvrconnflushed {
            get {
                return this.tcptotzombiesvrconnflushedField;
            }
            set {
                this.tcptotzombiesvrconnflushedField = value;
            }
        }
        
        public uint tcpzombiesvrconnflushedrate {
            get {
                return this.tcpzombiesvrconnflushedrateField;
            }
            set {
                this.tcpzombiesvrconnflushedrateField = value;
            }
        }
        
        public ulong tcptotzombiehalfopensvrconnflushed {
            get {
                return this.tcptotzombiehalfopensvrconnflushedField;
            }
            set {
                this.tcptotzombiehalfopensvrconnflushedField = value;
            }
        }
        
        public uint tcpzombiehalfopensvrconnflushedrate {
            get {
                return this.tcpzombiehalfopensvrconnflushedrateField;
            }
            set {
                this.tcpzombiehalfopensvrconnflushedrateField = value;
            }
        }
        
        public ulong tcptotzombieactivehalfclosesvrconnflushed {
            get {
                return this.tcptotzombieactivehalfclosesvrconnflushedField;
            }
            set {
                this.tcptotzombieactivehalfclosesvrconnflushedField = value;
            }
        }
        
        public uint tcpzombieactivehalfclosesvrconnflushedrate {
            get {
                return this.tcpzombieactivehalfclosesvrconnflushedrateField;
            }
            set {
                this.tcpzombieactivehalfclosesvrconnflushedrateField = value;
            }
        }
        
        public ulong tcptotzombiepassivehalfclosesrvconnflushed {
            get {
                return this.tcptotzombiepassivehalfclosesrvconnflushedField;
            }
            set {
                this.tcptotzombiepassivehalfclosesrvconnflushedField = value;
            }
        }
        
        public uint tcpzombiepassivehalfclosesrvconnflushedrate {
            get {
                return this.tcpzombiepassivehalfclosesrvconnflushedrateField;
            }
            set {
                this.tcpzombiepassivehalfclosesrvconnflushedrateField = value;
            }
        }
        
        public ulong pcbtotzombiecall {
            get {
                return this.pcbtotzombiecallField;
            }
            set {
                this.pcbtotzombiecallField = value;
            }
        }
        
        public uint pcbzombiecallrate {
            get {
                return this.pcbzombiecallrateField;
            }
            set {
                this.pcbzombiecallrateField = value;
            }
        }
        
        public ulong tcptotsyn {
            get {
                return this.tcptotsynField;
            }
            set {
                this.tcptotsynField = value;
            }
        }
        
        public uint tcpsynrate {
            get {
                return this.tcpsynrateField;
            }
            set {
                this.tcpsynrateField = value;
            }
        }
        
        public ulong tcptotsynprobe {
            get {
                return this.tcptotsynprobeField;
            }
            set {
                this.tcptotsynprobeField = value;
            }
        }
        
        public uint tcpsynproberate {
            get {
                return this.tcpsynproberateField;
            }
            set {
                this.tcpsynproberateField = value;
            }
        }
        
        public ulong tcptotsvrfin {
            get {
                return this.tcptotsvrfinField;
            }
            set {
                this.tcptotsvrfinField = value;
            }
        }
        
        public uint tcpsvrfinrate {
            get {
                return this.tcpsvrfinrateField;
            }
            set {
                this.tcpsvrfinrateField = value;
            }
        }
        
        public ulong tcptotcltfin {
            get {
                return this.tcptotcltfinField;
            }
            set {
                this.tcptotcltfinField = value;
            }
        }
        
        public uint tcpcltfinrate {
            get {
                return this.tcpcltfinrateField;
            }
            set {
                this.tcpcltfinrateField = value;
            }
        }
        
        public ulong tcpwaittosyn {
            get {
                return this.tcpwaittosynField;
            }
            set {
                this.tcpwaittosynField = value;
            }
        }
        
        public uint tcpwaittosynrate {
            get {
                return this.tcpwaittosynrateField;
            }
            set {
                this.tcpwaittosynrateField = value;
            }
        }
        
        public ulong tcpwaittosyn2 {
            get {
                return this.tcpwaittosyn2Field;
            }
            set {
                this.tcpwaittosyn2Field = value;
            }
        }
        
        public uint tcpwaittosyn2rate {
            get {
                return this.tcpwaittosyn2rateField;
            }
            set {
                this.tcpwaittosyn2rateField = value;
            }
        }
        
        public ulong tcptotsynheld {
            get {
                return this.tcptotsynheldField;
            }
            set {
                this.tcptotsynheldField = value;
            }
        }
        
        public uint tcpsynheldrate {
            get {
                return this.tcpsynheldrateField;
            }
            set {
                this.tcpsynheldrateField = value;
            }
        }
        
        public ulong tcptotsynflush {
            get {
                return this.tcptotsynflushField;
            }
            set {
                this.tcptotsynflushField = value;
            }
        }
        
        public uint tcpsynflushrate {
            get {
                return this.tcpsynflushrateField;
            }
            set {
                this.tcpsynflushrateField = value;
            }
        }
        
        public ulong tcptotfinwaitclosed {
            get {
                return this.tcptotfinwaitclosedField;
            }
            set {
                this.tcptotfinwaitclosedField = value;
            }
        }
        
        public uint tcpfinwaitclosedrate {
            get {
                return this.tcpfinwaitclosedrateField;
            }
            set {
                this.tcpfinwaitclosedrateField = value;
            }
        }
        
        public ulong tcperrbadchecksum {
            get {
                return this.tcperrbadchecksumField;
            }
            set {
                this.tcperrbadchecksumField = value;
            }
        }
        
        public uint tcperrbadchecksumrate {
            get {
                return this.tcperrbadchecksumrateField;
            }
            set {
                this.tcperrbadchecksumrateField = value;
            }
        }
        
        public ulong tcperrdataafterfin {
            get {
                return this.tcperrdataafterfinField;
            }
            set {
                this.tcperrdataafterfinField = value;
            }
        }
        
        public uint tcperrdataafterfinrate {
            get {
                return this.tcperrdataafterfinrateField;
            }
            set {
                this.tcperrdataafterfinrateField = value;
            }
        }
        
        public ulong tcperrsyninsynrcvd {
            get {
                return this.tcperrsyninsynrcvdField;
            }
            set {
                this.tcperrsyninsynrcvdField = value;
            }
        }
        
        public uint tcperrsyninsynrcvdrate {
            get {
                return this.tcperrsyninsynrcvdrateField;
            }
            set {
                this.tcperrsyninsynrcvdrateField = value;
            }
        }
        
        public ulong tcperrsyninest {
            get {
                return this.tcperrsyninestField;
            }
            set {
                this.tcperrsyninestField = value;
            }
        }
        
        public uint tcperrsyninestrate {
            get {
                return this.tcperrsyninestrateField;
            }
            set {
                this.tcperrsyninestrateField = value;
            }
        }
        
        public ulong tcperrsynsentbadack {
            get {
                return this.tcperrsynsentbadackField;
            }
            set {
                this.tcperrsynsentbadackField = value;
            }
        }
        
        public uint tcperrsynsentbadackrate {
            get {
                return this.tcperrsynsentbadackrateField;
            }
            set {
                this.tcperrsynsentbadackrateField = value;
            }
        }
        
        public ulong tcperrrst {
            get {
                return this.tcperrrstField;
            }
            set {
                this.tcperrrstField = value;
            }
        }
        
        public uint tcperrrstrate {
            get {
                return this.tcperrrstrateField;
            }
            set {
                this.tcperrrstrateField = value;
            }
        }
        
        public ulong tcperrrstnonest {
            get {
                return this.tcperrrstnonestField;
            }
            set {
                this.tcperrrstnonestField = value;
            }
        }
        
        public uint tcperrrstnonestrate {
            get {
                return this.tcperrrstnonestrateField;
            }
            set {
                this.tcperrrstnonestrateField = value;
            }
        }
        
        public ulong tcperrrstoutofwindow {
            get {
                return this.tcperrrstoutofwindowField;
            }
            set {
                this.tcperrrstoutofwindowField = value;
            }
        }
        
        public uint tcperrrstoutofwindowrate {
            get {
                return this.tcperrrstoutofwindowrateField;
            }
            set {
                this.tcperrrstoutofwindowrateField = value;
            }
        }
        
        public ulong tcperrrstintimewait {
            get {
                return this.tcperrrstintimewaitField;
            }
            set {
                this.tcperrrstintimewaitField = value;
            }
        }
        
        public uint tcperrrstintimewaitrate {
            get {
                return this.tcperrrstintimewaitrateField;
            }
            set {
                this.tcperrrstintimewaitrateField = value;
            }
        }
        
        public ulong tcperrsvroutoforder {
            get {
                return this.tcperrsvroutoforderField;
            }
            set {
                this.tcperrsvroutoforderField = value;
            }
        }
        
        public uint tcperrsvroutoforderrate {
            get {
                return this.tcperrsvroutoforderrateField;
            }
            set {
                this.tcperrsvroutoforderrateField = value;
            }
        }
        
        public ulong tcperrcltoutoforder {
            get {
                return this.tcperrcltoutoforderField;
            }
            set {
                this.tcperrcltoutoforderField = value;
            }
        }
        
        public uint tcperrcltoutoforderrate {
            get {
                return this.tcperrcltoutoforderrateField;
            }
            set {
                this.tcperrcltoutoforderrateField = value;
            }
        }
        
        public ulong tcperrclthole {
            get {
                return this.tcperrcltholeField;
            }
            set {
                this.tcperrcltholeField = value;
            }
        }
        
        public uint tcperrcltholerate {
            get {
                return this.tcperrcltholerateField;
            }
            set {
                this.tcperrcltholerateField = value;
            }
        }
        
        public ulong tcperrsvrhole {
            get {
                return this.tcperrsvrholeField;
            }
            set {
                this.tcperrsvrholeField = value;
            }
        }
        
        public uint tcperrsvrholerate {
            get {
                return this.tcperrsvrholerateField;
            }
            set {
                this.tcperrsvrholerateField = value;
            }
        }
        
        public ulong tcperrcookiepktseqreject {
            get {
                return this.tcperrcookiepktseqrejectField;
            }
            set {
                this.tcperrcookiepktseqrejectField = value;
            }
        }
        
        public uint tcperrcookiepktseqrejectrate {
            get {
                return this.tcperrcookiepktseqrejectrateField;
            }
            set {
                this.tcperrcookiepktseqrejectrateField = value;
            }
        }
        
        public ulong tcperrcookiepktsigreject {
            get {
                return this.tcperrcookiepktsigrejectField;
            }
            set {
                this.tcperrcookiepktsigrejectField = value;
            }
        }
        
        public uint tcperrcookiepktsigrejectrate {
            get {
                return this.tcperrcookiepktsigrejectrateField;
            }
            set {
                this.tcperrcookiepktsigrejectrateField = value;
            }
        }
        
        public ulong tcperrcookiepktseqdrop {
            get {
                return this.tcperrcookiepktseqdropField;
            }
            set {
                this.tcperrcookiepktseqdropField = value;
            }
        }
        
        public uint tcperrcookiepktseqdroprate {
            get {
                return this.tcperrcookiepktseqdroprateField;
            }
            set {
                this.tcperrcookiepktseqdroprateField = value;
            }
        }
        
        public ulong tcperrcookiepktmssreject {
            get {
                return this.tcperrcookiepktmssrejectField;
            }
            set {
                this.tcperrcookiepktmssrejectField = value;
            }
        }
        
        public uint tcperrcookiepktmssrejectrate {
            get {
                return this.tcperrcookiepktmssrejectrateField;
            }
            set {
                this.tcperrcookiepktmssrejectrateField = value;
            }
        }
        
        public ulong tcperranyportfail {
            get {
                return this.tcperranyportfailField;
            }
            set {
                this.tcperranyportfailField = value;
            }
        }
        
        public uint tcperranyportfailrate {
            get {
                return this.tcperranyportfailrateField;
            }
            set {
                this.tcperranyportfailrateField = value;
            }
        }
        
        public ulong tcperripportfail {
            get {
                return this.tcperripportfailField;
            }
            set {
                this.tcperripportfailField = value;
            }
        }
        
        public uint tcperripportfailrate {
            get {
                return this.tcperripportfailrateField;
            }
            set {
                this.tcperripportfailrateField = value;
            }
        }
        
        public ulong tcperripportfail2 {
            get {
                return this.tcperripportfail2Field;
            }
            set {
                this.tcperripportfail2Field = value;
            }
        }
        
        public uint tcperripportfail2rate {
            get {
                return this.tcperripportfail2rateField;
            }
            set {
                this.tcperripportfail2rateField = value;
            }
        }
        
        public ulong tcperrsentrst {
            get {
                return this.tcperrsentrstField;
            }
            set {
                this.tcperrsentrstField = value;
            }
        }
        
        public uint tcperrsentrstrate {
            get {
                return this.tcperrsentrstrateField;
            }
            set {
                this.tcperrsentrstrateField = value;
            }
        }
        
        public ulong tcperrbadstateconn {
            get {
                return this.tcperrbadstateconnField;
            }
            set {
                this.tcperrbadstateconnField = value;
            }
        }
        
        public uint tcperrbadstateconnrate {
            get {
                return this.tcperrbadstateconnrateField;
            }
            set {
                this.tcperrbadstateconnrateField = value;
            }
        }
        
        public ulong tcperrrstthreshold {
            get {
                return this.tcperrrstthresholdField;
            }
            set {
                this.tcperrrstthresholdField = value;
            }
        }
        
        public uint tcperrrstthresholdrate {
            get {
                return this.tcperrrstthresholdrateField;
            }
            set {
                this.tcperrrstthresholdrateField = value;
            }
        }
        
        public ulong tcperroutofwindowpkts {
            get {
                return this.tcperroutofwindowpktsField;
            }
            set {
                this.tcperroutofwindowpktsField = value;
            }
        }
        
        public uint tcperroutofwindowpktsrate {
            get {
                return this.tcperroutofwindowpktsrateField;
            }
            set {
                this.tcperroutofwindowpktsrateField = value;
            }
        }
        
        public ulong tcperrsyndroppedcongestion {
            get {
                return this.tcperrsyndroppedcongestionField;
            }
            set {
                this.tcperrsyndroppedcongestionField = value;
            }
        }
        
        public uint tcperrsyndroppedcongestionrate {
            get {
                return this.tcperrsyndroppedcongestionrateField;
            }
            set {
                this.tcperrsyndroppedcongestionrateField = value;
            }
        }
        
        public ulong tcperrcltretrasmit {
            get {
                return this.tcperrcltretrasmitField;
            }
            set {
                this.tcperrcltretrasmitField = value;
            }
        }
        
        public uint tcperrcltretrasmitrate {
            get {
                return this.tcperrcltretrasmitrateField;
            }
            set {
                this.tcperrcltretrasmitrateField = value;
            }
        }
        
        public ulong tcperrfullretrasmit {
            get {
                return this.tcperrfullretrasmitField;
            }
            set {
                this.tcperrfullretrasmitField = value;
            }
        }
        
        public uint tcperrfullretrasmitrate {
            get {
                return this.tcperrfullretrasmitrateField;
            }
            set {
                this.tcperrfullretrasmitrateField = value;
            }
        }
        
        public ulong tcperrsynretry {
            get {
                return this.tcperrsynretryField;
            }
            set {
                this.tcperrsynretryField = value;
            }
        }
        
        public uint tcperrsynretryrate {
            get {
                return this.tcperrsynretryrateField;
            }
            set {
                this.tcperrsynretryrateField = value;
            }
        }
        
        public ulong tcperrsyngiveup {
            get {
                return this.tcperrsyngiveupField;
            }
            set {
                this.tcperrsyngiveupField = value;
            }
        }
        
        public uint tcperrsyngiveuprate {
            get {
                return this.tcperrsyngiveuprateField;
            }
            set {
                this.tcperrsyngiveuprateField = value;
            }
        }
        
        public ulong tcperrretransmit {
            get {
                return this.tcperrretransmitField;
            }
            set {
                this.tcperrretransmitField = value;
            }
        }
        
        public uint tcperrretransmitrate {
            get {
                return this.tcperrretransmitrateField;
            }
            set {
                this.tcperrretransmitrateField = value;
            }
        }
        
        public ulong tcperrfirstretransmissions {
            get {
                return this.tcperrfirstretransmissionsField;
            }
            set {
                this.tcperrfirstretransmissionsField = value;
            }
        }
        
        public uint tcperrfirstretransmissionsrate {
            get {
                return this.tcperrfirstretransmissionsrateField;
            }
            set {
                this.tcperrfirstretransmissionsrateField = value;
            }
        }
        
        public ulong tcperrthirdretransmissions {
            get {
                return this.tcperrthirdretransmissionsField;
            }
            set {
                this.tcperrthirdretransmissionsField = value;
            }
        }
        
        public uint tcperrthirdretransmissionsrate {
            get {
                return this.tcperrthirdretransmissionsrateField;
            }
            set {
                this.tcperrthirdretransmissionsrateField = value;
            }
        }
        
        public ulong tcperrfifthretransmissions {
            get {
                return this.tcperrfifthretransmissionsField;
            }
            set {
                this.tcperrfifthretransmissionsField = value;
            }
        }
        
        public uint tcperrfifthretransmissionsrate {
            get {
                return this.tcperrfifthretransmissionsrateField;
            }
            set {
                this.tcperrfifthretransmissionsrateField = value;
            }
        }
        
        public ulong tcperrseventhretransmissions {
            get {
                return this.tcperrseventhretransmissionsField;
            }
            set {
                this.tcperrseventhretransmissionsField = value;
            }
        }
        
        public uint tcperrseventhretransmissionsrate {
            get {
                return this.tcperrseventhretransmissionsrateField;
            }
            set {
                this.tcperrseventhretransmissionsrateField = value;
            }
        }
        
        public ulong tcperrfastretransmissions {
            get {
                return this.tcperrfastretransmissionsField;
            }
            set {
                this.tcperrfastretransmissionsField = value;
            }
        }
        
        public uint tcperrfastretransmissionsrate {
            get {
                return this.tcperrfastretransmissionsrateField;
            }
            set {
                this.tcperrfastretransmissionsrateField = value;
            }
        }
        
        public ulong tcperrsvrretrasmit {
            get {
                return this.tcperrsvrretrasmitField;
            }
            set {
                this.tcperrsvrretrasmitField = value;
            }
        }
        
        public uint tcperrsvrretrasmitrate {
            get {
                return this.tcperrsvrretrasmitrateField;
            }
            set {
                this.tcperrsvrretrasmitrateField = value;
            }
        }
        
        public ulong tcperrpartialretrasmit {
            get {
                return this.tcperrpartialretrasmitField;
            }
            set {
                this.tcperrpartialretrasmitField = value;
            }
        }
        
        public uint tcperrpartialretrasmitrate {
            get {
                return this.tcperrpartialretrasmitrateField;
            }
            set {
                this.tcperrpartialretrasmitrateField = value;
            }
        }
        
        public ulong tcperrfinretry {
            get {
                return this.tcperrfinretryField;
            }
            set {
                this.tcperrfinretryField = value;
            }
        }
        
        public uint tcperrfinretryrate {
            get {
                return this.tcperrfinretryrateField;
            }
            set {
                this.tcperrfinretryrateField = value;
            }
        }
        
        public ulong tcperrfingiveup {
            get {
                return this.tcperrfingiveupField;
            }
            set {
                this.tcperrfingiveupField = value;
            }
        }
        
        public uint tcperrfingiveuprate {
            get {
                return this.tcperrfingiveuprateField;
            }
            set {
                this.tcperrfingiveuprateField = value;
            }
        }
        
        public ulong tcperrsecondretransmissions {
            get {
                return this.tcperrsecondretransmissionsField;
            }
            set {
                this.tcperrsecondretransmissionsField = value;
            }
        }
        
        public uint tcperrsecondretransmissionsrate {
            get {
                return this.tcperrsecondretransmissionsrateField;
            }
            set {
                this.tcperrsecondretransmissionsrateField = value;
            }
        }
        
        public ulong tcperrforthretransmissions {
            get {
                return this.tcperrforthretransmissionsField;
            }
            set {
                this.tcperrforthretransmissionsField = value;
            }
        }
        
        public uint tcperrforthretransmissionsrate {
            get {
                return this.tcperrforthretransmissionsrateField;
            }
            set {
                this.tcperrforthretransmissionsrateField = value;
            }
        }
        
        public ulong tcperrsixthretransmissions {
            get {
                return this.tcperrsixthretransmissionsField;
            }
            set {
                this.tcperrsixthretransmissionsField = value;
            }
        }
        
        public uint tcperrsixthretransmissionsrate {
            get {
                return this.tcperrsixthretransmissionsrateField;
            }
            set {
                this.tcperrsixthretransmissionsrateField = value;
            }
        }
        
        public ulong tcperrretransmitgiveup {
            get {
                return this.tcperrretransmitgiveupField;
            }
            set {
                this.tcperrretransmitgiveupField = value;
            }
        }
        
        public uint tcperrretransmitgiveuprate {
            get {
                return this.tcperrretransmitgiveuprateField;
            }
            set {
                this.tcperrretransmitgiveuprateField = value;
            }
        }
    }
}
