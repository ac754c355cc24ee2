/*
 * Generates an MSBuild .csproj file for a service contract class library. ProduceCode writes fixed
 * build settings and references, then lists the service interface and, for every table in
 * Domain.ConnectionInfo.Tables, that table's data contract files. It asks
 * DataContractCreateRequest.IsIncluded whether a table gets a create-request entry; every other
 * per-table entry is always listed. The project GUID is a static field set once when the class is
 * first used, so every instance and every ProduceCode call after that writes the same value. File
 * and folder names derive from BaseNamespace and ServiceName when a Domain is set.
 */
using System;
using SmartCode.Model;
using SmartCode.Template;

namespace Cylarel.SmartCode.Templates.ServiceImplementation
{
	/// <summary>
	/// The <see cref="Cylarel.SmartCode.Templates.ServiceImplementation.ServiceContractProject"/>
	/// class is the code template for the service contract project
	/// </summary>
	public class ServiceContractProject : ProjectTemplateBase
	{
		#region Declarations

		/// <summary>
		/// Stores the ProjectGuid value for the template.
		/// </summary>
		public static Guid ProjectGuid = Guid.NewGuid();

		#endregion

		#region Constructors

		/// <summary>
		/// Initializes a new instance of the Cylarel.SmartCode.Templates.ServiceImplementation.ServiceContractProject class.
		/// </summary>
		public ServiceContractProject()
		{
			createFile = true;
			description = "Generates a C# project that represents a service contract";
			name = "Service Contract Project";
			this.IsProjectTemplate = true;
		}
		#endregion
		#region Properties

		/// <summary>
		/// Gets the output file name for the generated code.
		/// </summary>
		public override String OutputFileName
		{
			get
			{
				if (this.Domain != null)
				{
					// With a Domain, "Base" and "Orders" give "Base.Orders.csproj". This matches
					// the RootNamespace, the AssemblyName and the folder name, so the project file
					// sits in a folder of its own name. Without a Domain the name is fixed.
					return String.Format("{0}.{1}.csproj", BaseNamespace, ServiceName);
				}

				return "ServiceContract.csproj";
			}
		}

		/// <summary>
		/// Gets or sets the output folder for the generated code.
		/// </summary>
		public override String OutputFolder
		{
			get
			{
				if (this.Domain != null)
				{
					return String.Format("{0}.{1}", BaseNamespace, ServiceName);
				}

				return base.OutputFolder;
			}
			// The setter passes the value to the base, but the getter ignores the stored value
			// whenever Domain is set.
			set
			{
				base.OutputFolder = value;
			}
		}
		#endregion
		#region Methods

