using System;
using Cylarel.SmartCode.Templates.Utils;
using SmartCode.Model;

namespace Cylarel.SmartCode.Templates.ServiceContracts
{
    /// <summary>
    /// The <see cref="DataContract"/>
    /// class is used as the basis for the service data contract generation.
    /// </summary>
    public class DataContract : TableTemplateBase
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="DataContract"/> class.
        /// </summary>
        public DataContract()
        {
            createFile = true;
            description = "Generates a C# class that represents the service data contract";
            name = "Service data contract";
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the current output file name for the template.
        /// </summary>
        /// <value>The name of the output file.</value>
        public override string OutputFileName
        {
            get
            {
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
                return SingularAlias;
            }
        }

        /// <summary>
        /// Gets or sets the output folder.
        /// </summary>
        /// <value>The output folder.</value>
        public override string OutputFolder
        {
            get
            {
                // Check if there is a domain element
                if (Domain != null)
                {
                    return String.Format(
                        "{0}.{1}",
                        BaseNamespace,
                        ServiceName);
                }

                // Return the base element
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
        /// Produces the code using the supplied SmartCode template.
        /// </summary>
        public override void ProduceCode()
        {
            string typeName = SingularAlias;

            WriteLine("using System;");
            WriteLine("using System.Runtime.Serialization;");
            
            // Check if a settings column exists
            if (ContainsSettings(Table))
            {
                WriteLine("using Cylarel.Jabiru.Services.Common;");
            }

            WriteLine();

            WriteLine("namespace {0}.{1}", BaseNamespace, ServiceName);
            WriteLine("{");
            WriteLine("    /// <summary>");
            WriteLine("    /// The <see cref=\"{0}.{1}.{2}\"/>", BaseNamespace, ServiceName, ClassName);
            WriteLine("    /// class is used to define the data contract for a {0} for the {1} service.", typeName, ServiceName);
            WriteLine("    /// </summary>");
            WriteLine("    [");
            WriteLine("        Serializable,");
            WriteLine("        DataContract");
            WriteLine("    ]");
            WriteLine("    public class {0} : {0}UpdateRequest", ClassName);
            WriteLine("    {");
            WriteLine("        #region Declarations");

            foreach (Column currentColumn in Table.Columns)
            {
                if (IncludeColumn(currentColumn) && (DataContractUpdateRequest.IncludeColumn(currentColumn) == false))
                {
                    WriteLine();
                    WriteLine("        /// <summary>");
                    WriteLine("        /// Stores the {0} value.", GetColumnAlias(currentColumn));
                    WriteLine("        /// </summary>");
                    WriteLine("        private {0} _{1};", GetPropertyType(currentColumn), StringHelper.ToCamelCase(GetColumnAlias(currentColumn)));
                }
            }

            WriteLine();
            WriteLine("        #endregion");
            WriteLine();

            WriteLine("        #region Properties");

            foreach (Column currentColumn in Table.Columns)
            {
                if (IncludeColumn(currentColumn) && (DataContractUpdateRequest.IncludeColumn(currentColumn) == false))
                {
                    WriteLine();
                    WriteLine("        /// <summary>");
                    WriteLine("        /// Gets or sets the {0}.", GetColumnAlias(currentColumn));
                    WriteLine("        /// </summary>");
                    WriteLine("        /// <value>The {0} value.</value>", GetColumnAlias(currentColumn));
                    WriteLine("        [");
                    WriteLine("            DataMember");
                    WriteLine("        ]");
                    WriteLine("        public {0} {1}", GetPropertyType(currentColumn), GetColumnAlias(currentColumn));
                    WriteLine("        {");
                    WriteLine("            get { return _" + StringHelper.ToCamelCase(GetColumnAlias(currentColumn)) + "; }");
                    WriteLine("            set { _" + StringHelper.ToCamelCase(GetColumnAlias(currentColumn)) + " = value; }");
                    WriteLine("        }");
                }
            }

            WriteLine();
            WriteLine("        #endregion");
            WriteLine("    }");
            WriteLine("}");
        }

        /// <summary>
        /// Gets the type of the column property.
        /// </summary>
        /// <param name="item">The item.</param>
        /// <returns>The column property type.</returns>
        public static string GetPropertyType(
            Column item)
        {
            return GetPropertyType(item, false);
        }

        /// <summary>
        /// Gets the type of the column property.
        /// </summary>
        /// <param name="item">The item.</param>
        /// <param name="forceNullable">if set to <c>true</c> [force nullable].</param>
        /// <returns>The column property type.</returns>
        public static string GetPropertyType(
            Column item,
            bool forceNullable)
        {
            // Check if there is a settings column
            if (Cylarel.SmartCode.Templates.TableTemplateBase.IsSettingsColumn(item))
            {
                return "SettingsList";
            }

            // Return the column net type
            return StringHelper.GetNetType(item, forceNullable);
        }

        /// <summary>
        /// Gets a value indicating whether this table contains a settings column.
        /// </summary>
        /// <param name="currentTable">The current table.</param>
        /// <returns>
        ///     <c>true</c> if this table contains a settings column; otherwise, <c>false</c>.
        /// </returns>
        public static bool ContainsSettings(Table currentTable)
        {
            // Loop through the columns
            foreach (Column currentColumn in currentTable.Columns)
            {
                // Check if the column is a settings column
                if (Cylarel.SmartCode.Templates.TableTemplateBase.IsSettingsColumn(currentColumn))
                {
                    // There is a settings column
                    return true;
                }
            }

            // There are no settings columns
            return false;
        }

        /// <summary>
        /// Determines whether to include the column.
        /// </summary>
        /// <param name="item">The item.</param>
        /// <returns>
        ///     <c>true</c> if the column should be included; otherwise, <c>false</c>.
        /// </returns>
        /// <remarks>
        /// Identity columns are not included.
        /// </remarks>
        public static bool IncludeColumn(Column item)
        {
            // Check if the column is an identity column
            if (item.IsIdentity
                && (item.IsPrimaryKey == false))
            {
                return false;
            }

            // Return whether or not the column can be used
            return GetColumnBusinessCanRead(item);
        }

        #endregion
    }
}
