/*
 * Generates one C# file holding a partial BusinessHandler class that implements
 * I{ServiceName}Service, with five methods for every table in Domain.ConnectionInfo. ProduceCode
 * writes the usings and namespace, then for each table emits Create, Get, Search, Update and
 * Remove. Each of these packs its arguments into a string-keyed dictionary, runs the matching
 * workflow type through SynchronousWorkflowRuntime.Current, rethrows any WorkflowException and
 * otherwise casts an output parameter. OutputFolder falls back to the base folder when Domain is
 * null, but ProduceCode reads Domain directly, so Domain must be set before generation.
 */
using System;
using System.Collections.Generic;

using SmartCode.Model;

using Cylarel.SmartCode.Templates.ServiceContracts;
using Cylarel.SmartCode.Templates.Utils;

namespace Cylarel.SmartCode.Templates.ServiceImplementation
{
	/// <summary>
	/// The <see cref="BusinessHandler"/>
	/// class is used to generate the service business handlers
	/// </summary>
	/// <returns>a C# class</returns>
	public class BusinessHandler : ProjectTemplateBase
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="BusinessHandler"/> class.
		/// </summary>
		public BusinessHandler()
		{
			this.createFile = true;

			this.description = "Generates a C# class that represents a service business handler";
			this.name = "Service Business Handler";
			// Unlike the table templates in this document, this template derives from
			// ProjectTemplateBase and walks every table itself, so one run yields a single handler
			// for the whole schema.
			IsProjectTemplate = true;
		}

