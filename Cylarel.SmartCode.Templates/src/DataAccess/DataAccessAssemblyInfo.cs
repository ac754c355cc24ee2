using System;
using SmartCode.Model;
using SmartCode;

namespace Cylarel.SmartCode.Templates.DataAccess
{
    public class DataAccessAssemblyInfo : ProjectTemplateBase
    {
        #region Construct

        public DataAccessAssemblyInfo()
        {
            createFile = true;
            description = "Generates a C# class that represents the assembly information for a data access";
            name = "Data Access Assembly Information";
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
                    return string.Format("{0}.{1}.DataAccess\\Properties", BaseNamespace, ServiceName);
                }

                return base.OutputFolder;
            }
            set
            {
                base.OutputFolder = value;
            }
        }

        #endregion

        #region Methods

        public override void ProduceCode()
        {
            this.WriteLine("using System.Reflection;");
            this.WriteLine("using System.Runtime.CompilerServices;");
            this.WriteLine("using System.Runtime.InteropServices;");
            this.WriteLine();
            this.WriteLine("// General Information about an assembly is controlled through the following ");
            this.WriteLine("// set of attributes. Change these attribute values to modify the information");
            this.WriteLine("// associated with an assembly.");
            this.WriteLine("[assembly: AssemblyTitle(\"{0}.{1}.DataAccess\")]", BaseNamespace, ServiceName);
            this.WriteLine("[assembly: AssemblyDescription(\"\")]");
            this.WriteLine("[assembly: AssemblyConfiguration(\"\")]");
            this.WriteLine("[assembly: AssemblyCompany(\"Cylarel\")]");
            this.WriteLine("[assembly: AssemblyProduct(\"{0}.{1}.DataAccess\")]", BaseNamespace, ServiceName);
            this.WriteLine("[assembly: AssemblyCopyright(\"Copyright © Cylarel 2007\")]");
            this.WriteLine("[assembly: AssemblyTrademark(\"\")]");
            this.WriteLine("[assembly: AssemblyCulture(\"\")]");
            this.WriteLine();
            this.WriteLine("// Setting ComVisible to false makes the types in this assembly not visible ");
            this.WriteLine("// to COM components.  If you need to access a type in this assembly from ");
            this.WriteLine("// COM, set the ComVisible attribute to true on that type.");
            this.WriteLine("[assembly: ComVisible(false)]");
            this.WriteLine();
            this.WriteLine("// The following GUID is for the ID of the typelib if this project is exposed to COM");
            this.WriteLine("[assembly: Guid(\"{0}\")]", Guid.NewGuid().ToString());
            this.WriteLine();
            this.WriteLine("// Version information for an assembly consists of the following four values:");
            this.WriteLine("//");
            this.WriteLine("//      Major Version");
            this.WriteLine("//      Minor Version ");
            this.WriteLine("//      Build Number");
            this.WriteLine("//      Revision");
            this.WriteLine("//");
            this.WriteLine("// You can specify all the values or you can default the Revision and Build Numbers ");
            this.WriteLine("// by using the '*' as shown below:");
            this.WriteLine("[assembly: AssemblyVersion(\"1.0.*\")]");
            this.WriteLine("[assembly: AssemblyFileVersion(\"1.0.0.0\")]");
        }

        #endregion
    }
}
