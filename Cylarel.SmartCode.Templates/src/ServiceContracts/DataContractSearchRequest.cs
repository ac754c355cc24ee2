/*
 * Emits the source of a per-table search request data contract class named
 * {SingularAlias}SearchRequest, written to a file of the same name. ProduceCode walks the table's
 * columns twice: first it writes private fields, then the matching DataMember properties. Both
 * passes filter with IncludeColumn and build names and types with the same expressions, so every
 * field has its property. Columns that are not required also get a paired Boolean
 * {Alias}MatchEmpty field and property. After the column members it appends fixed SortBy,
 * SortDirection, PageIndex and PageSize members, and the two sort types are named after the class.
 */
using System;
using Cylarel.SmartCode.Templates.Utils;
using SmartCode.Model;
using SmartCode.Template;

namespace Cylarel.SmartCode.Templates.ServiceContracts
{
	/// <summary>
	/// The <see cref="Cylarel.SmartCode.Templates.ServiceContracts.DataContractSearchRequest"/>
	/// class is used to generate the 'Service data contract search request'.
	/// </summary>
	public class DataContractSearchRequest : TableTemplateBase
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="DataContractSearchRequest"/> class.
		/// </summary>
		public DataContractSearchRequest()
		{
			// Default the name
			this.createFile = true;
			this.description = "Generates a C# class that represents the service data contract search request";
			this.name = "Service data contract search request";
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
				return this.ClassName + ".cs";
			}
		}

		private string ClassName
		{
			get
			{
				// For a SingularAlias of Customer this yields CustomerSearchRequest, which also
				// gives the output file CustomerSearchRequest.cs and the prefix of the sort types
				// the generated class refers to.
				return SingularAlias + "SearchRequest";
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
				// With a domain set, a BaseNamespace of MyApp and a ServiceName of Orders give the
				// folder MyApp.Orders, which matches the namespace written into the generated
				// file; without a domain the folder stored on the base class is used.
				if (this.Domain != null)
				{
					// Output folder is {BaseNamespace}.{ServiceName}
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
		/// Produces the code that will be output to the file.
		/// </summary>
		public override void ProduceCode()
		{
			// Produce the code
			this.WriteLine("using System;");
			this.WriteLine("using System.Runtime.Serialization;");

			// The extra using directive is written only when DataContract.ContainsSettings reports
			// true for this table.
			if (DataContract.ContainsSettings(this.Table))
			{
				this.WriteLine("using Cylarel.Jabiru.Services.Common;");
			}

			this.WriteLine();
			this.WriteLine("namespace {0}.{1}", this.BaseNamespace, this.ServiceName);
			this.WriteLine("{");
			this.WriteLine("    /// <summary>");
			this.WriteLine("    /// The <see cref=\"{0}.{1}.{2}\"/>", this.BaseNamespace, this.ServiceName, this.ClassName);
			// The class summary uses the plural alias, while the class name is built from the
			// singular one.
			this.WriteLine("    /// class is used to define the data contract for searching for {0} in the {1} service.", this.PluralAlias, this.ServiceName);
			this.WriteLine("    /// </summary>");
			this.WriteLine("    [");
			this.WriteLine("        Serializable,");
			this.WriteLine("        DataContract");
			this.WriteLine("    ]");
			this.WriteLine("    public class {0}", this.ClassName);
			this.WriteLine("    {");
			this.WriteLine("        #region Declarations");

			foreach (Column column in this.Table.Columns)
			{
				if (IncludeColumn(column))
				{
					this.WriteLine();
					this.WriteLine("        /// <summary>");
					this.WriteLine("        /// Stores the {0} value.", GetColumnAlias(column));
					this.WriteLine("        /// </summary>");
					// The second argument is true when SearchItemIsRequired is false for the
					// column. The property pass below computes the type with the identical
					// expression, so field and property types agree; changing one without the
					// other breaks the generated getter and setter.
					this.WriteLine("        private {0} _{1};", DataContract.GetPropertyType(column, !SearchItemIsRequired(column)), StringHelper.ToCamelCase(GetColumnAlias(column)));

					// Only columns not marked required get a MatchEmpty flag; the property pass
					// tests the same condition, so each flag field gets its property.
					if (!column.IsRequired)
					{
						this.WriteLine();
						this.WriteLine("        /// <summary>");
						this.WriteLine("        /// Stores the {0}MatchEmpty value.", GetColumnAlias(column));
						this.WriteLine("        /// </summary>");
						this.WriteLine("        private Boolean _{0}MatchEmpty;", StringHelper.ToCamelCase(GetColumnAlias(column)));
					}
				}
			}

			this.WriteLine();
			this.WriteLine("        /// <summary>");
			this.WriteLine("        /// Stores the SortBy value.");
			this.WriteLine("        /// </summary>");
			// Both sort field types are built from the class name, e.g.
			// CustomerSearchRequestSortBy and CustomerSearchRequestSortDirection. This generator
			// only references those types, so they have to exist in the generated project for the
			// output to compile.
			this.WriteLine("        private {0}SortBy _sortBy;", this.ClassName);
			this.WriteLine();
			this.WriteLine("        /// <summary>");
			this.WriteLine("        /// Stores the SortDirection value.");
			this.WriteLine("        /// </summary>");
			this.WriteLine("        private {0}SortDirection _sortDirection;", this.ClassName);
			this.WriteLine();
			this.WriteLine("        /// <summary>");
			this.WriteLine("        /// Stores the PageIndex value.");
			this.WriteLine("        /// </summary>");
			this.WriteLine("        private System.Int32 _pageIndex;", this.ClassName);
			this.WriteLine();
			this.WriteLine("        /// <summary>");
			this.WriteLine("        /// Stores the PageSize value.");
			this.WriteLine("        /// </summary>");
			this.WriteLine("        private System.Int32 _pageSize;", this.ClassName);
			this.WriteLine();
			this.WriteLine("        #endregion");
			this.WriteLine();
			this.WriteLine("        #region Properties");

			// This second pass uses the same columns and the same filter, so the properties come
			// out in the same order as the fields declared above.
			foreach (Column column in this.Table.Columns)
			{
				if (IncludeColumn(column))
				{
					this.WriteLine();
					this.WriteLine("        /// <summary>");
					this.WriteLine("        /// Gets or sets the {0}.", GetColumnAlias(column));
					this.WriteLine("        /// </summary>");
					this.WriteLine("        /// <value>The {0} value.</value>", GetColumnAlias(column));
					this.WriteLine("        [");
					this.WriteLine("            DataMember");
					this.WriteLine("        ]");
					this.WriteLine("        public {0} {1}", DataContract.GetPropertyType(column, !SearchItemIsRequired(column)), GetColumnAlias(column));
					this.WriteLine("        {");
					// The backing field name in the getter and setter has to be built exactly as
					// the field name was in the first pass, or the generated code will not
					// compile.
					this.WriteLine("            get { return _" + StringHelper.ToCamelCase(GetColumnAlias(column)) + "; }");
					this.WriteLine("            set { _" + StringHelper.ToCamelCase(GetColumnAlias(column)) + " = value; }");
					this.WriteLine("        }");

					// Each MatchEmpty property is written straight after the property of its own
					// column.
					if (!column.IsRequired)
					{
						this.WriteLine();

						this.WriteLine("        /// <summary>");
						this.WriteLine("        /// Gets or sets the {0}MatchEmpty.", GetColumnAlias(column));
						this.WriteLine("        /// </summary>");
						this.WriteLine("        /// <value>The {0}MatchEmpty value.</value>", GetColumnAlias(column));
						this.WriteLine("        [");
						this.WriteLine("            DataMember");
						this.WriteLine("        ]");
						this.WriteLine("        public Boolean {0}MatchEmpty", GetColumnAlias(column));
						this.WriteLine("        {");
						this.WriteLine("            get { return _" + StringHelper.ToCamelCase(GetColumnAlias(column)) + "MatchEmpty; }");
						this.WriteLine("            set { _" + StringHelper.ToCamelCase(GetColumnAlias(column)) + "MatchEmpty = value; }");
						this.WriteLine("        }");
					}
				}
			}

			this.WriteLine();
			this.WriteLine("        /// <summary>");
			this.WriteLine("        /// Gets or sets the SortBy.");
			this.WriteLine("        /// </summary>");
			this.WriteLine("        /// <value>The SortBy value.</value>");
			this.WriteLine("        [");
			this.WriteLine("            DataMember");
			this.WriteLine("        ]");
			// The sort and paging properties carry DataMember like the column properties, so they
			// are serialized as part of the request.
			this.WriteLine("        public {0}SortBy SortBy", this.ClassName);
			this.WriteLine("        {");
			this.WriteLine("            get { return _sortBy; }");
			this.WriteLine("            set { _sortBy = value; }");
			this.WriteLine("        }");
			this.WriteLine();
			this.WriteLine("        /// <summary>");
			this.WriteLine("        /// Gets or sets the SortDirection.");
			this.WriteLine("        /// </summary>");
			this.WriteLine("        /// <value>The SortDirection value.</value>");
			this.WriteLine("        [");
			this.WriteLine("            DataMember");
			this.WriteLine("        ]");
			this.WriteLine("        public {0}SortDirection SortDirection", this.ClassName);
			this.WriteLine("        {");
			this.WriteLine("            get { return _sortDirection; }");
			this.WriteLine("            set { _sortDirection = value; }");
			this.WriteLine("        }");
			this.WriteLine();
			this.WriteLine("        /// <summary>");
			this.WriteLine("        /// Gets or sets the PageIndex.");
			this.WriteLine("        /// </summary>");
			this.WriteLine("        /// <value>The PageIndex value.</value>");
			this.WriteLine("        [");
			this.WriteLine("            DataMember");
			this.WriteLine("        ]");
			this.WriteLine("        public System.Int32 PageIndex", this.ClassName);
			this.WriteLine("        {");
			this.WriteLine("            get { return _pageIndex; }");
			this.WriteLine("            set { _pageIndex = value; }");
			this.WriteLine("        }");
			this.WriteLine();
			this.WriteLine("        /// <summary>");
			this.WriteLine("        /// Gets or sets the PageSize.");
			this.WriteLine("        /// </summary>");
			this.WriteLine("        /// <value>The PageSize value.</value>");
			this.WriteLine("        [");
			this.WriteLine("            DataMember");
			this.WriteLine("        ]");
			this.WriteLine("        public System.Int32 PageSize", this.ClassName);
			this.WriteLine("        {");
			this.WriteLine("            get { return _pageSize; }");
			this.WriteLine("            set { _pageSize = value; }");
			this.WriteLine("        }");
			this.WriteLine();
			this.WriteLine("        #endregion");

			this.WriteLine("    }");
			this.WriteLine("}");
		}

		#endregion

		#region Public static members

		/// <summary>
		/// Identifies if a column is included with the service data contract
		/// </summary>
		/// <param name="item">The column being checked.</param>
		/// <returns>True when the column can be included.</returns>
		public static Boolean IncludeColumn(Column item)
		{
			// Ignore if the column is an identity that is not a primary key
			if (item.IsIdentity
				&& !item.IsPrimaryKey)
			{
				// An identity column that is also a primary key passes this check, so key columns
				// can be used as search criteria; only a non-key identity column is dropped here.
				return false;
			}

			// Columns that pass the identity check can still be dropped by SearchFieldIgnored;
			// whatever remains is decided by GetColumnBusinessCanRead.
			if (SearchFieldIgnored(item))
			{
				return false;
			}

			return (GetColumnBusinessCanRead(item));
		}

		#endregion
	}
}
