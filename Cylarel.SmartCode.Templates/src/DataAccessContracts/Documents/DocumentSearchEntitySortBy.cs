/*
 * Generates the source of a byte-backed C# enum that lists the ways a document entity search can
 * be ordered. The enum has a None member at 0, then one member per column of the current table
 * that IncludeColumn accepts. ProduceCode walks Table.Columns in order and numbers the accepted
 * columns from 1, while OutputFileName and OutputFolder decide where the generated enum is
 * written.
 */
using System;
using SmartCode.Model;
using SmartCode.Template;

namespace Cylarel.SmartCode.Templates.DataAccessContracts.Documents
{
    public class DocumentSearchEntitySortBy : TableTemplateBase 
    {
        public DocumentSearchEntitySortBy() 
        { 
            createFile = true;
            description = "Generates a C# enum that represents the search ordering options for document entity searching";
            name = "Document Search Entity Sort By";
        }

        public override string OutputFileName
        {
            get { return ClassName + ".cs"; }
        }

        private string ClassName
        {
            get { return SingularAlias + "SearchEntitySortBy"; }
        }

        /// <summary>
        /// When a Domain is set, the folder is built from BaseNamespace and ServiceName and any
        /// value assigned through the setter is not returned; the base folder applies only when
        /// Domain is null.
        /// </summary>
        public override string OutputFolder
        {
            get
            {
                if (base.Domain != null)
                {
                    return string.Format(@"{0}.{1}.DataAccess\Documents", BaseNamespace, ServiceName);
                }

                return base.OutputFolder;
            }
            set { base.OutputFolder = value; }
        }

        /// <summary> 
        /// Performs custom template processing 
        /// </summary> 
        public override void ProduceCode() 
        { 
            WriteLine();
            WriteLine("namespace {0}.{1}.DataAccess", BaseNamespace, ServiceName);
            WriteLine("{");
            WriteLine("    /// <summary>");
            WriteLine("    /// The <see cref=\"{0}.{1}.DataAccess.{2}\"/>", BaseNamespace, ServiceName, ClassName);
            WriteLine("    /// class is used to define the search ordering options available to search for records in the {0} table in the data store.", Table.Name);
            WriteLine("    /// </summary>");
            WriteLine("    public enum {0} : byte", ClassName);
            WriteLine("    {");
            WriteLine("        /// <summary>");
            WriteLine("        /// Defines that no sorting should be applied.");
            WriteLine("        /// </summary>");
            WriteLine("        None = 0,");

            // index counts only accepted columns, so member values stay contiguous: if columns A,
            // B and C exist and B is rejected, the output is None = 0, A = 1, C = 2.
            int index = 0;
            String lastLine = String.Empty;
            foreach (Column item in Table.Columns)
            {
                if (IncludeColumn(item))
                {
                    index++;
                    
                    // Each member's text is held back in lastLine and written only when the next
                    // accepted column arrives, so the final member is still buffered after the
                    // loop and can be trimmed there.
                    if (!String.IsNullOrEmpty(lastLine))
                    {
                        WriteLine(lastLine);
                    }

                    // Because WriteLine adds its own line end, starting the buffer with a newline
                    // puts a blank line before each member's summary.
                    lastLine = Environment.NewLine;
                    lastLine += "        /// <summary>" + Environment.NewLine;
                    lastLine += string.Format ("        /// Defines that order should be applied to the {0} column.", GetColumnAlias(item)) + Environment.NewLine;
                    lastLine += "        /// </summary>" + Environment.NewLine;
                    lastLine += string.Format("        {0} = {1},", GetColumnAlias(item), index);
                }
            }

            if (!String.IsNullOrEmpty(lastLine))
            {
                // Drops the last character, the comma added by the member format above, so the
                // final enum member has no trailing comma; with no accepted columns nothing is
                // trimmed and None = 0, stays last.
                lastLine = lastLine.Substring(0, lastLine.Length - 1);

                WriteLine(lastLine);
            }

            WriteLine("    }");
            WriteLine("}");
        }
        
        /// <summary>
        /// Includes the column.
        /// </summary>
        /// <param name="item">The item.</param>
        /// <returns></returns>
        public static bool IncludeColumn(Column item)
        {
            // Uses the column filter of SearchStatement.IncludeColumn, so the enum members come
            // from the same filter as that template.
            return Cylarel.SmartCode.Templates.StoredProcedures.SearchStatement.IncludeColumn(item);
        }
    } 
}
