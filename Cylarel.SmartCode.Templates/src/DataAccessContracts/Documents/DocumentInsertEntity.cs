/*
 * Emits the source of a C# class with one private field and one public property for each column of
 * the current table that InsertStatement.IsInputParameter accepts. ProduceCode writes nothing for
 * a table with no such column, and otherwise walks Table.Columns twice with the same filter, so
 * that every field gets a property. The output file is the singular alias plus "InsertEntity.cs",
 * placed in the Documents folder of the service's DataAccess project when a Domain is set.
 */
using Cylarel.SmartCode.Templates.StoredProcedures;
using Cylarel.SmartCode.Templates.Utils;
using SmartCode.Model;
using SmartCode.Template;

namespace Cylarel.SmartCode.Templates.DataAccessContracts.Documents
{
    /// <summary>
    /// Generates a C# class that represents a insert for document entities
    /// </summary>
    public class DocumentInsertEntity : TableTemplateBase
    {
        public DocumentInsertEntity()
        {
            createFile = true;
            description = "Generates a C# class that represents a insert for document entities";
            name = "Document Insert Entity";
        }

        public override string OutputFileName
        {
            get { return ClassName + ".cs"; }
        }

        private string ClassName
        {
            get { return SingularAlias + "InsertEntity"; }
        }

        public override string OutputFolder
        {
            get
            {
                // With no Domain, the folder comes from the base template instead of being built
                // from the namespace and service name.
                if (Domain != null)
                {
                    return string.Format("{0}.{1}.DataAccess\\Documents", BaseNamespace, ServiceName);
                }

                return base.OutputFolder;
            }
            set { base.OutputFolder = value; }
        }

        public override void ProduceCode()
        {
            // IsIncluded runs the same column filter, so a table with no insertable column gives
            // empty output and no empty class.
            if (!IsIncluded(Table))
            {
                return;
            }

            WriteLine();
            WriteLine("namespace {0}.{1}.DataAccess", BaseNamespace, ServiceName);
            WriteLine("{");
            WriteLine("    /// <summary>");
            WriteLine("    /// The <see cref=\"{0}.{1}.DataAccess.{2}\"/>", BaseNamespace, ServiceName, ClassName);
            WriteLine("    /// class is used to define the insert properties available to insert records in the {0} table in the data store.", Table.Name);
            WriteLine("    /// </summary>");
            WriteLine("    public class {0}", ClassName);
            WriteLine("    {");
            WriteLine("        #region Declarations");
            WriteLine();
            foreach (Column item in Table.Columns)
            {
                if (IncludeColumn(item))
                {
                    WriteLine("        /// Stores the {0} value.", GetColumnAlias(item));
                    // The field name is the alias in camel case, e.g. "DocumentId" gives
                    // "_documentId", as the accessors below spell it through StringHelper.ToCamelCase.
                    WriteLine("        private {0} _{1};", StringHelper.GetNetType(item), StringHelper.ToCamelCase(GetColumnAlias(item)));
                    WriteLine();
                }
            }
            WriteLine("        #endregion");
            WriteLine();
            WriteLine("        #region Properties");
            WriteLine();
            // The second pass must use the same filter as the first, or a property would refer to
            // a field that was never declared.
            foreach (Column item in Table.Columns)
            {
                if (IncludeColumn(item))
                {
                    WriteLine("        /// <summary>");
                    WriteLine("        /// Gets or sets the {0}.", GetColumnAlias(item));
                    WriteLine("        /// </summary>");
                    WriteLine("        /// <value>The {0} value.</value>", GetColumnAlias(item));
                    WriteLine("        public {0} {1}", StringHelper.GetNetType(item), GetColumnAlias(item));
                    WriteLine("        {");
                    WriteLine("            get { return _" + StringHelper.ToCamelCase(GetColumnAlias(item)) + "; }");
                    WriteLine("            set { _" + StringHelper.ToCamelCase(GetColumnAlias(item)) + " = value; }");
                    WriteLine("        }");
                    WriteLine();
                }
            }
            WriteLine("        #endregion");
            WriteLine("    }");
            WriteLine("}");
        }

        /// <summary>
        /// This one filter decides both which columns appear and whether the table is generated at
        /// all. Tying it to InsertStatement.IsInputParameter makes the properties follow the
        /// columns that the insert statement takes as input.
        /// </summary>
        public static bool IncludeColumn(Column item)
        {
            return InsertStatement.IsInputParameter(item);
        }

        /// <summary>
        /// Returns true at the first qualifying column and false for a table with no columns.
        /// </summary>
        public static bool IsIncluded(Table item)
        {
            foreach (Column column in item.Columns)
            {
                if (IncludeColumn(column))
                {
                    return true;
                }
            }

            return false;
        }
    }
}
