/*
 * Emits the source of a search request class for the current table. For each column that
 * SearchStatement.IncludeColumn accepts, it writes a private field and a public property, plus a
 * boolean MatchEmpty field and property when the column is not required. Fixed SortBy,
 * SortDirection, PageIndex and PageSize members follow the column members. ProduceCode walks
 * Table.Columns twice with the same filter and the same IsRequired test, first for fields and then
 * for properties, so every property has its field. SearchDAC applies the same filter and
 * IsRequired test when it emits stored procedure parameters, so those parameters line up with
 * these members.
 */
namespace Cylarel.SmartCode.Templates.DataAccessContracts.Documents
{
    using System;
    using Cylarel.SmartCode.Templates.StoredProcedures;
    using Cylarel.SmartCode.Templates.Utils;
    using global::SmartCode.Model;
    using global::SmartCode.Template;

    /// <summary>
    /// Template for generating the Document Search Entity.
    /// </summary>
    public class DocumentSearchEntity : TableTemplateBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DocumentSearchEntity"/> class.
        /// </summary>
        public DocumentSearchEntity()
        {
            this.createFile = true;

            this.description = "Generates a C# class that represents a search for document entities";
            this.name = "Document Search Entity";
        }

        /// <summary>
        /// Gets the name of the file to generate.
        /// </summary>
        /// <value>The name of the file to generate.</value>
        public override string OutputFileName
        {
            // With SingularAlias "Document", ClassName is "DocumentSearchEntity" and the file is
            // "DocumentSearchEntity.cs".
            get { return this.ClassName + ".cs"; }
        }

        /// <summary>
        /// Gets the name of the class to generate.
        /// </summary>
        /// <value>The name of the class to generate.</value>
        private string ClassName
        {
            // The same name prefixes the SortBy and SortDirection types written below, e.g.
            // "DocumentSearchEntitySortBy", so the generated project has to provide types with
            // exactly those names.
            get { return this.SingularAlias + "SearchEntity"; }
        }

        /// <summary>
        /// Gets or sets the output folder.
        /// </summary>
        /// <value>The output folder.</value>
        public override string OutputFolder
        {
            // With a Domain set, BaseNamespace "Base" and ServiceName "Sales" give the folder
            // "Base.Sales.DataAccess\Documents"; without one, the base template decides.
            get
            {
                // Handle if the domain object is set
                if (this.Domain != null)
                {
                    // We need to build the output folder according to our ServiceName
                    return string.Format(@"{0}.{1}.DataAccess\Documents", this.BaseNamespace, this.ServiceName);
                }

                // Call the base version to see if it is able to match based on the database name
                return base.OutputFolder;
            }

            set { base.OutputFolder = value; }
        }

