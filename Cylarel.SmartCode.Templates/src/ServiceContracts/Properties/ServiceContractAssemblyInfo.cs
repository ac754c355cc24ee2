using System;

namespace Cylarel.SmartCode.Templates.ServiceContracts.Properties
{
	/// <summary>
	/// <para typeparam="name"/><para>Service Contract Assembly Information</para></para>
	/// <para typeparam="description"/><para>Generates a C# class that represents
	/// the assembly information for a service contract</para></para>
	/// </summary>
	public class ServiceContractAssemblyInfo : ProjectTemplateBase
	{
		#region Constructors

		/// <summary>
		/// Initializes a new instance of the <see cref="ServiceContractAssemblyInfo"/> class.
		/// </summary>
		public ServiceContractAssemblyInfo()
		{
			this.createFile = true;
			this.description = "Generates a C# class that represents the assembly information for a service contract";
			this.name = "Service Contract Assembly Information";

			IsProjectTemplate = true;
		}

		#endregion

		#region Properties

		/// <summary>
		/// Gets the output file name.
		/// </summary>
		/// <value>The output file name.</value>
		public override string OutputFileName
		{
			get
			{
				return "AssemblyInfo.cs";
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
				if (Domain != null)
				{
					return string.Format("{0}.{1}\\Properties", BaseNamespace, ServiceName);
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

		/// <summary>
		/// Produces the output.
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
			WriteLine("[assembly: AssemblyTitle(\"{0}.{1}\")]", BaseNamespace, ServiceName);
			WriteLine("[assembly: AssemblyDescription(\"\")]");
			WriteLine("[assembly: AssemblyConfiguration(\"\")]");
			WriteLine("[assembly: AssemblyCompany(\"Cylarel\")]");
			WriteLine("[assembly: AssemblyProduct(\"{0}.{1}\")]", BaseNamespace, ServiceName);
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
