/*
 * Creates a MetaFrame farm COM object on the given server under the supplied credential,
 * initializes it as a Windows farm object, and returns it cast to the caller's type T.
 */
using MetaFrameCOM;
using System.Net;

namespace Obrotro.ObtaNo.Web
{
    /// <summary>
    /// Summary description for MfcomHelper
    /// </summary>
    public class MfcomHelper
    {
        /// <summary>
        /// Gets the farm.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="serverName">Name of the server.</param>
        /// <param name="credential">The credential.</param>
        /// <returns></returns>
        public static T GetFarm<T>(string serverName, NetworkCredential credential)
        {
            IMetaFrameFarm farm =        
                ComHelp.CreateInstance<IMetaFrameFarm, MetaFrameFarmClass>(serverName, credential);
            if (farm != null)
                farm.Initialize(MetaFrameObjectType.MetaFrameWinFarmObject);
            // T must be a type the COM object can be cast to, or the cast throws; a null instance
            // passes through as null when T is a reference type.
            return (T)farm;
        }
    }
}
