/*
 * Generates the C# source of a sealed partial sequential workflow class that fetches one record by
 * its primary key and writes it to an output file named after the table's singular alias. The
 * constructor sets the template's name, description and file-creation flag, while OutputFolder
 * picks a service-relative folder once a Domain is set. ProduceCode walks the primary key columns
 * twice: the first pass emits backing fields and builds the argument list for the select call, and
 * the second emits matching properties. The select handler stores its result in a property typed
 * as the entity class that DocumentEntity generates.
 */
using System;
using System.Text;
using SmartCode.Model;
using Cylarel.SmartCode.Templates.Utils;

namespace Cylarel.SmartCode.Templates.ServiceContracts
{
    /// <summary>
    /// <see cref="GetEntityWorkflowCode"/>
    /// class is a code generation template used to create a business 
    /// workflow code file.
    /// </summary>
    public class GetEntityWorkflowCode : TableTemplateBase
    {
        #region Constructors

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
        /// Gets the output file name.
        /// </summary>
        /// <value>The output file name.</value>
        public override string OutputFileName
        {
            // With a SingularAlias of "Order", ClassName gives "GetOrderWorkflow", so the output
            // file is "GetOrderWorkflow.cs".
            get { return ClassName + ".cs"; }
        }

        private string ClassName
        {
            get { return string.Format("Get{0}Workflow", SingularAlias); }
        }

        /// <summary>
        /// Gets or sets the output folder.
        /// </summary>
        /// <value>The output folder.</value>
        public override string OutputFolder
        {
            get
            {
                // With no Domain, the folder falls back to the base template's value. With
                // BaseNamespace "Acme" and ServiceName "Sales", the folder is
                // "Acme.Sales.Service\BusinessWorkflows", where the backslash in the verbatim
                // string is a path separator.
                if(Domain != null)
                {
                    return string.Format(@"{0}.{1}.Service\BusinessWorkflows", BaseNamespace, ServiceName);
                }

                return base.OutputFolder;
            }

            // The setter writes through to the base folder, so an assigned value is only returned
            // while Domain is null.
            set { base.OutputFolder = value; }
        }

        #endregion

        /// <summary>
        /// Produce the template specific code.
        /// </summary>
        public override void ProduceCode()
        {
            WriteLine("using System;");
            WriteLine("using System.Workflow.Activities;");
            WriteLine("using {0}.{1}.DataAccess;", BaseNamespace, ServiceName);
            WriteLine();
            WriteLine("namespace {0}.{1}.Service.BusinessWorkflows", BaseNamespace, ServiceName);
            WriteLine("{");
            WriteLine("    /// <summary>");
            WriteLine("    /// The <see cref=\"{0}.{1}.Service.BusinessWorkflows.{2}\"/>", BaseNamespace, ServiceName, ClassName);
            WriteLine("    /// class is a business workflow used to get a {0} item from the data access layer.", SingularAlias);
            WriteLine("    /// </summary>");
            WriteLine("    internal sealed partial class {0}: SequentialWorkflowActivity", ClassName);
            WriteLine("    {");
            WriteLine("        #region Declarations");

            // The argument list is built during the field pass so it is complete before the
            // handler body at the select call is written.
            StringBuilder selectSignature = new StringBuilder();
            foreach (Column item in Table.PrimaryKeyColumns())
            {
                WriteLine();
                WriteLine("        /// <summary>");
                WriteLine("        /// Stores the {0} value.", GetColumnAlias(item));
                WriteLine("        /// </summary>");
                // The backing field name is the camel-cased column alias, and the properties
                // emitted later must derive the same name from the same alias so each property
                // reads and writes its own field.
                WriteLine("        private {0} _{1};", item.NetDataType, StringHelper.ToCamelCase(GetColumnAlias(item)));

                // A separator goes in before every alias but the first. For keys OrderId and
                // LineNo this yields "OrderId, LineNo", and a single key yields just that alias
                // with no comma.
                if(selectSignature.Length > 0)
                {
                    selectSignature.Append(", ");
                }

                selectSignature.Append(GetColumnAlias(item));
            }

            WriteLine();
            WriteLine("        /// <summary>");
            WriteLine("        /// Stores the DataAccessSelectResponse value.");
            WriteLine("        /// </summary>");
            // The type name is SingularAlias plus "Entity", the same name DocumentEntity gives its
            // generated class, so the two outputs line up by naming alone.
            WriteLine("        private {0}Entity _dataAccessSelectResponse;", SingularAlias);
            WriteLine();
            WriteLine("        /// <summary>");
            WriteLine("        /// Stores the {0} value.", SingularAlias);
            WriteLine("        /// </summary>");
            // The get response is typed as the bare singular alias, unlike the data access
            // response above it.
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
            WriteLine("            InitializeComponent();");
            WriteLine("        }");
            WriteLine();
            WriteLine("        #endregion");
            WriteLine("");
            WriteLine("        #region Methods");
            WriteLine("");
            WriteLine("        /// <summary>");
            WriteLine("        /// Handles the ExecuteCode event of the Select{0}Record control.", SingularAlias);
            WriteLine("        /// </summary>");
            WriteLine("        /// <param name=\"sender\">The source of the event.</param>");
            WriteLine("        /// <param name=\"e\">The <see cref=\"System.EventArgs\"/> instance containing the event data.</param>");
            WriteLine("        private void Select{0}Record_ExecuteCode(object sender, EventArgs e)", SingularAlias);
            WriteLine("        {");
            WriteLine("            // Call the data access handler");
            // With the two-key example this emits "DataAccessSelectResponse =
            // DataAccessHandler.Current.SelectOrder(OrderId, LineNo);". The arguments are the
            // workflow's own key properties. With no primary key columns the call is emitted with
            // empty parentheses.
            WriteLine("            DataAccessSelectResponse = DataAccessHandler.Current.Select{0}({1});", SingularAlias, selectSignature);
            WriteLine("        }");
            WriteLine();
            WriteLine("        #endregion");
            WriteLine();
            WriteLine("        #region Properties");

            // The second pass visits the same key columns in the same order, giving one public
            // property per backing field written earlier.
            foreach(Column item in Table.PrimaryKeyColumns())
            {
                WriteLine();
                WriteLine("        /// <summary>");
                WriteLine("        /// Gets or sets the {0}.", GetColumnAlias(item));
                WriteLine("        /// </summary>");
                WriteLine("        /// <value>The {0}.</value>", GetColumnAlias(item));
                WriteLine("        public {0} {1}", item.NetDataType, GetColumnAlias(item));
                WriteLine("        {");
                // Braces are doubled here because this call passes a format argument, unlike the
                // argument-free lines below that write single braces directly.
                WriteLine("            get {{ return _{0}; }}", StringHelper.ToCamelCase(GetColumnAlias(item)));
                WriteLine("            set {{ _{0} = value; }}", StringHelper.ToCamelCase(GetColumnAlias(item)));
                WriteLine("        }");
            }

            WriteLine();
            WriteLine("        /// <summary>");
            WriteLine("        /// Gets or sets the data access Select response.");
            WriteLine("        /// </summary>");
            WriteLine("        /// <value>The data access Select response.</value>");
            // This property is the one the select handler assigns, which makes it the route by
            // which the fetched entity leaves the workflow.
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
    }
}
