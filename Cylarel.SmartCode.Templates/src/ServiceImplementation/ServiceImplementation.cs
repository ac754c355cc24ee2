/*
 * Generates, as text, a WCF service class for a domain that implements I{ServiceName}Service and
 * offers Create, Get, Search, Update and Remove operations for each table in the domain's
 * connection. Each emitted operation forwards to a lazily created BusinessHandler and sends any
 * exception through an emitted ShieldException method, which maps it to a fault and traces it.
 * ClassName, OutputFileName and OutputFolder all switch on Domain, so the file name, folder and
 * namespace agree. ProduceCode writes the whole file in one pass through WriteLine. It reads
 * Domain.ConnectionInfo without a null check, so it must only run once a domain is set.
 */
using System;
using Cylarel.SmartCode.Templates;
using Cylarel.SmartCode.Templates.ServiceContracts;
using Cylarel.SmartCode.Templates.Utils;
using SmartCode.Model;

namespace Cylarel.SmartCode.Templates.ServiceImplementation
{
    /// <summary>
    /// The <see cref="Cylarel.SmartCode.Templates.ServiceImplementation.ServiceImplementation"/>
    /// class is used as the template for generating a domain service implementation.
    /// </summary>
    public class ServiceImplementation : ProjectTemplateBase
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ServiceImplementation"/> class.
        /// </summary>
        public ServiceImplementation()
        {
            createFile = true;
            description = "Generates a C# class that represents a service implementation";
            name = "Service Implementation";
            
            // Marks this as a project-level template. DataContract, by contrast, derives from
            // TableTemplateBase and works on one Table, while ProduceCode here walks every table
            // of the domain itself.
            IsProjectTemplate = true;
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
                // With a domain and ServiceName "Orders", ClassName gives "OrdersImplementation",
                // so the file is "OrdersImplementation.cs". With no domain it falls back to
                // "ServiceImplementation.cs".
                return this.ClassName + ".cs";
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
                // Check if there is a domain
                if (Domain != null)
                {
                    // The same name is used for the emitted class declaration and its cref. The
                    // file name and the class name therefore always match.
                    return String.Format(
                        "{0}Implementation",
                        ServiceName);
                }

                // Return the default value
                return "ServiceImplementation";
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
                // Check if there is a domain
                if (Domain != null)
                {
                    // With BaseNamespace "Acme" and ServiceName "Orders" this gives
                    // "Acme.Orders.Service". That is the same text ProduceCode uses as the
                    // namespace of the emitted class, so the folder mirrors the namespace.
                    return String.Format(
                        "{0}.{1}.Service",
                        BaseNamespace,
                        ServiceName);
                }

                // Return the base value
                return base.OutputFolder;
            }
            set
            {
                // The value is stored in the base class. While Domain is non-null the getter
                // ignores it, so a value set here only takes effect when no domain is present.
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
            // Write the file headers
            WriteLine("using System;");
            // Each using serves the emitted code. ComponentModel is for BindingList, Diagnostics
            // for TraceSource and TraceEventType, Security for SecurityException, ServiceModel for
            // the WCF attributes and FaultException, Text for StringBuilder, and Threading for
            // Thread.
            WriteLine("using System.ComponentModel;");
            WriteLine("using System.Diagnostics;");
            WriteLine("using System.Security;");
            WriteLine("using System.ServiceModel;");
            WriteLine("using System.Text;");
            WriteLine("using System.Threading;");

            WriteLine("using Cylarel.Framework.Workflow;");
            WriteLine("using {0}.Services.Common;", BaseNamespace);
            // This is the namespace DataContract emits its contracts into
            // ({BaseNamespace}.{ServiceName}). Without it, the {Type}, {Type}CreateRequest,
            // {Type}UpdateRequest and {Type}SearchRequest names used in the signatures would not
            // resolve.
            WriteLine("using {0}.{1};", BaseNamespace, ServiceName);
            
            WriteLine();

            // The ".Service" suffix keeps the implementation in a separate namespace from the data
            // contracts it imports.
            WriteLine("namespace {0}.{1}.Service", BaseNamespace, ServiceName);
            WriteLine("{");
            WriteLine("    /// <summary>");
            WriteLine("    /// The <see cref=\"{0}.{1}.Service.{2}\"/>", BaseNamespace, ServiceName, ClassName);
            WriteLine("    /// class is the implementation of the service contract.");
            WriteLine("    /// </summary>");
            WriteLine("    [");
            WriteLine("        ServiceBehavior(");
            // PerCall makes WCF build a new service instance for every call. The cached
            // _businessInvoker therefore lives only for a single operation.
            WriteLine("            InstanceContextMode = InstanceContextMode.PerCall)");
            WriteLine("    ]");
            // The class is emitted as partial so it can be extended in another file. Its
            // operations must match the signatures of I{ServiceName}Service exactly.
            WriteLine("    public partial class {0} : I{1}Service", ClassName, ServiceName);
            WriteLine("    {");
            WriteLine("        #region Declarations");
            WriteLine();
            WriteLine("        /// <summary>");
            WriteLine("        /// Stores the BusinessInvoker value.");
            WriteLine("        /// </summary>");
            // This is the backing field for the lazily created BusinessInvoker property emitted
            // further down.
            WriteLine("        private BusinessHandler _businessInvoker;");
            WriteLine();
            WriteLine("        #endregion");
            WriteLine();
            WriteLine("        #region Methods");
            WriteLine();

            // Loop through the tables
            foreach (Table currentTable in Domain.ConnectionInfo.Tables)
            {
                // Store the aliases
                string typeName = GetTableSingularAlias(currentTable);
                // The singular alias names the entity, its request types and most methods. The
                // plural alias is used only in the Search method name.
                string pluralAlias = GetTablePluralAlias(currentTable);

                WriteLine("        #region {0} methods", typeName);
                WriteLine();

                WriteLine("        /// <summary>");
                WriteLine("        /// Creates a {0}.", typeName);
                WriteLine("        /// </summary>");

                // The same IsIncluded test is repeated for the param tag, the signature and the
                // forwarded call. All three copies must agree, or the emitted doc, parameter list
                // and invocation will not match.
                if (DataContractCreateRequest.IsIncluded(currentTable))
                {
                    WriteLine("        /// <param name=\"request\">The request.</param>");
                }

                WriteLine("        /// <returns>A <see cref=\"{0}.{1}.{2}\"/> object.</returns>", BaseNamespace, ServiceName, typeName);
                WriteLine("        [");
                // ImpersonationOption.Allowed lets the operation run impersonated when the host
                // asks for impersonation on all operations. It does not require impersonation.
                WriteLine("            OperationBehavior(Impersonation=ImpersonationOption.Allowed)");
                WriteLine("        ]");

                if (DataContractCreateRequest.IsIncluded(currentTable))
                {
                    // For typeName "Order" this writes "public Order
                    // CreateOrder(OrderCreateRequest request)". The else branch writes the same
                    // method with no parameters.
                    WriteLine("        public {0} Create{0}({0}CreateRequest request)", typeName);
                }
                else
                {
                    WriteLine("        public {0} Create{0}()", typeName);
                }
                WriteLine("        {");
                WriteLine("            try");
                WriteLine("            {");
               
                if (DataContractCreateRequest.IsIncluded(currentTable))
                {
                    WriteLine("                return BusinessInvoker.Create{0}(request);", typeName);
                }
                else
                {
                    WriteLine("                return BusinessInvoker.Create{0}();", typeName);
                }
                WriteLine("            }");
                WriteLine("            catch (Exception ex)");
                WriteLine("            {");
                // Every emitted operation repeats this catch block. A non-null fault from
                // ShieldException is thrown in place of the original. A null result rethrows with
                // "throw;", which keeps the original stack trace.
                WriteLine("                Exception shieldedException = ShieldException(ex);");
                WriteLine();
                WriteLine("                // Check if there is a shielded exception to throw");
                WriteLine("                if (shieldedException != null)");
                WriteLine("                {");
                WriteLine("                    throw shieldedException;");
                WriteLine("                }");
                // A null only comes back in DEBUG builds for exceptions that are not recognised.
                // Every other path in the emitted ShieldException assigns a fault.
                WriteLine("                else");
                WriteLine("                {");
                WriteLine("                    throw;");
                WriteLine("                }");
                WriteLine("            }");
                WriteLine("        }");
                WriteLine();

                WriteLine("        /// <summary>");
                WriteLine("        /// Gets a {0}.", typeName);
                WriteLine("        /// </summary>");

                // Declare the method parameter strings
                string parameters = String.Empty;
                // The Get loop builds parameters and invoking once. They are reused unchanged for
                // the Remove signature and call.
                string invoking = String.Empty;

                // Two key columns give parameters "<type1> <name1>, <type2> <name2>" and invoking
                // "<name1>, <name2>", where each name is the camel-cased alias. A table with no
                // primary key leaves both empty, so Get and Remove become parameterless.
                foreach (Column currentColumn in currentTable.PrimaryKeyColumns())
                {
                    WriteLine("        /// <param name=\"{0}\">The {1}.</param>", StringHelper.ToCamelCase(GetColumnAlias(currentColumn)), GetColumnAlias(currentColumn));

                    // The separator goes in only once something has already been appended. That
                    // keeps a leading comma off the first key.
                    if (String.IsNullOrEmpty(parameters) == false)
                    {
                        parameters += ", ";
                        invoking += ", ";
                    }

                    // The parameter type is the column's raw NetDataType, not
                    // DataContract.GetPropertyType. Key parameters therefore skip the SettingsList
                    // mapping and the nullable handling that the contract properties use.
                    parameters += currentColumn.NetDataType + " " + StringHelper.ToCamelCase(GetColumnAlias(currentColumn));
                    invoking += StringHelper.ToCamelCase(GetColumnAlias(currentColumn));
                }

                WriteLine("        /// <returns>A <see cref=\"{0}.{1}.{2}\"/> object.</returns>", BaseNamespace, ServiceName, typeName);
                WriteLine("        [");
                WriteLine("            OperationBehavior(Impersonation=ImpersonationOption.Allowed)");
                WriteLine("        ]");
                // For a single key this writes, for example, "public Order GetOrder(<type>
                // <name>)". The body forwards the same names through invoking.
                WriteLine("        public {0} Get{0}({1})", typeName, parameters);
                WriteLine("        {");
                WriteLine("            try");
                WriteLine("            {");
                WriteLine("                return BusinessInvoker.Get{0}({1});", typeName, invoking);
                WriteLine("            }");
                WriteLine("            catch (Exception ex)");
                WriteLine("            {");
                WriteLine("                Exception shieldedException = ShieldException(ex);");
                WriteLine();
                WriteLine("                // Check if there is a shielded exception to throw");
                WriteLine("                if (shieldedException != null)");
                WriteLine("                {");
                WriteLine("                    throw shieldedException;");
                WriteLine("                }");
                WriteLine("                else");
                WriteLine("                {");
                WriteLine("                    throw;");
                WriteLine("                }");
                WriteLine("            }");
                WriteLine("        }");
                WriteLine();

                WriteLine("        /// <summary>");
                WriteLine("        /// Searches for a set of {0} objects.", typeName);
                WriteLine("        /// </summary>");
                WriteLine("        /// <param name=\"request\">The request.</param>");
                WriteLine("        /// <returns>A list of <see cref=\"{0}.{1}.{2}\"/> objects.</returns>", BaseNamespace, ServiceName, typeName);
                WriteLine("        [");
                WriteLine("            OperationBehavior(Impersonation=ImpersonationOption.Allowed)");
                WriteLine("        ]");
                // For "Order" with plural alias "Orders" this writes "public BindingList<Order>
                // SearchOrders(OrderSearchRequest request)". The plural names the method, and the
                // singular names the element and request types.
                WriteLine("        public BindingList<{0}> Search{1}({0}SearchRequest request)", typeName, pluralAlias);
                WriteLine("        {");
                WriteLine("            try");
                WriteLine("            {");
                WriteLine("                return BusinessInvoker.Search{0}(request);", pluralAlias);
                WriteLine("            }");
                WriteLine("            catch (Exception ex)");
                WriteLine("            {");
                WriteLine("                Exception shieldedException = ShieldException(ex);");
                WriteLine();
                WriteLine("                // Check if there is a shielded exception to throw");
                WriteLine("                if (shieldedException != null)");
                WriteLine("                {");
                WriteLine("                    throw shieldedException;");
                WriteLine("                }");
                WriteLine("                else");
                WriteLine("                {");
                WriteLine("                    throw;");
                WriteLine("                }");
                WriteLine("            }");
                WriteLine("        }");
                WriteLine();

                WriteLine("        /// <summary>");
                WriteLine("        /// Updates a {0}.", typeName);
                WriteLine("        /// </summary>");
                WriteLine("        /// <param name=\"request\">The request.</param>");
                WriteLine("        /// <returns>A <see cref=\"{0}.{1}.{2}\"/> object.</returns>", BaseNamespace, ServiceName, typeName);
                WriteLine("        [");
                WriteLine("            OperationBehavior(Impersonation=ImpersonationOption.Allowed)");
                WriteLine("        ]");
                // {Type}UpdateRequest is the base class that DataContract makes the full {Type}
                // contract inherit from. The update request carries a subset of the contract's
                // members.
                WriteLine("        public {0} Update{0}({0}UpdateRequest request)", typeName);
                WriteLine("        {");
                WriteLine("            try");
                WriteLine("            {");
                WriteLine("                return BusinessInvoker.Update{0}(request);", typeName);
                WriteLine("            }");
                WriteLine("            catch (Exception ex)");
                WriteLine("            {");
                WriteLine("                Exception shieldedException = ShieldException(ex);");
                WriteLine();
                WriteLine("                // Check if there is a shielded exception to throw");
                WriteLine("                if (shieldedException != null)");
                WriteLine("                {");
                WriteLine("                    throw shieldedException;");
                WriteLine("                }");
                WriteLine("                else");
                WriteLine("                {");
                WriteLine("                    throw;");
                WriteLine("                }");
                WriteLine("            }");
                WriteLine("        }");
                WriteLine();

                WriteLine("        /// <summary>");
                WriteLine("        /// Removes a {0}.", typeName);
                WriteLine("        /// </summary>");

                // The key columns are looped again only to write the param tags. They must come
                // before the attribute and signature, while the parameter strings built for Get
                // are reused as they are.
                foreach (Column currentColumn in currentTable.PrimaryKeyColumns())
                {
                    WriteLine("        /// <param name=\"{0}\">The {1}.</param>", StringHelper.ToCamelCase(GetColumnAlias(currentColumn)), GetColumnAlias(currentColumn));
                }

                WriteLine("        [");
                WriteLine("            OperationBehavior(Impersonation=ImpersonationOption.Allowed)");
                WriteLine("        ]");
                // Remove returns void, so it has no returns tag and the forwarded call has no
                // return statement.
                WriteLine("        public void Remove{0}({1})", typeName, parameters);
                WriteLine("        {");
                WriteLine("            try");
                WriteLine("            {");
                WriteLine("                BusinessInvoker.Remove{0}({1});", typeName, invoking);
                WriteLine("            }");
                WriteLine("            catch (Exception ex)");
                WriteLine("            {");
                WriteLine("                Exception shieldedException = ShieldException(ex);");
                WriteLine();
                WriteLine("                // Check if there is a shielded exception to throw");
                WriteLine("                if (shieldedException != null)");
                WriteLine("                {");
                WriteLine("                    throw shieldedException;");
                WriteLine("                }");
                WriteLine("                else");
                WriteLine("                {");
                WriteLine("                    throw;");
                WriteLine("                }");
                WriteLine("            }");
                WriteLine("        }");
                WriteLine();
                
                WriteLine("        #endregion");
                WriteLine();
            }

            WriteLine("        #region Exception shielding methods");
            WriteLine();
            WriteLine("        /// <summary>");
            WriteLine("        /// Shields the exception.");
            WriteLine("        /// </summary>");
            WriteLine("        /// <param name=\"ex\">The ex.</param>");
            WriteLine("        /// <returns>A <see cref=\"System.ServiceModel.FaultException\"/> value if the exception has been shielded, otherwise null is returned.</returns>");
            // The emitted method returns the fault to throw, or null when the original exception
            // should be rethrown. It also traces the exception either way, subject to the trace
            // switch.
            WriteLine("        private FaultException ShieldException(Exception ex)");
            WriteLine("        {");
            WriteLine("            // Define the shielded exception");
            WriteLine("            FaultException shieldedException = null;");
            // Logging starts at Warning level for recognised exceptions. It is raised to Error
            // only in the final branch, for unexpected exception types.
            WriteLine("            TraceEventType logType = TraceEventType.Warning;");
            WriteLine();
            WriteLine("            // Check if the exception can be converted to a fault");
            // The order of the checks matters. FaultException<T> derives from FaultException, so
            // typed faults from nested services pass through here unchanged before the validation
            // and security branches are tried.
            WriteLine("            if (ex is FaultException)");
            WriteLine("            {");
            WriteLine("                // The exception should already be shielded from a nested service");
            WriteLine("                shieldedException = ex as FaultException;");
            WriteLine("            }");
            WriteLine("            else if (ex is ValidationException)");
            WriteLine("            {");
            WriteLine("                // Create the validation fault");
            // The fault keeps both the message and the ValidationItems of the exception, so
            // callers get the individual validation results rather than just text.
            WriteLine("                ValidationFault newFault = new ValidationFault(ex.Message, ((ValidationException)ex).ValidationItems);");
            WriteLine();
            WriteLine("                // Store the fault");
            WriteLine("                shieldedException = new FaultException<ValidationFault>(newFault, ex.Message);");
            WriteLine("            }");
            WriteLine("            else if (ex is SecurityException)");
            WriteLine("            {");
            WriteLine("                // Create the validation fault");
            WriteLine("                SecurityFault newFault = new SecurityFault(ex.Message);");
            WriteLine();
            // The security fault detail carries ex.Message, but the fault's reason text is fixed.
            // The reason does not repeat the original message.
            WriteLine("                String reason = \"Security error encountered\";");
            WriteLine();
            WriteLine("                // Store the fault");
            WriteLine("                shieldedException = new FaultException<SecurityFault>(newFault, reason);");
            WriteLine("            }");
            WriteLine("            else");
            WriteLine("            {");
            // Only release builds turn unrecognised exceptions into a generic fault. In DEBUG
            // builds shieldedException stays null, so the catch block rethrows the original
            // exception.
            WriteLine("#if !DEBUG");
            WriteLine("                shieldedException = new FaultException(\"Service fault encountered.\");");
            WriteLine();
            WriteLine("#endif");
            WriteLine("                logType = TraceEventType.Error;");
            WriteLine("            }");
            WriteLine();
            WriteLine("            // Create the message source");
            // The "MessageLogging" source's Switch, normally set in the application configuration,
            // decides whether Warning or Error events are written. Without it being configured,
            // nothing is built or traced.
            WriteLine("            TraceSource source = new TraceSource(\"MessageLogging\");");
            WriteLine();
            WriteLine("            // Check if the message should be logged");
            WriteLine("            if (source.Switch.ShouldTrace(logType))");
            WriteLine("            {");
            WriteLine("                // Build the log message");
            WriteLine("                StringBuilder builder = new StringBuilder();");
            WriteLine();
            WriteLine("                builder.AppendLine(\"Exception has been encountered\");");
            // This records the identity of the principal on the current thread, which ties each
            // logged failure to a caller.
            WriteLine("                builder.AppendLine(\"Current user is \" + Thread.CurrentPrincipal.Identity.Name);");
            WriteLine("                builder.AppendLine(\"Thrown exception type is \" + ex.GetType().FullName);");
            WriteLine("                builder.AppendLine(\"Throw exception details are:\");");
            WriteLine("                builder.AppendLine();");
            WriteLine("                builder.AppendLine(ex.ToString());");
            WriteLine("                builder.AppendLine();");
            WriteLine();
            WriteLine("                if ((shieldedException != null)");
            // When ex was already a FaultException, shieldedException is that same object, so
            // Equals is true. The log then says the exception was not shielded, just as it does
            // for the null case.
            WriteLine("                    && (shieldedException.Equals(ex) == false))");
            WriteLine("                {");
            WriteLine("                    builder.AppendLine(\"Thrown exception shielded as exception type \" + shieldedException.GetType().FullName);");
            WriteLine("                    builder.AppendLine(\"Shielded exception details are:\");");
            WriteLine("                    builder.AppendLine();");
            WriteLine("                    builder.AppendLine(shieldedException.ToString());");
            WriteLine("                    builder.AppendLine();");
            WriteLine("                }");
            WriteLine("                else");
            WriteLine("                {");
            WriteLine("                    builder.AppendLine(\"Thrown exception was not shielded\");");
            WriteLine("                }");
            WriteLine();
            // The managed thread id is passed as the event id, which groups trace lines by worker
            // thread.
            WriteLine("                source.TraceEvent(logType, Thread.CurrentThread.ManagedThreadId, builder.ToString());");
            WriteLine("            }");
            WriteLine();
            WriteLine("            // Return the shielded exception");
            WriteLine("            return shieldedException;");
            WriteLine("        }");
            WriteLine();
            WriteLine("        #endregion");
            WriteLine();

            WriteLine("        #endregion");
            WriteLine();

            WriteLine("        #region Properties");
            WriteLine();
            WriteLine("        /// <summary>");
            WriteLine("        /// Gets the business handler.");
            WriteLine("        /// </summary>");
            WriteLine("        /// <value>The business handler.</value>");
            // The emitted property creates the BusinessHandler on first use and caches it in
            // _businessInvoker. Later accesses in the same call reuse that instance.
            WriteLine("        private BusinessHandler BusinessInvoker");
            WriteLine("        {");
            WriteLine("            get");
            WriteLine("            {");
            WriteLine("                // Check if the handler exists");
            WriteLine("                if (_businessInvoker != null)");
            WriteLine("                {");
            WriteLine("                    // Return the handler");
            WriteLine("                    return _businessInvoker;");
            WriteLine("                }");
            WriteLine();
            WriteLine("                // Create the handler");
            WriteLine("                _businessInvoker = new BusinessHandler();");
            WriteLine();
            WriteLine("                // Return the handler");
            WriteLine("                return _businessInvoker;");
            WriteLine("            }");
            WriteLine("        }");
            WriteLine();
            WriteLine("        #endregion");
            WriteLine("    }");
            // This closes the namespace. The Properties region is emitted after the Methods
            // region, so the class ends with the BusinessInvoker property.
            WriteLine("}");
        }

        #endregion
    }
}
