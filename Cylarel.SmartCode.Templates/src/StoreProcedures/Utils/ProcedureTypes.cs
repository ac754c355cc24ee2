/*
 * Numbers the procedure kinds from 1 as byte values, so zero matches no named member.
 */
namespace Cylarel.SmartCode.Templates.StoreProcedures.Utils
{
    /// <summary>
    /// Specifies the types of procedures
    /// </summary>
    public enum ProcedureTypes : byte
    {
        Select = 1,
        Insert = 2,
        Update = 3,
        Delete = 4,
        Search = 5
    }
}
