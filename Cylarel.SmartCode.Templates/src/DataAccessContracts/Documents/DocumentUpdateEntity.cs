/*
 * Generates the source of a plain class with one private field and one get/set property for each
 * table column that UpdateDAC.IncludeColumn accepts. ProduceCode writes a namespace built from
 * BaseNamespace and ServiceName. It then makes two passes over Table.Columns with the same
 * IncludeColumn test, so every emitted field has a matching property. The class name, file name
 * and output folder all come from the table's singular alias and the domain settings.
 */
using System;

using Cylarel.SmartCode.Templates.DataAccess.SqlServer;
using SmartCode.Model;
using SmartCode.Template;

using StringHelper = Cylarel.SmartCode.Templates.Utils.StringHelper;

namespace Cylarel.SmartCode.Templates.DataAccessContracts.Documents
{
	public class DocumentUpdateEntity : TableTemplateBase
	{
		public DocumentUpdateEntity()
		{
			createFile = true;
			description = "Generates a C# class that represents a update for document entities";
			name = "Document Update Entity";
		}

		public override string OutputFileName
		{
			get { return ClassName + ".cs"; }
		}

		/// <summary>
		/// BaseNamespace and ServiceName are read from Domain, so without a domain the folder name
		/// can't be built and the base folder is used.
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

		private string ClassName
		{
			// Example: a singular alias of Customer gives CustomerUpdateEntity, and OutputFileName
			// then gives CustomerUpdateEntity.cs.
			get { return SingularAlias + "UpdateEntity"; }
		}

		#region Public methods

		public override void ProduceCode()
		{
			WriteLine();
			WriteLine("namespace {0}.{1}.DataAccess", BaseNamespace, ServiceName);
			WriteLine("{");
			WriteLine("    /// <summary>");
			WriteLine("    /// The <see cref=\"{0}.{1}.DataAccess.{2}\"/>", BaseNamespace, ServiceName, ClassName);
			WriteLine("    /// class is used to define the update properties available to update for records in the {0} table in the data store.",
				Table.Name);
			WriteLine("    /// </summary>");
			WriteLine("    public class {0}", ClassName);
			WriteLine("    {");

			WriteLine("        #region Declarations");
			WriteLine();
			foreach (Column item in Table.Columns)
			{
				if (IncludeColumn(item))
				{
					WriteLine("        /// Stores the {0} value.", GetColumnAlias(item));
					// The field name here and in the property accessors below come from the same
					// camel-cased alias. If one changes without the other, the emitted class no
					// longer compiles.
					WriteLine("        private {0} _{1};", StringHelper.GetNetType(item), StringHelper.ToCamelCase(GetColumnAlias(item)));
					WriteLine();
				}
			}
			WriteLine("        #endregion");
			WriteLine();

			WriteLine("        #region Properties");
			WriteLine();
			foreach (Column item in Table.Columns)
			{
				if (IncludeColumn(item))
				{
					WriteLine("        /// <summary>");
					WriteLine("        /// Gets or sets the {0}.", GetColumnAlias(item));
					WriteLine("        /// </summary>");
					WriteLine("        /// <value>The {0} value.</value>", GetColumnAlias(item));
					WriteLine("        public {0} {1}", StringHelper.GetNetType(item), GetColumnAlias(item));
					WriteLine("        {");
					WriteLine("            get { return _" + StringHelper.ToCamelCase(GetColumnAlias(item)) + "; }");
					WriteLine("            set { _" + StringHelper.ToCamelCase(GetColumnAlias(item)) + " = value; }");
					WriteLine("        }");
					WriteLine();
				}
			}
			WriteLine("        #endregion");

			WriteLine("    }");
			WriteLine("}");
		}

		#endregion

        #region Public static methods

        /// <summary>
        /// Public and static so other templates can reuse this filter. DataContractUpdateRequest
        /// calls it to keep its request columns a subset of these.
        /// </summary>
        public static bool IncludeColumn(Column item)
        {
            return UpdateDAC.IncludeColumn(item);
        }

        #endregion
	}
}
