/*
 * Numbers four stored procedure kinds, starting at 1.
 */
namespace Cylarel.SmartCode.Templates.Utils
{
    public enum ProcedureTypes : byte
    {
        Select = 1,
        Insert = 2,
        Update = 3,
        Delete = 4
    }
}
