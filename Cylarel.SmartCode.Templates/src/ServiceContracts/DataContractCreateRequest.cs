using System;
using Cylarel.SmartCode.Templates.Utils;
using SmartCode.Model;
using SmartCode.Template;

namespace Cylarel.SmartCode.Templates.ServiceContracts
{
	/// <summary>
	/// The <see cref="Cylarel.SmartCode.Templates.ServiceContracts.DataContractCreateRequest"/>
	/// class is used to generate the 'Service data contract create request'.
	/// </summary>
	public class DataContractCreateRequest : TableTemplateBase
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="DataContractCreateRequest"/> class.
		/// </summary>
		public DataContractCreateRequest()
		{
			// Default the name
			this.createFile = true;
			this.description = "Generates a C# class that represents the service data contract create request";
			this.name = "Service data contract create request";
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
				return SingularAlias + "CreateRequest";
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
			// Have to be included to generate code
			if (!IsIncluded(this.Table))
			{
				return;
			}

			// Produce the code
			this.WriteLine("using System;");
			this.WriteLine("using System.Runtime.Serialization;");

			if (DataContract.ContainsSettings(this.Table))
			{
				this.WriteLine("using Cylarel.Jabiru.Services.Common;");
			}

			AppendNamespaces();

			this.WriteLine();
			this.WriteLine("namespace {0}.{1}", this.BaseNamespace, this.ServiceName);
			this.WriteLine("{");
			this.WriteLine("    /// <summary>");
			this.WriteLine("    /// The <see cref=\"{0}.{1}.{2}\"/>", this.BaseNamespace, this.ServiceName, this.ClassName);
			this.WriteLine("    /// class is used to define the data contract for creating a {0} for the {1} service.", this.SingularAlias, this.ServiceName);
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
					this.WriteLine("        private {0} _{1};", DataContract.GetPropertyType(column), StringHelper.ToCamelCase(GetColumnAlias(column)));
				}
			}

			this.WriteLine();
			this.WriteLine("        #endregion");
			this.WriteLine();
			this.WriteLine("        #region Properties");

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
					this.WriteLine("        public {0} {1}", DataContract.GetPropertyType(column), GetColumnAlias(column));
					this.WriteLine("        {");
					this.WriteLine("            get { return _" + StringHelper.ToCamelCase(GetColumnAlias(column)) + "; }");
					this.WriteLine("            set { _" + StringHelper.ToCamelCase(GetColumnAlias(column)) + " = value; }");
					this.WriteLine("        }");
				}
			}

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
			// Ignore if the column is an identity or a primary key
			if (item.IsIdentity
				|| item.IsPrimaryKey)
			{
				return false;
			}

			if (item.NetDataType == "System.DateTime")
			{
				// Ignore Created and LastModified
				if (GetColumnAlias(item) == "Created"
					|| GetColumnAlias(item) == "LastModified")
				{
					return false;
				}
			}
			else if (item.NetDataType == "System.String")
			{
				// Ignore CreatedBy and LastModifiedBy
				if (GetColumnAlias(item) == "CreatedBy"
					|| GetColumnAlias(item) == "LastModifiedBy")
				{
					return false;
				}
			}

			return (GetColumnBusinessCanCreate(item));
		}

		/// <summary>
		/// Identifies if a table is included with the service data contract.
		/// </summary>
		/// <param name="item">The item.</param>
		/// <returns>True when the table is to be included</returns>
		public static Boolean IsIncluded(Table item)
		{
			foreach (Column column in item.Columns)
			{
				if (IncludeColumn(column))
				{
					return true;
				}
			}

			return false;
		}

		#endregion
	}
}
