/*
 * The three comparison outcomes, backed by byte values 0, 1 and 2.
 */
#region Using
#endregion

namespace Cylarel.Jabiru.DataAdapters
{
    public enum ItemComparisonResults : byte
    {
        ItemsAreEqual,
        AdapterItemIsNewer,
        CompareItemIsNewer
    }
}
