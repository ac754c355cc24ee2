using System;
using SmartCode.Template;

namespace Cylarel.SmartCode.Templates.DataAccessContracts.Properties
{
	public class DataAccessAssemblyInfo : ProjectTemplateBase
	{
		public DataAccessAssemblyInfo()
		{
			createFile = true;
			description = "Generates a C# class that represents the assembly information for a data access";
			name = "Data Access Assembly Information";
			IsProjectTemplate = true;
		}

		public override string OutputFileName
		{
			get { return "AssemblyInfo.cs"; }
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

		#region Public methods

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
			WriteLine("[assembly: AssemblyTitle(\"{0}.{1}.DataAccess\")]", BaseNamespace, ServiceName);
			WriteLine("[assembly: AssemblyDescription(\"\")]");
			WriteLine("[assembly: AssemblyConfiguration(\"\")]");
			WriteLine("[assembly: AssemblyCompany(\"Cylarel\")]");
			WriteLine("[assembly: AssemblyProduct(\"{0}.{1}.DataAccess\")]", BaseNamespace, ServiceName);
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
			WriteLine("[assembly: Guid(\"{0}\")]", Guid.NewGuid().ToString());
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
