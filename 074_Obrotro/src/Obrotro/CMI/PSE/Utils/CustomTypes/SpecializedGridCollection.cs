/*
 * Adapts lists for display in a property grid by subclassing SpecializedGridCollection with an
 * IInfoProvider that names and describes each entry from PSESubsystem resource strings. The
 * ExpandableObjectConverter and ReadOnly attributes make each collection expand into read-only
 * rows, while ToString supplies the collapsed summary. VipRangesGridCollection converts each
 * VirtualIPRange into a VipRangeGridItem, which is itself a collection of per-server strings, so
 * ranges expand into servers. StringGridCollection takes its resource ids from the caller.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;

using Obrotro.CMI.PSE.CommonUI.Controls.FarmProperties;
using Obrotro.CMI.PSE.Core.Classes;
using Obrotro.CMI.PSE.Core.ServiceManager.Resources;
using static Obrotro.CMI.PSE.Core.ServiceManager.Services;

namespace Obrotro.CMI.PSE.Utils.CustomTypes
{
   /// <summary>
   /// Displays a more readable version of a list of VirtualIPRange objects.
   /// </summary>
   [ReadOnly(true)]
   [TypeConverter(typeof(ExpandableObjectConverter))]
   public class VipRangesGridCollectionForServers : SpecializedGridCollection<VirtualIPRange>
   {
      public VipRangesGridCollectionForServers(IList<VirtualIPRange> list)
         : base(list, new InfoProvider())
      {
      }

      public override string ToString()
      {
         // Collapsed summary, formatted with the number of ranges.
         return ResString.Get(PSESubsystem.Farm, "$VIPRangeCount_Desc", Collection.Count);
      }

      private class InfoProvider : IInfoProvider
      {
         public string GetDisplayName(VirtualIPRange item, int index)
         {
            // Rows are numbered from one, so the entry at index 0 is shown as item 1.
            return ResString.Get(PSESubsystem.Farm, "$VIPRangeItem_DisplayName", index + 1);
         }

         public string GetDescription(VirtualIPRange item, int index)
         {
            // The description includes the range's own text form.
            return ResString.Get(PSESubsystem.Farm, "$VIPRangeItem_DisplayDesc", item.ToString());
         }
      }
   }

   /// <summary>
   /// Displays a more readable version of a list of VirtualIPRange objects.
   /// </summary>
   [TypeConverter(typeof(ExpandableObjectConverter))]
   [ReadOnly(true)]
   public class VipRangesGridCollection : SpecializedGridCollection<VipRangeGridItem>
   {
      public VipRangesGridCollection(IList<VipRangeGridItem> list)
         : base(list, new InfoProvider())
      {
      }

      /// <summary>
      /// Wraps each range in a VipRangeGridItem so that every range row can expand again into its
      /// servers.
      /// </summary>
      public VipRangesGridCollection(ReadOnlyCollection<VirtualIPRange> collection)
         : this(ConvertVipRangeToGridItem(collection))
      {
      }

      private static IList<VipRangeGridItem> ConvertVipRangeToGridItem(
         ReadOnlyCollection<VirtualIPRange> ranges)
      {
         IList<VipRangeGridItem> items = new List<VipRangeGridItem>();

         foreach (VirtualIPRange range in ranges)
         {
            items.Add(new VipRangeGridItem(range));
         }

         return items;
      }

      public override string ToString()
      {
         return ResString.Get(PSESubsystem.Farm, "$VIPRangeCount_Desc", Collection.Count);
      }
      private class InfoProvider : IInfoProvider
      {
         public string GetDisplayName(VipRangeGridItem item, int index)
         {
            return ResString.Get(PSESubsystem.Farm, "$VIPRangeItem_DisplayName", index + 1);
         }

         public string GetDescription(VipRangeGridItem item, int index)
         {
            // Unlike the server variant, no range text is passed here. The range text appears
            // instead as each item's collapsed value through VipRangeGridItem.ToString.
            return ResString.Get(PSESubsystem.Farm, "$VIPRangeItem_DisplayDesc");
         }
      }
   }

   [ReadOnly(true)]
   [TypeConverter(typeof(ExpandableObjectConverter))]
   public class VipRangeGridItem : SpecializedGridCollection<string>
   {
      private VirtualIPRange m_vipRange;
      public VipRangeGridItem(VirtualIPRange vipRange)
         : base(GetListofServers(vipRange), new InfoProvider(vipRange))
      {
         m_vipRange = vipRange;
      }

      /// <summary>
      /// Builds one value per server, in ServerNames order, each formatted with that server's
      /// address count in this range.
      /// </summary>
      private static IList<string> GetListofServers(VirtualIPRange vipRange)
      {
         List<string> serverStrings = new List<string>();
         string serverString;
         foreach (string server in vipRange.ServerNames)
         {
            serverString = ResString.Get(
               PSESubsystem.Farm, 
               "$VIPRange_ServerItem_DisplayValue", 
               vipRange.GetAddressCountFor(server));
            serverStrings.Add(serverString);
         }
         return serverStrings;
      }
      
      public override string ToString()
      {
         // Shown as the collapsed value of the range row.
         return m_vipRange.ToString();
      }
      private class InfoProvider : IInfoProvider
      {
         private VirtualIPRange m_vipRange;
         /// <summary>
         /// Keeps the range so that row names can be looked up by index.
         /// </summary>
         public InfoProvider(VirtualIPRange vipRange)
         {
            m_vipRange = vipRange;
         }

         public string GetDisplayName(string item, int index)
         {
            // Row names come from ServerNames at the same index, so they line up with
            // GetListofServers only while the range's server order stays the same.
            return m_vipRange.ServerNames[index];
         }

         public string GetDescription(string item, int index)
         {
            return ResString.Get(
               PSESubsystem.Farm, 
               "$VIPRange_ServerItem_DisplayDesc");
         }
      }
   }

   /// <summary>
   /// Class for displaying lists of string objects in a grid
   /// </summary>
   [ReadOnly(true)]
   [TypeConverter(typeof(ExpandableObjectConverter))]
   public class StringGridCollection : SpecializedGridCollection<string>
   {
      /// <summary>
      /// Kept for ToString; the per-item resource ids go only to the InfoProvider.
      /// </summary>
      private readonly PSESubsystem m_subsystem;
      private readonly string m_countDescriptionId;

      public StringGridCollection(
         IList<string> list, 
         PSESubsystem subsystem, 
         string countDescriptionId,
         string singleItemDisplayNameId, 
         string singleItemDisplayDescId)
         : base(
            list, 
            new InfoProvider(subsystem, singleItemDisplayNameId, singleItemDisplayDescId))
      {
         m_subsystem = subsystem;
         m_countDescriptionId = countDescriptionId;
      }

      public override string ToString()
      {
         // With three strings, for example, the count resource is formatted with 3.
         return ResString.Get(m_subsystem, m_countDescriptionId, Collection.Count);
      }

      private class InfoProvider : IInfoProvider
      {
         private readonly PSESubsystem m_subsystem;
         private readonly string m_singleItemDisplayNameId;
         private readonly string m_singleItemDisplayDescId;

         public InfoProvider(
            PSESubsystem subsystem,
            string singleItemDisplayNameId,
            string singleItemDisplayDescId)
         {
            m_subsystem = subsystem;
            m_singleItemDisplayNameId = singleItemDisplayNameId;
            m_singleItemDisplayDescId = singleItemDisplayDescId;
         }

         public string GetDisplayName(string item, int index)
         {
            return ResString.Get(m_subsystem, m_singleItemDisplayNameId, index + 1);
         }

         public string GetDescription(string item, int index)
         {
            // A null or empty description id yields empty descriptions and no resource lookup.
            if (string.IsNullOrEmpty(m_singleItemDisplayDescId))
            {
               return string.Empty;
            }

            // Formatted with the string itself and its one-based position, so the first entry
            // passes 1.
            return ResString.Get(m_subsystem, m_singleItemDisplayDescId, item, index + 1);
         }
      }
   }
}
