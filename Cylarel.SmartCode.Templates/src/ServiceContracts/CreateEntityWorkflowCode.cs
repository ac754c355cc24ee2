/*
 * Generates the hand-written half of a partial Windows Workflow Foundation class that inserts one
 * record of a table, writing the C# line by line through WriteLine. ProduceCode first rejects any
 * table without exactly one key column. It then writes fields, a constructor that calls
 * InitializeComponent, the insert event handler and properties. The names it writes,
 * Insert{alias}Record_ExecuteCode, DataAccessInsertResponse and CreateResponse, are the ones
 * CreateEntityWorkflowDesigner wires into its designer half, and both templates derive class name,
 * file stem and folder from SingularAlias, BaseNamespace and ServiceName the same way. Whether the
 * workflow takes a create request or builds its own insert entity depends on
 * DataContractCreateRequest.IsIncluded for the table.
 */
using System;
using Cylarel.SmartCode.Templates.Utils;
using SmartCode.Model;
using SmartCode.Template;

namespace Cylarel.SmartCode.Templates.ServiceContracts
{
    /// <summary>
    /// The CreateEntityWorkflowCode class defines the template for creating a service implementation create request business workflow.
    /// </summary>
    public class CreateEntityWorkflowCode : TableTemplateBase
    {
        #region Fields

