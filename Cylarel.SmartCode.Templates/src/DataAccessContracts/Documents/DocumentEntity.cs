using SmartCode.Model;
using Cylarel.SmartCode.Templates.StoredProcedures;
using Cylarel.SmartCode.Templates.Utils;

namespace Cylarel.SmartCode.Templates.DataAccessContracts.Documents
{
    /// <summary>
    /// <see cref="DocumentEntity"/>
    /// class is a code generation class used to create a code file that 
    /// represents a database row as an XmlDocument.
    /// </summary>
    public class DocumentEntity : TableTemplateBase
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="DocumentEntity"/> class.
        /// </summary>
        public DocumentEntity()
        {
            createFile = true;
            description = "Generates a C# class that represents the row as a document entity";
            name = "Document Entity";
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the output file name.
        /// </summary>
        /// <value>The output file name.</value>
        public override string OutputFileName
        {
            get { return ClassName + ".cs"; }
        }

        private string ClassName
        {
            get { return SingularAlias + "Entity"; }
        }

        /// <summary>
        /// Gets or sets the output folder.
        /// </summary>
        /// <value>The output folder.</value>
        public override string OutputFolder
        {
            get
            {
                if(Domain != null)
                {
                    return string.Format(@"{0}.{1}.DataAccess\Documents", BaseNamespace, ServiceName);
                }

                return base.OutputFolder;
            }

            set { base.OutputFolder = value; }
        }

        #endregion

        /// <summary>
        /// Produce the template specific code.
        /// </summary>
        public override void ProduceCode()
        {
            WriteLine();
            WriteLine("namespace {0}.{1}.DataAccess", BaseNamespace, ServiceName);
            WriteLine("{");
            WriteLine("    /// <summary>");
            WriteLine("    /// The <see cref=\"{0}.{1}.DataAccess.{2}\"/>", BaseNamespace, ServiceName, ClassName);
            WriteLine("    /// class is used to define the properties available for a record in the {0} table in the data store.", Table.Name);
            WriteLine("    /// </summary>");
            WriteLine("    public class {0}", ClassName);
            WriteLine("    {");
            WriteLine("        #region Declarations");
            WriteLine();

            foreach(Column item in Table.Columns)
            {
                if(IncludeColumn(item))
                {
                    WriteLine("        /// Stores the {0} value.", GetColumnAlias(item));
                    WriteLine("        private {0} _{1};", StringHelper.GetNetType(item), StringHelper.ToCamelCase(GetColumnAlias(item)));
                    WriteLine();
                }
            }

            WriteLine("        #endregion");
            WriteLine();
            WriteLine("        #region Properties");
            WriteLine();

            foreach(Column item in Table.Columns)
            {
                if(IncludeColumn(item))
                {
                    string alias = GetColumnAlias(item);

                    WriteLine("        /// <summary>");
                    WriteLine("        /// Gets or sets the {0}.", alias);
                    WriteLine("        /// </summary>");
                    WriteLine("        /// <value>The {0} value.</value>", alias);
                    WriteLine("        public {0} {1}", StringHelper.GetNetType(item), alias);
                    WriteLine("        {");
                    WriteLine("            get { return _" + StringHelper.ToCamelCase(alias) + "; }");
                    WriteLine("            set { _" + StringHelper.ToCamelCase(alias) + " = value; }");
                    WriteLine("        }");
                    WriteLine();
                }
            }

            WriteLine("        #endregion");
            WriteLine("    }");
            WriteLine("}");
        }

        /// <summary>
        /// Determines whether the column is to be included in the data access entity.
        /// </summary>
        /// <param name="item">The item.</param>
        /// <returns>
        /// 	<c>true</c> if the column should be included; otherwise, <c>false</c>.
        /// </returns>
        public static bool IncludeColumn(Column item)
        {
            return SelectStatement.IncludeColumn(item);
        }
    }
}
