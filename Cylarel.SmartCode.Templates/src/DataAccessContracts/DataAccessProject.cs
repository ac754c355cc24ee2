/*
 * Generates the MSBuild project file for a data-access library, writing the XML line by line
 * through WriteLine. When a Domain is set, the file and folder are named from BaseNamespace and
 * ServiceName; otherwise a fixed file name and the base folder are used. ProduceCode writes a
 * shared property group carrying the static ProjectGuid, then Debug, Release and Code Analysis
 * configuration groups. It then lists the compiled sources: AssemblyInfo, the service contract
 * interface, and six entity files for each table in Domain.ConnectionInfo.Tables. Each Compile
 * entry must match a file that actually exists in the output folder for the generated project to
 * build.
 */
using System;
using SmartCode.Template;
using SmartCode.Model;

namespace Cylarel.SmartCode.Templates.DataAccessContracts
{
   public class DataAccessProject : ProjectTemplateBase
   {
      /// <summary>
      /// Set once when the class is initialized, so every project file written in the same process
      /// carries the same GUID, and a new process gets a different one.
      /// </summary>
      public static Guid ProjectGuid = Guid.NewGuid();

      /// <summary>
      /// Sets the display name, the description and the base-class flags that make this a
      /// file-producing project template.
      /// </summary>
      public DataAccessProject()
      {
         createFile = true;
         description = "Generates a C# project that represents a data access";
         name = "Data Access Project";
         IsProjectTemplate = true;
      }

      /// <summary>
      /// With BaseNamespace "Shop" and ServiceName "Orders" this yields
      /// "Shop.Orders.DataAccess.csproj".
      /// </summary>
      public override string OutputFileName
      {
         get
         {
            if (Domain != null)
               return String.Format("{0}.{1}.DataAccess.csproj", BaseNamespace, ServiceName);

            return "DataAccess.csproj";
         }
      }

      /// <summary>
      /// Uses the same stem as OutputFileName, so the project sits in a folder of its own name; a
      /// value given to the setter is only returned while Domain is null.
      /// </summary>
      public override string OutputFolder
      {
         get
         {
            if (Domain != null)
               return String.Format("{0}.{1}.DataAccess", BaseNamespace, ServiceName);

            return base.OutputFolder;
         }
         set
         {
            base.OutputFolder = value;
         }
      }

