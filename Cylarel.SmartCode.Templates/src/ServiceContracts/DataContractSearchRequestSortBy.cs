/*
 * Writes the source of a byte-based C# enum of sort options for a table's search request: None =
 * 0, then one member per included column, numbered from 1 in column order. OutputFileName and
 * OutputFolder place the result, and ProduceCode emits the text, taking its column filter from
 * DataContractSearchRequest.
 */
namespace Cylarel.SmartCode.Templates.ServiceContracts
{
	using System;
	using Cylarel.SmartCode.Templates;
	using Cylarel.SmartCode.Templates.Utils;
	using global::SmartCode.Model;
	
	public class DataContractSearchRequestSortBy : TableTemplateBase
	{
		public DataContractSearchRequestSortBy()
		{
			createFile = true;
			description = "Generates a C# enum that represents the service data contract search ordering request";
			name = "Service data contract Search Sort By";
		}
		
		public override string OutputFileName
		{
			get { return ClassName + ".cs"; }
		}
		
		#region Properties

		private string ClassName
		{
			get { return SingularAlias + "SearchRequestSortBy"; }
		}

		public override string OutputFolder
		{
			get
			{
				// With a Domain set, the folder takes the generated namespace's name; for example,
				// "Acme" and "Orders" give "Acme.Orders".
				if (Domain != null)
				{
					return string.Format("{0}.{1}", BaseNamespace, ServiceName);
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
			WriteLine();
			WriteLine("namespace {0}.{1}", BaseNamespace, ServiceName);
			WriteLine("{");
			WriteLine("    /// <summary>");
			WriteLine("    /// The <see cref=\"{0}.{1}.{2}\"/>", BaseNamespace, ServiceName, ClassName);
			WriteLine("    /// class is used to define the data contract for sort ordering when searching for {0} in the {1} service.", PluralAlias, ServiceName);
			WriteLine("    /// </summary>");
			WriteLine("    public enum {0} : byte", ClassName);
			WriteLine("    {");
			WriteLine("        /// <summary>");
			WriteLine("        /// Defines that no sorting should be applied.");
			WriteLine("        /// </summary>");
			WriteLine("        None = 0,");
			// Only included columns advance index, so excluded ones leave no gap: included A,
			// excluded B, included C give A = 1, C = 2.
			int index = 0;
			// Each member is held back and written only when the next included column appears, so
			// the last one is still pending after the loop.
			string nextValue = string.Empty;
			foreach (Column item in Table.Columns)
			{
				if (IncludeColumn(item))
				{
					index++;
					if (!string.IsNullOrEmpty(nextValue))
					{
						WriteLine(nextValue);
					}
					nextValue = Environment.NewLine;
					nextValue = nextValue + "        /// <summary>" + Environment.NewLine;
					nextValue = nextValue + string.Format("        /// Defines that sorting should be applied to the {0} field.", GetColumnAlias(item)) + Environment.NewLine;
					nextValue = nextValue + "        /// </summary>" + Environment.NewLine;
					nextValue = nextValue + string.Format("        {0} = {1},", GetColumnAlias(item), index);
				}
			}
			if (!string.IsNullOrEmpty(nextValue))
			{
				// Drops the last member's trailing comma, its final character.
				nextValue = nextValue.Substring(0, nextValue.Length - 1);
				WriteLine(nextValue);
			}
			WriteLine("    }");
			WriteLine("}");
		}
		
		/// <summary>
		/// Sorting is offered on exactly the columns the search request contract includes.
		/// </summary>
		public static bool IncludeColumn(Column item)
		{
			return DataContractSearchRequest.IncludeColumn(item);
		}
	}
}
