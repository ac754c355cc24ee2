/*
 * Generates the code half of the partial class Create<SingularAlias>Workflow, an internal sealed
 * SequentialWorkflowActivity. The designer half of that class comes from
 * CreateEntityWorkflowDesigner. The code half declares the properties that the designer binds by
 * string: DataAccessInsertRequest, DataAccessInsertResponse and CreateResponse. It also declares
 * the Insert<Alias>Record_ExecuteCode handler that the designer wires.
 * DataContractCreateRequest.IsIncluded(Table) is checked three times; it decides whether a
 * CreateRequest field and property or a Create<Alias>InsertEntity method is written. The type of
 * the single primary key column becomes the type of the insert response.
 */
using System;
using SmartCode.Model;

namespace Cylarel.SmartCode.Templates.ServiceImplementation.BusinessWorkflows
{
    /// <summary>
    /// Represents a code template that will produce a create entity business workflow code class
    /// </summary>
    public class CreateEntityWorkflowCode : TableTemplateBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="CreateEntityWorkflowCode"/> class.
        /// </summary>
        public CreateEntityWorkflowCode()
        {
            createFile = true;

            this.description = "Generates a C# class that represents the service implementation create request business workflow.";
            this.name = "Service Create Request Workflow Code";
        }

        #region Properties

        /// <summary>
        /// Gets the output file name
        /// </summary>
        public override string OutputFileName
        {
            // For example, "CreateCustomerWorkflow.cs". The designer template writes
            // "CreateCustomerWorkflow.Designer.cs" into the same folder.
            get { return ClassName + ".cs"; }
        }

        /// <summary>
        /// Gets the name of the class
        /// </summary>
        private string ClassName
        {
            // This must produce the same name as CreateEntityWorkflowDesigner.ClassName; if the
            // two differ, the partial halves become two separate classes.
            get { return string.Format("Create{0}Workflow", SingularAlias); }
        }

        /// <summary>
        /// Gets or sets the output folder.
        /// </summary>
        /// <value>The output folder.</value>
        public override string OutputFolder
        {
            get
            {
                if (this.Domain != null)
                {
                    // This is the same folder the designer template uses, for example
                    // "Shop.Sales.Service\BusinessWorkflows".
                    return string.Format("{0}.{1}.Service\\BusinessWorkflows", BaseNamespace, ServiceName);
                }

                return base.OutputFolder;
            }
            set { base.OutputFolder = value; }
        }

        #endregion

