/*
 * Emits one partial service interface, I{ServiceName}Service, that declares Create, Get, Search,
 * Update and Remove operations for every table in the domain's connection. Each operation carries
 * the WCF OperationContract and ASMX WebMethod attributes plus ValidationFault and SecurityFault
 * fault contracts. The interface itself gets ServiceContract and WebServiceBinding attributes,
 * whose namespace comes from BuildDistributedServiceNamespace. Create takes a request only when
 * DataContractCreateRequest.IsIncluded finds a qualifying column, and Get and Remove take the
 * primary key columns as parameters.
 */
using System;
using Cylarel.SmartCode.Templates.Utils;
using SmartCode.Model;
using SmartCode.Template;

namespace Cylarel.SmartCode.Templates.ServiceContracts
{
	/// <summary>
	/// The <see cref="Cylarel.SmartCode.Templates.ServiceContracts.ServiceContract"/>
	/// class is used to generate the 'Service contract'.
	/// </summary>
	public class ServiceContract : ProjectTemplateBase
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="ServiceContract"/> class.
		/// </summary>
		public ServiceContract()
		{
			// Default the name
			this.createFile = true;
			this.description = "Generates a C# interface that represents the service contract";
			this.name = "Service contract interface";
			// ProduceCode loops over all tables of the domain itself rather than working on a
			// single table.
			this.IsProjectTemplate = true;
		}

		#region Public overrides

		/// <summary>
		/// Gets the name of the output file.
		/// </summary>
		/// <value>The name of the output file.</value>
		public override string OutputFileName
		{
			get
			{
				return this.InterfaceName + ".cs";
			}
		}

		private string InterfaceName
		{
			get
			{
				// A ServiceName of Orders gives IOrdersService and the file IOrdersService.cs.
				return "I" + this.ServiceName + "Service";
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
				// The folder formula is the same one the data contract generators use, so the
				// interface is written into the same {BaseNamespace}.{ServiceName} folder as the
				// request classes.
				if (this.Domain != null)
				{
					// Use {BaseNamespace}.{ServiceName}
					return string.Format("{0}.{1}", this.BaseNamespace, this.ServiceName);
				}

				return base.OutputFolder;
			}
			set
			{
				base.OutputFolder = value;
			}
		}

		/// <summary>
		/// Builds the distributed service namespace.
		/// </summary>
		/// <returns>The expected distributed service namespace</returns>
		public static string BuildDistributedServiceNamespace(Domain currentDomain)
		{
			// The namespace combines the domain's BaseNamespace and ServiceName extended
			// properties with the current year and the month padded to two digits, so month 7 is
			// written as 07. The result therefore depends on when generation runs.
			return string.Format(@"http://www.services.example/{0}.{1}/{2}/{3}",
				currentDomain.GetExtendedPropertyValue("BaseNamespace"),
				currentDomain.GetExtendedPropertyValue("ServiceName"),
				DateTime.Now.Year,
				DateTime.Now.Month.ToString().PadLeft(2, '0'));
		}

