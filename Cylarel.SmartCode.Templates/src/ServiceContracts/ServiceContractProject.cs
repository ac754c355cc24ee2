/*
 * Writes an MSBuild C# project file for a service contract library, one line at a time, through
 * the inherited WriteLine calls in ProduceCode. The file and folder names come from OutputFileName
 * and OutputFolder. When a Domain is set, both combine BaseNamespace and ServiceName; otherwise
 * they fall back to a fixed file name and the inherited folder. ProduceCode walks every table in
 * the domain's connection info and adds Compile items for each, and each item must name a file
 * that exists beside the project when it is built. The project GUID is a static field created once
 * per process and shared by all instances.
 */
using System;

namespace Cylarel.SmartCode.Templates.ServiceContracts
{
    /// <summary>
    /// The <see cref="ServiceContractProject"/> class represents the Service Contract Project template.
    /// </summary>
    public class ServiceContractProject : ProjectTemplateBase
    {
        #region Declarations

        /// <summary>
        /// Represents a project guid
        /// </summary>
        public static Guid ProjectGuid = Guid.NewGuid();
        #endregion

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="ServiceContractProject"/> class.
        /// </summary>
        public ServiceContractProject()
        {
            createFile = true;

            description = "Generates a C# project that represents a service contract";
            name = "Service Contract Project";

            // The constructor marks every instance as a project template; these members are
            // inherited from ProjectTemplateBase.
            IsProjectTemplate = true;
        }
        #endregion

    #region Properties
        /// <summary>
        /// Gets the name of the file. Can include the path to the file.
        /// </summary>
        /// <value>The name of the file.</value>
        public override string OutputFileName
        {
            get
            {
                // With a domain, a BaseNamespace of "Acme" and a ServiceName of "Orders" give
                // "Acme.Orders.csproj"; without a domain the fixed name below is returned.
                if (Domain != null)
                {
                    return String.Format("{0}.{1}.csproj", BaseNamespace, ServiceName);
                }

                return "ServiceContract.csproj";
            }
        }

        /// <summary>
        /// Gets or sets the output folder for the output file.
        /// </summary>
        /// <value>The output folder.</value>
        public override string OutputFolder
        {
            get
            {
                // This uses the same naming as the file name without the extension, so "Acme" and
                // "Orders" put the project in a folder "Acme.Orders". A value given to the setter
                // is only returned when Domain is null.
                if (Domain != null)
                {
                    return String.Format("{0}.{1}", BaseNamespace, ServiceName);
                }

                return base.OutputFolder;
            }
            set
            {
                base.OutputFolder = value;
            }
        }

        #endregion

        #region Template generation