        /// <summary>
        /// Generates the code for the template.
        /// </summary>
        public override void ProduceCode()
        {
            if (this.Table.PrimaryKeyColumns().Count != 1)
            {
                // Zero key columns or more than one are rejected, because the insert response
                // holds a single key-typed value.
                throw new Exception("Template only supports one primary key per table");
            }

            // The column is used here only for its NetDataType. For example, an int key produces
            // "private int _dataAccessInsertResponse;" and a matching int property.
            Column column = this.Table.PrimaryKeyColumns()[0];

            WriteLine("using System;");
            WriteLine("using System.Workflow.Activities;");
            // Imports the DataAccess namespace of the same base namespace and service.
            WriteLine("using {0}.{1}.DataAccess;", BaseNamespace, ServiceName);

            WriteLine();

            WriteLine("namespace {0}.{1}.Service.BusinessWorkflows", BaseNamespace, ServiceName);
            WriteLine("{");

            WriteLine("    /// <summary>");
            WriteLine("    /// The <see cref=\"{0}.{1}.Service.BusinessWorkflows.{2}\"/>", BaseNamespace, ServiceName, ClassName);
            WriteLine("    /// class is a business workflow used to create a {0} item in the data access layer.", SingularAlias);
            WriteLine("    /// </summary>");
            // The class is sealed and internal. The designer half supplies InitializeComponent and
            // the activity fields.
            WriteLine("    internal sealed partial class {0}: SequentialWorkflowActivity", ClassName);
            WriteLine("    {");
            WriteLine("        #region Declarations");
            WriteLine();

            // The request field is written only when the create request contract is included for
            // this table. The checks at the Methods and Properties sections use the same
            // condition, so field, property and factory stay consistent.
            if (Templates.ServiceContracts.DataContractCreateRequest.IsIncluded(this.Table))
            {
                WriteLine("        /// <summary>");
                WriteLine("        /// Stores the CreateRequest value.");
                WriteLine("        /// </summary>");
                WriteLine("        private {0}CreateRequest _createRequest;", SingularAlias);
                WriteLine();
            }

            WriteLine("        /// <summary>");
            WriteLine("        /// Stores the DataAccessInsertRequest value.");
            WriteLine("        /// </summary>");
            // The property names wrapping these fields are what the designer's ActivityBind paths
            // refer to. Renaming a property breaks that binding by string.
            WriteLine("        private {0}InsertEntity _dataAccessInsertRequest;", SingularAlias);
            WriteLine();

            WriteLine("        /// <summary>");
            WriteLine("        /// Stores the DataAccessInsertResponse value.");
            WriteLine("        /// </summary>");
            WriteLine("        private {0} _dataAccessInsertResponse;", column.NetDataType);
            WriteLine();

            WriteLine("        /// <summary>");
            WriteLine("        /// Stores the {0} value.", SingularAlias);
            WriteLine("        /// </summary>");
            WriteLine("        private {0} _createResponse;", SingularAlias);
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
            // InitializeComponent exists only in the designer half, so the generated class
            // compiles only together with that file.
            WriteLine("            InitializeComponent();");
            WriteLine("        }");
            WriteLine();
            WriteLine("        #endregion");
            WriteLine();

            WriteLine("        #region Methods");
            WriteLine();

            WriteLine("        /// <summary>");
            WriteLine("        /// Handles the ExecuteCode event of the Insert{0}Record control.", SingularAlias);
            WriteLine("        /// </summary>");
            WriteLine("        /// <param name=\"sender\">The source of the event.</param>");
            WriteLine("        /// <param name=\"e\">The <see cref=\"System.EventArgs\"/> instance containing the event data.</param>");
            WriteLine("        private void Insert{0}Record_ExecuteCode(object sender, EventArgs e)", SingularAlias);
            WriteLine("        {");
            WriteLine("            // Call the data access handler");
            // This handler is wired by the designer to Insert<Alias>Record. It passes
            // DataAccessInsertRequest to the insert call and stores the returned key-typed value,
            // which the designer then binds as the key parameter of the Get workflow. Nothing in
            // this class assigns DataAccessInsertRequest, so it has to be set before this activity
            // runs.
            WriteLine("            DataAccessInsertResponse = DataAccessHandler.Current.Insert{0}(DataAccessInsertRequest);", SingularAlias);
            WriteLine("        }");
            WriteLine();

            // This is the opposite branch of the same test: without a create request contract, a
            // private factory that returns an empty <Alias>InsertEntity is written instead.
            if (!Templates.ServiceContracts.DataContractCreateRequest.IsIncluded(this.Table))
            {
                WriteLine("        /// <summary>");
                WriteLine("        /// Creates a {0}InsertEntity object.", SingularAlias);
                WriteLine("        /// </summary>");
                WriteLine("        private {0}InsertEntity Create{0}InsertEntity()", SingularAlias);
                WriteLine("        {");
                WriteLine("            // Call the data access handler");
                WriteLine("            return new {0}InsertEntity();", SingularAlias);
                WriteLine("        }");
                WriteLine();
            }

            WriteLine("        #endregion");
            WriteLine();

            WriteLine("        #region Properties");
            WriteLine();

            // The CreateRequest property appears under the same condition as its backing field.
            if (Templates.ServiceContracts.DataContractCreateRequest.IsIncluded(this.Table))
            {
                WriteLine("        /// <summary>");
                WriteLine("        /// Gets or sets the create request.");
                WriteLine("        /// </summary>");
                WriteLine("        /// <value>The create request.</value>");
                WriteLine("        public {0}CreateRequest CreateRequest", SingularAlias);
                WriteLine("        {");
                WriteLine("            get { return _createRequest; }");
                WriteLine("            set { _createRequest = value; }");
                WriteLine("        }");
                WriteLine();
            }

            WriteLine("        /// <summary>");
            WriteLine("        /// Gets or sets the data access insert request.");
            WriteLine("        /// </summary>");
            WriteLine("        /// <value>The data access insert request.</value>");
            WriteLine("        public {0}InsertEntity DataAccessInsertRequest", SingularAlias);
            WriteLine("        {");
            WriteLine("            get { return _dataAccessInsertRequest; }");
            WriteLine("            set { _dataAccessInsertRequest = value; }");
            WriteLine("        }");
            WriteLine();

            WriteLine("        /// <summary>");
            WriteLine("        /// Gets or sets the data access insert response.");
            WriteLine("        /// </summary>");
            WriteLine("        /// <value>The data access insert response.</value>");
            // This type must match the _dataAccessInsertResponse field, which is also derived from
            // the key column's NetDataType.
            WriteLine("        public {0} DataAccessInsertResponse", column.NetDataType);
            WriteLine("        {");
            WriteLine("            get { return _dataAccessInsertResponse; }");
            WriteLine("            set { _dataAccessInsertResponse = value; }");
            WriteLine("        }");
            WriteLine();

            WriteLine("        /// <summary>");
            WriteLine("        /// Gets or sets the create response.");
            WriteLine("        /// </summary>");
            WriteLine("        /// <value>The create response.</value>");
            // CreateResponse is typed as the entity itself; the designer binds the Get workflow's
            // "GetResponse" parameter into it.
            WriteLine("        public {0} CreateResponse", SingularAlias);
            WriteLine("        {");
            WriteLine("            get { return _createResponse; }");
            WriteLine("            set { _createResponse = value; }");
            WriteLine("        }");
            WriteLine();

            WriteLine("        #endregion");

            WriteLine("    }");

            WriteLine();

            WriteLine("}");
        }
    }
}