		/// <summary>
		/// Produces the code for the template
		/// </summary>
		public override void ProduceCode()
		{
			this.WriteLine("<Project DefaultTargets=\"Build\" xmlns=\"http://schemas.microsoft.com/developer/msbuild/2003\">");
			this.WriteLine("  <PropertyGroup>");
			this.WriteLine("    <Configuration Condition=\" '$(Configuration)' == '' \">Debug</Configuration>");
			this.WriteLine("    <Platform Condition=\" '$(Platform)' == '' \">AnyCPU</Platform>");
			this.WriteLine("    <ProductVersion>8.0.50727</ProductVersion>");
			this.WriteLine("    <SchemaVersion>2.0</SchemaVersion>");
			// Guid.ToString() with no format string returns the hyphenated form without braces, so
			// braces are added here to give the form project files use.
			this.WriteLine("    <ProjectGuid>{0}</ProjectGuid>", "{" + ProjectGuid.ToString() + "}");
			this.WriteLine("    <OutputType>Library</OutputType>");
			this.WriteLine("    <AppDesignerFolder>Properties</AppDesignerFolder>");
			this.WriteLine("    <RootNamespace>{0}.{1}</RootNamespace>", BaseNamespace, ServiceName);
			this.WriteLine("    <AssemblyName>{0}.{1}</AssemblyName>", BaseNamespace, ServiceName);
			this.WriteLine("    <SccProjectName></SccProjectName>");
			this.WriteLine("    <SccLocalPath></SccLocalPath>");
			this.WriteLine("    <SccAuxPath></SccAuxPath>");
			this.WriteLine("    <SccProvider></SccProvider>");
			this.WriteLine("  </PropertyGroup>");
			this.WriteLine("  <PropertyGroup Condition=\" '$(Configuration)|$(Platform)' == 'Debug|AnyCPU' \">");
			this.WriteLine("    <DebugSymbols>true</DebugSymbols>");
			this.WriteLine("    <DebugType>full</DebugType>");
			this.WriteLine("    <Optimize>false</Optimize>");
			this.WriteLine("    <OutputPath>bin\\Debug\\</OutputPath>");
			this.WriteLine("    <DefineConstants>DEBUG;TRACE</DefineConstants>");
			this.WriteLine("    <ErrorReport>prompt</ErrorReport>");
			this.WriteLine("    <WarningLevel>4</WarningLevel>");
			// The XML documentation file is named after the assembly and is produced only for
			// Debug builds. The Release group below sets none.
			this.WriteLine("    <DocumentationFile>bin\\Debug\\{0}.{1}.XML</DocumentationFile>", BaseNamespace, ServiceName);
			this.WriteLine("  </PropertyGroup>");
			this.WriteLine("  <PropertyGroup Condition=\" '$(Configuration)|$(Platform)' == 'Release|AnyCPU' \">");
			this.WriteLine("    <DebugType>pdbonly</DebugType>");
			this.WriteLine("    <Optimize>true</Optimize>");
			this.WriteLine("    <OutputPath>bin\\Release\\</OutputPath>");
			this.WriteLine("    <DefineConstants>TRACE</DefineConstants>");
			this.WriteLine("    <ErrorReport>prompt</ErrorReport>");
			this.WriteLine("    <WarningLevel>4</WarningLevel>");
			this.WriteLine("  </PropertyGroup>");
			this.WriteLine("  <ItemGroup>");
			this.WriteLine("    <Reference Include=\"System\" />");
			this.WriteLine("    <Reference Include=\"System.Data\" />");
			this.WriteLine("    <Reference Include=\"System.Runtime.Serialization\" />");
			this.WriteLine("    <Reference Include=\"System.ServiceModel\" />");
			this.WriteLine("    <Reference Include=\"System.Web.Services\" />");
			this.WriteLine("    <Reference Include=\"System.Xml\" />");
			this.WriteLine("  </ItemGroup>");
			this.WriteLine("  <ItemGroup>");
			this.WriteLine("    <Compile Include=\"Properties\\AssemblyInfo.cs\" />");
			// The interface file name comes from ServiceName, so "Orders" gives
			// "IOrdersService.cs".
			this.WriteLine("    <Compile Include=\"I{0}Service.cs\" />", ServiceName);

			// Domain is read here with no null check, so producing the project needs a Domain,
			// even though the name and folder properties have fallbacks.
			foreach (Table table in Domain.ConnectionInfo.Tables)
			{
				// The singular alias names every file for this table. For example, "Customer"
				// gives "DataContracts\Customer.cs", "CustomerUpdateRequest.cs" and so on.
				String tableAlias = GetTableSingularAlias(table);
				
				this.WriteLine("    <Compile Include=\"DataContracts\\{0}.cs\" />", tableAlias);

				// Only the create request depends on the table. The update, search and sort
				// entries are always listed, so those files must be generated for the project to
				// build.
				if (ServiceContracts.DataContractCreateRequest.IsIncluded(table))
				{
					this.WriteLine("    <Compile Include=\"DataContracts\\{0}CreateRequest.cs\" />", tableAlias);
				}

				this.WriteLine("    <Compile Include=\"DataContracts\\{0}UpdateRequest.cs\" />", tableAlias);
				this.WriteLine("    <Compile Include=\"DataContracts\\{0}SearchRequest.cs\" />", tableAlias);
				this.WriteLine("    <Compile Include=\"DataContracts\\{0}SearchRequestSortBy.cs\" />", tableAlias);
				this.WriteLine("    <Compile Include=\"DataContracts\\{0}SearchRequestSortDirection.cs\" />", tableAlias);
			}
			this.WriteLine("  </ItemGroup>");
			this.WriteLine("  <ItemGroup>");
			// The common project is referenced through a relative path to a sibling folder, such
			// as "..\Base.Services.Common\Base.Services.Common.csproj". Its project GUID is a
			// fixed literal rather than ProjectGuid.
			this.WriteLine("    <ProjectReference Include=\"..\\{0}.Services.Common\\{0}.Services.Common.csproj\">", BaseNamespace);
			this.WriteLine("      <Project>{0}</Project>", "{2744B577-A1F0-4305-99C2-16B37154279F}");
			this.WriteLine("      <Name>{0}.Services.Common</Name>", BaseNamespace);
			this.WriteLine("    </ProjectReference>");
			this.WriteLine("  </ItemGroup>");
			this.WriteLine("  <Import Project=\"$(MSBuildBinPath)\\Microsoft.CSharp.targets\" />");
			// These lines are written into the output inside an XML comment, so the BeforeBuild
			// and AfterBuild targets stay inactive in the generated file.
			this.WriteLine("  <!-- To modify your build process, add your task inside one of the targets below and uncomment it. ");
			this.WriteLine("       Other similar extension points exist, see Microsoft.Common.targets.");
			this.WriteLine("  <Target Name=\"BeforeBuild\">");
			this.WriteLine("  </Target>");
			this.WriteLine("  <Target Name=\"AfterBuild\">");
			this.WriteLine("  </Target>");
			this.WriteLine("  -->");
			this.WriteLine("</Project>");
		}
		#endregion
	}
}
