using System;
using SmartCode.Template;

namespace Cylarel.SmartCode.Templates.DataAccess.SqlServer.Properties
{
    /// <summary>
    /// Produces a C# class that represents an assembly information code for a Data Access Microsoft SQL Server project.
    /// </summary>
    public class DataAccessSqlServerAssemblyInfo : ProjectTemplateBase
    {
        /// <summary>
        /// Initializes a new instance of the DataAccessSqlServerAssemblyInfo class.
        /// </summary>
        public DataAccessSqlServerAssemblyInfo()
        {
            createFile = true;
            description = "Generates a C# class that represents the assembly information for a data access for SQL Server";
            name = "SQL Server Data Access Assembly Information";
            IsProjectTemplate = true;
        }

        /// <summary>
        /// Gets the output file name.
        /// </summary>
        /// <value>The output file name.</value>
        public override string OutputFileName
        {
            get { return "AssemblyInfo.cs"; }
        }

        /// <summary>
        /// Gets or sets the output folder.
        /// </summary>
        /// <value>The output folder.</value>
        public override string OutputFolder
        {
            get
            {
                if (Domain != null)
                {
                    return BaseNamespace + "." + ServiceName + ".DataAccess.SqlServer\\Properties";
                }

                return base.OutputFolder;
            }

            set
            {
                base.OutputFolder = value;
            }
        }

        /// <summary>
        /// Produces the code.
        /// </summary>
        public override void ProduceCode()
        {
            WriteLine("using System;");
            WriteLine("using System.Reflection;");
            WriteLine("using System.Runtime.InteropServices;");
            WriteLine("using System.Security.Permissions;");
            WriteLine();
            WriteLine("// General Information about an assembly is controlled through the following ");
            WriteLine("// set of attributes. Change these attribute values to modify the information");
            WriteLine("// associated with an assembly.");
            WriteLine("[assembly: AssemblyTitle(\"" + BaseNamespace + "." + ServiceName + ".DataAccess.SqlServer\")]");
            WriteLine("[assembly: AssemblyDescription(\"\")]");
            WriteLine("[assembly: AssemblyConfiguration(\"\")]");
            WriteLine("[assembly: AssemblyCompany(\"Cylarel\")]");
            WriteLine("[assembly: AssemblyProduct(\"" + BaseNamespace + "." + ServiceName + ".DataAccess.SqlServer\")]");
            WriteLine("[assembly: AssemblyCopyright(\"Copyright © Cylarel 2007\")]");
            WriteLine("[assembly: AssemblyTrademark(\"\")]");
            WriteLine("[assembly: AssemblyCulture(\"\")]");
            WriteLine("[assembly: CLSCompliant(true)]");
            WriteLine("[assembly: SecurityPermission(SecurityAction.RequestMinimum, Execution = true)]");
            WriteLine();
            WriteLine("// Setting ComVisible to false makes the types in this assembly not visible ");
            WriteLine("// to COM components.  If you need to access a type in this assembly from ");
            WriteLine("// COM, set the ComVisible attribute to true on that type.");
            WriteLine("[assembly: ComVisible(false)]");
            WriteLine();
            WriteLine("// The following GUID is for the ID of the typelib if this project is exposed to COM");
            WriteLine("[assembly: Guid(\"" + Guid.NewGuid().ToString() + "\")]");
            WriteLine();
            WriteLine("// Version information for an assembly consists of the following four values:");
            WriteLine("//");
            WriteLine("//      Major Version");
            WriteLine("//      Minor Version ");
            WriteLine("//      Build Number");
            WriteLine("//      Revision");
            WriteLine("//");
            WriteLine("// You can specify all the values or you can default the Revision and Build Numbers ");
            WriteLine("// by using the '*' as shown below:");
            WriteLine("[assembly: AssemblyVersion(\"1.0.*\")]");
            WriteLine("[assembly: AssemblyFileVersion(\"1.0.0.0\")]");
        }
    }
}
