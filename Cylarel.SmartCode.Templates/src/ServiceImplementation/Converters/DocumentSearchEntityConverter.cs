/*
 * Produces the C# source of a static converter class that copies a service search request into a
 * data access search entity. The three private name properties derive every type name from the
 * singular alias. ProduceCode writes the file frame and WriteMethodFrom writes the single
 * conversion method. That method copies each column accepted by both the request filter and the
 * search entity filter, then copies the sorting and paging values.
 */
using System;

using Cylarel.SmartCode.Templates.Utils;


namespace Cylarel.SmartCode.Templates.ServiceImplementation.Converters
{
	/// <summary>
	/// The <see cref="DocumentSearchEntityConverter"/> class is used to
	/// produce code for a service implementation search entity converter.
	/// </summary>
	public class DocumentSearchEntityConverter:
		TableTemplateBase
	{
		#region Constructors

		/// <summary>
		/// Sets the inherited fields that mark this template as producing a file and give it a name
		/// and description.
		/// </summary>
		public DocumentSearchEntityConverter()
		{
			createFile = true;
			description = "Generates a C# class that represents a converter for the search document entity";
			name = "Document Search Entity Converter";
		}

		#endregion

		#region Accessors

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
					// With a domain the file goes to the namespace and service path, such as
					// Acme.Sales.Service\Converters. Otherwise the base class supplies the folder.
					return string.Format(@"{0}.{1}.Service\Converters", 
						BaseNamespace, ServiceName);
				}
				else return base.OutputFolder;

			}
			set { base.OutputFolder = value; }
		}

		#endregion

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
		/// For the alias Order, ClassName is OrderSearchEntityConverter, DataAccessEntityClassName
		/// is OrderSearchEntity and ServiceDataContractSearchClassName is OrderSearchRequest, so
		/// the file is OrderSearchEntityConverter.cs.
		/// </summary>
		private string ClassName
		{
			get
			{
				return DataAccessEntityClassName + "Converter";
			}
		}

		private string DataAccessEntityClassName
		{
			get
			{
				return SingularAlias + "SearchEntity";
			}
		}

		private string ServiceDataContractSearchClassName
		{
			get
			{
				return SingularAlias + "SearchRequest";
			}
		}

		#region Methods

		/// <summary>
		/// When implemented in a class, produces all of the templated code based on the table and columns.
		/// </summary>
		public override void ProduceCode()
		{
			// Write the using directives
			WriteLine("using {0}.{1}.DataAccess;", BaseNamespace, ServiceName);

			// If table contains SettingsList column, add Cylarel.Jabiru.Services.Common namespace
			if (Cylarel.SmartCode.Templates.ServiceContracts.DataContract.ContainsSettings(base.Table))
			{
				// This extra using directive is written only when DataContract.ContainsSettings
				// reports settings on the table, which ties in with the SettingsList branch in
				// WriteMethodFrom.
				WriteLine("using Cylarel.Jabiru.Services.Common;");
			}
			WriteLine();

			// Write the namespace
			WriteLine("namespace {0}.{1}.Service.Converters", BaseNamespace,
				ServiceName);
			WriteLine("{");

			// Write the comments for the class
			WriteLine("    /// <summary>");
			WriteLine("    /// The <see cref=\"{0}.{1}.Service.Converters.{2}\"/>",
				BaseNamespace, ServiceName, ClassName);
			WriteLine("    /// class is used to convert to and from");
			WriteLine("    /// <see cref=\"{0}.{1}.DataAccess.{2}\"/>",
				BaseNamespace, ServiceName, this.DataAccessEntityClassName);
			WriteLine("    /// objects.");
			WriteLine("    /// </summary>");

			// Write the class declaration
			WriteLine("    internal static class {0}",
			          ClassName);
			WriteLine("    {");

			WriteLine("        #region Methods");

			// Write the From method
			WriteMethodFrom();

			WriteLine();
			WriteLine("        #endregion");

			WriteLine("    }");
			WriteLine("}");
		}

		/// <summary>
		/// Writes the method create from.
		/// </summary>
		private void WriteMethodFrom()
		{
			WriteLine();
			WriteLine("        /// <summary>");
			WriteLine("        /// Converts a");
			WriteLine("        /// <see cref=\"{0}.{1}.{2}\"/>",
				BaseNamespace, ServiceName, this.ServiceDataContractSearchClassName);
			WriteLine("        /// object to a ");
			WriteLine("        /// <see cref=\"{0}.{1}.DataAccess.{2}\"/>",
				BaseNamespace, ServiceName, this.DataAccessEntityClassName);
			WriteLine("        /// object.");
			WriteLine("        /// </summary>");
			WriteLine("        /// <param name=\"request\">The request.</param>");
			WriteLine("        /// <returns>");
			WriteLine("        /// A <see cref=\"{0}.{1}.DataAccess.{2}\"/> object.",
				BaseNamespace, ServiceName, this.DataAccessEntityClassName);
			WriteLine("        /// </returns>");
			// For Order the emitted signature is public static OrderSearchEntity
			// FromOrderSearchRequest(OrderSearchRequest request).
			WriteLine("        public static {0} From{1}({1} request)",
				this.DataAccessEntityClassName, this.ServiceDataContractSearchClassName);
			WriteLine("        {");

			WriteLine("            // Create the response");
			WriteLine("            {0} response = new {0}();",
				this.DataAccessEntityClassName);

			WriteLine();
			WriteLine("            // Copy across the values");
			// Columns are visited in table order, so the assignments appear in that order.
			foreach (global::SmartCode.Model.Column col in base.Table.Columns)
			{
				// A column is copied only if both filters accept it, because the emitted
				// assignment reads the property on the request and writes it on the entity.
				if (!ServiceContracts.DataContractSearchRequest.IncludeColumn(col))
					continue;
				if (!DataAccessContracts.DocumentSearchEntity.IncludeColumn(col))
					continue;

				// Columns typed as SettingsList are stored on the entity as their ToString text.
				// The null guard leaves the entity value unset when the request value is null.
				if (ServiceContracts.DataContract.GetPropertyType(col) == "SettingsList")
				{
					WriteLine();
					WriteLine("            if (request.{0} != null)", GetColumnAlias(col));
					WriteLine("            {");
					WriteLine("                response.{0} = request.{0}.ToString();", GetColumnAlias(col));
					WriteLine("            }");
					WriteLine();
				}
				else
				{
					WriteLine("            response.{0} = request.{0};", GetColumnAlias(col));
				}

				// Optional columns also carry a MatchEmpty flag, such as NotesMatchEmpty, which is
				// copied alongside the value; required columns get no flag.
				if (!col.IsRequired)
				{
					WriteLine("            response.{0}MatchEmpty = request.{0}MatchEmpty;",
						GetColumnAlias(col));
				}
			}
			// Sort values are cast to types named after the entity, such as
			// OrderSearchEntitySortBy, so their values must line up with the request's. Paging
			// values are copied unchanged.
			WriteLine("            response.SortBy = ({0}SortBy)request.SortBy;", DataAccessEntityClassName);
			WriteLine("            response.SortDirection = ({0}SortDirection)request.SortDirection;", DataAccessEntityClassName);
			WriteLine("            response.PageIndex = request.PageIndex;");
			WriteLine("            response.PageSize = request.PageSize;");

			WriteLine();
			WriteLine("            // Return the result");
			WriteLine("            return response;");

			WriteLine("        }");
		}
		#endregion Methods
	}
}
