/*
 * Writes the code half of a partial sequential workflow class that loads one record by its primary
 * key. The generated class holds a field and property for each primary-key column, plus
 * DataAccessSelectResponse, typed as the {Singular}Entity class from the plain entity template,
 * and GetResponse, typed as {Singular}. Its Select{Singular}Record_ExecuteCode handler passes the
 * key properties, in primary-key order, to DataAccessHandler.Current.Select{Singular} and stores
 * the result in DataAccessSelectResponse. The generated constructor calls InitializeComponent,
 * which this class does not define, so a designer partial with that method and the handler wiring
 * must be generated alongside it.
 */
using System;

using SmartCode.Model;
using SmartCode.Template;
using Cylarel.SmartCode.Templates.Utils;

namespace Cylarel.SmartCode.Templates.ServiceImplementation.BusinessWorkflows
{
    /// <summary>
    /// The <see cref="GetEntityWorkflowCode"/> class is used
    /// to generate the Service implementation get request business workflow.
    /// </summary>
    public class GetEntityWorkflowCode: TableTemplateBase
    {
        #region Name/Description

        /// <summary>
        /// Initializes a new instance of the <see cref="GetEntityWorkflowCode"/> class.
        /// </summary>
        public GetEntityWorkflowCode()
        {
            createFile = true;

            description = "Generates a C# class that represents the service implementation get request business workflow.";
            name = "Service Get Request Workflow Code";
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
                // For example, a SingularAlias of "Customer" gives the class GetCustomerWorkflow
                // and the file GetCustomerWorkflow.cs.
                return string.Format("Get{0}Workflow", SingularAlias);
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
                if (Domain != null)
                {
                    // The backslash places the file in a BusinessWorkflows subfolder of the
                    // service project folder, for example "Shop.Orders.Service\BusinessWorkflows".
                    return string.Format("{0}.{1}.Service\\BusinessWorkflows", BaseNamespace, ServiceName);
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
            WriteLine("using System;");
            WriteLine("using System.Workflow.Activities;");
            // This using line lets the generated code name {Singular}Entity without qualification.
            // It must match the namespace the entity templates write.
            WriteLine("using {0}.{1}.DataAccess;", BaseNamespace, ServiceName);
            WriteLine();
            WriteLine("namespace {0}.{1}.Service.BusinessWorkflows", BaseNamespace, ServiceName);
            WriteLine("{");

            WriteLine("    /// <summary>");
            WriteLine("    /// The <see cref=\"{0}.{1}.Service.BusinessWorkflows.{2}\"/>", BaseNamespace, ServiceName, ClassName);
            WriteLine("    /// class is a business workflow used to get a {0} item from the data access layer.", SingularAlias);
            WriteLine("    /// </summary>");
            // The class is partial because the designer file supplies InitializeComponent and the
            // activity fields.
            WriteLine("    internal sealed partial class {0}: SequentialWorkflowActivity", ClassName);
            WriteLine("    {");

            WriteLine("        #region Declarations");

            // Collects the key aliases as a comma-separated argument list for the Select call. For
            // key aliases OrderId and LineNo it becomes "OrderId, LineNo". With no primary-key
            // columns it stays empty, and the call is written with no arguments.
            string variables = string.Empty;

            foreach (Column column in Table.PrimaryKeyColumns())
            {
                WriteLine();
                WriteLine("        /// <summary>");
                WriteLine("        /// Stores the {0} value.", GetColumnAlias(column));
                WriteLine("        /// </summary>");
                WriteLine("        private {0} _{1};", column.NetDataType, GetColumnAlias(column).ToCamelCase());

                // A separator is added only once something is already in the list, so there is no
                // leading comma.
                if (!string.IsNullOrEmpty(variables))
                {
                    variables += ", ";
                }

                variables += GetColumnAlias(column);
            }

            WriteLine();
            WriteLine("        /// <summary>");
            WriteLine("        /// Stores the DataAccessSelectResponse value.");
            WriteLine("        /// </summary>");
            // The type name must equal the entity template's ClassName, which is SingularAlias
            // plus "Entity".
            WriteLine("        private {0}Entity _dataAccessSelectResponse;", SingularAlias);

            WriteLine();
            WriteLine("        /// <summary>");
            WriteLine("        /// Stores the {0} value.", SingularAlias);
            WriteLine("        /// </summary>");
            WriteLine("        private {0} _getResponse;", SingularAlias);

            WriteLine();
            WriteLine("        #endregion");

            WriteLine();
            WriteLine("        #region Constructors");

            WriteLine();
            WriteLine("        /// <summary>");
            WriteLine("        /// Initializes a new instance of the <see cref=\"{0}.{1}.Service.BusinessWorkflows.{2}\"/> class.", BaseNamespace, ServiceName, ClassName);
            WriteLine("        /// </summary>");
            WriteLine("        public {0}()", ClassName);
            WriteLine("        {");
            // InitializeComponent must run in the constructor so the designer-built activities
            // exist before the workflow executes.
            WriteLine("            InitializeComponent();");
            WriteLine("        }");

            WriteLine();
            WriteLine("        #endregion");

            WriteLine();
            WriteLine("        #region Methods");

            WriteLine();
            WriteLine("        /// <summary>");
            WriteLine("        /// Handles the ExecuteCode event of the Select{0}Record control.", SingularAlias);
            WriteLine("        /// </summary>");
            WriteLine("        /// <param name=\"sender\">The source of the event.</param>");
            WriteLine("        /// <param name=\"e\">The <see cref=\"System.EventArgs\"/> instance containing the event data.</param>");
            WriteLine("        private void Select{0}Record_ExecuteCode(object sender, EventArgs e)", SingularAlias);
            WriteLine("        {");
            WriteLine("            // Call the data access handler");
            // The aliases in variables are the names of the key properties written below. The call
            // therefore passes the current key values, in PrimaryKeyColumns order, and that order
            // must match the parameter order of the Select method.
            WriteLine("            DataAccessSelectResponse = DataAccessHandler.Current.Select{0}({1});", SingularAlias, variables);
            WriteLine("        }");

            WriteLine();
            WriteLine("        #endregion");

            WriteLine();
            WriteLine("        #region Properties");

            // Walks the key columns in the same order as the field loop, so each property reads
            // and writes the field declared for it.
            foreach (Column column in Table.PrimaryKeyColumns())
            {
                WriteLine();
                WriteLine("        /// <summary>");
                WriteLine("        /// Gets or sets the {0}.", GetColumnAlias(column));
                WriteLine("        /// </summary>");
                WriteLine("        /// <value>The {0}.</value>", GetColumnAlias(column));
                WriteLine("        public {0} {1}", column.NetDataType, GetColumnAlias(column));
                WriteLine("        {");
                // The doubled braces produce literal braces, because this WriteLine call also
                // takes a format argument.
                WriteLine("            get {{ return _{0}; }}", GetColumnAlias(column).ToCamelCase());
                WriteLine("            set {{ _{0} = value; }}", GetColumnAlias(column).ToCamelCase());
                WriteLine("        }");
            }

            WriteLine();
            WriteLine("        /// <summary>");
            WriteLine("        /// Gets or sets the data access Select response.");
            WriteLine("        /// </summary>");
            WriteLine("        /// <value>The data access Select response.</value>");
            // The data access result is kept apart from GetResponse, so the two can hold different
            // types.
            WriteLine("        public {0}Entity DataAccessSelectResponse", SingularAlias);
            WriteLine("        {");
            WriteLine("            get { return _dataAccessSelectResponse; }");
            WriteLine("            set { _dataAccessSelectResponse = value; }");
            WriteLine("        }");

            WriteLine();
            WriteLine("        /// <summary>");
            WriteLine("        /// Gets or sets the get response.");
            WriteLine("        /// </summary>");
            WriteLine("        /// <value>The get response.</value>");
            WriteLine("        public {0} GetResponse", SingularAlias);
            WriteLine("        {");
            WriteLine("            get { return _getResponse; }");
            WriteLine("            set { _getResponse = value; }");
            WriteLine("        }");

            WriteLine();
            WriteLine("        #endregion");

            WriteLine("    }");

            WriteLine();
            WriteLine("}");
        }

        #endregion
    }
}
