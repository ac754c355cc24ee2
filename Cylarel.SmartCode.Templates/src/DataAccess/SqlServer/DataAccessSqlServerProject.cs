/*
 * Builds the MSBuild project file for the generated SQL Server data access library by writing its
 * XML one line at a time. When Domain is set, the file name, the folder, the namespaces and the
 * assembly names all come from BaseNamespace and ServiceName. ProduceCode reads
 * Domain.ConnectionInfo.Tables, so it expects Domain to be set. The static ProjectGuid is created
 * once per process, so every instance in a run writes the same value. The generated project
 * references the contracts project through that template's own static ProjectGuid.
 */
using System;

using SmartCode.Model;

namespace Cylarel.SmartCode.Templates.DataAccess.SqlServer
{
	/// <summary>
	/// This template generates a CSharp project file.
	/// </summary>
	public class DataAccessSqlServerProject : ProjectTemplateBase
	{
		/// <summary>
		/// The unique guid for the data access project.
		/// </summary>
		public static Guid ProjectGuid = Guid.NewGuid();

		#region Properties

		/// <summary>
		/// Gets the name of the output file, overriding the base method to use the ClassName property for the name.
		/// </summary>
		/// <value></value>
		/// <returns>The file name to which to write the template when a single template file output is specified.</returns>
		public override String OutputFileName
		{
			get
			{
				if (null != this.Domain)
				{
					// With BaseNamespace "Acme" and ServiceName "Orders", this gives
					// "Acme.Orders.DataAccess.SqlServer.csproj".
					return String.Format("{0}.{1}.DataAccess.SqlServer.csproj", this.BaseNamespace, this.ServiceName);
				}

				// Without a Domain there is no namespace or service name, so a fixed generic name
				// is used.
				return "DataAccess.SqlServer.csproj";
			}
		}

		/// <summary>
		/// Gets or sets the relative output folder for this template.
		/// </summary>
		/// <value></value>
		/// <remarks>Warning:  Setting this value to an empty string will change the output directory based on the path of the template itself.</remarks>
		/// <returns>The relative path of the output folder for this template.</returns>
		public override String OutputFolder
		{
			get
			{
				if (null != this.Domain)
				{
					// This matches the folder that UpdateDAC uses, so the .csproj file sits beside
					// the command files it lists.
					return String.Format("{0}.{1}.DataAccess.SqlServer", this.BaseNamespace, this.ServiceName);
				}

				// While Domain is set, the getter ignores whatever the setter stored, so assigning
				// OutputFolder has an effect only when there is no Domain.
				return base.OutputFolder;
			}

			set
			{
				base.OutputFolder = value;
			}
		}
		#endregion

		/// <summary>
		/// Initializes a new instance of the <see cref="DataAccessSqlServerProject"/> class.
		/// </summary>
		public DataAccessSqlServerProject()
		{
			this.createFile = true;
			this.description = "Generates a C# project that represents a data access for SQL Server";
			this.name = "SQL Server Data Access Project";
			// Marks this template as one that produces a project rather than a single source file.
			this.IsProjectTemplate = true;
		}