        /// <summary>
        /// Generates the text that will be written to the output file.
        /// </summary>
        public override void ProduceCode()
        {
            // The XML is built only by sequential WriteLine calls, so the order of these calls is
            // the order of the elements in the file. The extra arguments fill the {0} and {1}
            // placeholders.
            WriteLine("<Project DefaultTargets=\"Build\" xmlns=\"http://schemas.microsoft.com/developer/msbuild/2003\">");
            WriteLine("  <PropertyGroup>");
            WriteLine("    <Configuration Condition=\" '$(Configuration)' == '' \">Debug</Configuration>");
            WriteLine("    <Platform Condition=\" '$(Platform)' == '' \">AnyCPU</Platform>");
            WriteLine("    <ProductVersion>8.0.50727</ProductVersion>");
            WriteLine("    <SchemaVersion>2.0</SchemaVersion>");
            // The braces are added around the static GUID here rather than in the format string,
            // where literal braces would be read as placeholders. Because the field is static,
            // every project written in one process run gets the same GUID.
            WriteLine("    <ProjectGuid>{0}</ProjectGuid>", "{" + ProjectGuid + "}");
            WriteLine("    <OutputType>Library</OutputType>");
            WriteLine("    <AppDesignerFolder>Properties</AppDesignerFolder>");
            // RootNamespace, AssemblyName, the key file and the documentation files all reuse
            // BaseNamespace.ServiceName, matching OutputFileName and OutputFolder when a Domain is
            // set.
            WriteLine("    <RootNamespace>{0}.{1}</RootNamespace>", BaseNamespace, ServiceName);
            WriteLine("    <AssemblyName>{0}.{1}</AssemblyName>", BaseNamespace, ServiceName);
            WriteLine("    <SccProjectName></SccProjectName>");
            WriteLine("    <SccLocalPath></SccLocalPath>");
            WriteLine("    <SccAuxPath></SccAuxPath>");
            WriteLine("    <SccProvider></SccProvider>");
            // Signing is on, so the build expects a key file named BaseNamespace.ServiceName.snk
            // next to the project; this template does not write that file.
            WriteLine("    <SignAssembly>true</SignAssembly>");
            WriteLine("    <AssemblyOriginatorKeyFile>{0}.{1}.snk</AssemblyOriginatorKeyFile>", BaseNamespace, ServiceName);
            WriteLine("  </PropertyGroup>");
            WriteLine("  <PropertyGroup Condition=\" '$(Configuration)|$(Platform)' == 'Debug|AnyCPU' \">");
            WriteLine("    <DebugSymbols>true</DebugSymbols>");
            WriteLine("    <DebugType>full</DebugType>");
            WriteLine("    <Optimize>false</Optimize>");
            WriteLine("    <OutputPath>bin\\Debug\\</OutputPath>");
            WriteLine("    <DefineConstants>DEBUG;TRACE</DefineConstants>");
            WriteLine("    <ErrorReport>prompt</ErrorReport>");
            WriteLine("    <WarningLevel>4</WarningLevel>");
            // Warnings fail the build in all three configurations, and the Debug and Code Analysis
            // configurations also emit an XML documentation file.
            WriteLine("    <TreatWarningsAsErrors>true</TreatWarningsAsErrors>");
            WriteLine("    <DocumentationFile>bin\\Debug\\{0}.{1}.XML</DocumentationFile>", BaseNamespace, ServiceName);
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
            // The third configuration turns on code analysis and names GlobalSuppressions.cs as
            // its module suppressions file.
            WriteLine("  <PropertyGroup Condition=\" '$(Configuration)|$(Platform)' == 'Code Analysis|AnyCPU' \">");
            WriteLine("    <DebugSymbols>true</DebugSymbols>");
            WriteLine("    <DebugType>full</DebugType>");
            WriteLine("    <PlatformTarget>AnyCPU</PlatformTarget>");
            WriteLine("    <Optimize>true</Optimize>");
            WriteLine("    <OutputPath>bin\\Code Analysis\\</OutputPath>");
            WriteLine("    <DefineConstants>DEBUG;TRACE</DefineConstants>");
            WriteLine("    <DocumentationFile>bin\\Code Analysis\\{0}.{1}.XML</DocumentationFile>", BaseNamespace, ServiceName);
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
            WriteLine("    <Reference Include=\"System.Data\" />");
            WriteLine("    <Reference Include=\"System.Runtime.Serialization\" />");
            WriteLine("    <Reference Include=\"System.ServiceModel\" />");
            WriteLine("    <Reference Include=\"System.Web.Services\" />");
            WriteLine("    <Reference Include=\"System.Xml\" />");
            WriteLine("  </ItemGroup>");

            WriteLine("  <ItemGroup>");
            WriteLine("    <Compile Include=\"Properties\\AssemblyInfo.cs\" />");
            // The service interface file is named after the service; for a ServiceName of "Orders"
            // this is IOrdersService.cs.
            WriteLine("    <Compile Include=\"I{0}Service.cs\" />", ServiceName);

            // Each table adds one entity file plus request, search and sort files, all keyed on
            // the table's singular alias. For example, the alias "Customer" yields Customer.cs,
            // CustomerUpdateRequest.cs, CustomerSearchRequest.cs, CustomerSearchRequestSortBy.cs
            // and CustomerSearchRequestSortDirection.cs.
            foreach (global::SmartCode.Model.Table table in Domain.ConnectionInfo.Tables)
            {
                string singularAlias = GetTableSingularAlias(table);

                WriteLine("    <Compile Include=\"{0}.cs\" />", singularAlias);

                // Only the create request is conditional: it is listed just when
                // DataContractCreateRequest.IsIncluded accepts the table, while the update, search
                // and sort files are listed for every table.
                if (DataContractCreateRequest.IsIncluded(table))
                {
                    WriteLine("    <Compile Include=\"{0}CreateRequest.cs\" />", singularAlias);
                }
                WriteLine("    <Compile Include=\"{0}UpdateRequest.cs\" />", singularAlias);
                WriteLine("    <Compile Include=\"{0}SearchRequest.cs\" />", singularAlias);
                WriteLine("    <Compile Include=\"{0}SearchRequestSortBy.cs\" />", singularAlias);
                WriteLine("    <Compile Include=\"{0}SearchRequestSortDirection.cs\" />", singularAlias);
            }

            WriteLine("  </ItemGroup>");
            WriteLine("  <ItemGroup>");
            // The common services project is referenced by a relative path one folder up and is
            // named from BaseNamespace alone. Its Project element carries a fixed GUID rather than
            // one taken from the referenced project.
            WriteLine("    <ProjectReference Include=\"..\\{0}.Services.Common\\{0}.Services.Common.csproj\">", BaseNamespace);
            WriteLine("      <Project>{0}</Project>", "{2744B577-A1F0-4305-99C2-16B37154279F}");
            WriteLine("      <Name>{0}.Services.Common</Name>", BaseNamespace);
            WriteLine("    </ProjectReference>");
            WriteLine("  </ItemGroup>");
            WriteLine("  <Import Project=\"$(MSBuildBinPath)\\Microsoft.CSharp.targets\" />");
            // The BeforeBuild and AfterBuild targets are written inside an XML comment, so they
            // have no effect on the build until they are uncommented.
            WriteLine("  <!-- To modify your build process, add your task inside one of the targets below and uncomment it. ");
            WriteLine("       Other similar extension points exist, see Microsoft.Common.targets.");
            WriteLine("  <Target Name=\"BeforeBuild\">");
            WriteLine("  </Target>");
            WriteLine("  <Target Name=\"AfterBuild\">");
            WriteLine("  </Target>");
            WriteLine("  -->");
            WriteLine("</Project>");
        }

        #endregion
    }
}
