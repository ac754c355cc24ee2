using Cylarel.SmartCode.Templates;
using SmartCode.Model;

namespace Cylarel.SmartCode.Templates.ServiceContracts
{
	/// <summary>
	/// DataContractSearchRequestSortDirection class.
	/// </summary>
	public class DataContractSearchRequestSortDirection : TableTemplateBase
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="DataContractSearchRequestSortDirection"/> class.
		/// </summary>
		public DataContractSearchRequestSortDirection()
		{
			createFile = true;
			description = "Generates a C# enum that represents the service data contract search sort direction request";
			name = "Service data contract Search Sort Direction";
		}

		/// <summary>
		/// Gets the name of the output file.
		/// </summary>
		/// <value>The name of the output file.</value>
		public override string OutputFileName
		{
			get
			{
				// Calculate the output file name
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
				return SingularAlias + "SearchRequestSortDirection";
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
				// Check to see if the domain has been specified
				if (Domain != null)
				{
					// Return the calculated output folder
					return BaseNamespace + "." + ServiceName;
				}

				// Return the stored value
				return base.OutputFolder;
			}
			set
			{
				// Store the value
				base.OutputFolder = value;
			}
		}

	    /// <summary>
	    /// Produces the code.
	    /// </summary>
		public override void ProduceCode()
		{
		    WriteLine();
			WriteLine("namespace {0}.{1}", BaseNamespace, ServiceName);
			WriteLine("{");
            WriteLine("    /// <summary>");
            WriteLine("    /// The <see cref=\"{0}.{1}.{2}\"/>", BaseNamespace, ServiceName, ClassName);
		    WriteLine("    /// class is used to define the data contract for sort direction when searching for {0} in the {1} service.", PluralAlias, ServiceName);
            WriteLine("    /// </summary>");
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
        /// Defines if the column is included for processing.
        /// </summary>
        /// <param name="item">The column to be checked.</param>
        /// <returns>
        /// A value indicating whether the column is included.
        /// </returns>
        public static bool IncludeColumn(Column item)
        {
            return StoredProcedures.SearchStatement.IncludeColumn(item);
        }
	}
}
