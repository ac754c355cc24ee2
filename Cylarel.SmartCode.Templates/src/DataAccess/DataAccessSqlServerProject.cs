/*
 * Emits an MSBuild .csproj for a service's SQL Server data access library. It contains shared
 * properties, Debug and Release property groups, five compile entries per table under Commands,
 * and a project reference to the service's DataAccess project. The project's own GUID is a static
 * value that other templates can read. The referenced GUID comes from
 * DataAccessProject.ProjectGuid, so both project files agree when they are generated in the same
 * process.
 */
using System;
using Cylarel.SmartCode.Templates.StoreProcedures.Utils;
using SmartCode.Model;
using SmartCode.Template;

namespace Cylarel.SmartCode.Templates.DataAccess
{
    public class DataAccessSqlServerProject : ProjectTemplateBase
    {
        /// <summary>
        /// Guid.NewGuid runs once when the type initializes, so every project written during one
        /// run carries the same GUID, and each new run of the generator gets a different one.
        /// </summary>
        public static Guid ProjectGuid = Guid.NewGuid();

        /// <summary>
        /// Generates a C# project that represents a data access for SQL Server
        /// </summary>
        public DataAccessSqlServerProject()
        {
            createFile = true;
            description = "Generates a C# project that represents a data access for SQL Server";
            name = "SQL Server Data Access Project";
            IsProjectTemplate = true;
        }

        public override string OutputFileName
        {
            get
            {
                // Without a Domain the file is named "DataAccess.SqlServer.csproj", with no
                // namespace or service prefix.
                if (Domain != null)
                {
                    return string.Format("{0}.{1}.DataAccess.SqlServer.csproj", BaseNamespace, ServiceName);
                }

                return "DataAccess.SqlServer.csproj";
            }
        }

        public override string OutputFolder
        {
            get
            {
                if (Domain != null)
                {
                    return string.Format("{0}.{1}.DataAccess.SqlServer", BaseNamespace, ServiceName);
                }

                return base.OutputFolder;
            }
            set { base.OutputFolder = value; }
        }

