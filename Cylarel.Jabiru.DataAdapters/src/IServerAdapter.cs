/*
 * Adds to the client contract the comparison of one item with the adapter's data store.
 */
#region Using
#endregion

namespace Cylarel.Jabiru.DataAdapters
{
    public interface IServerAdapter : IClientAdapter
    {
        #region Methods

        ItemComparisonResults CompareItemToDataStore(ItemDetails item);

        #endregion
    }
}
