/*
 * Writes the C# source of one data agent class for a whole service, covering every table in the
 * domain's connection rather than a single table. ProduceCode first emits the using block and a
 * connection-key constant. It then writes a region of Insert, Select, Search, Update and Delete
 * methods for each table, where each method builds a command object named from the table's plural
 * alias and calls Execute on it. Last comes a ConnectionString property that every generated
 * method passes to its command. Class, interface, file and folder names are all derived from
 * BaseNamespace and ServiceName, so the output file and its namespace stay in step.
 */
using System;
using SmartCode.Model;
using SmartCode.Template;

namespace Cylarel.SmartCode.Templates.DataAccessContracts
{
    /// <summary>
    /// Override to create a class
    ///	</summary>
    public class DataAgent : ProjectTemplateBase
    {
        /// <summary>
        /// The constructor only fills in metadata fields inherited from ProjectTemplateBase; no
        /// code is produced until ProduceCode runs.
        /// </summary>
        public DataAgent()
        {
            createFile = true;
            description = "Generates a C# class that represents the data agent which implements the Data Access interface";
            name = "DataAgent class";
            
            IsProjectTemplate = true;
        }
        
        public override string OutputFileName
        {
            // For a ServiceName of "Billing" this gives BillingDataAgent.cs, the same name as the
            // generated class.
            get { return ClassName + ".cs"; }
        }

        private string ClassName
        {
            get { return ServiceName + "DataAgent"; }
        }

        private string InterfaceName
        {
            // The generated class declares that it implements this interface, so for "Billing" the
            // methods written below must satisfy IBillingContract.
            get { return "I" + ServiceName + "Contract"; }
        }

        public override string OutputFolder
        {
            get
            {
                // With a domain loaded, the folder mirrors the generated namespace, for example
                // "Shop.Billing.DataAccess.SqlServer"; the base folder applies only when there is
                // no domain.
                if (base.Domain != null)
                {
                    return string.Format(@"{0}.{1}.DataAccess.SqlServer", BaseNamespace, ServiceName);
                }

                return base.OutputFolder;
            }

            // A value set here is kept by the base class, but the getter ignores it whenever
            // Domain is not null.
            set { base.OutputFolder = value; }
        }
        