        public override void ProduceCode()
        {
            WriteLine("<Project DefaultTargets=\"Build\" xmlns=\"http://schemas.microsoft.com/developer/msbuild/2003\">");
            WriteLine("  <PropertyGroup>");
            WriteLine("    <Configuration Condition=\" '$(Configuration)' == '' \">Debug</Configuration>");
            WriteLine("    <Platform Condition=\" '$(Platform)' == '' \">AnyCPU</Platform>");
            WriteLine("    <ProductVersion>8.0.50727</ProductVersion>");
            WriteLine("    <SchemaVersion>2.0</SchemaVersion>");
            // Guid's default string has no braces, so they are added to match the project file
            // format, giving {xxxxxxxx-xxxx-xxxx-xxxx-xxxxxxxxxxxx}.
            WriteLine("    <ProjectGuid>{0}</ProjectGuid>", "{" + ProjectGuid + "}");
            WriteLine("    <OutputType>Library</OutputType>");
            WriteLine("    <AppDesignerFolder>Properties</AppDesignerFolder>");
            // The root namespace and assembly name match the output folder and file name. The
            // DocumentationFile at 292 repeats the same name.
            WriteLine("    <RootNamespace>{0}.{1}.DataAccess.SqlServer</RootNamespace>", BaseNamespace, ServiceName);
            WriteLine("    <AssemblyName>{0}.{1}.DataAccess.SqlServer</AssemblyName>", BaseNamespace, ServiceName);
            WriteLine("  </PropertyGroup>");
            WriteLine("  <PropertyGroup Condition=\" '$(Configuration)|$(Platform)' == 'Debug|AnyCPU' \">");
            WriteLine("    <DebugSymbols>true</DebugSymbols>");
            WriteLine("    <DebugType>full</DebugType>");
            WriteLine("    <Optimize>false</Optimize>");
            WriteLine("    <OutputPath>bin\\Debug\\</OutputPath>");
            WriteLine("    <DefineConstants>DEBUG;TRACE</DefineConstants>");
            WriteLine("    <ErrorReport>prompt</ErrorReport>");
            WriteLine("    <WarningLevel>4</WarningLevel>");
            WriteLine("    <DocumentationFile>bin\\Debug\\{0}.{1}.DataAccess.SqlServer.XML</DocumentationFile>", BaseNamespace, ServiceName);
            WriteLine("  </PropertyGroup>");
            WriteLine("  <PropertyGroup Condition=\" '$(Configuration)|$(Platform)' == 'Release|AnyCPU' \">");
            WriteLine("    <DebugType>pdbonly</DebugType>");
            WriteLine("    <Optimize>true</Optimize>");
            WriteLine("    <OutputPath>bin\\Release\\</OutputPath>");
            WriteLine("    <DefineConstants>TRACE</DefineConstants>");
            WriteLine("    <ErrorReport>prompt</ErrorReport>");
            WriteLine("    <WarningLevel>4</WarningLevel>");
            WriteLine("  </PropertyGroup>");
            WriteLine("  <ItemGroup>");
            WriteLine("    <Reference Include=\"System\" />");
            WriteLine("    <Reference Include=\"System.configuration\" />");
            WriteLine("    <Reference Include=\"System.Data\" />");
            WriteLine("  </ItemGroup>");
            WriteLine("  <ItemGroup>");
            WriteLine("    <Compile Include=\"Properties\\AssemblyInfo.cs\" />");
            WriteLine("    <Compile Include=\"{0}DataAgent.cs\" />", ServiceName);
            // ProduceCode reads Domain without a null check, so it requires a Domain. Every table
            // in the connection is listed without a filter.
            foreach (Table table in Domain.ConnectionInfo.Tables)
            {
                // Each table adds five files named with its plural alias, e.g. "Orders" gives
                // Commands\OrdersDeleteDAC.cs through Commands\OrdersUpdateDAC.cs. The build needs
                // all five files to exist for every table.
                string tableAlias = GetTablePluralAlias(table);
                WriteLine("    <Compile Include=\"Commands\\{0}DeleteDAC.cs\" />", tableAlias);
                WriteLine("    <Compile Include=\"Commands\\{0}InsertDAC.cs\" />", tableAlias);
                WriteLine("    <Compile Include=\"Commands\\{0}SearchDAC.cs\" />", tableAlias);
                WriteLine("    <Compile Include=\"Commands\\{0}SelectDAC.cs\" />", tableAlias);
                WriteLine("    <Compile Include=\"Commands\\{0}UpdateDAC.cs\" />", tableAlias);
            }
            WriteLine("  </ItemGroup>");
            WriteLine("  <ItemGroup>");
            // The relative path expects the DataAccess project in a sibling folder named the same
            // way, e.g. BaseNamespace "Shop" and ServiceName "Orders" give
            // ..\Shop.Orders.DataAccess\Shop.Orders.DataAccess.csproj.
            WriteLine("    <ProjectReference Include=\"..\\{0}.{1}.DataAccess\\{0}.{1}.DataAccess.csproj\">", BaseNamespace, ServiceName);
            WriteLine("      <Project>{0}</Project>", "{" + DataAccessContracts.DataAccessProject.ProjectGuid + "}");
            WriteLine("      <Name>{0}.{1}.DataAccess</Name>", BaseNamespace, ServiceName);
            WriteLine("    </ProjectReference>");
            WriteLine("  </ItemGroup>");
            // The imported C# targets supply the Build target named in DefaultTargets.
            WriteLine("  <Import Project=\"$(MSBuildBinPath)\\Microsoft.CSharp.targets\" />");
            // The BeforeBuild and AfterBuild targets are written inside an XML comment, so MSBuild
            // ignores them.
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
