/*
 * Generates the C# source for an internal static converter class that maps one table's data-access
 * entity to and from its service data contract. The contract type name comes from SingularAlias,
 * and the entity, class and file names are built from it by appending suffixes. ProduceCode writes
 * the usings, namespace, class and four methods in order. Each column is emitted only if both the
 * DataContract and DocumentEntity IncludeColumn checks pass, and columns of property type
 * "SettingsList" get null-guarded conversion code instead of a plain assignment. The output folder
 * depends on whether a Domain is set.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlTypes;
using Cylarel.SmartCode.Templates;
using Cylarel.SmartCode.Templates.Utils;
using SmartCode.Model;

namespace Cylarel.SmartCode.Templates.ServiceImplementation.Converters
{
	/// <summary>
	/// This template class is used to create the data converter.
	/// </summary>
	public class DocumentEntityConverter : TableTemplateBase
	{
		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="DocumentEntityConverter"/> class.
		/// </summary>
		public DocumentEntityConverter()
			: base()
		{
			// Default values
			createFile = true;
			description = "Generates a C# class that represents the converter " +
				"for a document entity";
			name = "Document Entity Converter";
		}

		#endregion

		#region Overriden public properties

		/// <summary>
		/// Gets the <see cref="OutputFileName"/> value.
		/// </summary>
		/// <value>
		/// The <see cref="OutputFileName"/> value.
		/// </value>
		public override string OutputFileName
		{
			// With a SingularAlias of "Customer", the name chain gives
			// "CustomerEntityConverter.cs".
			get
			{
				// Return the file name
				return ClassName + ".cs";
			}
		}

		/// <summary>
		/// Gets the <see cref="ClassName"/> value.
		/// </summary>
		/// <value>
		/// The <see cref="ClassName"/> value.
		/// </value>
		private string ClassName
		{
			get
			{
				// Appends "Converter" to the entity class name, so "Customer" becomes
				// "CustomerEntityConverter".
				return DataAccessEntityClassName + "Converter";
			}
		}

		/// <summary>
		/// Gets the <see cref="DataAccessEntityClassName"/> value.
		/// </summary>
		/// <value>
		/// The <see cref="DataAccessEntityClassName"/> value.
		/// </value>
		private string DataAccessEntityClassName
		{
			get
			{
				// The data-access entity type is the contract name plus "Entity".
				return ServiceDataContractClassName + "Entity";
			}
		}

		/// <summary>
		/// Gets the <see cref="ServiceDataContractClassName"/> value.
		/// </summary>
		/// <value>
		/// The <see cref="ServiceDataContractClassName"/> value.
		/// </value>
		private string ServiceDataContractClassName
		{
			get
			{
				// The service contract type name is the table's singular alias itself, and the
				// other generated names derive from it.
				return SingularAlias;
			}
		}
		#endregion

		#region Overriden public properties

		/// <summary>
		/// Gets the output folder.
		/// </summary>
		/// <value>
		/// The output folder.
		/// </value>
		public override string OutputFolder
		{
			// With a Domain set, the folder is built from BaseNamespace and ServiceName, for
			// example "Root.Sales.Service\Converters" for "Root" and "Sales", which matches the
			// namespace emitted by ProduceCode.
			get
			{
				// Check if a domain exists
				if (this.Domain != null)
				{
					// Return the folder
					return string.Format(
						"{0}.{1}.Service\\Converters",
						BaseNamespace,
						ServiceName);
				}

				// Without a Domain, the folder the base template holds is used.
				return base.OutputFolder;
			}
			set
			{
				// The stored value is only returned when Domain is null, because the getter's
				// Domain branch ignores it.
				base.OutputFolder = value;
			}
		}

		#endregion

		#region Overriden methods

		/// <summary>
		/// Produces the code.
		/// </summary>
		public override void ProduceCode()
		{
			#region using
			// The generated list converter uses BindingList, which lives in this namespace.
			WriteLine("using System.ComponentModel;");
			// The entity types referenced by the generated methods live in the service's
			// DataAccess namespace.
			WriteLine("using {0}.{1}.DataAccess;", BaseNamespace, ServiceName);

			// Check if there are any settings in the entity
			if (Cylarel.SmartCode.Templates.ServiceContracts.DataContract.ContainsSettings(Table))
			{
				// The SettingsList type is only referenced by code emitted for settings columns,
				// so its namespace is imported only when the table contains such a column.
				WriteLine("using Cylarel.Jabiru.Services.Common;");
			}

			WriteLine();

			#endregion using

			#region namespace

			WriteLine("namespace {0}.{1}.Service.Converters", BaseNamespace, ServiceName);
			WriteLine("{");

			#region class

			#region summary

			WriteLine("    /// <summary>");
			WriteLine("    /// The <see cref=\"{0}.{1}.Service.Converters.{2}\"/>",
				BaseNamespace,
				ServiceName,
				ClassName);
			WriteLine("    /// class is used to convert to and from");
			WriteLine("    /// <see cref=\"{0}.{1}.DataAccess.{2}\"/>",
				BaseNamespace,
				ServiceName,
				DataAccessEntityClassName);
			WriteLine("    /// objects.");
			WriteLine("    /// </summary>");
			#endregion summary

			// The generated class is static and internal, so its methods are called without an
			// instance and only from inside the generated assembly.
			WriteLine("    internal static class {0}", ClassName);
			WriteLine("    {");

			#region Methods

			WriteLine("        #region Methods");
			WriteLine();

			#region From

			WriteLine("        /// <summary>");
			WriteLine("        /// Converts a");
			WriteLine("        /// <see cref=\"{0}.{1}.{2}\"/>",
				BaseNamespace,
				ServiceName,
				ServiceDataContractClassName);
			WriteLine("        /// object to a ");
			WriteLine("        /// <see cref=\"{0}.{1}.DataAccess.{2}\"/>",
				BaseNamespace,
				ServiceName,
				DataAccessEntityClassName);
			WriteLine("        /// object.");
			WriteLine("        /// </summary>");
			WriteLine("        /// <param name=\"request\">The request.</param>");
			WriteLine("        /// <returns>");
			WriteLine("        /// A <see cref=\"{0}.{1}.DataAccess.{2}\"/> object.",
				BaseNamespace,
				ServiceName,
				DataAccessEntityClassName);
			WriteLine("        /// </returns>");
			// The one-argument overload delegates to the two-argument overload with a null base
			// entity, so the result is built from the request alone.
			WriteLine("        public static {0} From{1}({1} request)",
				DataAccessEntityClassName,
				ServiceDataContractClassName);
			WriteLine("        {");
			WriteLine("            // Return the result");
			// Passing null skips the base-entity copy block in the overload below.
			WriteLine("            return From{0}(request, null);", ServiceDataContractClassName);
			WriteLine("        }");
			WriteLine();

			WriteLine("        /// <summary>");
			WriteLine("        /// Converts a");
			WriteLine("        /// <see cref=\"{0}.{1}.{2}\"/>",
				BaseNamespace,
				ServiceName,
				ServiceDataContractClassName);
			WriteLine("        /// object to a ");
			WriteLine("        /// <see cref=\"{0}.{1}.DataAccess.{2}\"/>",
				BaseNamespace,
				ServiceName,
				DataAccessEntityClassName);
			WriteLine("        /// object.");
			WriteLine("        /// </summary>");
			WriteLine("        /// <param name=\"request\">The request.</param>");
			WriteLine("        /// <param name=\"baseEntity\">The base entity to map values over.</param>");
			WriteLine("        /// <returns>");
			WriteLine("        /// A <see cref=\"{0}.{1}.DataAccess.{2}\"/> object.",
				BaseNamespace,
				ServiceName,
				DataAccessEntityClassName);
			WriteLine("        /// </returns>");
			WriteLine("        public static {0} From{1}({1} request, {0} baseEntity)",
				DataAccessEntityClassName,
				ServiceDataContractClassName);
			WriteLine("        {");
			WriteLine("            // Create the response");
			// A new entity is always created, so a base entity passed in is never modified or
			// returned; its values are copied into the new object instead.
			WriteLine("            {0} response = new {0}();", DataAccessEntityClassName);
			WriteLine();

			WriteLine("            // Check if there is a base value");
			WriteLine("            if (baseEntity != null)");
			WriteLine("            {");
			// Both branches below emit the same plain assignment, so settings columns are copied
			// from the base entity in their stored form without conversion.
			WriteLine("                // Copy across the original values");

			// Check all columns
			foreach (Column column in this.Table.Columns)
			{
				// Check if this column should be included
				if (
					Cylarel.SmartCode.Templates.ServiceContracts.DataContract.IncludeColumn(column) &&
					Cylarel.SmartCode.Templates.DataAccessContracts.DocumentEntity.IncludeColumn(column))
				{
					// Check for a settings collection
					if (Cylarel.SmartCode.Templates.ServiceContracts.DataContract.GetPropertyType(column) == "SettingsList")
					{
						WriteLine("                response.{0} = baseEntity.{0};", GetColumnAlias(column));
					}
					else
					{
						WriteLine("                response.{0} = baseEntity.{0};", GetColumnAlias(column));
					}
				}
			}

			WriteLine("            }");
			WriteLine();

			// Request values are assigned after the base values, so they overwrite them column by
			// column. The exception is a settings column whose request value is null: its guarded
			// assignment is skipped and the base entity's value survives.
			WriteLine("            // Copy across the values");

			// Check all columns
			foreach (Column column in this.Table.Columns)
			{
				// The filter matches the base-copy loop, so the same set of columns is covered in
				// both passes.
				if (
					Cylarel.SmartCode.Templates.ServiceContracts.DataContract.IncludeColumn(column) &&
					Cylarel.SmartCode.Templates.DataAccessContracts.DocumentEntity.IncludeColumn(column))
				{
					// Check for a settings collection
					if (Cylarel.SmartCode.Templates.ServiceContracts.DataContract.GetPropertyType(column) == "SettingsList")
					{
						WriteLine();
						WriteLine("            if (request.{0} != null)",
							GetColumnAlias(column));
						WriteLine("            {");
						// The contract's settings list is stored on the entity as its ToString()
						// result. A null list leaves the entity property at its base or default
						// value.
						WriteLine("                response.{0} = request.{0}.ToString();",
							GetColumnAlias(column));
						WriteLine("            }");
						WriteLine();
					}
					else
					{
						// Non-settings columns are assigned directly, which relies on the contract
						// and entity properties having the same type.
						WriteLine("            response.{0} = request.{0};",
							GetColumnAlias(column));
					}
				}
			}

			WriteLine();

			WriteLine("            // Return the result");
			WriteLine("            return response;");
			WriteLine("        }");
			WriteLine();

			#endregion From

			#region To

			WriteLine("        /// <summary>");
			WriteLine("        /// Converts a");
			WriteLine("        /// <see cref=\"{0}.{1}.DataAccess.{2}\"/>",
				BaseNamespace,
				ServiceName,
				DataAccessEntityClassName);
			WriteLine("        /// object to a ");
			WriteLine("        /// <see cref=\"{0}.{1}.{2}\"/>",
				BaseNamespace,
				ServiceName,
				ServiceDataContractClassName);
			WriteLine("        /// object.");
			WriteLine("        /// </summary>");
			WriteLine("        /// <param name=\"request\">The request.</param>");
			WriteLine("        /// <returns>");
			WriteLine("        /// A <see cref=\"{0}.{1}.{2}\"/> object.",
				BaseNamespace,
				ServiceName,
				ServiceDataContractClassName);
			WriteLine("        /// </returns>");
			// The method name repeats the contract type, for example ToCustomer(CustomerEntity
			// request).
			WriteLine("        public static {0} To{0}({1} request)",
				ServiceDataContractClassName,
				DataAccessEntityClassName);
			WriteLine("        {");
			WriteLine("            // Create the response");
			// Unlike the From direction, there is no base-object overload here, so every value
			// starts from a fresh contract.
			WriteLine("            {0} response = new {0}();", ServiceDataContractClassName);
			WriteLine();

			WriteLine("            // Copy across the values");

			// Check all columns
			foreach (Column column in this.Table.Columns)
			{
				if (
					Cylarel.SmartCode.Templates.ServiceContracts.DataContract.IncludeColumn(column) &&
					Cylarel.SmartCode.Templates.DataAccessContracts.DocumentEntity.IncludeColumn(column))
				{
					// Check for a settings collection
					if (Cylarel.SmartCode.Templates.ServiceContracts.DataContract.GetPropertyType(column) == "SettingsList")
					{
						WriteLine();
						WriteLine("            if (request.{0} != null)",
							GetColumnAlias(column));
						WriteLine("            {");
						// The entity's stored settings value is turned back into a SettingsList
						// through its constructor. When the entity value is null, the contract
						// property keeps its default.
						WriteLine("                response.{0} = new SettingsList(request.{0});",
							GetColumnAlias(column));
						WriteLine("            }");
						WriteLine();
					}
					else
					{
						WriteLine("            response.{0} = request.{0};",
							GetColumnAlias(column));
					}
				}
			}

			WriteLine();

			WriteLine("            // Return the result");
			WriteLine("            return response;");
			WriteLine("        }");
			WriteLine();

			#region For List

			WriteLine("        /// <summary>");
			WriteLine("        /// Converts a list of");
			WriteLine("        /// <see cref=\"{0}.{1}.DataAccess.{2}\"/>",
				BaseNamespace,
				ServiceName,
				DataAccessEntityClassName);
			WriteLine("        /// objects to a list of");
			WriteLine("        /// <see cref=\"{0}.{1}.{2}\"/>",
				BaseNamespace,
				ServiceName,
				ServiceDataContractClassName);
			WriteLine("        /// objects.");
			WriteLine("        /// </summary>");
			WriteLine("        /// <param name=\"request\">The request.</param>");
			WriteLine("        /// <returns>");
			WriteLine("        /// A list of <see cref=\"{0}.{1}.{2}\"/> objects.",
				BaseNamespace,
				ServiceName,
				ServiceDataContractClassName);
			WriteLine("        /// </returns>");
			// The list method's name uses whatever StringHelper.GetPluralName returns for the
			// contract name. This keeps it distinct from the single-item To method.
			WriteLine("        public static BindingList<{0}> To{1}(BindingList<{2}> request)",
				ServiceDataContractClassName,
				StringHelper.GetPluralName(ServiceDataContractClassName),
				DataAccessEntityClassName);
			WriteLine("        {");
			WriteLine("            // Check request exists");
			// A null input list produces an empty list rather than null, so callers can enumerate
			// the result without a null check.
			WriteLine("            if (request == null)");
			WriteLine("            {");
			WriteLine("                return new BindingList<{0}>();", ServiceDataContractClassName);
			WriteLine("            }");
			WriteLine();

			WriteLine("            // Create the response");
			WriteLine("            BindingList<{0}> response = new BindingList<{0}>();", ServiceDataContractClassName);
			WriteLine();

			WriteLine("            // Loop through each item in the request");
			WriteLine("            foreach ({0} item in request)", DataAccessEntityClassName);
			WriteLine("            {");
			// Each item goes through the single-item converter, and the output list keeps the
			// input order.
			WriteLine("                response.Add(To{0}(item));", ServiceDataContractClassName);
			WriteLine("            }");
			WriteLine();

			WriteLine("            // Return the result");
			WriteLine("            return response;");
			WriteLine("        }");
			WriteLine();

			#endregion For List

			#endregion To
			#endregion Methods

			// The closing lines that follow must mirror the opening region, class and namespace
			// lines, or the generated file will not compile.
			WriteLine("        #endregion");

			WriteLine("    }");

			#endregion class

			// This closes the namespace opened by the namespace line written earlier.
			WriteLine("}");

			#endregion namespace
		}

		#endregion
	}
}
