/*
 * Generates, for one table, a C# enum named {Alias}SearchEntitySortDirection in the DataAccess
 * namespace. The enum is backed by byte and has Ascending = 0 and Descending = 1. IncludeColumn
 * only forwards to SearchStatement.IncludeColumn, so any caller that picks columns through this
 * template gets the same columns as the stored-procedure search template.
 */
using SmartCode.Model;
using Cylarel.SmartCode.Templates.Utils;
using Cylarel.SmartCode.Templates.StoredProcedures;

namespace Cylarel.SmartCode.Templates.DataAccessContracts
{
	/// <summary>
	/// The <see cref="DocumentSearchEntitySortDirection"/>
	/// class is used to generate the document search entity sort direction.
	/// </summary>
	/// <returns>a C# enum</returns>
	public class DocumentSearchEntitySortDirection : TableTemplateBase
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="DocumentSearchEntitySortDirection"/> class.
		/// </summary>
		public DocumentSearchEntitySortDirection()
		{
			this.createFile = true;

			this.description = "Generates a C# enum that represents the sort direction options for document entity searching";
			this.name = "Document Search Entity Sort Direction";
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
				// A SingularAlias of "Order" gives OrderSearchEntitySortDirection, and the file is
				// named OrderSearchEntitySortDirection.cs.
				return this.SingularAlias + "SearchEntitySortDirection";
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
				if (null != Domain)
				{
					// The enum goes into the DataAccess project, for example
					// "MyApp.Sales.DataAccess", with no subfolder.
					return string.Format("{0}.{1}.DataAccess", this.BaseNamespace, ServiceName);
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
			// The emitted file starts with a blank line because the enum needs no using
			// directives.
			WriteLine();
			WriteLine("namespace {0}.{1}.DataAccess", this.BaseNamespace, ServiceName);
			WriteLine("{");
			WriteLine("    /// <summary>");
			WriteLine("    /// The <see cref=\"{0}.{1}.DataAccess.{2}\"/>", this.BaseNamespace, ServiceName, ClassName);
			// The doc text uses the table's database name, not its alias.
			WriteLine("    /// class is used to define the search direction options available to search for records in the {0} table in the data store.", this.Table.Name);
			WriteLine("    /// </summary>");
			// The byte base type holds the two explicit values 0 and 1. Because the values are
			// written out, the numbers stay fixed even if the members are reordered.
			WriteLine("    public enum {0} : byte", ClassName);
			WriteLine("    {");
			WriteLine("        /// <summary>");
			WriteLine("        /// Defines that ascending sorting should be applied.");
			WriteLine("        /// </summary>");
			WriteLine("        Ascending = 0,");
			WriteLine();
			WriteLine("        /// <summary>");
			WriteLine("        /// Defines that descending sorting should be applied.");
			WriteLine("        /// </summary>");
			WriteLine("        Descending = 1");
			WriteLine();
			WriteLine("    }");
			WriteLine("}");
		}

		/// <summary>
		/// Returns whether the column is included based on its properties
		/// </summary>
		/// <returns>
		/// A boolean indicating whether to include the item in the result set
		/// </returns>
		public static bool IncludeColumn(Column item)
		{
			// This delegates rather than keeping its own rule, so a change to
			// SearchStatement.IncludeColumn changes this result too.
			return SearchStatement.IncludeColumn(item);
		}
	}
}
