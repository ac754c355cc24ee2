/*
 * Writes the source of a search entity class for one table. For each column that
 * SearchStatement.IncludeColumn accepts, the class gets a backing field and a get/set property,
 * plus a MatchEmpty flag when the column is not required. SortBy, SortDirection, PageIndex and
 * PageSize members follow the column members. The field loop and the property loop apply the same
 * filter in the same column order, so each property pairs with the field written for it. Unlike
 * the insert entity template, this one writes a class even when no column qualifies, and that
 * class holds only the sort and paging members.
 */
namespace Cylarel.SmartCode.Templates.DataAccessContracts
{
	using System;
	using Cylarel.SmartCode.Templates;
	using Cylarel.SmartCode.Templates.Utils;
	using global::SmartCode.Model;
	
	public class DocumentSearchEntity : TableTemplateBase
	{
		public DocumentSearchEntity()
		{
			createFile = true;
			description = "Generates a C# class that represents a search for document entities";
			name = "Document Search Entity";
		}
		
		/// <summary>
		/// For a SingularAlias of "Customer" the file is CustomerSearchEntity.cs, matching the
		/// generated class name.
		/// </summary>
		public override string OutputFileName
		{
			get { return ClassName + ".cs"; }
		}
		
		#region Properties

		private string ClassName
		{
			get { return SingularAlias + "SearchEntity"; }
		}

		/// <summary>
		/// Uses the same folder rule as the other entity templates, so the search entity sits
		/// beside the plain and insert entities; a value set here is ignored while Domain is not
		/// null.
		/// </summary>
		public override string OutputFolder
		{
			get
			{
				if (Domain != null)
				{
					return string.Format("{0}.{1}.DataAccess", BaseNamespace, ServiceName);
				}
				return base.OutputFolder;
			}
			set
			{
				base.OutputFolder = value;
			}
		}

		#endregion
		
