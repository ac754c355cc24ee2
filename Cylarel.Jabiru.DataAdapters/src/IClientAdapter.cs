/*
 * Declares what an adapter must offer to browse a tree of locations and to read, write, update and
 * delete the items in them. Locations come from GetRootLocation, GetLocation or GetParentLocation
 * and are fed to GetLocations and GetLocationItems. Reads take a slim ItemDetailsRequest, while
 * writes, metadata updates and deletes take a full ItemDetails.
 */
#region Using

using System.Collections.Generic;
using System.ComponentModel;
using System.IO;

#endregion

namespace Cylarel.Jabiru.DataAdapters
{
    public interface IClientAdapter
    {
        #region Properties

        SortedDictionary<string, string> AdapterSettings { get; set; }

        SortedDictionary<string, string> ConnectionSettings { get; set; }

        SortedDictionary<string, bool> SupportedAdapterSettings { get; }

        SortedDictionary<string, bool> SupportedConnectionSettings { get; }

        SortedDictionary<string, bool> SupportedIdentificationSettings { get; }

        SortedDictionary<string, bool> SupportedMetadataSettings { get; }

        #endregion

        #region Methods

        ItemLocation GetRootLocation();

        BindingList<ItemLocation> GetLocations(ItemLocation parentLocation);

        ItemLocation GetLocation(string relativePath);

        ItemLocation GetParentLocation(ItemLocation location);

        BindingList<ItemDetails> GetLocationItems(ItemLocation location);

        /// <summary>
        /// The item's content arrives as a Stream next to the ItemDetails that describe it.
        /// </summary>
        void WriteItemData(ItemDetails item, Stream itemData);

        void UpdateItemMetadata(ItemDetails item);

        ItemDetails GetItemDetails(ItemDetailsRequest item);

        Stream ReadItemData(ItemDetailsRequest item);

        void DeleteItem(ItemDetails item);

        #endregion
    }
}
