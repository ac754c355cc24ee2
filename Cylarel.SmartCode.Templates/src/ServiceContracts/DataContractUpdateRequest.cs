/*
 * Generates a serializable data contract class for the service's update request on one table, with
 * a private field and a DataMember property for each column its IncludeColumn filter accepts.
 * ProduceCode writes the usings and a class marked Serializable and DataContract, with a KnownType
 * of the singular alias type. It then makes two passes over Table.Columns with the same filter, so
 * fields and properties line up. Property types come from DataContract.GetPropertyType rather than
 * the entity template's type mapping.
 */
using System;
using Cylarel.SmartCode.Templates.DataAccessContracts.Documents;
using Cylarel.SmartCode.Templates.Utils;
using SmartCode.Model;
using SmartCode.Template;

namespace Cylarel.SmartCode.Templates.ServiceContracts
{
	public class DataContractUpdateRequest : TableTemplateBase
	{
		public DataContractUpdateRequest()
		{
			createFile = true;
			description = "Generates a C# class that represents the service data contract update request";
			name = "Service data contract update request";
		}

		public override string OutputFileName
		{
			get { return ClassName + ".cs"; }
		}

		public override string OutputFolder
		{
			get
			{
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

		private string ClassName
		{
			get { return SingularAlias + "UpdateRequest"; }
		}

		#region Public methods

		public override void ProduceCode()
		{
			WriteLine("using System;");
			WriteLine("using System.Runtime.Serialization;");
			// The extra using line is written only when DataContract.ContainsSettings reports it
			// for this table.
			if (DataContract.ContainsSettings(Table))
			{
				WriteLine("using Cylarel.Jabiru.Services.Common;");
			}
			WriteLine();
			WriteLine("namespace {0}.{1}", BaseNamespace, ServiceName);
			WriteLine("{");
			WriteLine("    /// <summary>");
			WriteLine("    /// The <see cref=\"{0}.{1}.{2}\"/>", BaseNamespace, ServiceName, ClassName);
			WriteLine("    /// class is used to define the data contract for updating a {0} for the {1} service.", SingularAlias, ServiceName);
			WriteLine("    /// </summary>");
			WriteLine("    [");
			WriteLine("        Serializable,");
			WriteLine("        DataContract,");
			// KnownType names the type whose name is the table's singular alias, for example
			// typeof(Customer) for a Customer alias.
			WriteLine("        KnownType(typeof({0}))", SingularAlias);
			WriteLine("    ]");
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
                    WriteLine("        private {0} _{1};", DataContract.GetPropertyType(item), StringHelper.ToCamelCase(GetColumnAlias(item)));
                }
            }
			WriteLine();
			WriteLine("        #endregion");
			WriteLine();

			WriteLine("        #region Properties");
			foreach (Column item in Table.Columns)
			{
				if (IncludeColumn(item))
				{
					WriteLine();
					WriteLine("        /// <summary>");
					WriteLine("        /// Gets or sets the {0}.", GetColumnAlias(item));
					WriteLine("        /// </summary>");
					WriteLine("        /// <value>The {0} value.</value>", GetColumnAlias(item));
					WriteLine("        [");
					WriteLine("            DataMember");
					WriteLine("        ]");
					WriteLine("        public {0} {1}", DataContract.GetPropertyType(item), GetColumnAlias(item));
					WriteLine("        {");
					WriteLine("            get { return _" + StringHelper.ToCamelCase(GetColumnAlias(item)) + "; }");
					WriteLine("            set { _" + StringHelper.ToCamelCase(GetColumnAlias(item)) + " = value; }");
					WriteLine("        }");
				}
			}
			WriteLine();
			WriteLine("        #endregion");

			WriteLine("    }");
			WriteLine("}");
		}

		#endregion

        #region Public static methods

        /// <summary>
        /// Rejects, in this order: a string column aliased LastModifiedBy, a DateTime column
        /// aliased LastModified, an identity column that isn't the primary key, and any column
        /// DocumentUpdateEntity.IncludeColumn rejects. The remaining columns are kept only if
        /// BusinessCanUpdate, read with a fallback of true, allows it. An identity primary key can
        /// therefore pass.
        /// </summary>
        public static bool IncludeColumn(Column item)
        {
            // Both the type and the alias must match, so a LastModifiedBy column of another type
            // isn't excluded here.
            if (item.NetDataType == "System.String" && GetColumnAlias(item) == "LastModifiedBy")
            {
                return false;
            }

            if (item.NetDataType == "System.DateTime" && GetColumnAlias(item) == "LastModified")
            {
                return false;
            }

            if (item.IsIdentity == true && item.IsPrimaryKey == false)
            {
                return false;
            }

            // This keeps every request column also present in the generated update entity.
            if (DocumentUpdateEntity.IncludeColumn(item) == false)
            {
                return false;
            }

            return GetColumnBusinessCanUpdate(item);
        }

        #endregion
    }
}
