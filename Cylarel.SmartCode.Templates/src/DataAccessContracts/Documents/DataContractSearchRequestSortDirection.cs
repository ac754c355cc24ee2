/*
 * Generates a byte-backed enum with Ascending = 0 and Descending = 1, which a table's search
 * requests use as their sort direction. The enum is named from the table's SingularAlias and
 * placed in the service's data contract folder. The output does not depend on the table's columns,
 * and IncludeColumn only forwards to the search statement template's rule.
 */
using SmartCode.Model;
using SmartCode;

namespace Cylarel.SmartCode.Templates.DataAccessContracts.Documents
{
    public class DataContractSearchRequestSortDirection : TableTemplateBase
    {
        #region Construct

        public DataContractSearchRequestSortDirection()
        {
            // Sets the inherited fields that mark this template as producing a file and give it
            // its display name and description.
            createFile = true;
            description = "Generates a C# enum that represents the service data contract search sort direction request";
            name = "Service data contract Search Sort Direction";
        }

        #endregion

        #region Properties

        public override string OutputFileName
        {
            get
            {
                return ClassName + ".cs";
            }
        }

        private string ClassName
        {
            get
            {
                // For SingularAlias "Order" the enum is OrderSearchRequestSortDirection, written
                // to OrderSearchRequestSortDirection.cs.
                return SingularAlias + "SearchRequestSortDirection";
            }
        }

        public override string OutputFolder
        {
            get
            {
                // When a Domain is set, BaseNamespace "Shop" and ServiceName "Sales" give
                // "Shop.Sales\DataContracts", and any value passed to the setter is ignored.
                if (Domain != null)
                {
                    return string.Format("{0}.{1}\\DataContracts", BaseNamespace, ServiceName);
                }

                return base.OutputFolder;
            }
            set
            {
                base.OutputFolder = value;
            }
        }

        #endregion

        #region Methods

        public override void ProduceCode()
        {
            this.WriteLine();
            this.WriteLine("namespace {0}.{1}", BaseNamespace, ServiceName);
            this.WriteLine("{");
            this.WriteLine("    /// <summary>");
            // The cref combines the namespace written just above with ClassName, so it points at
            // the enum being generated.
            this.WriteLine("    /// The <see cref=\"{0}.{1}.{2}\"/>", BaseNamespace, ServiceName, ClassName);
            this.WriteLine("    /// class is used to define the data contract for sort direction when searching for {0} in the {1} service.", PluralAlias, ServiceName);
            this.WriteLine("    /// </summary>");
            this.WriteLine("    public enum {0} : byte", ClassName);
            this.WriteLine("    {");
            this.WriteLine("        /// <summary>");
            this.WriteLine("        /// Defines that ascending sorting should be applied.");
            this.WriteLine("        /// </summary>");
            // Explicit values keep the byte encoding of each direction fixed even if the members
            // are reordered.
            this.WriteLine("        Ascending = 0,");
            this.WriteLine();
            this.WriteLine("        /// <summary>");
            this.WriteLine("        /// Defines that descending sorting should be applied.");
            this.WriteLine("        /// </summary>");
            this.WriteLine("        Descending = 1");
            this.WriteLine();
            this.WriteLine("    }");
            this.WriteLine("}");
        }

        public static bool IncludeColumn(Column item)
        {
            // Defers to StoredProcedures.SearchStatement.IncludeColumn, so both templates give the
            // same answer for any column.
            return StoredProcedures.SearchStatement.IncludeColumn(item);
        }

        #endregion
    }
}