        /// <summary>
        /// Execute this instance.
        /// </summary>
        public override void ProduceCode()
        {
            // Write the namespace
            this.WriteLine();
            // Output is written for every table, with no check that any column passes the filter;
            // a table with none gets a class holding only the four sorting and paging members.
            this.WriteLine("namespace {0}.{1}.DataAccess", this.BaseNamespace, this.ServiceName);
            this.WriteLine("{");

            this.WriteLine("    /// <summary>");
            this.WriteLine("    /// The <see cref=\"{0}.{1}.DataAccess.{2}\"/>", this.BaseNamespace, this.ServiceName, this.ClassName);
            this.WriteLine("    /// class is used to define the search properties available to search for records in the {0} table in the data store.", Table.Name);
            this.WriteLine("    /// </summary>");
            this.WriteLine("    public class {0}", this.ClassName);
            this.WriteLine("    {");

            #region Declarations

            this.WriteLine("        #region Declarations");

            // Write out all of the declarations
            foreach (Column item in this.Table.Columns)
            {
                // This filter must match the one in the properties loop below; a column passing
                // one and not the other would leave a property reading an undeclared field, or a
                // field with no property.
                if (!IncludeColumn(item))
                {
                    continue;
                }

                this.WriteLine();
                this.WriteLine("        /// Stores the {0} value.", GetColumnAlias(item));
                // The type comes from GetNetType with the negation of SearchItemIsRequired, and
                // the properties loop passes the same argument, so field and property types agree.
                // SearchDAC passes the same negated value to CreateSqlParameter for this column.
                // The field name is the alias in camel case, e.g. alias "Title" gives "_title".
                this.WriteLine("        private {0} _{1};", item.GetNetType(!SearchItemIsRequired(item)), GetColumnAlias(item).ToCamelCase());

                // This tests the column's own IsRequired, not SearchItemIsRequired, so the
                // MatchEmpty member follows a different condition from the type chosen above.
                // SearchDAC uses the same IsRequired test when it adds the matching MatchEmpty BIT
                // parameter.
                if (!item.IsRequired)
                {
                    this.WriteLine();
                    this.WriteLine("        /// <summary>");
                    this.WriteLine("        /// Stores the {0}MatchEmpty value.", GetColumnAlias(item));
                    this.WriteLine("        /// </summary>");
                    // The MatchEmpty field takes the camel-case alias plus the suffix, e.g.
                    // "Title" gives "_titleMatchEmpty", which the MatchEmpty accessors below must
                    // spell the same way.
                    this.WriteLine("        private System.Boolean _{0}MatchEmpty;", GetColumnAlias(item).ToCamelCase());
                }
            }

            this.WriteLine();
            this.WriteLine("        /// <summary>");
            this.WriteLine("        /// Stores the SortBy value.");
            this.WriteLine("        /// </summary>");
            // The sort and paging fields are written once per class, after all column fields,
            // whatever columns the table has.
            this.WriteLine("        private {0}SortBy _sortBy;", this.ClassName);

            this.WriteLine();
            this.WriteLine("        /// <summary>");
            this.WriteLine("        /// Stores the SortDirection value.");
            this.WriteLine("        /// </summary>");
            this.WriteLine("        private {0}SortDirection _sortDirection;", this.ClassName);

            this.WriteLine();
            this.WriteLine("        /// <summary>");
            this.WriteLine("        /// Stores the PageIndex value.");
            this.WriteLine("        /// </summary>");
            this.WriteLine("        private System.Int32 _pageIndex;", this.ClassName);

            this.WriteLine();
            this.WriteLine("        /// <summary>");
            this.WriteLine("        /// Stores the PageSize value.");
            this.WriteLine("        /// </summary>");
            this.WriteLine("        private System.Int32 _pageSize;", this.ClassName);

            this.WriteLine();
            this.WriteLine("        #endregion");
            this.WriteLine();

            #endregion

            #region Properties

            this.WriteLine("        #region Properties");

            // Write out all of the declarations
            foreach (Column item in this.Table.Columns)
            {
                // Same filter as the declarations loop; the accessors below name fields that exist
                // only because that loop accepted the same column.
                if (!IncludeColumn(item))
                {
                    continue;
                }

                this.WriteLine();
                this.WriteLine("        /// <summary>");
                this.WriteLine("        /// Gets or sets the {0}.", GetColumnAlias(item));
                this.WriteLine("        /// </summary>");
                this.WriteLine("        /// <value>The {0} value.</value>", GetColumnAlias(item));
                // Uses the same GetNetType argument as the field declaration, so the property
                // returns and accepts exactly the field's type.
                this.WriteLine("        public {0} {1}", item.GetNetType(!SearchItemIsRequired(item)), GetColumnAlias(item));
                this.WriteLine("        {");
                // The accessor spells the field name with the same ToCamelCase call as the
                // declaration, so the two names match character for character.
                this.WriteLine("            get { return _" + GetColumnAlias(item).ToCamelCase() + "; }");
                this.WriteLine("            set { _" + GetColumnAlias(item).ToCamelCase() + " = value; }");
                this.WriteLine("        }");

                // Same IsRequired test as in the declarations loop, so a MatchEmpty property is
                // emitted only when its field was.
                if (!item.IsRequired)
                {
                    this.WriteLine();
                    this.WriteLine("        /// <summary>");
                    this.WriteLine("        /// Gets or sets the {0}MatchEmpty.", GetColumnAlias(item));
                    this.WriteLine("        /// </summary>");
                    this.WriteLine("        /// <value>The {0}MatchEmpty value.</value>", GetColumnAlias(item));
                    this.WriteLine("        public System.Boolean {0}MatchEmpty", GetColumnAlias(item));
                    this.WriteLine("        {");
                    this.WriteLine("            get { return _" + GetColumnAlias(item).ToCamelCase() + "MatchEmpty; }");
                    this.WriteLine("            set { _" + GetColumnAlias(item).ToCamelCase() + "MatchEmpty = value; }");
                    this.WriteLine("        }");
                }
            }

            // Write the standard search items that come after the variables
            this.WriteLine();
            this.WriteLine("        /// <summary>");
            this.WriteLine("        /// Gets or sets the SortBy.");
            this.WriteLine("        /// </summary>");
            this.WriteLine("        /// <value>The SortBy value.</value>");
            // SearchDAC sends SortBy and SortDirection to the stored procedure as INT parameters,
            // while these members are typed by the generated SortBy and SortDirection types.
            this.WriteLine("        public {0}SortBy SortBy", this.ClassName);
            this.WriteLine("        {");
            this.WriteLine("            get { return _sortBy; }");
            this.WriteLine("            set { _sortBy = value; }");
            this.WriteLine("        }");

            this.WriteLine();
            this.WriteLine("        /// <summary>");
            this.WriteLine("        /// Gets or sets the SortDirection.");
            this.WriteLine("        /// </summary>");
            this.WriteLine("        /// <value>The SortDirection value.</value>");
            this.WriteLine("        public {0}SortDirection SortDirection", this.ClassName);
            this.WriteLine("        {");
            this.WriteLine("            get { return _sortDirection; }");
            this.WriteLine("            set { _sortDirection = value; }");
            this.WriteLine("        }");

            this.WriteLine();
            this.WriteLine("        /// <summary>");
            this.WriteLine("        /// Gets or sets the PageIndex.");
            this.WriteLine("        /// </summary>");
            this.WriteLine("        /// <value>The PageIndex value.</value>");
            // PageIndex and PageSize are plain Int32 values, matching the INT parameters that
            // SearchDAC adds for them.
            this.WriteLine("        public System.Int32 PageIndex", this.ClassName);
            this.WriteLine("        {");
            this.WriteLine("            get { return _pageIndex; }");
            this.WriteLine("            set { _pageIndex = value; }");
            this.WriteLine("        }");

            this.WriteLine();
            this.WriteLine("        /// <summary>");
            this.WriteLine("        /// Gets or sets the PageSize.");
            this.WriteLine("        /// </summary>");
            this.WriteLine("        /// <value>The PageSize value.</value>");
            this.WriteLine("        public System.Int32 PageSize", this.ClassName);
            this.WriteLine("        {");
            this.WriteLine("            get { return _pageSize; }");
            this.WriteLine("            set { _pageSize = value; }");
            this.WriteLine("        }");

            this.WriteLine();
            this.WriteLine("        #endregion");

            #endregion

            // End of the class
            this.WriteLine("    }");

            // End of the namespace
            this.WriteLine("}");
        }

        /// <summary>
        /// A wrapper method to determine whether the <see cref="Column"/> should be included.
        /// </summary>
        /// <param name="item">The <see cref="Column"/> to test.</param>
        /// <returns>A System.Boolean indicating whether the <see cref="Column"/> should be used.</returns>
        public static bool IncludeColumn(Column item)
        {
            // SearchDAC.IncludeColumn delegates to this method, so the entity members and the
            // command's parameters come from one filter tied to the search statement.
            return SearchStatement.IncludeColumn(item);
        }
    }
}
