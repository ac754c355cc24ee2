/*
 * Emits C# source for a byte-backed enum: None = 0, then one member per column that passes the
 * search column filter, named by column alias and numbered from 1 in column order. ProduceCode
 * holds each option back so the last one can be written without its trailing comma.
 */
using System;

using Cylarel.SmartCode.Templates.StoredProcedures;
using Cylarel.SmartCode.Templates.Utils;

using SmartCode.Model;

namespace Cylarel.SmartCode.Templates.DataAccessContracts
{
    public class DocumentSearchEntitySortBy : TableTemplateBase
    {
        /// <summary>
        /// Marks the template as producing a file and sets its description and display name.
        /// </summary>
        public DocumentSearchEntitySortBy()
        {
            createFile = true;
            description = "Generates a C# enum that represents the search ordering options for document entity searching";
            name = "Document Search Entity Sort By";
        }

        public override string OutputFileName
        {
            get
            {
                return this.ClassName + ".cs";
            }
        }

        /// <summary>
        /// Used as both the enum name and the file name, e.g. alias Document gives
        /// DocumentSearchEntitySortBy.cs.
        /// </summary>
        private string ClassName
        {
            get
            {
                return SingularAlias + "SearchEntitySortBy";
            }
        }

        public override string OutputFolder
        {
            get
            {
                // When a domain is set, output goes to a folder named after the generated
                // namespace. Otherwise the base folder is used.
                if (Domain != null)
                {
                    return String.Format("{0}.{1}.DataAccess", BaseNamespace, ServiceName);
                }

                return base.OutputFolder;
            }
            set
            {
                base.OutputFolder = value;
            }
        }

        /// <summary>
        /// Delegates to SearchStatement's column test, so the enum offers exactly the columns that
        /// test accepts.
        /// </summary>
        public static bool IncludeColumn(Column item)
        {
            return SearchStatement.IncludeColumn(item);
        }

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

            // Starts at 0, the value None takes, so the first included column becomes 1.
            var sortByIndex = 0;
            var lastOption = String.Empty;

            foreach (Column item in Table.Columns)
            {
                if (IncludeColumn(item))
                {
                    // Counts only included columns: with A included, B excluded and C included, A
                    // = 1 and C = 2.
                    ++sortByIndex;

                    // An option is written only once the next included column appears.
                    if (String.IsNullOrEmpty(lastOption) == false)
                    {
                        WriteLine(lastOption);
                    }

                    // The leading newline puts a blank line before each option.
                    lastOption = Environment.NewLine;
                    lastOption += "        /// <summary>" + Environment.NewLine;
                    lastOption += String.Format("        /// Defines that order should be applied to the {0} column.", GetColumnAlias(item)) + Environment.NewLine;
                    lastOption += "        /// </summary>" + Environment.NewLine;
                    lastOption += String.Format("        {0} = {1},", GetColumnAlias(item), sortByIndex);
                }
            }

            if (String.IsNullOrEmpty(lastOption) == false)
            {
                // Drops the last character, which is the final option's comma. With no included
                // columns this step is skipped and None = 0, keeps its comma.
                lastOption = lastOption.Substring(0, lastOption.Length - 1);
                WriteLine(lastOption);
            }

            WriteLine("    }");
            WriteLine("}");
        }
    }
}