      public override void ProduceCode()
      {
         WriteLine("<Project DefaultTargets=\"Build\" xmlns=\"http://schemas.microsoft.com/developer/msbuild/2003\">");
         WriteLine("  <PropertyGroup>");
         WriteLine("    <Configuration Condition=\" '$(Configuration)' == '' \">Debug</Configuration>");
         WriteLine("    <Platform Condition=\" '$(Platform)' == '' \">AnyCPU</Platform>");
         WriteLine("    <ProductVersion>8.0.50727</ProductVersion>");
         WriteLine("    <SchemaVersion>2.0</SchemaVersion>");
         // MSBuild expects the GUID wrapped in braces, which the default Guid string format does
         // not include.
         WriteLine("    <ProjectGuid>{0}</ProjectGuid>", "{" + ProjectGuid + "}");
         WriteLine("    <OutputType>Library</OutputType>");
         WriteLine("    <AppDesignerFolder>Properties</AppDesignerFolder>");
         WriteLine("    <RootNamespace>{0}.{1}.DataAccess</RootNamespace>", BaseNamespace, ServiceName);
         WriteLine("    <AssemblyName>{0}.{1}.DataAccess</AssemblyName>", BaseNamespace, ServiceName);
         WriteLine("    <SignAssembly>true</SignAssembly>");
         // The key file is expected beside the project and is named like the assembly; this method
         // only references it.
         WriteLine("    <AssemblyOriginatorKeyFile>{0}.{1}.DataAccess.snk</AssemblyOriginatorKeyFile>", BaseNamespace, ServiceName);
         WriteLine("  </PropertyGroup>");
         WriteLine("  <PropertyGroup Condition=\" '$(Configuration)|$(Platform)' == 'Debug|AnyCPU' \">");
         WriteLine("    <DebugSymbols>true</DebugSymbols>");
         WriteLine("    <DebugType>full</DebugType>");
         WriteLine("    <Optimize>false</Optimize>");
         WriteLine("    <OutputPath>bin\\Debug\\</OutputPath>");
         WriteLine("    <DefineConstants>DEBUG;TRACE</DefineConstants>");
         WriteLine("    <ErrorReport>prompt</ErrorReport>");
         WriteLine("    <WarningLevel>4</WarningLevel>");
         // Together with DocumentationFile, this turns missing XML doc comments on public members
         // into build errors in Debug.
         WriteLine("    <TreatWarningsAsErrors>true</TreatWarningsAsErrors>");
         WriteLine("    <DocumentationFile>bin\\Debug\\{0}.{1}.DataAccess.XML</DocumentationFile>", BaseNamespace, ServiceName);
         WriteLine("  </PropertyGroup>");
         WriteLine("  <PropertyGroup Condition=\" '$(Configuration)|$(Platform)' == 'Release|AnyCPU' \">");
         WriteLine("    <DebugType>pdbonly</DebugType>");
         WriteLine("    <Optimize>true</Optimize>");
         WriteLine("    <OutputPath>bin\\Release\\</OutputPath>");
         WriteLine("    <DefineConstants>TRACE</DefineConstants>");
         WriteLine("    <ErrorReport>prompt</ErrorReport>");
         WriteLine("    <WarningLevel>4</WarningLevel>");
         WriteLine("    <TreatWarningsAsErrors>true</TreatWarningsAsErrors>");
         WriteLine("  </PropertyGroup>");
         // Applies only when the configuration is named "Code Analysis": it is optimized, keeps
         // full symbols, and turns on code analysis using GlobalSuppressions.cs for module-level
         // suppressions.
         WriteLine("  <PropertyGroup Condition=\" '$(Configuration)|$(Platform)' == 'Code Analysis|AnyCPU' \">");
         WriteLine("    <DebugSymbols>true</DebugSymbols>");
         WriteLine("    <DebugType>full</DebugType>");
         WriteLine("    <PlatformTarget>AnyCPU</PlatformTarget>");
         WriteLine("    <Optimize>true</Optimize>");
         WriteLine("    <OutputPath>bin\\Code Analysis\\</OutputPath>");
         WriteLine("    <DefineConstants>DEBUG;TRACE</DefineConstants>");
         WriteLine("    <DocumentationFile>bin\\Code Analysis\\{0}.{1}.DataAccess.XML</DocumentationFile>", BaseNamespace, ServiceName);
         WriteLine("    <ErrorReport>prompt</ErrorReport>");
         WriteLine("    <WarningLevel>4</WarningLevel>");
         WriteLine("    <TreatWarningsAsErrors>true</TreatWarningsAsErrors>");
         WriteLine("    <CodeAnalysisRuleAssemblies>C:\\Program Files\\Microsoft Visual Studio 8\\Team Tools\\Static Analysis Tools\\FxCop\\rules</CodeAnalysisRuleAssemblies>");
         WriteLine("    <CodeAnalysisUseTypeNameInSuppression>true</CodeAnalysisUseTypeNameInSuppression>");
         WriteLine("    <CodeAnalysisModuleSuppressionsFile>GlobalSuppressions.cs</CodeAnalysisModuleSuppressionsFile>");
         WriteLine("    <ErrorReport>prompt</ErrorReport>");
         WriteLine("    <RunCodeAnalysis>true</RunCodeAnalysis>");
         WriteLine("  </PropertyGroup>");
         WriteLine("  <ItemGroup>");
         WriteLine("    <Reference Include=\"System\" />");
         WriteLine("  </ItemGroup>");
         WriteLine("  <ItemGroup>");
         WriteLine("    <Compile Include=\"Properties\\AssemblyInfo.cs\" />");
         // For ServiceName "Orders" the entry is "IOrdersContract.cs".
         WriteLine("    <Compile Include=\"I{0}Contract.cs\" />", ServiceName);

         // Each table adds six entries named from its singular alias, in table order; for alias
         // "Customer" they run from CustomerSearchEntity.cs to CustomerEntity.cs. Two tables with
         // the same alias would list the same files twice.
         foreach (Table table in Domain.ConnectionInfo.Tables)
         {
            string alias = GetTableSingularAlias(table);
            WriteLine("    <Compile Include=\"{0}SearchEntity.cs\" />", alias);
            WriteLine("    <Compile Include=\"{0}SearchEntitySortBy.cs\" />", alias);
            WriteLine("    <Compile Include=\"{0}SearchEntitySortDirection.cs\" />", alias);
            WriteLine("    <Compile Include=\"{0}InsertEntity.cs\" />", alias);
            WriteLine("    <Compile Include=\"{0}UpdateEntity.cs\" />", alias);
            WriteLine("    <Compile Include=\"{0}Entity.cs\" />", alias);
         }

         WriteLine("  </ItemGroup>");
         WriteLine("  <Import Project=\"$(MSBuildBinPath)\\Microsoft.CSharp.targets\" />");
         // The BeforeBuild and AfterBuild targets are written inside an XML comment, so they have
         // no effect on the build.
         WriteLine("  <!-- To modify your build process, add your task inside one of the targets below and uncomment it. ");
         WriteLine("       Other similar extension points exist, see Microsoft.Common.targets.");
         WriteLine("  <Target Name=\"BeforeBuild\">");
         WriteLine("  </Target>");
         WriteLine("  <Target Name=\"AfterBuild\">");
         WriteLine("  </Target>");
         WriteLine("  -->");
         WriteLine("</Project>");
      }
   }
}
