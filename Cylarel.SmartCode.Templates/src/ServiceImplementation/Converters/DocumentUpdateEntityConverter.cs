using Cylarel.SmartCode.Templates.DataAccessContracts.Documents;
using Cylarel.SmartCode.Templates.ServiceContracts;
using SmartCode.Model;
using SmartCode.Template;

namespace Cylarel.SmartCode.Templates.ServiceImplementation.Converters
{
    /// <summary>
    /// Produces the C# class for a document update entity converter
    /// </summary>
    public class DocumentUpdateEntityConverter : TableTemplateBase
    {
        /// <summary>
        /// Initializes a new instance of the DocumentUpdateEntityConverter class.
        /// </summary>
        public DocumentUpdateEntityConverter()
        {
            createFile = true;
            description = "Generates a C# class that represents a converter for the update document entity";
            name = "Document Update Entity Converter";
        }

        /// <summary>
        /// Gets the output file name.
        /// </summary>
        /// <value>The output file name.</value>
        public override string OutputFileName
        {
            get { return ClassName + ".cs"; }
        }

        /// <summary>
        /// Gets the name of the class.
        /// </summary>
        /// <value>The name of the class.</value>
        private string ClassName
        {
            get { return DataAccessUpdateEntityClassName + "Converter"; }
        }

        /// <summary>
        /// Gets the name of the data access update entity class.
        /// </summary>
        /// <value>The name of the data access update entity class.</value>
        private string DataAccessUpdateEntityClassName
        {
            get { return SingularAlias + "UpdateEntity"; }
        }

        /// <summary>
        /// Gets the name of the service data contract update class.
        /// </summary>
        /// <value>The name of the service data contract update class.</value>
        private string ServiceDataContractUpdateClassName
        {
            get { return SingularAlias + "UpdateRequest"; }
        }

        /// <summary>
        /// Gets or sets the output folder.
        /// </summary>
        /// <value>The output folder.</value>
        public override string OutputFolder
        {
            get
            {
                if (Domain != null)
                {
                    return BaseNamespace + "." + ServiceName + ".Service\\Converters";
                }

                return base.OutputFolder;
            }

            set
            {
                base.OutputFolder = value;
            }
        }

        /// <summary>
        /// Produces the code.
        /// </summary>
        public override void ProduceCode()
        {
            // Write the using's
            WriteLine("using " + BaseNamespace + "." + ServiceName + ".DataAccess;");
            if (DataContract.ContainsSettings(Table))
            {
                WriteLine("using Cylarel.Jabiru.Services.Common;");
            }
            WriteLine();

            // Write The class code
            WriteLine("namespace " + BaseNamespace + "." + ServiceName + ".Service.Converters");
            WriteLine("{");
            WriteLine("    /// <summary>");
            WriteLine("    /// The <see cref=\"" + BaseNamespace + "." + ServiceName + ".Service.Converters." + ClassName + "\"/>");
            WriteLine("    /// class is used to convert to and from");
            WriteLine("    /// <see cref=\"" + BaseNamespace + "." + ServiceName + ".DataAccess." + DataAccessUpdateEntityClassName + "\"/>");
            WriteLine("    /// objects.");
            WriteLine("    /// </summary>");
            WriteLine("    internal static class " + ClassName);
            WriteLine("    {");

            // Write the methods
            WriteLine("        #region Methods");
            WriteLine();
            WriteLine("        /// <summary>");
            WriteLine("        /// Converts a");
            WriteLine("        /// <see cref=\"" + BaseNamespace + "." + ServiceName + "." + ServiceDataContractUpdateClassName + "\"/>");
            WriteLine("        /// object to a ");
            WriteLine("        /// <see cref=\"" + BaseNamespace + "." + ServiceName + ".DataAccess." + DataAccessUpdateEntityClassName + "\"/>");
            WriteLine("        /// object.");
            WriteLine("        /// </summary>");
            WriteLine("        /// <param name=\"request\">The request.</param>");
            WriteLine("        /// <returns>");
            WriteLine("        /// A <see cref=\"" + BaseNamespace + "." + ServiceName + ".DataAccess." + DataAccessUpdateEntityClassName + "\"/> object.");
            WriteLine("        /// </returns>");
            WriteLine("        public static " + DataAccessUpdateEntityClassName + " From" + ServiceDataContractUpdateClassName + "(" + ServiceDataContractUpdateClassName + " request)");
            WriteLine("        {");
            WriteLine("            // Create the response");
            WriteLine("            " + DataAccessUpdateEntityClassName + " response = new " + DataAccessUpdateEntityClassName + "();");
            WriteLine();
            WriteLine("            // Copy across the values");
            foreach (Column item in Table.Columns)
            {
                if (DataContractUpdateRequest.IncludeColumn(item) &&
                    DocumentUpdateEntity.IncludeColumn(item))
                {
                    if (DataContract.GetPropertyType(item) == "SettingsList")
                    {
                        WriteLine();
                        WriteLine("            if (request." + GetColumnAlias(item) + " != null)");
                        WriteLine("            {");
                        WriteLine("                response." + GetColumnAlias(item) + " = request." + GetColumnAlias(item) + ".ToString();");
                        WriteLine("            }");
                        WriteLine();
                    }
                    else
                    {
                        WriteLine("            response." + GetColumnAlias(item) + " = request." + GetColumnAlias(item) + ";");
                    }
                }
            }
            WriteLine();
            WriteLine("            // Return the result");
            WriteLine("            return response;");
            WriteLine("        }");
            WriteLine();
            WriteLine("        #endregion");

            // Write the end
            WriteLine("    }");
            WriteLine("}");
        }
    }
}
