using System;
using System.Collections;
using System.Collections.Generic;
using Obrotro.CpsSdk.Common;
using Obrotro.CpsSdk.Exceptions;
using Obrotro.CpsSdk.Servers;
using Obrotro.CpsSdk.Sessions;
using Obrotro.CpsSdk.Streaming;

namespace Obrotro.CpsSdk.Connections
{
    /// <summary>
    /// Conversions between the farm's wire values and the SDK's types, and the handling of the
    /// per-object result codes that the farm returns with a batch call.
    /// A uid holds the host id in its high 32 bits, the object type in the next 8 and a sequence
    /// number in the low 24.
    /// </summary>
    internal static class ImaUtil
    {
        private static readonly DateTime c_imaEpoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

        #region Results
        /// <summary>
        /// Throws a ServerException for the objects whose result is not 0: one error alone, when
        /// not a batch, carries it as inner exception; otherwise each object gets its entry.
        /// </summary>
        internal static void ProcessImaResults(ICollection objects, int[] results, bool batch)
        {
            List<ServerErrorTracker> errors = new List<ServerErrorTracker>();
            ProcessImaResults(objects, results, 0, errors);
            ServerErrorTracker.ThrowIfErrors(errors, batch);
        }

        /// <summary>
        /// Records a tracker for each object whose result is not 0; the caller throws later. No objects (a
        /// request for all of the farm's) name none.
        /// </summary>
        internal static void ProcessImaResults(ICollection objects, int[] results, int groupId, List<ServerErrorTracker> errors)
        {
            if (results == null || objects == null)
                return;
            int i = 0;
            foreach (object obj in objects)
            {
                if (i >= results.Length)
                    break;
                if (results[i] != 0)
                    errors.Add(new ServerErrorTracker(obj, groupId, results[i]));
                i++;
            }
        }

        internal static void ThrowIfInvalidParameter(string paramName, object value)
        {
            if (value == null)
                throw new ArgumentNullException(paramName);
            if (value is string && ((string)value).Length == 0)
                throw new ArgumentException(paramName);
        }
        #endregion

        #region Uids
        internal static ulong ConvertToUnsignedUid(long uid)
        {
            return unchecked((ulong)uid);
        }

        internal static ulong ConvertToUnsignedUid(TypedKeyBase key)
        {
            return ConvertToUnsignedUid(Convert.ToInt64(key.Value));
        }

        internal static long ConvertToSignedUid(ulong uid)
        {
            return unchecked((long)uid);
        }

        internal static uint ConvertUidToHostId(long uid)
        {
            return (uint)(uid >> 32);
        }

        internal static long CreateUid(int hostId, int objectType, int sequence)
        {
            return ((long)hostId << 32) | ((long)(objectType & 0xFF) << 24) | (long)(sequence & 0xFFFFFF);
        }
        #endregion

        #region Times
        /// <summary>
        /// Farm times are seconds since 1 January 1970, UTC.
        /// </summary>
        internal static DateTime ConvertToDateTime(long imaTicks)
        {
            return c_imaEpoch.AddSeconds(imaTicks).ToLocalTime();
        }

        internal static long ConvertToImaTicks(DateTime time)
        {
            return (long)(time.ToUniversalTime() - c_imaEpoch).TotalSeconds;
        }
        #endregion

        #region Enumerations
        internal static AdminTask ConvertToAdminTask(int value) { return (AdminTask)value; }
        internal static ColorDepths ConvertToColorDepth(int value) { return (ColorDepths)value; }
        internal static CompressionLevel ConvertToCompressionLevel(int value) { return (CompressionLevel)value; }
        internal static int ConvertToCompressionLevel(CompressionLevel value) { return (int)value; }
        internal static CpuManagementLevel ConvertToCpuManagementLevel(int value) { return (CpuManagementLevel)value; }
        internal static int ConvertToCpuManagementLevel(CpuManagementLevel value) { return (int)value; }
        internal static DegradationBias ConvertToDegradationBias(int value) { return (DegradationBias)value; }
        internal static int ConvertToDegradationBias(DegradationBias value) { return (int)value; }
        internal static FlashAnimationOptimization ConvertToFlashAnimationOptimization(int value) { return (FlashAnimationOptimization)value; }
        internal static int ConvertToFlashAnimationOptimization(FlashAnimationOptimization value) { return (int)value; }
        internal static EncryptionLevel ConvertToEncryptionLevel(int value) { return (EncryptionLevel)value; }
        internal static LicenseModels ConvertToLicenseModels(int value) { return (LicenseModels)value; }
        internal static ProductTypes ConvertToProductTypes(int value) { return (ProductTypes)value; }
        internal static SessionProtocolType ConvertToProtocol(int value) { return (SessionProtocolType)value; }
        internal static ConnectionState ConvertToSessionState(int value) { return (ConnectionState)value; }
        internal static ConnectionState ConvertToCssSessionState(int value) { return (ConnectionState)value; }

        /// <summary>
        /// Result of a license server check: 0 means the settings were accepted (Valid), any IMA
        /// error code that they were refused (Invalid).
        /// </summary>
        internal static LicenseServerStatus ConvertToLicenseServerStatus(int errorCode)
        {
            return errorCode == 0 ? LicenseServerStatus.Valid : LicenseServerStatus.Invalid;
        }
        #endregion
    }
}