		public override void ProduceCode()
		{
			// No using directives are written, so the sort, paging and MatchEmpty members spell
			// System.Int32 and System.Boolean in full.
			WriteLine();
			WriteLine("namespace {0}.{1}.DataAccess", BaseNamespace, ServiceName);
			WriteLine("{");
			WriteLine("    /// <summary>");
			WriteLine("    /// The <see cref=\"{0}.{1}.DataAccess.{2}\"/>", BaseNamespace, ServiceName, ClassName);
			WriteLine("    /// class is used to define the search properties available to search for records in the {0} table in the data store.", Table.Name);
			WriteLine("    /// </summary>");
			WriteLine("    public class {0}", ClassName);
			WriteLine("    {");
			WriteLine("        #region Declarations");
			foreach (Column item in Table.Columns)
			{
				if (IncludeColumn(item))
				{
					WriteLine();
					WriteLine("        /// <summary>");
					WriteLine("        /// Stores the {0} value.", GetColumnAlias(item));
					WriteLine("        /// </summary>");
					// The type comes from StringHelper.GetNetType with the negation of
					// SearchItemIsRequired, and the property loop makes the same call, so field
					// and property types agree. The field name is the camel-cased alias, e.g.
					// "OrderId" gives "_orderId".
					WriteLine("        private {0} _{1};", StringHelper.GetNetType(item, !SearchItemIsRequired(item)), StringHelper.ToCamelCase(GetColumnAlias(item)));
					// This tests the column's own IsRequired, not SearchItemIsRequired, so whether
					// a column gets a MatchEmpty flag is decided apart from how its value type was
					// chosen. The property loop uses the same test, which keeps fields and
					// properties paired.
					if (!item.IsRequired)
					{
						WriteLine();
						WriteLine("        /// <summary>");
						WriteLine("        /// Stores the {0}MatchEmpty value.", GetColumnAlias(item));
						WriteLine("        /// </summary>");
						WriteLine("        private System.Boolean _{0}MatchEmpty;", StringHelper.ToCamelCase(GetColumnAlias(item)));
					}
				}
			}
			WriteLine();
			WriteLine("        /// <summary>");
			WriteLine("        /// Stores the SortBy value.");
			WriteLine("        /// </summary>");
			// The sort types are named from the class, so CustomerSearchEntity expects
			// CustomerSearchEntitySortBy and CustomerSearchEntitySortDirection, which this
			// template references but does not write.
			WriteLine("        private {0}SortBy _sortBy;", ClassName);
			WriteLine();
			WriteLine("        /// <summary>");
			WriteLine("        /// Stores the SortDirection value.");
			WriteLine("        /// </summary>");
			WriteLine("        private {0}SortDirection _sortDirection;", ClassName);
			WriteLine();
			WriteLine("        /// <summary>");
			WriteLine("        /// Stores the PageIndex value.");
			WriteLine("        /// </summary>");
			WriteLine("        private System.Int32 _pageIndex;", ClassName);
			WriteLine();
			WriteLine("        /// <summary>");
			WriteLine("        /// Stores the PageSize value.");
			WriteLine("        /// </summary>");
			WriteLine("        private System.Int32 _pageSize;", ClassName);
			WriteLine();
			WriteLine("        #endregion");
			WriteLine();
			WriteLine("        #region Properties");
			// This loop must stay in step with the field loop above; a column filtered differently
			// here would leave a property pointing at a field that does not exist.
			foreach (Column item in Table.Columns)
			{
				if (IncludeColumn(item))
				{
					WriteLine();
					WriteLine("        /// <summary>");
					WriteLine("        /// Gets or sets the {0}.", GetColumnAlias(item));
					WriteLine("        /// </summary>");
					WriteLine("        /// <value>The {0} value.</value>", GetColumnAlias(item));
					WriteLine("        public {0} {1}", StringHelper.GetNetType(item, !SearchItemIsRequired(item)), GetColumnAlias(item));
					WriteLine("        {");
					// The accessors rebuild the field name with the same ToCamelCase call used
					// when the field was written, so the two spellings match.
					WriteLine("            get { return _" + StringHelper.ToCamelCase(GetColumnAlias(item)) + "; }");
					WriteLine("            set { _" + StringHelper.ToCamelCase(GetColumnAlias(item)) + " = value; }");
					WriteLine("        }");
					if (!item.IsRequired)
					{
						WriteLine();
						WriteLine("        /// <summary>");
						WriteLine("        /// Gets or sets the {0}MatchEmpty.", GetColumnAlias(item));
						WriteLine("        /// </summary>");
						WriteLine("        /// <value>The {0}MatchEmpty value.</value>", GetColumnAlias(item));
						WriteLine("        public System.Boolean {0}MatchEmpty", GetColumnAlias(item));
						WriteLine("        {");
						// The MatchEmpty field name is the camel-cased alias plus "MatchEmpty",
						// e.g. "_orderIdMatchEmpty", as declared in the field loop.
						WriteLine("            get { return _" + StringHelper.ToCamelCase(GetColumnAlias(item)) + "MatchEmpty; }");
						WriteLine("            set { _" + StringHelper.ToCamelCase(GetColumnAlias(item)) + "MatchEmpty = value; }");
						WriteLine("        }");
					}
				}
			}
			WriteLine();
			WriteLine("        /// <summary>");
			WriteLine("        /// Gets or sets the SortBy.");
			WriteLine("        /// </summary>");
			WriteLine("        /// <value>The SortBy value.</value>");
			WriteLine("        public {0}SortBy SortBy", ClassName);
			WriteLine("        {");
			WriteLine("            get { return _sortBy; }");
			WriteLine("            set { _sortBy = value; }");
			WriteLine("        }");
			WriteLine();
			WriteLine("        /// <summary>");
			WriteLine("        /// Gets or sets the SortDirection.");
			WriteLine("        /// </summary>");
			WriteLine("        /// <value>The SortDirection value.</value>");
			WriteLine("        public {0}SortDirection SortDirection", ClassName);
			WriteLine("        {");
			WriteLine("            get { return _sortDirection; }");
			WriteLine("            set { _sortDirection = value; }");
			WriteLine("        }");
			WriteLine();
			WriteLine("        /// <summary>");
			WriteLine("        /// Gets or sets the PageIndex.");
			WriteLine("        /// </summary>");
			WriteLine("        /// <value>The PageIndex value.</value>");
			WriteLine("        public System.Int32 PageIndex", ClassName);
			WriteLine("        {");
			WriteLine("            get { return _pageIndex; }");
			WriteLine("            set { _pageIndex = value; }");
			WriteLine("        }");
			WriteLine();
			WriteLine("        /// <summary>");
			WriteLine("        /// Gets or sets the PageSize.");
			WriteLine("        /// </summary>");
			WriteLine("        /// <value>The PageSize value.</value>");
			WriteLine("        public System.Int32 PageSize", ClassName);
			WriteLine("        {");
			WriteLine("            get { return _pageSize; }");
			WriteLine("            set { _pageSize = value; }");
			WriteLine("        }");
			WriteLine();
			WriteLine("        #endregion");
			WriteLine("    }");
			WriteLine("}");
		}
		
		/// <summary>
		/// Delegates to SearchStatement.IncludeColumn, so the entity's column set follows whatever
		/// the search statement accepts; changing that rule changes both.
		/// </summary>
		public static bool IncludeColumn(Column item)
		{
			return StoredProcedures.SearchStatement.IncludeColumn(item);
		}

	}
}
