/*
 * Writes the source of an insert entity class for one table. The class has one backing field and
 * one get/set property for each column that InsertStatement.IsInputParameter accepts. Before
 * writing anything, ProduceCode asks IsIncluded whether any column qualifies, and it writes no
 * code for a table with none. The structure otherwise follows the plain entity template, but it
 * uses a different column rule and class suffix. As a result, the read entity and the insert
 * entity for one table can carry different columns in the same namespace and folder.
 */
using System;
using SmartCode.Model;
using Cylarel.SmartCode.Templates.Utils;
using Cylarel.SmartCode.Templates.StoredProcedures;

namespace Cylarel.SmartCode.Templates.DataAccessContracts
{
    /// <summary>
    /// The <see cref="DocumentInsertEntity"/> class is used
    /// to generate the document insert entity file.
    /// </summary>
    public class DocumentInsertEntity: TableTemplateBase
    {
        #region Name/Description

        /// <summary>
        /// Initializes a new instance of the <see cref="DocumentInsertEntity"/> class.
        /// </summary>
        public DocumentInsertEntity()
        {
            createFile = true;

            description = "Generates a C# class that represents a insert for document entities";
            name = "Document Insert Entity";
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the name of the output file.
        /// </summary>
        /// <value>The name of the output file.</value>
        public override string OutputFileName
        {
            get
            {
                // For example, a SingularAlias of "Customer" gives CustomerInsertEntity.cs.
                return ClassName + ".cs";
            }
        }

        /// <summary>
        /// Gets the name of the class.
        /// </summary>
        /// <value>The name of the class.</value>
        private string ClassName
        {
            get
            {
                // The "InsertEntity" suffix keeps this class apart from the "Entity" class, which
                // is written to the same namespace and folder.
                return SingularAlias + "InsertEntity";
            }
        }

        /// <summary>
        /// Gets the output folder.
        /// </summary>
        /// <value>The output folder.</value>
        public override string OutputFolder
        {
            get
            {
                // Uses the same folder rule as the plain entity, so both classes land together.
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

        #endregion

        #region Methods

        /// <summary>
        /// Produces the code.
        /// </summary>
        public override void ProduceCode()
        {
            // Stops before the namespace is opened, so a table with no input-parameter columns
            // gets no class at all rather than an empty one.
            if (! IsIncluded(Table))
                return;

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

            foreach (Column column in Table.Columns)
            {
                if (!IncludeColumn(column))
                    continue;

                WriteLine("        /// Stores the {0} value.", GetColumnAlias(column));
                // The field name is the alias in camel case, so "OrderId" becomes "_orderId" and
                // "ID" becomes "_id", as the accessors below spell it.
                WriteLine("        private {0} _{1};", column.GetNetType(), GetColumnAlias(column).ToCamelCase());
                WriteLine();
            }

            WriteLine("        #endregion");
            WriteLine();

            WriteLine("        #region Properties");
            WriteLine();

            // Uses the same filter and order as the field loop, so each property pairs with the
            // field written above.
            foreach (Column column in Table.Columns)
            {
                if (!IncludeColumn(column))
                    continue;

                WriteLine("        /// <summary>");
                WriteLine("        /// Gets or sets the {0}.", GetColumnAlias(column));
                WriteLine("        /// </summary>");
                WriteLine("        /// <value>The {0} value.</value>", GetColumnAlias(column));
                WriteLine("        public {0} {1}", column.GetNetType(), GetColumnAlias(column));
                WriteLine("        {");
                // Refers to the field by its ToCamelCase spelling, which has to equal the spelling
                // built in the field loop.
                WriteLine("            get { return _" + GetColumnAlias(column).ToCamelCase() + "; }");
                WriteLine("            set { _" + GetColumnAlias(column).ToCamelCase() + " = value; }");
                WriteLine("        }");
                WriteLine();
            }

            WriteLine("        #endregion");

            WriteLine("    }");
            WriteLine("}");
        }

        #endregion

        #region Include rules

        /// <summary>
        /// Determines whether the specified column should be included.
        /// </summary>
        /// <param name="item">The item.</param>
        /// <returns>The column should be included.</returns>
        public static bool IncludeColumn(Column item)
        {
            // The column rule is taken from the insert statement, so the entity's properties
            // follow that statement's input parameters.
            return InsertStatement.IsInputParameter(item);
        }

        /// <summary>
        /// Determines whether the specified table should be included.
        /// </summary>
        /// <param name="item">The item.</param>
        /// <returns>The table should be included.</returns>
        public static bool IsIncluded(Table item)
        {
            // Returns true at the first qualifying column. A table with no columns, or with none
            // that qualify, returns false.
            foreach (Column column in item.Columns)
            {
                if (IncludeColumn(column))
                    return true;
            }

            return false;
        }
        #endregion
    }
}
