/*
 * Emits a static converter whose single method copies a service create-request object into a
 * data-access insert entity, property by property. Generation only happens when IsIncluded, which
 * defers to the create-request template's rule, accepts the table; otherwise ProduceCode writes
 * nothing. The set of copied columns is the overlap of the create-request and
 * document-insert-entity include rules. SettingsList properties are converted to strings behind a
 * null check, and every other property is assigned directly. All names derive from SingularAlias.
 */
using System;
using System.Linq;
using SmartCode.Model;
using Cylarel.SmartCode.Templates;
using Cylarel.SmartCode.Templates.ServiceContracts;
using Cylarel.SmartCode.Templates.Utils;

namespace Cylarel.SmartCode.Templates.ServiceImplementation.Converters
{
	public class DocumentInsertEntityConverter : TableTemplateBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="DocumentInsertEntityConverter"/> class.
        /// </summary>
		public DocumentInsertEntityConverter()
		{
			createFile = true;
			description = "Generates a C# class that represents a converter for the insert document entity";
			name = "Document Insert Entity Converter";
		}

		/// <summary>
		/// Gets the name of the output file.
		/// </summary>
		/// <value>The name of the output file.</value>
		public override string OutputFileName
		{
			get
			{
				// Calculate the output file name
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
				// With SingularAlias "Order", the entity is "OrderInsertEntity", the converter
				// "OrderInsertEntityConverter" and the file "OrderInsertEntityConverter.cs".
				return DataAccessInsertEntityClassName + "Converter";
			}
		}

        private string DataAccessInsertEntityClassName
        {
            get
            {
                return SingularAlias + "InsertEntity";
            }
        }

        private string ServiceDataContractCreateClassName
        {
            get
            {
                // The generated method is named "From" plus this name, e.g.
                // FromOrderCreateRequest, and takes a parameter of that type.
                return SingularAlias + "CreateRequest";
            }
        }

		/// <summary>
		/// Gets or sets the output folder.
		/// </summary>
		/// <value>The output folder.</value>
		public override string OutputFolder
		{
			// The backslash puts the file in a Converters subfolder, e.g.
			// "App.Sales.Service\Converters", while the emitted namespace uses
			// ".Service.Converters".
			get
			{
				// Check to see if the domain has been specified
				if (Domain != null)
				{
					// Return the calculated output folder
					return BaseNamespace + "." + ServiceName + ".Service" + "\\Converters";
				}

				// Return the stored value
				return base.OutputFolder;
			}
			set
			{
				// Store the value
				base.OutputFolder = value;
			}
		}

	    /// <summary>
	    /// Produces the code.
	    /// </summary>
		public override void ProduceCode()
		{
		    // An excluded table returns before any WriteLine, so no text at all is produced for
		    // it.
		    if (!IsIncluded(Table))
		    {
		        return;
		    }

		    WriteLine("using {0}.{1}.DataAccess;", BaseNamespace, ServiceName);
            // The extra using line is written only when DataContract.ContainsSettings reports
            // settings for this table.
            if (DataContract.ContainsSettings(Table))
            {
        		WriteLine("using Cylarel.Jabiru.Services.Common;");
            }
            WriteLine();
            WriteLine("namespace {0}.{1}.Service.Converters", BaseNamespace, ServiceName);
			WriteLine("{");
            WriteLine("    /// <summary>");
            WriteLine("    /// The <see cref=\"{0}.{1}.Service.Converters.{2}\"/>", BaseNamespace, ServiceName, ClassName);
		    WriteLine("    /// class is used to convert to and from");
            WriteLine("    /// <see cref=\"{0}.{1}.DataAccess.{2}\"/>", BaseNamespace, ServiceName, DataAccessInsertEntityClassName);
		    WriteLine("    /// objects.");
            WriteLine("    /// </summary>");
            WriteLine("    internal static class {0}", ClassName);
            WriteLine("    {");
            WriteLine("        #region Methods");
            WriteLine();
            WriteLine("        /// <summary>");
            WriteLine("        /// Converts a");
            WriteLine("        /// <see cref=\"{0}.{1}.{2}\"/>", BaseNamespace, ServiceName, ServiceDataContractCreateClassName);
            WriteLine("        /// object to a ");
            WriteLine("        /// <see cref=\"{0}.{1}.DataAccess.{2}\"/>", BaseNamespace, ServiceName, DataAccessInsertEntityClassName);
            WriteLine("        /// object.");
            WriteLine("        /// </summary>");
            WriteLine("        /// <param name=\"request\">The request.</param>");
            WriteLine("        /// <returns>");
            WriteLine("        /// A <see cref=\"{0}.{1}.DataAccess.{2}\"/> object.", BaseNamespace, ServiceName, DataAccessInsertEntityClassName);
            WriteLine("        /// </returns>");
            WriteLine("        public static {0} From{1}({1} request)", DataAccessInsertEntityClassName, ServiceDataContractCreateClassName);
            WriteLine("        {");
            WriteLine("            // Create the response");
            WriteLine("            {0} response = new {0}();", DataAccessInsertEntityClassName);
		    WriteLine();
            WriteLine("            // Copy across the values");

            // Columns are visited in table order; a column is copied only if both include rules
            // accept it, and a column accepted by just one is skipped silently.
            foreach (Column column in Table.Columns)
            {
                if (!DataContractCreateRequest.IncludeColumn(column))
                {
                    continue;
                }

                if (!DataAccessContracts.DocumentInsertEntity.IncludeColumn(column))
                {
                    continue;
                }

                // For a SettingsList property, the null guard leaves the entity's property at its
                // default instead of calling ToString on null; continue keeps the plain assignment
                // below from also being written.
                if (DataContract.GetPropertyType(column) == "SettingsList")
                {
                    WriteLine();
                    WriteLine("            if (request.{0} != null)", GetColumnAlias(column));
                    WriteLine("            {");
                    WriteLine("                response.{0} = request.{0}.ToString();", GetColumnAlias(column));
                    WriteLine("            }");
                    WriteLine();
                    continue;
                }

                // The direct assignment relies on both generated types exposing a property with
                // the same alias and a compatible type.
                WriteLine("            response.{0} = request.{0};", GetColumnAlias(column));
            }

			WriteLine();
            WriteLine("            // Return the result");
            WriteLine("            return response;");
            WriteLine("        }");
            WriteLine();
            WriteLine("        #endregion");
            WriteLine("    }");
            WriteLine("}");
		}

        /// <summary>
        /// Defines if the table is included for processing.
        /// </summary>
        /// <param name="item">The table to be checked.</param>
        /// <returns>
        /// A value indicating whether the template should process the table.
        /// </returns>
        public static bool IsIncluded(Table item)
        {
            // This reuses the create-request template's rule, so the converter is generated for
            // exactly the tables that rule accepts.
            return ServiceContracts.DataContractCreateRequest.IsIncluded(item);
        }
    }
}