        /// <summary>
        /// Gets the name of the generated class.
        /// </summary>
        private string ClassName
        {
            get
            {
                // For a SingularAlias of "Order" this gives "CreateOrderWorkflow", which serves as
                // the generated class name, the constructor name, the cref target and, with ".cs"
                // added, the file name.
                return String.Format("Create{0}Workflow", SingularAlias);
            }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="CreateEntityWorkflowCode"/> class.
        /// </summary>
        public CreateEntityWorkflowCode()
        {
            // Sets the inherited fields that mark this template as producing a file and give it
            // its description and display name.
            createFile = true;
            description = "Generates a C# class that represents the service implementation create request business workflow.";
            name = "Service Create Request Workflow Code";
        }

        #endregion

        #region Properties

        public override string OutputFileName
        {
            get
            {
                // This pairs with the designer template's "Create{alias}Workflow.Designer.cs", so
                // for "Order" the two halves are CreateOrderWorkflow.cs and
                // CreateOrderWorkflow.Designer.cs.
                return ClassName + ".cs";
            }
        }

        public override string OutputFolder
        {
            get
            {
                // With a Domain set, the folder is computed and any value given to the setter is
                // ignored. BaseNamespace "Shop" and ServiceName "Sales" give
                // "Shop.Sales.Service\BusinessWorkflows", the same folder the designer template
                // picks, so both partial halves land together.
                if (Domain != null)
                {
                    return BaseNamespace + "." + ServiceName + ".Service\\" +
                           "BusinessWorkflows";
                }

                return base.OutputFolder;
            }
            set
            {
                base.OutputFolder = value;
            }
        }

        #endregion

        #region ITemplate Members

        public override void ProduceCode()
        {
            // A table with no key or a composite key throws before anything is written, because
            // the insert response is typed as a single key column.
            if (Table.PrimaryKeyColumns().Count != 1)
            {
                throw new Exception("Template only supports one primary key per table");
            }

            // The NetDataType of this column becomes the type of DataAccessInsertResponse, the
            // value the designer half binds to the key parameter of the Get child workflow.
            Column primaryKeyColumn = Table.PrimaryKeyColumns()[0];

            WriteLine("using System;");
            WriteLine("using System.Workflow.Activities;");
            // DataAccessHandler and {alias}InsertEntity are written unqualified in the generated
            // class, so they must resolve through these using lines or the enclosing namespace.
            WriteLine("using " + BaseNamespace + "." + ServiceName + ".DataAccess;");
            WriteLine();
            WriteLine("namespace " + BaseNamespace + "." + ServiceName + ".Service.BusinessWorkflows");
            WriteLine("{");
            WriteLine("    /// <summary>");
            WriteLine("    /// The <see cref=\"" + BaseNamespace + "." + ServiceName + ".Service.BusinessWorkflows." + ClassName + "\"/>");
            WriteLine("    /// class is a business workflow used to create a " + SingularAlias + " item in the data access layer.");
            WriteLine("    /// </summary>");
            // The class is partial. InitializeComponent, called from the generated constructor,
            // and the activity fields come from the designer half, so both halves must agree on
            // ClassName and namespace to compile.
            WriteLine("    internal sealed partial class " + ClassName + ": SequentialWorkflowActivity");
            WriteLine("    {");
            WriteLine("        #region Declarations");
            WriteLine();

            // Create the local fields

            if (DataContractCreateRequest.IsIncluded(Table))
            {
                // These lines depend on DataContractCreateRequest.IsIncluded for the table. When
                // it is true, the workflow gets a CreateRequest field and property; when it is
                // false, it gets a Create{alias}InsertEntity factory method instead.
                WriteLine("        /// <summary>");
                WriteLine("        /// Stores the CreateRequest value.");
                WriteLine("        /// </summary>");
                WriteLine("        private " + SingularAlias + "CreateRequest _createRequest;");
                WriteLine();
            }
            WriteLine("        /// <summary>");
            WriteLine("        /// Stores the DataAccessInsertRequest value.");
            WriteLine("        /// </summary>");
            WriteLine("        private " + SingularAlias + "InsertEntity _dataAccessInsertRequest;");
            WriteLine();
            WriteLine("        /// <summary>");
            WriteLine("        /// Stores the DataAccessInsertResponse value.");
            WriteLine("        /// </summary>");
            // This field is typed as the key column, so an int key produces "private int
            // _dataAccessInsertResponse;".
            WriteLine("        private " + primaryKeyColumn.NetDataType + " _dataAccessInsertResponse;");
            WriteLine();

            // Create the output fields

            WriteLine("        /// <summary>");
            WriteLine("        /// Stores the " + SingularAlias + " value.");
            WriteLine("        /// </summary>");
            WriteLine("        private " + SingularAlias + " _createResponse;");
            WriteLine();
            WriteLine("        #endregion");
            WriteLine();
            WriteLine("        #region Constructors");
            WriteLine();
            WriteLine("        /// <summary>");
            WriteLine("        /// Initializes a new instance of the <see cref=\"" + BaseNamespace + "." + ServiceName + ".Service.BusinessWorkflows." + ClassName + "\"/> class.");
            WriteLine("        /// </summary>");
            WriteLine("        public " + ClassName + "()");
            WriteLine("        {");
            WriteLine("            InitializeComponent();");
            WriteLine("        }");
            WriteLine();
            WriteLine("        #endregion");
            WriteLine();
            WriteLine("        #region Methods");
            WriteLine();
            WriteLine("        /// <summary>");
            WriteLine("        /// Handles the ExecuteCode event of the Insert" + SingularAlias + "Record control.");
            WriteLine("        /// </summary>");
            WriteLine("        /// <param name=\"sender\">The source of the event.</param>");
            WriteLine("        /// <param name=\"e\">The <see cref=\"System.EventArgs\"/> instance containing the event data.</param>");
            // The handler name must equal the one the designer half attaches to
            // Insert{alias}Record.ExecuteCode, or the partial class will not compile.
            WriteLine("        private void Insert" + SingularAlias + "Record_ExecuteCode(object sender, EventArgs e)");
            WriteLine("        {");
            WriteLine("            // Call the data access handler");
            // The insert result is stored in DataAccessInsertResponse. The designer half runs this
            // code activity before the Get child workflow, which reads that property as its key.
            WriteLine("            DataAccessInsertResponse = DataAccessHandler.Current.Insert" + SingularAlias + "(DataAccessInsertRequest);");
            WriteLine("        }");
            WriteLine();
            // This is the opposite condition of the field block above, so for any table exactly
            // one of the CreateRequest member pair and this factory method is generated.
            if (!DataContractCreateRequest.IsIncluded(Table))
            {
                WriteLine("        /// <summary>");
                WriteLine("        /// Creates a " + SingularAlias + "InsertEntity object.");
                WriteLine("        /// </summary>");
                WriteLine("        private " + SingularAlias + "InsertEntity Create" + SingularAlias + "InsertEntity()");
                WriteLine("        {");
                WriteLine("            // Call the data access handler");
                WriteLine("            return new " + SingularAlias + "InsertEntity();");
                WriteLine("        }");
                WriteLine();
            }
            WriteLine("        #endregion");
            WriteLine();
            WriteLine("        #region Properties");
            WriteLine();

            // Create the input propertes
            if (DataContractCreateRequest.IsIncluded(Table))
            {
                // This property matches the _createRequest field, which is declared under the same
                // condition.
                WriteLine("        /// <summary>");
                WriteLine("        /// Gets or sets the create request.");
                WriteLine("        /// </summary>");
                WriteLine("        /// <value>The create request.</value>");
                WriteLine("        public " + SingularAlias + "CreateRequest CreateRequest");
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
            WriteLine("        public " + SingularAlias + "InsertEntity DataAccessInsertRequest");
            WriteLine("        {");
            WriteLine("            get { return _dataAccessInsertRequest; }");
            WriteLine("            set { _dataAccessInsertRequest = value; }");
            WriteLine("        }");
            WriteLine();
            WriteLine("        /// <summary>");
            WriteLine("        /// Gets or sets the data access insert response.");
            WriteLine("        /// </summary>");
            WriteLine("        /// <value>The data access insert response.</value>");
            WriteLine("        public " + primaryKeyColumn.NetDataType + " DataAccessInsertResponse");
            WriteLine("        {");
            WriteLine("            get { return _dataAccessInsertResponse; }");
            WriteLine("            set { _dataAccessInsertResponse = value; }");
            WriteLine("        }");
            WriteLine();
            WriteLine("        /// <summary>");
            WriteLine("        /// Gets or sets the create response.");
            WriteLine("        /// </summary>");
            WriteLine("        /// <value>The create response.</value>");
            // The designer half binds this CreateResponse property to the Get child workflow's
            // GetResponse parameter, so the name must stay as written.
            WriteLine("        public " + SingularAlias + " CreateResponse");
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

        #endregion
    }
}
