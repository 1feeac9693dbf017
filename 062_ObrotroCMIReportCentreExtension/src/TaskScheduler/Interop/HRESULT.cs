/*
 * Names numeric result codes for task scheduler interop, so calls returning an HRESULT can be
 * compared by name. Success codes are non-negative, while error codes are stored as the signed
 * 32-bit forms of their hexadecimal values, since an int cannot hold values at or above
 * 0x80000000.
 */
namespace Obrotro.CMI.ReportCentreExtension.TaskScheduler.Interop
{
    class HRESULT
    {
        public const int S_OK                                    = 0;

        public const int S_FALSE                                 = 1;
        #region  Successful Result Codes
        
        /// <summary>
        /// These success codes run consecutively from 267008 to 267016 and are non-negative, so a
        /// check that treats only negative results as errors passes them.
        /// </summary>
        public const int SCHED_S_TASK_READY = 267008;
        public const int SCHED_S_TASK_RUNNING = 267009;
        public const int SCHED_S_TASK_DISABLED = 267010;
        public const int SCHED_S_TASK_HAS_NOT_RUN = 267011;
        public const int SCHED_S_TASK_NO_MORE_RUNS = 267012;
        public const int SCHED_S_TASK_NOT_SCHEDULED = 267013;
        public const int SCHED_S_TASK_TERMINATED = 267014;
        public const int SCHED_S_TASK_NO_VALID_TRIGGERS = 267015;
        public const int SCHED_S_EVENT_TRIGGER = 267016;
        #endregion

        #region Error Result Codes
        public const int SCHED_E_TASK_HAS_NOT_RUN                = -2147216637; // 0x80041303L = (2^31) * 0 + 0x8004 * 2^16 + 0x1303   //SCHED_E_TASK_HAS_NOT_RUN is a copy of ERROR_TASK_HAS_NOT_RUN, which is also used by SHEduler.
        public const int SCHED_E_TRIGGER_NOT_FOUND               = -2147216631; // 0x80041309L = (2^31) * 0 + 0x8004 * 2^16 + 0x1309   //SCHED_E_TRIGGER_NOT_FOUND is a copy of ERROR_NO_MORE_ITEMS, which is also used by SHEduler.
        /// <summary>
        /// Worked example: 0x8004130A is 2147750666 unsigned; subtracting 2^32 (4294967296) gives
        /// the stored -2147216630.
        /// </summary>
        public const int SCHED_E_TASK_NOT_READY                  = -2147216630; // 0x8004130A
        public const int SCHED_E_TASK_NOT_RUNNING                = -2147216629; // 0x8004130B
        public const int SCHED_E_SERVICE_NOT_INSTALLED           = -2147216628; // 0x8004130C
        public const int SCHED_E_CANNOT_OPEN_TASK                = -2147216627; // 0x8004130D
        public const int SCHED_E_INVALID_TASK                    = -2147216626; // 0x8004130E
        public const int SCHED_E_ACCOUNT_INFORMATION_NOT_SET     = -2147216625; // 0x8004130F
        public const int SCHED_E_ACCOUNT_NAME_NOT_FOUND          = -2147216624; // 0x80041310
        public const int SCHED_E_ACCOUNT_DBASE_CORRUPT           = -2147216623; // 0x80041311
        public const int SCHED_E_NO_SECURITY_SERVICES            = -2147216622; // 0x80041312
        public const int SCHED_E_UNKNOWN_OBJECT_VERSION          = -2147216621; // 0x80041313
        public const int SCHED_E_UNSUPPORTED_ACCOUNT_OPTION      = -2147216620; // 0x80041314
        public const int SCHED_E_SERVICE_NOT_RUNNING             = -2147216619; // 0x80041315

        /// <summary>
        /// Same signed conversion as the codes above, though its upper half differs from the
        /// scheduler codes.
        /// </summary>
        public const int ERROR_LOGON_FAILURE                     = -2147023570; // 0x8007052E

        #endregion
    }
}