		/// <summary>
		/// Produces the code that will be output to the file.
		/// </summary>
		public override void ProduceCode()
		{
			// Produce the code
			this.WriteLine("using System.ComponentModel;");
			// System.ServiceModel supplies ServiceContract, OperationContract and FaultContract;
			// System.Web.Services supplies WebServiceBinding, WebMethod and WsiProfiles;
			// System.ComponentModel supplies the BindingList used in the Search signatures.
			this.WriteLine("using System.ServiceModel;");
			this.WriteLine("using System.Web.Services;");
			this.WriteLine("using {0}.Services.Common;", this.BaseNamespace);
			this.WriteLine();
			this.WriteLine("namespace {0}.{1}", this.BaseNamespace, this.ServiceName);
			this.WriteLine("{");
			this.WriteLine("    /// <summary>");
			this.WriteLine("    /// The <see cref=\"{0}.{1}.{2}\"/>", this.BaseNamespace, this.ServiceName, this.InterfaceName);
			this.WriteLine("    /// interfaces defines the contract for the {0} service.", this.ServiceName);
			this.WriteLine("    /// </summary>");
			this.WriteLine("    [");
			this.WriteLine("        ServiceContract(");
			this.WriteLine("            Name = \"{0}Service\",", this.ServiceName);
			// Both attributes receive the same service name and the same namespace form, so the
			// WCF and ASMX contracts are published under matching identities.
			this.WriteLine("            Namespace = \"{0}\"),", BuildDistributedServiceNamespace(this.Domain));
			this.WriteLine("        WebServiceBinding(");
			this.WriteLine("            Name = \"{0}Service\",", this.ServiceName);
			this.WriteLine("            Namespace = \"{0}\",", BuildDistributedServiceNamespace(this.Domain));
			this.WriteLine("            ConformsTo = WsiProfiles.BasicProfile1_1)");
			this.WriteLine("    ]");
			this.WriteLine("    public partial interface {0}", this.InterfaceName);
			this.WriteLine("    {");

			foreach (Table item in this.Domain.ConnectionInfo.Tables)
			{
				String singularAlias = GetTableSingularAlias(item);
				String pluralAlias = GetTablePluralAlias(item);
				// This list is reset for each table. It collects the primary key parameters that
				// both Get and Remove reuse.
				string argumentList = string.Empty;

				this.WriteLine("        #region {0} methods", singularAlias);
				this.WriteLine();
				this.WriteLine("        /// <summary>");
				this.WriteLine("        /// Creates a {0}.", singularAlias);
				this.WriteLine("        /// </summary>");

				// The same IsIncluded check guards this param tag and the signature below, so the
				// documentation matches whether a request parameter exists.
				if (DataContractCreateRequest.IsIncluded(item))
				{
					this.WriteLine("        /// <param name=\"request\">The request.</param>");
				}

				this.WriteLine("        /// <returns>A <see cref=\"{0}.{1}.{2}\"/> object.</returns>", this.BaseNamespace, this.ServiceName, singularAlias);
				this.WriteLine("        [");
				this.WriteLine("            OperationContract,");
				this.WriteLine("            WebMethod,");
				this.WriteLine("            FaultContract(typeof(ValidationFault)),");
				this.WriteLine("            FaultContract(typeof(SecurityFault))");
				this.WriteLine("        ]");

				// When no column of the table passes the create request filter,
				// DataContractCreateRequest writes no class for it, so in that case Create is
				// declared without arguments.
				if (DataContractCreateRequest.IsIncluded(item))
				{
					this.WriteLine("        {0} Create{0}({0}CreateRequest request);", singularAlias);
				}
				else
				{
					this.WriteLine("        {0} Create{0}();", singularAlias);
				}

				this.WriteLine();
				this.WriteLine("        /// <summary>");
				this.WriteLine("        /// Gets a {0}.", singularAlias);
				this.WriteLine("        /// </summary>");

				foreach (Column column in item.PrimaryKeyColumns())
				{
					this.WriteLine("        /// <param name=\"{0}\">The {1}.</param>", StringHelper.ToCamelCase(GetColumnAlias(column)), GetColumnAlias(column));

					// The separator goes only between entries, so two System.Int32 key columns
					// give "System.Int32 a, System.Int32 b", where a and b are the camel-cased
					// aliases. A table with no key columns leaves the list empty and the method
					// takes no parameters.
					if (!string.IsNullOrEmpty(argumentList))
					{
						argumentList += ", ";
					}

					argumentList += column.NetDataType + " " + StringHelper.ToCamelCase(GetColumnAlias(column));
				}

				this.WriteLine("        /// <returns>A <see cref=\"{0}.{1}.{2}\"/> object.</returns>", this.BaseNamespace, this.ServiceName, singularAlias);
				this.WriteLine("        [");
				this.WriteLine("            OperationContract,");
				this.WriteLine("            WebMethod,");
				this.WriteLine("            FaultContract(typeof(ValidationFault)),");
				this.WriteLine("            FaultContract(typeof(SecurityFault))");
				this.WriteLine("        ]");
				this.WriteLine("        {0} Get{0}({1});", singularAlias, argumentList);
				this.WriteLine();
				this.WriteLine("        /// <summary>");
				this.WriteLine("        /// Searches for a set of {0} objects.", singularAlias);
				this.WriteLine("        /// </summary>");
				this.WriteLine("        /// <param name=\"request\">The request.</param>");
				this.WriteLine("        /// <returns>A list of <see cref=\"{0}.{1}.{2}\"/> objects.</returns>", this.BaseNamespace, this.ServiceName, singularAlias);
				this.WriteLine("        [");
				this.WriteLine("            OperationContract,");
				this.WriteLine("            WebMethod,");
				this.WriteLine("            FaultContract(typeof(ValidationFault)),");
				this.WriteLine("            FaultContract(typeof(SecurityFault))");
				this.WriteLine("        ]");
				// The method name uses the plural alias, while the element and request types use
				// the singular one, e.g. BindingList<Customer>
				// SearchCustomers(CustomerSearchRequest request).
				this.WriteLine("        BindingList<{0}> Search{1}({0}SearchRequest request);", singularAlias, pluralAlias);
				this.WriteLine();
				this.WriteLine("        /// <summary>");
				this.WriteLine("        /// Updates a {0}.", singularAlias);
				this.WriteLine("        /// </summary>");
				this.WriteLine("        /// <param name=\"request\">The request.</param>");
				this.WriteLine("        /// <returns>A <see cref=\"{0}.{1}.{2}\"/> object.</returns>", this.BaseNamespace, this.ServiceName, singularAlias);
				this.WriteLine("        [");
				this.WriteLine("            OperationContract,");
				this.WriteLine("            WebMethod,");
				this.WriteLine("            FaultContract(typeof(ValidationFault)),");
				this.WriteLine("            FaultContract(typeof(SecurityFault))");
				this.WriteLine("        ]");
				this.WriteLine("        {0} Update{0}({0}UpdateRequest request);", singularAlias);
				this.WriteLine();
				this.WriteLine("        /// <summary>");
				this.WriteLine("        /// Removes a {0}.", singularAlias);
				this.WriteLine("        /// </summary>");

				// This loop only writes param tags. The argument list was already built in the Get
				// section, so appending to it here would repeat the keys.
				foreach (Column column in item.PrimaryKeyColumns())
				{
					this.WriteLine("        /// <param name=\"{0}\">The {1}.</param>", StringHelper.ToCamelCase(GetColumnAlias(column)), GetColumnAlias(column));
				}

				this.WriteLine("        [");
				this.WriteLine("            OperationContract,");
				this.WriteLine("            WebMethod,");
				this.WriteLine("            FaultContract(typeof(ValidationFault)),");
				this.WriteLine("            FaultContract(typeof(SecurityFault))");
				this.WriteLine("        ]");
				// Remove takes the same key parameters, in the same order, as Get.
				this.WriteLine("        void Remove{0}({1});", singularAlias, argumentList);
				this.WriteLine();
				this.WriteLine("        #endregion");
				this.WriteLine();
			}

			this.WriteLine("    }");
			this.WriteLine("}");
		}

		#endregion
	}
}