		/// <summary>
		/// Gets the output file name.
		/// </summary>
		/// <value>The output file name.</value>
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
				// The name is fixed, so the output is always BusinessHandler.cs and a second run
				// for the same project replaces it rather than adding a file.
				return "BusinessHandler";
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
				// With BaseNamespace "MyApp" and ServiceName "Sales" the folder is
				// "MyApp.Sales.Service", which is the same name as the namespace emitted below.
				if (null != Domain)
				{
					return string.Format("{0}.{1}.Service", this.BaseNamespace, this.ServiceName);
				}
				else
				{
					return base.OutputFolder;
				}
			}
			set
			{
				base.OutputFolder = value;
			}
		}
		

		/// <summary>
		/// Generates the class code.
		/// </summary>
		public override void ProduceCode()
		{
			WriteLine("using System;");
			WriteLine("using System.Collections.Generic;");
			WriteLine("using System.ComponentModel;");
			// This is the namespace that GetEntityWorkflowDesigner writes its Get{Alias}Workflow
			// classes into, so the typeof(...Workflow) references below resolve without
			// qualification.
			WriteLine("using {0}.{1}.Service.BusinessWorkflows;", BaseNamespace, ServiceName);
			WriteLine("using Cylarel.Framework.Workflow;");
			WriteLine();
			WriteLine("namespace {0}.{1}.Service", BaseNamespace, ServiceName);
			WriteLine("{");
			WriteLine("    /// <summary>");
			WriteLine("    /// The <see cref=\"{0}.{1}.Service.{2}\"/>", BaseNamespace, ServiceName, ClassName);
			WriteLine("    /// class is used to invoke the business logic of the service.");
			WriteLine("    /// </summary>");
			// Every method emitted below must match a member of I{ServiceName}Service, or the
			// generated class will not compile.
			WriteLine("    internal partial class {0} : I{1}Service", ClassName, ServiceName);
			WriteLine("    {");
			WriteLine("        #region Methods");

			// Each table gets its own region. The singular alias names the Create, Get, Update and
			// Remove methods and the plural alias names Search, so a table aliased Order/Orders
			// yields GetOrder and SearchOrders.
			foreach (Table entityTable in this.Domain.ConnectionInfo.Tables)
			{
				string singularAlias = GetTableSingularAlias(entityTable);
				string pluralAlias = GetTablePluralAlias(entityTable);

				WriteLine();
				WriteLine("        #region {0} methods", singularAlias);
				WriteLine();

				WriteLine("        /// <summary>");
				WriteLine("        /// Creates a {0}.", singularAlias);
				WriteLine("        /// </summary>");

				// When a {Alias}CreateRequest contract exists for the table, Create takes it and
				// passes it under the key "CreateRequest". Otherwise Create has no arguments and
				// runs the workflow without a parameter dictionary.
				if (DataContractCreateRequest.IsIncluded(entityTable))
				{
					WriteLine("        /// <param name=\"request\">The request.</param>");
					WriteLine("        /// <returns>A <see cref=\"{0}.{1}.{2}\"/> object.</returns>", BaseNamespace, ServiceName, singularAlias);
					WriteLine("        public {0} Create{0}({0}CreateRequest request)", singularAlias);
					WriteLine("        {");

					WriteLine("            // Create the parameters");
					WriteLine("            Dictionary<String, Object> parameters = new Dictionary<String, Object>();");
					WriteLine();
					WriteLine("            parameters.Add(\"CreateRequest\", request);");
					WriteLine();
					WriteLine("            // Execute the workflow");
					WriteLine("            WorkflowExecutionResult result = SynchronousWorkflowRuntime.Current.ExecuteWorkflow(typeof(Create{0}Workflow), parameters);", singularAlias);
				}
				else
				{
					WriteLine("        /// <returns>A <see cref=\"{0}.{1}.{2}\"/> object.</returns>", BaseNamespace, ServiceName, singularAlias);
					WriteLine("        public {0} Create{0}()", singularAlias);
					WriteLine("        {");
					WriteLine("            // Execute the workflow");
					WriteLine("            WorkflowExecutionResult result = SynchronousWorkflowRuntime.Current.ExecuteWorkflow(typeof(Create{0}Workflow));", singularAlias);
				}

				// Both Create branches share this tail: a workflow exception is rethrown to the
				// caller, and otherwise the "CreateResponse" output is cast to the entity type.
				WriteLine();
				WriteLine("            // Check if the workflow threw an exception");
				WriteLine("            if (result.WorkflowException != null)");
				WriteLine("            {");
				WriteLine("                // Throw the exception");
				WriteLine("                throw result.WorkflowException;");
				WriteLine("            }");
				WriteLine("            else");
				WriteLine("            {");
				WriteLine("                // Return the result");
				WriteLine("                return ({0})result.OutputParameters[\"CreateResponse\"];", singularAlias);
				WriteLine("            }");
				WriteLine("        }");
				WriteLine();

				WriteLine("        /// <summary>");
				WriteLine("        /// Gets a {0}.", singularAlias);
				WriteLine("        /// </summary>");

				// This collects the typed primary-key parameters, separated by commas. Keys
				// OrderId (System.Int32) and LineNo (System.Int16) give "System.Int32 orderId,
				// System.Int16 lineNo". A table without a primary key leaves it empty, so Get
				// takes no arguments.
				string signature = string.Empty;

				foreach (Column column in entityTable.PrimaryKeyColumns())
				{
					this.WriteLine("        /// <param name=\"{0}\">The {1}.</param>",
						StringHelper.ToCamelCase(GetColumnAlias(column)),
						GetColumnAlias(column));

					// The separator is added only before the second and later keys, so no leading
					// or trailing comma appears.
					if (!string.IsNullOrEmpty(signature))
					{
						signature += ", ";
					}
					signature += column.NetDataType + " " + StringHelper.ToCamelCase(GetColumnAlias(column));
				}

				WriteLine("        /// <returns>A <see cref=\"{0}.{1}.{2}\"/> object.</returns>", BaseNamespace, ServiceName, singularAlias);
				WriteLine("        public {0} Get{0}({1})", singularAlias, signature);
				WriteLine("        {");

				WriteLine("            // Create the parameters");
				WriteLine("            Dictionary<String, Object> parameters = new Dictionary<String, Object>();");
				WriteLine();

				// This walks the same key columns in the same order as the signature loop. Each
				// dictionary key is the Pascal alias and each value is the camel-case argument,
				// for example parameters.Add("OrderId", orderId).
				foreach (Column column in entityTable.PrimaryKeyColumns())
				{
					this.WriteLine("            parameters.Add(\"{0}\", {1});",
						GetColumnAlias(column),
						StringHelper.ToCamelCase(GetColumnAlias(column)));
				}

				WriteLine();
				WriteLine("            // Execute the workflow");
				WriteLine("            WorkflowExecutionResult result = SynchronousWorkflowRuntime.Current.ExecuteWorkflow(typeof(Get{0}Workflow), parameters);", singularAlias);

				WriteLine();
				WriteLine("            // Check if the workflow threw an exception");
				WriteLine("            if (result.WorkflowException != null)");
				WriteLine("            {");
				WriteLine("                // Throw the exception");
				WriteLine("                throw result.WorkflowException;");
				WriteLine("            }");
				WriteLine("            else");
				WriteLine("            {");
				WriteLine("                // Return the result");
				WriteLine("                return ({0})result.OutputParameters[\"GetResponse\"];", singularAlias);
				WriteLine("            }");
				WriteLine("        }");
				WriteLine();
				WriteLine("        /// <summary>");
				WriteLine("        /// Searches for a set of {0} objects.", singularAlias);
				WriteLine("        /// </summary>");
				WriteLine("        /// <param name=\"request\">The request.</param>");
				WriteLine("        /// <returns>A list of <see cref=\"{0}.{1}.{2}\"/> objects.</returns>", BaseNamespace, ServiceName, singularAlias);
				// Search returns the workflow's "SearchResponse" output cast to BindingList of the
				// singular type. The request type uses the singular alias even though the method
				// name uses the plural one.
				WriteLine("        public BindingList<{0}> Search{1}({0}SearchRequest request)", singularAlias, pluralAlias);
				WriteLine("        {");

				WriteLine("            // Create the parameters");
				WriteLine("            Dictionary<String, Object> parameters = new Dictionary<String, Object>();");
				WriteLine();
				WriteLine("            parameters.Add(\"SearchRequest\", request);");
				WriteLine();
				WriteLine("            // Execute the workflow");
				WriteLine("            WorkflowExecutionResult result = SynchronousWorkflowRuntime.Current.ExecuteWorkflow(typeof(Search{0}Workflow), parameters);", pluralAlias);

				WriteLine();
				WriteLine("            // Check if the workflow threw an exception");
				WriteLine("            if (result.WorkflowException != null)");
				WriteLine("            {");
				WriteLine("                // Throw the exception");
				WriteLine("                throw result.WorkflowException;");
				WriteLine("            }");
				WriteLine("            else");
				WriteLine("            {");
				WriteLine("                // Return the result");
				WriteLine("                return (BindingList<{0}>)result.OutputParameters[\"SearchResponse\"];", singularAlias);
				WriteLine("            }");
				WriteLine("        }");
				WriteLine();
				WriteLine("        /// <summary>");
				WriteLine("        /// Updates a {0}.", singularAlias);
				WriteLine("        /// </summary>");
				WriteLine("        /// <param name=\"request\">The request.</param>");
				WriteLine("        /// <returns>A <see cref=\"{0}.{1}.{2}\"/> object.</returns>", BaseNamespace, ServiceName, singularAlias);
				WriteLine("        public {0} Update{0}({0}UpdateRequest request)", singularAlias);
				WriteLine("        {");

				WriteLine("            // Create the parameters");
				WriteLine("            Dictionary<String, Object> parameters = new Dictionary<String, Object>();");
				WriteLine();
				WriteLine("            parameters.Add(\"UpdateRequest\", request);");
				WriteLine();
				WriteLine("            // Execute the workflow");
				WriteLine("            WorkflowExecutionResult result = SynchronousWorkflowRuntime.Current.ExecuteWorkflow(typeof(Update{0}Workflow), parameters);", singularAlias);

				WriteLine();
				WriteLine("            // Check if the workflow threw an exception");
				WriteLine("            if (result.WorkflowException != null)");
				WriteLine("            {");
				WriteLine("                // Throw the exception");
				WriteLine("                throw result.WorkflowException;");
				WriteLine("            }");
				WriteLine("            else");
				WriteLine("            {");
				WriteLine("                // Return the result");
				WriteLine("                return ({0})result.OutputParameters[\"UpdateResponse\"];", singularAlias);
				WriteLine("            }");
				WriteLine("        }");
				WriteLine();
				WriteLine("        /// <summary>");
				WriteLine("        /// Removes a {0}.", singularAlias);
				WriteLine("        /// </summary>");

				// The param tags are written again because the earlier ones went into Get's doc
				// comment. Remove has no returns tag because it returns void.
				foreach (Column column in entityTable.PrimaryKeyColumns())
				{
					this.WriteLine("        /// <param name=\"{0}\">The {1}.</param>",
						StringHelper.ToCamelCase(GetColumnAlias(column)),
						GetColumnAlias(column));
				}

				// This reuses the signature string built for Get, so Remove takes exactly the same
				// key parameters in the same order.
				WriteLine("        public void Remove{0}({1})", singularAlias, signature);
				WriteLine("        {");

				WriteLine("            // Create the parameters");
				WriteLine("            Dictionary<String, Object> parameters = new Dictionary<String, Object>();");
				WriteLine();

				foreach (Column column in entityTable.PrimaryKeyColumns())
				{
					this.WriteLine("            parameters.Add(\"{0}\", {1});",
						GetColumnAlias(column),
						StringHelper.ToCamelCase(GetColumnAlias(column)));
				}

				WriteLine();
				WriteLine("            // Execute the workflow");
				WriteLine("            WorkflowExecutionResult result = SynchronousWorkflowRuntime.Current.ExecuteWorkflow(typeof(Remove{0}Workflow), parameters);", singularAlias);

				WriteLine();
				WriteLine("            // Check if the workflow threw an exception");
				WriteLine("            if (result.WorkflowException != null)");
				WriteLine("            {");
				WriteLine("                // Throw the exception");
				WriteLine("                throw result.WorkflowException;");
				WriteLine("            }");
				// Remove has no else branch: a successful workflow simply returns, and any output
				// parameters are ignored.
				WriteLine("        }");
				WriteLine();
				WriteLine("        #endregion");
			}

			// This closes the Methods region, the class and the namespace that were opened before
			// the table loop.
			WriteLine();
			WriteLine("        #endregion");
			WriteLine("    }");
			WriteLine("}");
		}
	}
}