		/// <summary>
		/// Produces the code file.
		/// </summary>
		public override void ProduceCode()
		{
			this.WriteLine("<Project DefaultTargets=\"Build\" xmlns=\"http://schemas.microsoft.com/developer/msbuild/2003\">");
			this.WriteLine("  <PropertyGroup>");
			this.WriteLine("    <Configuration Condition=\" '$(Configuration)' == '' \">Debug</Configuration>");
			this.WriteLine("    <Platform Condition=\" '$(Platform)' == '' \">AnyCPU</Platform>");
			this.WriteLine("    <ProductVersion>8.0.50727</ProductVersion>");
			this.WriteLine("    <SchemaVersion>2.0</SchemaVersion>");
			// Guid's default string has no braces, so they are added here. The value is passed as
			// an argument so that its braces are not read as format items.
			this.WriteLine("    <ProjectGuid>{0}</ProjectGuid>", "{" + ProjectGuid + "}");
			this.WriteLine("    <OutputType>Library</OutputType>");
			this.WriteLine("    <AppDesignerFolder>Properties</AppDesignerFolder>");
			// RootNamespace and AssemblyName repeat the OutputFolder name, so namespaces, the
			// assembly and the folder stay aligned.
			this.WriteLine("    <RootNamespace>{0}.{1}.DataAccess.SqlServer</RootNamespace>", this.BaseNamespace, this.ServiceName);
			this.WriteLine("    <AssemblyName>{0}.{1}.DataAccess.SqlServer</AssemblyName>", this.BaseNamespace, this.ServiceName);
			// With signing on, the build needs the .snk key file named on the next line to exist
			// in the project folder.
			this.WriteLine("    <SignAssembly>true</SignAssembly>");
			this.WriteLine("    <AssemblyOriginatorKeyFile>{0}.{1}.DataAccess.SqlServer.snk</AssemblyOriginatorKeyFile>", this.BaseNamespace, this.ServiceName);
			this.WriteLine("  </PropertyGroup>");
			this.WriteLine("  <PropertyGroup Condition=\" '$(Configuration)|$(Platform)' == 'Debug|AnyCPU' \">");
			this.WriteLine("    <DebugSymbols>true</DebugSymbols>");
			this.WriteLine("    <DebugType>full</DebugType>");
			this.WriteLine("    <Optimize>false</Optimize>");
			this.WriteLine("    <OutputPath>bin\\Debug\\</OutputPath>");
			this.WriteLine("    <DefineConstants>DEBUG;TRACE</DefineConstants>");
			this.WriteLine("    <ErrorReport>prompt</ErrorReport>");
			this.WriteLine("    <WarningLevel>4</WarningLevel>");
			// Together with DocumentationFile, this makes any missing XML doc comment in generated
			// code fail the build, which is why the command templates emit summaries for their
			// members.
			this.WriteLine("    <TreatWarningsAsErrors>true</TreatWarningsAsErrors>");
			this.WriteLine("    <DocumentationFile>bin\\Debug\\{0}.{1}.DataAccess.SqlServer.XML</DocumentationFile>", this.BaseNamespace, this.ServiceName);
			this.WriteLine("  </PropertyGroup>");
			this.WriteLine("  <PropertyGroup Condition=\" '$(Configuration)|$(Platform)' == 'Release|AnyCPU' \">");
			this.WriteLine("    <DebugType>pdbonly</DebugType>");
			this.WriteLine("    <Optimize>true</Optimize>");
			this.WriteLine("    <OutputPath>bin\\Release\\</OutputPath>");
			this.WriteLine("    <DefineConstants>TRACE</DefineConstants>");
			this.WriteLine("    <ErrorReport>prompt</ErrorReport>");
			this.WriteLine("    <WarningLevel>4</WarningLevel>");
			this.WriteLine("    <TreatWarningsAsErrors>true</TreatWarningsAsErrors>");
			this.WriteLine("  </PropertyGroup>");
			// This third configuration turns on code analysis, using the FxCop rules path and the
			// GlobalSuppressions.cs file named below.
			this.WriteLine("  <PropertyGroup Condition=\" '$(Configuration)|$(Platform)' == 'Code Analysis|AnyCPU' \">");
			this.WriteLine("    <DebugSymbols>true</DebugSymbols>");
			this.WriteLine("    <DebugType>full</DebugType>");
			this.WriteLine("    <PlatformTarget>AnyCPU</PlatformTarget>");
			this.WriteLine("    <Optimize>true</Optimize>");
			this.WriteLine("    <OutputPath>bin\\Code Analysis\\</OutputPath>");
			this.WriteLine("    <DefineConstants>DEBUG;TRACE</DefineConstants>");
			this.WriteLine("    <DocumentationFile>bin\\Code Analysis\\{0}.{1}.DataAccess.SqlServer.XML</DocumentationFile>", this.BaseNamespace, this.ServiceName);
			this.WriteLine("    <ErrorReport>prompt</ErrorReport>");
			this.WriteLine("    <WarningLevel>4</WarningLevel>");
			this.WriteLine("    <TreatWarningsAsErrors>true</TreatWarningsAsErrors>");
			this.WriteLine("    <CodeAnalysisRuleAssemblies>C:\\Program Files\\Microsoft Visual Studio 8\\Team Tools\\Static Analysis Tools\\FxCop\\rules</CodeAnalysisRuleAssemblies>");
			this.WriteLine("    <CodeAnalysisUseTypeNameInSuppression>true</CodeAnalysisUseTypeNameInSuppression>");
			this.WriteLine("    <CodeAnalysisModuleSuppressionsFile>GlobalSuppressions.cs</CodeAnalysisModuleSuppressionsFile>");
			this.WriteLine("    <ErrorReport>prompt</ErrorReport>");
			this.WriteLine("    <RunCodeAnalysis>true</RunCodeAnalysis>");
			this.WriteLine("  </PropertyGroup>");
			this.WriteLine("  <ItemGroup>");
			this.WriteLine("    <Reference Include=\"System\" />");
			this.WriteLine("    <Reference Include=\"System.configuration\" />");
			this.WriteLine("    <Reference Include=\"System.Data\" />");
			this.WriteLine("  </ItemGroup>");
			this.WriteLine("  <ItemGroup>");
			this.WriteLine("    <Compile Include=\"Properties\\AssemblyInfo.cs\" />");
			// This entry names a single data agent file per service, whatever the number of
			// tables.
			this.WriteLine("    <Compile Include=\"{0}DataAgent.cs\" />", ServiceName);

			// Each table adds five compile items. For a plural alias of "Customers" these are
			// CustomersDeleteDAC.cs through CustomersUpdateDAC.cs, the same names the DAC
			// templates produce as PluralAlias plus "UpdateDAC" plus ".cs". With no tables, only
			// AssemblyInfo.cs and the data agent are listed.
			foreach (Table table in this.Domain.ConnectionInfo.Tables)
			{
				String pluralAlias = GetTablePluralAlias(table);

				this.WriteLine("    <Compile Include=\"{0}DeleteDAC.cs\" />", pluralAlias);
				this.WriteLine("    <Compile Include=\"{0}InsertDAC.cs\" />", pluralAlias);
				this.WriteLine("    <Compile Include=\"{0}SearchDAC.cs\" />", pluralAlias);
				this.WriteLine("    <Compile Include=\"{0}SelectDAC.cs\" />", pluralAlias);
				this.WriteLine("    <Compile Include=\"{0}UpdateDAC.cs\" />", pluralAlias);
			}

			this.WriteLine("  </ItemGroup>");
			this.WriteLine("  <ItemGroup>");
			this.WriteLine("    <ProjectReference Include=\"..\\{0}.{1}.DataAccess\\{0}.{1}.DataAccess.csproj\">", this.BaseNamespace, this.ServiceName);
			// This GUID must equal the one the contracts project template writes into its own
			// file. Both are regenerated each run, so the two projects have to be produced in the
			// same run for the reference to resolve.
			this.WriteLine("      <Project>{0}</Project>", "{" + DataAccessContracts.DataAccessProject.ProjectGuid + "}");
			this.WriteLine("      <Name>{0}.{1}.DataAccess</Name>", this.BaseNamespace, this.ServiceName);
			this.WriteLine("    </ProjectReference>");
			this.WriteLine("  </ItemGroup>");
			this.WriteLine("  <Import Project=\"$(MSBuildBinPath)\\Microsoft.CSharp.targets\" />");
			// The BeforeBuild and AfterBuild targets are written inside an XML comment, so they
			// have no effect on the build.
			this.WriteLine("  <!-- To modify your build process, add your task inside one of the targets below and uncomment it. ");
			this.WriteLine("       Other similar extension points exist, see Microsoft.Common.targets.");
			this.WriteLine("  <Target Name=\"BeforeBuild\">");
			this.WriteLine("  </Target>");
			this.WriteLine("  <Target Name=\"AfterBuild\">");
			this.WriteLine("  </Target>");
			this.WriteLine("  -->");
			this.WriteLine("</Project>");
		}
	}
}
