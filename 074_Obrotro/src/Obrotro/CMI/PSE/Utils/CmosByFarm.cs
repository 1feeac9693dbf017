using System;
using System.Collections.Generic;

using Obrotro.CMI.CmiInterface;
using Obrotro.CMI.PSE.BaseClasses;
using Obrotro.CMI.PSE.Cmo.Process;
using Obrotro.CMI.PSE.Cmo.Server;
using Obrotro.CMI.PSE.Cmo.ServerFolder;
using Obrotro.CMI.PSE.Cmo.Session;
using Obrotro.CMI.PSE.Cmo.User;

namespace Obrotro.CMI.PSE.Utils
{
   /// <summary>
   /// Groups a list of Cmos by farm
   /// </summary>
   public static class CmosByFarm
   {
      /// <param name="cmos">A collection of Cmos</param>
      /// <returns>A dictionary mapping farm names to collections of Cmos</returns>
      public static IDictionary<string, CollectionOfICmo> Sort(CollectionOfICmo cmos)
      {
         // Keys use the default ordinal, case-sensitive string comparison. Farms with identical
         // names share one entry.
         IDictionary<string, CollectionOfICmo> results = new Dictionary<string, CollectionOfICmo>();

         // Unlike the methods below, a null argument is not checked here and fails in the foreach.
         foreach (ICmo cmo in cmos)
         {
            // Items that are not CmoBase are skipped. Within each farm, items keep their input
            // order.
            CmoBase localCmo = cmo as CmoBase;

            if (localCmo != null)
            {
               CollectionOfICmo cmosByFarm;

               if (!results.TryGetValue(localCmo.Farm.Name, out cmosByFarm))
               {
                  cmosByFarm = new CollectionOfICmo();
                  results.Add(localCmo.Farm.Name, cmosByFarm);
               }
               cmosByFarm.Add(localCmo);
            }
         }

         return results;
      }

      /// <summary>
      /// Returns the distinct farms of the given Cmos. Objects that are not
      /// farm-based Cmos are ignored.
      /// </summary>
      public static CollectionOfICmo Farms(CollectionOfICmo cmos)
      {
         if (cmos == null)
         {
            throw new ArgumentNullException("cmos");
         }

         CollectionOfICmo retVal = new CollectionOfICmo();
         foreach (ICmo cmo in cmos)
         {
            CmoBase localCmo = cmo as CmoBase;

            // Each farm is added once, in the order it is first seen.
            if (localCmo != null && !retVal.Contains(localCmo.Farm))
            {
               retVal.Add(localCmo.Farm);
            }
         }

         return retVal;
      }

      /// <summary>
      /// Takes a collection of Cmos, and will fish out the session Cmos from
      /// within them, and return a collection of their respective server Cmos.
      /// </summary>
      public static CollectionOfICmo SessionServers(CollectionOfICmo cmos)
      {
         if (cmos == null)
         {
            throw new ArgumentNullException("cmos");
         }

         CollectionOfICmo retVal = new CollectionOfICmo();
         foreach (ICmo cmo in cmos)
         {
            SessionCmo sessionCmo = cmo as SessionCmo;

            if (sessionCmo != null)
            {
               // Several sessions on the same server still produce only one entry for that server.
               ServerCmo serverCmo = sessionCmo.Farm.Servers[sessionCmo.Server];

               if (!retVal.Contains(serverCmo))
               {
                  retVal.Add(serverCmo);
               }
            }
         }

         return retVal;
      }

      /// <summary>
      /// Takes a collection of session Cmos, and will produce a collection of
      /// their respective server folders.
      /// 
      /// This method is useful when invoking tasks such as "Connect",
      /// which fall on a server folder, given only session Cmo objects.
      /// </summary>
      public static CollectionOfICmo SessionServerFolders(CollectionOfICmo cmos)
      {
         if (cmos == null)
         {
            throw new ArgumentNullException("cmos");
         }

         CollectionOfICmo retVal = new CollectionOfICmo();
         foreach (ICmo cmo in cmos)
         {
            SessionCmo sessionCmo = cmo as SessionCmo;

            if (sessionCmo != null)
            {
               ServerCmo serverCmo = sessionCmo.Farm.Servers[sessionCmo.Server];

               // Sessions whose server cannot be found are skipped.
               if (serverCmo != null)
               {
                  // The server's parent folder must be a ServerFolderCmo, or the cast throws
                  // InvalidCastException.
                  ServerFolderCmo serverFolderCmo =
                     (ServerFolderCmo)serverCmo.ParentFolder;

                  if (!retVal.Contains(serverFolderCmo))
                  {
                     retVal.Add(serverFolderCmo);
                  }
               }
            }
         }

         return retVal;
      }
   }
}
