using System;
using SmartCode.Template;

namespace Cylarel.SmartCode.Templates.DataAccess
{
    /// <summary>
    /// The ServiceContractAssemblyInfo class defines the template for creating a service contract assembly information.
    /// </summary>
    public class ServiceContractAssemblyInfo : ProjectTemplateBase
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ServiceContractAssemblyInfo"/> class.
        /// </summary>
        public ServiceContractAssemblyInfo()
        {
            createFile = true;
            description = "Generates a C# class that represents the assembly information for a service contract";
            name = "Service Contract Assembly Information";
            IsProjectTemplate = true;
        }

        #endregion

        #region Properties

        public override string OutputFileName
        {
            get
            {
                return "AssemblyInfo.cs";
            }
        }

        public override string OutputFolder
        {
            get
            {
                if (Domain != null)
                {
                    return BaseNamespace + "." + ServiceName + "\\Properties";
                }

                return base.OutputFolder;
            }
            set
            {
                base.OutputFolder = value;
            }
        }

        #endregion

        #region ITemplate Members

        public override void ProduceCode()
        {
            WriteLine("using System.Reflection;");
            WriteLine("using System.Runtime.CompilerServices;");
            WriteLine("using System.Runtime.InteropServices;");
            WriteLine();
            WriteLine("// General Information about an assembly is controlled through the following ");
            WriteLine("// set of attributes. Change these attribute values to modify the information");
            WriteLine("// associated with an assembly.");
            WriteLine("[assembly: AssemblyTitle(\"" + BaseNamespace + "." + ServiceName + "\")]");
            WriteLine("[assembly: AssemblyDescription(\"\")]");
            WriteLine("[assembly: AssemblyConfiguration(\"\")]");
            WriteLine("[assembly: AssemblyCompany(\"Cylarel\")]");
            WriteLine("[assembly: AssemblyProduct(\"" + BaseNamespace + "." + ServiceName + "\")]");
            WriteLine("[assembly: AssemblyCopyright(\"Copyright © Cylarel 2007\")]");
            WriteLine("[assembly: AssemblyTrademark(\"\")]");
            WriteLine("[assembly: AssemblyCulture(\"\")]");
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

        #endregion
    }
}
