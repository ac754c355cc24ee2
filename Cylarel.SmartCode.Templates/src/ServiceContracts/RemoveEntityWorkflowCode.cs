/*
 * Generates the C# source of a sealed partial workflow class that deletes one table row through
 * the data access layer, and places it in the service project's BusinessWorkflows folder. The
 * class name comes from the table's singular alias. ProduceCode walks the table's primary key
 * columns twice. The first pass emits a private backing field per key and builds the
 * comma-separated argument list for the delete call. The second pass emits the matching public
 * properties, deriving each field name the same way so every property points at a field declared
 * earlier.
 */
using System;
using Cylarel.SmartCode.Templates.Utils;
using SmartCode.Model;
using SmartCode.Template;

namespace Cylarel.SmartCode.Templates.ServiceContracts
{
    /// <summary>
    /// The RemoveEntityWorkflowCode class defines the template for creating a service implementation remove request business workflow.
    /// </summary>
    public class RemoveEntityWorkflowCode : TableTemplateBase
    {
        #region Fields

        /// <summary>
        /// Gets the name of the generated class.
        /// </summary>
        private string ClassName
        {
            get
            {
                // For a SingularAlias of "Order" this yields "RemoveOrderWorkflow"; the same value
                // feeds the output file name, the class declaration, the constructor and the cref
                // text, so all of them stay consistent.
                return String.Format("Remove{0}Workflow", SingularAlias);
            }
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="RemoveEntityWorkflowCode"/> class.
        /// </summary>
        public RemoveEntityWorkflowCode()
        {
            createFile = true;
            description = "Generates a C# class that represents the service implementation remove request business workflow.";
            name = "Service Remove Request Workflow Code";
        }

        #endregion

        #region Properties

        public override string OutputFileName
        {
            get
            {
                // With the example above the file is written as "RemoveOrderWorkflow.cs".
                return ClassName + ".cs";
            }
        }

        public override string OutputFolder
        {
            get
            {
                // When a Domain is set the folder is built from the names, e.g. BaseNamespace
                // "Shop" and ServiceName "Sales" give "Shop.Sales.Service\BusinessWorkflows";
                // otherwise the value stored through the setter in the base class is returned.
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
            WriteLine("using System;");
            WriteLine("using System.Workflow.Activities;");
            // Brings the service's DataAccess namespace into scope so the generated code can name
            // DataAccessHandler and the entity type without qualification.
            WriteLine("using " + BaseNamespace + "." + ServiceName + ".DataAccess;");
            WriteLine();
            WriteLine("namespace " + BaseNamespace + "." + ServiceName + ".Service.BusinessWorkflows");
            WriteLine("{");
            WriteLine("    /// <summary>");
            WriteLine("    /// The <see cref=\"" + BaseNamespace + "." + ServiceName + ".Service.BusinessWorkflows." + ClassName + "\"/>");
            WriteLine("    /// class is a business workflow used to remove a " + SingularAlias + " item from the data access layer.");
            WriteLine("    /// </summary>");
            // The generated class derives from the Windows Workflow Foundation
            // SequentialWorkflowActivity; its constructor calls InitializeComponent, which
            // ProduceCode does not write, so it compiles only alongside another part of the
            // partial class that defines it.
            WriteLine("    internal sealed partial class " + ClassName + ": SequentialWorkflowActivity");
            WriteLine("    {");
            WriteLine("        #region Declarations");
            // Create the local fields

            string primaryKeyParameters = String.Empty;

            // Each key column yields a field named with an underscore plus its camel-cased alias;
            // if the table has no primary key columns no fields are written and the delete call
            // gets an empty argument list.
            foreach (Column keyColumn in Table.PrimaryKeyColumns())
            {
                WriteLine();
                WriteLine("        /// <summary>");
                WriteLine("        /// Stores the " + GetColumnAlias(keyColumn) + " value.");
                WriteLine("        /// </summary>");
                WriteLine("        private " + keyColumn.NetDataType + " _" + StringHelper.ToCamelCase(GetColumnAlias(keyColumn)) + ";");

                // The separator is added only once the list already holds a name, so keys
                // "OrderId" and "LineNo" produce "OrderId, LineNo" with no leading comma.
                if (!String.IsNullOrEmpty(primaryKeyParameters))
                {
                    primaryKeyParameters += ", ";
                }

                primaryKeyParameters += GetColumnAlias(keyColumn);
            }

            WriteLine();
            WriteLine("        /// <summary>");
            WriteLine("        /// Stores the Current" + SingularAlias + "Entity value.");
            WriteLine("        /// </summary>");
            WriteLine("        private " + SingularAlias + "Entity _current" + SingularAlias + "Entity;");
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
            WriteLine("        /// Handles the ExecuteCode event of the Delete" + SingularAlias + "Record control.");
            WriteLine("        /// </summary>");
            WriteLine("        /// <param name=\"sender\">The source of the event.</param>");
            WriteLine("        /// <param name=\"e\">The <see cref=\"System.EventArgs\"/> instance containing the event data.</param>");
            WriteLine("        private void Delete" + SingularAlias + "Record_ExecuteCode(object sender, EventArgs e)");
            WriteLine("        {");
            WriteLine("            // Call the data access handler");
            // The key aliases are passed as bare identifiers, so inside the generated class they
            // resolve to the public properties emitted below, in primary key order; the generated
            // Delete method's parameters must follow that same order.
            WriteLine("            DataAccessHandler.Current.Delete" + SingularAlias + "(" + primaryKeyParameters + ");");
            WriteLine("        }");
            WriteLine();
            WriteLine("        #endregion");
            WriteLine();
            WriteLine("        #region Properties");
            // Create the input propertes

            foreach (Column keyColumn in Table.PrimaryKeyColumns())
            {
                // Second pass over the same keys in the same order: each property is named by the
                // alias itself, and its accessors reuse the underscore-plus-camel-case name from
                // the first pass, so changing the naming in one loop without the other leaves the
                // generated code referring to fields that do not exist.
                WriteLine();
                WriteLine("        /// <summary>");
                WriteLine("        /// Gets or sets the " + GetColumnAlias(keyColumn) + ".");
                WriteLine("        /// </summary>");
                WriteLine("        /// <value>The "+GetColumnAlias(keyColumn)+".</value>");
                WriteLine("        public " + keyColumn.NetDataType + " " + GetColumnAlias(keyColumn));
                WriteLine("        {");
                WriteLine("            get { return _" + StringHelper.ToCamelCase(GetColumnAlias(keyColumn)) + "; }");
                WriteLine("            set { _" + StringHelper.ToCamelCase(GetColumnAlias(keyColumn)) + " = value; }");
                WriteLine("        }");
            }

            WriteLine();
            WriteLine("        /// <summary>");
            WriteLine("        /// Gets or sets the current " + SingularAlias + ".");
            WriteLine("        /// </summary>");
            WriteLine("        /// <value>The current " + SingularAlias + ".</value>");
            WriteLine("        public " + SingularAlias + "Entity Current" + SingularAlias + "Entity");
            WriteLine("        {");
            WriteLine("            get { return _current" + SingularAlias + "Entity; }");
            WriteLine("            set { _current" + SingularAlias + "Entity = value; }");
            WriteLine("        }");
            WriteLine();
            WriteLine("        #endregion");
            // Closes the generated class and then the namespace opened near the top; the braces
            // written across all WriteLine calls must balance for the output to compile.
            WriteLine("    }");
            WriteLine();
            WriteLine("}");
        }

        #endregion
    }
}
