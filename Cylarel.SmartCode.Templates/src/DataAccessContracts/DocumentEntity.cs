/*
 * Writes the source of a plain entity class for one table. The class has a private backing field
 * and a public get/set property for each column the filter accepts. ProduceCode walks
 * Table.Columns twice, once for fields and once for properties, with the same filter and in the
 * same order, so each property has exactly one field behind it. The filter is IncludeColumn, which
 * hands the decision to SelectStatement.IncludeColumn, so this entity uses the same column rule as
 * that statement. ClassName supplies both the output file name and the generated class name, so
 * those two always match.
 */
using System;
using SmartCode.Model;
using Cylarel.SmartCode.Templates.Utils;
using Cylarel.SmartCode.Templates.StoredProcedures;

namespace Cylarel.SmartCode.Templates.DataAccessContracts
{
    /// <summary>
    /// The <see cref="DocumentEntity"/> class is used
    /// to generate the document entity file.
    /// </summary>
    public class DocumentEntity: TableTemplateBase
    {
        #region Name/Description

        /// <summary>
        /// Initializes a new instance of the <see cref="DocumentEntity"/> class.
        /// </summary>
        public DocumentEntity()
        {
            createFile = true;

            description = "Generates a C# class that represents the row as a document entity";
            name = "Document Entity";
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
                // For example, a SingularAlias of "Customer" gives the class CustomerEntity and
                // the file CustomerEntity.cs.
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
                return SingularAlias + "Entity";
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
                // When a Domain is set, the folder is named like the generated namespace, for
                // example "Shop.Orders.DataAccess" for BaseNamespace "Shop" and ServiceName
                // "Orders". Otherwise the base folder is used.
                if (Domain != null)
                {
                    return String.Format("{0}.{1}.DataAccess", BaseNamespace, ServiceName);
                }

                return base.OutputFolder;
            }
            set
            {
                // The value is stored on the base. While Domain is non-null, the getter above
                // ignores the stored value.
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
            WriteLine();
            // This namespace string must stay the same as the one the workflow templates import
            // with their using line, or they cannot find the entity type.
            WriteLine("namespace {0}.{1}.DataAccess", BaseNamespace, ServiceName);
            WriteLine("{");

            WriteLine("    /// <summary>");
            WriteLine("    /// The <see cref=\"{0}.{1}.DataAccess.{2}\"/>", BaseNamespace, ServiceName, ClassName);
            WriteLine("    /// class is used to define the properties available for a record in the {0} table in the data store.", Table.Name);
            WriteLine("    /// </summary>");
            WriteLine("    public class {0}", ClassName);
            WriteLine("    {");

            WriteLine("        #region Declarations");
            WriteLine();

            // Each field is named with an underscore plus the camel-cased alias. The property
            // accessors below build the same name with ToCamelCase, so the two must stay in step.
            foreach (Column column in Table.Columns)
            {
                if (!IncludeColumn(column))
                    continue;

                WriteLine("        /// Stores the {0} value.", GetColumnAlias(column));
                WriteLine("        private {0} _{1};", column.GetNetType(), GetColumnAlias(column).ToCamelCase());
                WriteLine();
            }

            WriteLine("        #endregion");
            WriteLine();

            WriteLine("        #region Properties");
            WriteLine();

            // Uses the same filter and order as the field loop, so every property has a matching
            // backing field.
            foreach (Column column in Table.Columns)
            {
                if (!IncludeColumn(column))
                    continue;

                string columnAlias = GetColumnAlias(column);

                WriteLine("        /// <summary>");
                WriteLine("        /// Gets or sets the {0}.", columnAlias);
                WriteLine("        /// </summary>");
                WriteLine("        /// <value>The {0} value.</value>", columnAlias);
                WriteLine("        public {0} {1}", column.GetNetType(), columnAlias);
                WriteLine("        {");
                // The accessor text is joined with + rather than passed as format arguments, so
                // its literal braces need no {{ }} escaping.
                WriteLine("            get { return _" + columnAlias.ToCamelCase() + "; }");
                WriteLine("            set { _" + columnAlias.ToCamelCase() + " = value; }");
                WriteLine("        }");
                WriteLine();
            }

            // No blank line is written here because the last property already ended with one.
            WriteLine("        #endregion");

            WriteLine("    }");
            WriteLine("}");
        }

        #endregion

        /// <summary>
        /// Determines whether the specified column should be included.
        /// </summary>
        /// <param name="item">The item.</param>
        /// <returns>The column should be included.</returns>
        public static bool IncludeColumn(Column item)
        {
            // Delegates the choice, so changing the select rule also changes the entity's columns.
            return SelectStatement.IncludeColumn(item);
        }
    }
}