        /// <summary>
        /// Performs custom template processing
        /// </summary>
        public override void ProduceCode()
        {
            WriteLine("using System;");
            // System.ComponentModel is needed for the BindingList returned by each generated
            // Search method, and System.Configuration for ConfigurationManager in the
            // ConnectionString property.
            WriteLine("using System.ComponentModel;");
            WriteLine("using System.Configuration;");
            // The command classes created in each table region, such as CustomersInsertDAC, are
            // expected in this Commands namespace.
            WriteLine("using {0}.{1}.DataAccess.SqlServer.Commands;", BaseNamespace, ServiceName);
            WriteLine();
            WriteLine("namespace {0}.{1}.DataAccess.SqlServer", BaseNamespace, ServiceName);
            WriteLine("{");
            WriteLine("    /// <summary>");
            WriteLine("    /// The <see cref=\"{0}.{1}.DataAccess.SqlServer.{2}\"/>", BaseNamespace, ServiceName, ClassName);
            WriteLine("    /// class is used to execute data access commands for the {0} system.", ServiceName);
            WriteLine("    /// </summary>");
            // Being partial lets the generated class be extended in another file without editing
            // this output.
            WriteLine("    public partial class {0} : {1}", ClassName, InterfaceName);
            WriteLine("    {");
            WriteLine("        #region Declarations");
            WriteLine();
            WriteLine("        /// <summary>");
            WriteLine("        /// Defines the configuration constant used to reference a database connection string configuration key.");
            WriteLine("        /// </summary>");
            // Argument order matters here: {1} names the constant and {0}.{1} forms its value. So
            // BaseNamespace "Shop" and ServiceName "Billing" give BillingConnectionKey =
            // "Shop.Billing.DatabaseConnectionKey", which is the app setting that ConnectionString
            // reads.
            WriteLine("        public const String {1}ConnectionKey = \"{0}.{1}.DatabaseConnectionKey\";", BaseNamespace, ServiceName);
            WriteLine();
            WriteLine("        #endregion");
            WriteLine();

            // Each table in the connection gets its own region of five methods, written in the
            // order the collection yields the tables.
            foreach (Table table in Domain.ConnectionInfo.Tables)
            {
                // The singular alias names the methods and entity types, and the plural alias
                // names the command classes. So "Customer" and "Customers" yield
                // InsertCustomer(CustomerInsertEntity), which creates a CustomersInsertDAC.
                string tableAlias = GetTableSingularAlias(table);
                string tablePluralAlias = GetTablePluralAlias(table);
                
                // A table with no primary key or a composite key stops generation with an
                // exception; regions already written for earlier tables remain in the output.
                if (table.PrimaryKeyColumns().Count != 1)
                {
                    throw new Exception("Template only supports one primary key per table");
                }
                Column primaryKeyColumn = table.PrimaryKeyColumns()[0];
                
                WriteLine("        #region {0} methods", tableAlias);
                WriteLine();
                WriteLine("        /// <summary>");
                WriteLine("        /// Inserts a {0} record.", tableAlias);
                WriteLine("        /// </summary>");
                WriteLine("        /// <param name=\"request\">The request.</param>");
                WriteLine("        /// <returns>");
                WriteLine("        /// A ");
                WriteLine("        /// <see cref=\"{0}\"/>", primaryKeyColumn.NetDataType);
                WriteLine("        /// object.");
                WriteLine("        /// </returns>");
                // Insert returns the key column's .NET type, so for an Int32 key the generated
                // method returns the Int32 that the insert command exposes as its Response.
                WriteLine("        public {0} Insert{1}({1}InsertEntity request)", primaryKeyColumn.NetDataType, tableAlias);
                WriteLine("        {");
                WriteLine("            {0}InsertDAC command = new {0}InsertDAC(ConnectionString, request);", tablePluralAlias);
                WriteLine();
                WriteLine("            command.Execute();");
                WriteLine();
                WriteLine("            return command.Response;");
                WriteLine("        }");
                WriteLine();
                WriteLine("        /// <summary>");
                WriteLine("        /// Selects a {0} record.", tableAlias);
                WriteLine("        /// </summary>");
                
                // Writes one param tag per key column, matching the parameter list built below for
                // Select and Delete.
                foreach (Column column in table.PrimaryKeyColumns())
                {
                    WriteLine("        /// <param name=\"{0}\">The {0}.</param>", GetColumnAlias(column));
                }

                WriteLine("        /// <returns>");
                WriteLine("        /// A ");
                WriteLine("        /// <see cref=\"{0}.{1}.DataAccess.{2}Entity\"/>", BaseNamespace, ServiceName, tableAlias);
                WriteLine("        /// object.");
                WriteLine("        /// </returns>");
                
                string parameterList = String.Empty;
                string parameterListValues = String.Empty;
                
                // Because of the key check above, this loop runs exactly once. A key alias
                // CustomerId of type Int32 gives parameterList "Int32 CustomerId" and
                // parameterListValues "CustomerId", which Select and Delete both reuse unchanged.
                for (int index = 0; index < table.PrimaryKeyColumns().Count; index++)
                {
                    if (index > 1)
                    {
                        parameterList += ", ";
                        parameterListValues += ", ";
                    }
                    parameterList += table.PrimaryKeyColumns()[index].NetDataType + " " + GetColumnAlias(table.PrimaryKeyColumns()[index]);
                    parameterListValues += GetColumnAlias(table.PrimaryKeyColumns()[index]);
                }

                // With the example key this emits "public CustomerEntity SelectCustomer(Int32
                // CustomerId)", which passes the key straight to CustomersSelectDAC.
                WriteLine("        public {0}Entity Select{0}({1})", tableAlias, parameterList);
                WriteLine("        {");
                WriteLine("            {0}SelectDAC command = new {0}SelectDAC(ConnectionString, {1});", tablePluralAlias, parameterListValues);
                WriteLine();
                WriteLine("            command.Execute();");
                WriteLine();
                WriteLine("            return command.Response;");
                WriteLine("        }");
                WriteLine();
                WriteLine("        /// <summary>");
                WriteLine("        /// Searches the {0} records.", tableAlias);
                WriteLine("        /// </summary>");
                WriteLine("        /// <param name=\"request\">The request.</param>");
                WriteLine("        /// <returns>");
                WriteLine("        /// A list of");
                WriteLine("        /// <see cref=\"{0}.{1}.DataAccess.{2}Entity\"/>", BaseNamespace, ServiceName, tableAlias);
                WriteLine("        /// objects.");
                WriteLine("        /// </returns>");
                // Search uses the singular alias for its element and request types but the plural
                // alias for its name, e.g. SearchCustomers(CustomerSearchEntity request) returning
                // BindingList<CustomerEntity>.
                WriteLine("        public BindingList<{0}Entity> Search{1}({0}SearchEntity request)", tableAlias, tablePluralAlias);
                WriteLine("        {");
                WriteLine("            {0}SearchDAC command = new {0}SearchDAC(ConnectionString, request);", tablePluralAlias);
                WriteLine();
                WriteLine("            command.Execute();");
                WriteLine();
                WriteLine("            return command.Response;");
                WriteLine("        }");
                WriteLine();
                WriteLine("        /// <summary>");
                WriteLine("        /// Updates a {0} record.", tableAlias);
                WriteLine("        /// </summary>");
                WriteLine("        /// <param name=\"request\">The request.</param>");
                // Update and Delete return nothing; their generated bodies only construct the
                // command and call Execute.
                WriteLine("        public void Update{0}({0}UpdateEntity request)", tableAlias);
                WriteLine("        {");
                WriteLine("            {0}UpdateDAC command = new {0}UpdateDAC(ConnectionString, request);", tablePluralAlias);
                WriteLine();
                WriteLine("            command.Execute();");
                WriteLine("        }");
                WriteLine();
                WriteLine("        /// <summary>");
                WriteLine("        /// Deletes a {0}.", tableAlias);
                WriteLine("        /// </summary>");
                
                foreach (Column column in table.PrimaryKeyColumns())
                {
                    WriteLine("        /// <param name=\"{0}\">The {0}.</param>", GetColumnAlias(column));
                }

                WriteLine("        public void Delete{0}({1})", tableAlias, parameterList);
                WriteLine("        {");
                WriteLine("            {0}DeleteDAC command = new {0}DeleteDAC(ConnectionString, {1});", tablePluralAlias, parameterListValues);
                WriteLine();
                WriteLine("            command.Execute();");
                WriteLine("        }");
                WriteLine();
                WriteLine("        #endregion");
                WriteLine();
            }
            WriteLine("        #region Properties");
            WriteLine();
            WriteLine("        /// <summary>");
            WriteLine("        /// Gets the connection string.");
            WriteLine("        /// </summary>");
            WriteLine("        /// <value>The connection string.</value>");
            // Each command constructor receives ConnectionString afresh, so this generated getter
            // and its configuration lookup run on every data agent method call.
            WriteLine("        public String ConnectionString");
            WriteLine("        {");
            WriteLine("            get");
            WriteLine("            {");
            WriteLine("                // Get the database key   ");
            // The lookup has two steps: the app setting named by the constant holds a
            // connection-string name, and that name is then looked up in ConnectionStrings.
            WriteLine("                String databaseKey = ConfigurationManager.AppSettings[{0}ConnectionKey];", ServiceName);
            WriteLine();
            WriteLine("                // Check if there is a key defined");
            // An absent or empty app setting throws ConfigurationErrorsException, and so does a
            // missing connection-string entry, each with its own message.
            WriteLine("                if (String.IsNullOrEmpty(databaseKey) == false)");
            WriteLine("                {");
            WriteLine("                    // Check if a connection string exists");
            WriteLine("                    if (ConfigurationManager.ConnectionStrings[databaseKey] != null)");
            WriteLine("                    {");
            WriteLine("                        // Return the connection string");
            WriteLine("                        return ConfigurationManager.ConnectionStrings[databaseKey].ConnectionString;");
            WriteLine("                    }");
            WriteLine("                    else");
            WriteLine("                    {");
            WriteLine("                        // No connection string was found");
            WriteLine("                        throw new ConfigurationErrorsException(");
            WriteLine("                            String.Format(\"Database connection string not found for key {0}.\", databaseKey));");
            WriteLine("                    }");
            WriteLine("                }");
            WriteLine("                else");
            WriteLine("                {");
            WriteLine("                    // No configuration key was found");
            WriteLine("                    throw new ConfigurationErrorsException(");
            // The doubled braces survive this WriteLine's own formatting as a literal {0}, so the
            // generated String.Format fills it with the constant's value at run time.
            WriteLine("                        String.Format(\"No configuration value found for key {{0}}.\", {0}ConnectionKey));", ServiceName);
            WriteLine("                }");
            WriteLine("            }");
            WriteLine("        }");
            WriteLine();
            WriteLine("        #endregion");
            WriteLine("    }");
            WriteLine("}");
        }
    }
}
