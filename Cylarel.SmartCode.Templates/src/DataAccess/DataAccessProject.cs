/*
 * Generates the text of an MSBuild C# class library project (.csproj) for a service's data access
 * assembly. The constructor marks the template as a project template that creates a file. The two
 * properties derive the file and folder names from BaseNamespace and ServiceName. ProduceCode
 * writes the XML line by line, adding a fixed set of Compile entries for each table in the
 * domain's connection.
 */
using System;

namespace Cylarel.SmartCode.Templates.DataAccess
{
    public class DataAccessProject : ProjectTemplateBase
    {
        /// <summary>
        /// Created once when the type is initialized and shared by every instance, so all projects
        /// generated in one process get the same GUID; a new run gets a different one.
        /// </summary>
        public static Guid ProjectGuid = Guid.NewGuid();

        public DataAccessProject()
        {
            createFile = true;
            description = "Generates a C# project that represents a data access";
            name = "Data Access Project";
            this.IsProjectTemplate = true;
        }

        public override string OutputFileName
        {
            get
            {
                // With a Domain, BaseNamespace "Acme" and ServiceName "Orders" give
                // "Acme.Orders.DataAccess.csproj"; without one, the fixed name "DataAccess.csproj"
                // is used.
                if (this.Domain != null)
                {
                    return String.Format("{0}.{1}.DataAccess.csproj", this.BaseNamespace, this.ServiceName);
                }

                return "DataAccess.csproj";
            }
        }

        public override string OutputFolder
        {
            get
            {
                if (this.Domain != null)
                {
                    return String.Format("{0}.{1}.DataAccess", this.BaseNamespace, this.ServiceName);
                }

                // The setter stores into the base, but while Domain is set the getter ignores that
                // stored value and returns the derived folder name.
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
            // The GUID is wrapped in braces by hand because Guid.ToString() with no format
            // argument returns it without braces.
            this.WriteLine("    <ProjectGuid>{0}</ProjectGuid>", "{" + ProjectGuid.ToString() + "}");
            WriteLine("    <OutputType>Library</OutputType>");
            WriteLine("    <AppDesignerFolder>Properties</AppDesignerFolder>");
            // RootNamespace and AssemblyName repeat the same
            // "{BaseNamespace}.{ServiceName}.DataAccess" pattern that OutputFolder returns when a
            // Domain is set.
            this.WriteLine("    <RootNamespace>{0}.{1}.DataAccess</RootNamespace>", BaseNamespace, ServiceName);
            this.WriteLine("    <AssemblyName>{0}.{1}.DataAccess</AssemblyName>", BaseNamespace, ServiceName);
            WriteLine("  </PropertyGroup>");
            WriteLine("  <PropertyGroup Condition=\" '$(Configuration)|$(Platform)' == 'Debug|AnyCPU' \">");
            WriteLine("    <DebugSymbols>true</DebugSymbols>");
            WriteLine("    <DebugType>full</DebugType>");
            WriteLine("    <Optimize>false</Optimize>");
            WriteLine("    <OutputPath>bin\\Debug\\</OutputPath>");
            WriteLine("    <DefineConstants>DEBUG;TRACE</DefineConstants>");
            WriteLine("    <ErrorReport>prompt</ErrorReport>");
            WriteLine("    <WarningLevel>4</WarningLevel>");
            // Only the Debug configuration emits an XML documentation file.
            this.WriteLine("    <DocumentationFile>bin\\Debug\\{0}.{1}.DataAccess.XML</DocumentationFile>", BaseNamespace, ServiceName);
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
            WriteLine("  </ItemGroup>");
            WriteLine("  <ItemGroup>");
            WriteLine("    <Compile Include=\"Properties\\AssemblyInfo.cs\" />");
            // The contract file name comes from ServiceName, e.g. "Orders" gives
            // "IOrdersContract.cs".
            WriteLine("    <Compile Include=\"I{0}Contract.cs\" />", this.ServiceName);

            // Unlike the properties, this loop has no null check on Domain, so ProduceCode needs
            // Domain and its ConnectionInfo to be set.
            foreach (global::SmartCode.Model.Table table in this.Domain.ConnectionInfo.Tables)
            {
                // Each table adds six Compile entries under Documents, named from its singular
                // alias; an alias of "Customer" yields CustomerSearchEntity.cs through
                // CustomerEntity.cs.
                string singularAlias = ProjectTemplateBase.GetTableSingularAlias(table);

                WriteLine("    <Compile Include=\"Documents\\{0}SearchEntity.cs\" />", singularAlias);
                WriteLine("    <Compile Include=\"Documents\\{0}SearchEntitySortBy.cs\" />", singularAlias);
                WriteLine("    <Compile Include=\"Documents\\{0}SearchEntitySortDirection.cs\" />", singularAlias);
                WriteLine("    <Compile Include=\"Documents\\{0}InsertEntity.cs\" />", singularAlias);
                WriteLine("    <Compile Include=\"Documents\\{0}UpdateEntity.cs\" />", singularAlias);
                WriteLine("    <Compile Include=\"Documents\\{0}Entity.cs\" />", singularAlias);
            }

            WriteLine("  </ItemGroup>");
            WriteLine("  <Import Project=\"$(MSBuildBinPath)\\Microsoft.CSharp.targets\" />");
            // This block sits inside an XML comment in the output, so the BeforeBuild and
            // AfterBuild targets have no effect on the build.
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
