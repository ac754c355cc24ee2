/*
 * Emits the MSBuild project file for a generated service implementation assembly, writing the XML
 * one line at a time through the inherited WriteLine. The constructor sets the inherited template
 * flags. OutputFileName and OutputFolder build matching names from BaseNamespace and ServiceName
 * whenever Domain is set, so the .csproj lands in a folder with the same stem. ProduceCode walks
 * Domain.ConnectionInfo.Tables twice: first to list each table's workflow and converter sources,
 * then to list each workflow's .rules resource. Both loops use the same aliases and order, so the
 * resources nest under the sources. The static ProjectGuid is created once, when the type is
 * initialized, and every ProduceCode call in that process writes that same value.
 */
using Cylarel.SmartCode.Templates.ServiceImplementation.BusinessWorkflows;

using System;
using SmartCode.Model;

namespace Cylarel.SmartCode.Templates.ServiceImplementation
{
    /// <summary>
    /// Represents a code template that will produce a Service Implementation project
    /// </summary>
    public class ServiceImplementationProject : ProjectTemplateBase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ServiceImplementationProject"/> class.
        /// </summary>
        public ServiceImplementationProject()
        {
            // createFile, description, name and IsProjectTemplate are inherited members; they are
            // set in the constructor so they already hold before any property or ProduceCode is
            // read.
            createFile = true;

            this.description = "Generates a C# project that represents a service implementation";
            this.name = "Service Implementation Project";

            IsProjectTemplate = true;
        }

        #region Properties

        /// <summary>
        /// Gets the output file name
        /// </summary>
        public override string OutputFileName
        {
            get
            {
                // With BaseNamespace "Acme" and ServiceName "Orders" this returns
                // "Acme.Orders.Service.csproj", the same stem that OutputFolder, RootNamespace and
                // AssemblyName use.
                if (this.Domain != null)
                {
                    return string.Format("{0}.{1}.Service.csproj", BaseNamespace, ServiceName);
                }

                // Without a Domain there is no namespace or service name to build from, so a fixed
                // generic name is returned instead.
                return "ServiceImplementation.csproj";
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
                // The folder stem matches OutputFileName, so for "Acme" and "Orders" the project
                // is written as Acme.Orders.Service\Acme.Orders.Service.csproj.
                if (this.Domain != null)
                {
                    return string.Format("{0}.{1}.Service", BaseNamespace, ServiceName);
                }

                // Only without a Domain does the getter fall back to the stored base value; once
                // Domain is set, anything assigned through the setter is ignored by this getter.
                return base.OutputFolder;
            }
            set { base.OutputFolder = value; }
        }

        #endregion

        /// <summary>
        /// Generates the code for the template.
        /// </summary>
        public override void ProduceCode()
        {
            // Unlike the two properties, this method reads this.Domain.ConnectionInfo.Tables
            // without a null check, so Domain must be set before it runs.
            WriteLine("<Project DefaultTargets=\"Build\" xmlns=\"http://schemas.microsoft.com/developer/msbuild/2003\">");
            WriteLine("  <PropertyGroup>");
            WriteLine("    <Configuration Condition=\" '$(Configuration)' == '' \">Debug</Configuration>");
            WriteLine("    <Platform Condition=\" '$(Platform)' == '' \">AnyCPU</Platform>");
            WriteLine("    <ProductVersion>8.0.50727</ProductVersion>");
            WriteLine("    <SchemaVersion>2.0</SchemaVersion>");

            // The Guid is formatted without braces, so they are added here to give the braced form
            // MSBuild uses for ProjectGuid.
            WriteLine("    <ProjectGuid>{0}</ProjectGuid>", "{" + ProjectGuid + "}");

            WriteLine("    <OutputType>Library</OutputType>");
            WriteLine("    <AppDesignerFolder>Properties</AppDesignerFolder>");
            // RootNamespace, AssemblyName, the key file and the documentation file all share the
            // BaseNamespace.ServiceName.Service stem; changing one without the others makes the
            // output names diverge.
            WriteLine("    <RootNamespace>{0}.{1}.Service</RootNamespace>", BaseNamespace, ServiceName);
            WriteLine("    <AssemblyName>{0}.{1}.Service</AssemblyName>", BaseNamespace, ServiceName);
            WriteLine("    <ProjectTypeGuids>{14822709-B5A1-4724-98CA-57A101D1B079};{FAE04EC0-301F-11D3-BF4B-00C04F79EFBC}</ProjectTypeGuids>");
            WriteLine("    <SccProjectName></SccProjectName>");
            WriteLine("    <SccLocalPath></SccLocalPath>");
            WriteLine("    <SccAuxPath></SccAuxPath>");
            WriteLine("    <SccProvider></SccProvider>");
            // Signing is on, and the key file path is relative, so the build expects a .snk named
            // after the assembly in the project folder.
            WriteLine("    <SignAssembly>true</SignAssembly>");
            WriteLine("    <AssemblyOriginatorKeyFile>{0}.{1}.Service.snk</AssemblyOriginatorKeyFile>", BaseNamespace, ServiceName);
            WriteLine("  </PropertyGroup>");

            # region Debug

            // All three configurations set TreatWarningsAsErrors. Debug also writes an XML
            // documentation file, so any public member in the generated code that lacks a doc
            // comment raises a warning and fails the Debug build.
            WriteLine("  <PropertyGroup Condition=\" '$(Configuration)|$(Platform)' == 'Debug|AnyCPU' \">");
            WriteLine("    <DebugSymbols>true</DebugSymbols>");
            WriteLine("    <DebugType>full</DebugType>");
            WriteLine("    <Optimize>false</Optimize>");
            WriteLine("    <OutputPath>bin\\Debug\\</OutputPath>");
            WriteLine("    <DefineConstants>DEBUG;TRACE</DefineConstants>");
            WriteLine("    <ErrorReport>prompt</ErrorReport>");
            WriteLine("    <WarningLevel>4</WarningLevel>");
            WriteLine("    <TreatWarningsAsErrors>true</TreatWarningsAsErrors>");
            WriteLine("    <DocumentationFile>bin\\Debug\\{0}.{1}.Service.XML</DocumentationFile>", BaseNamespace, ServiceName);
            WriteLine("  </PropertyGroup>");

            #endregion

            #region Release

            // Release writes no DocumentationFile, so missing doc comments do not fail this
            // configuration the way they do in Debug and Code Analysis.
            WriteLine("  <PropertyGroup Condition=\" '$(Configuration)|$(Platform)' == 'Release|AnyCPU' \">");
            WriteLine("    <DebugType>pdbonly</DebugType>");
            WriteLine("    <Optimize>true</Optimize>");
            WriteLine("    <OutputPath>bin\\Release\\</OutputPath>");
            WriteLine("    <DefineConstants>TRACE</DefineConstants>");
            WriteLine("    <ErrorReport>prompt</ErrorReport>");
            WriteLine("    <WarningLevel>4</WarningLevel>");
            WriteLine("    <TreatWarningsAsErrors>true</TreatWarningsAsErrors>");
            WriteLine("  </PropertyGroup>");

            #endregion

            #region Code Analysis

            // A third configuration named "Code Analysis" builds optimized with full symbols and
            // turns on RunCodeAnalysis; it is chosen by the Configuration|Platform condition like
            // the other two.
            WriteLine("  <PropertyGroup Condition=\" '$(Configuration)|$(Platform)' == 'Code Analysis|AnyCPU' \">");
            WriteLine("    <DebugSymbols>true</DebugSymbols>");
            WriteLine("    <DebugType>full</DebugType>");
            WriteLine("    <PlatformTarget>AnyCPU</PlatformTarget>");
            WriteLine("    <Optimize>true</Optimize>");
            WriteLine("    <OutputPath>bin\\Code Analysis\\</OutputPath>");
            WriteLine("    <DefineConstants>DEBUG;TRACE</DefineConstants>");
            WriteLine("    <DocumentationFile>bin\\Code Analysis\\{0}.{1}.Service.XML</DocumentationFile>", BaseNamespace, ServiceName);
            WriteLine("    <ErrorReport>prompt</ErrorReport>");
            WriteLine("    <WarningLevel>4</WarningLevel>");
            WriteLine("    <TreatWarningsAsErrors>true</TreatWarningsAsErrors>");
            WriteLine("    <CodeAnalysisRuleAssemblies>C:\\Program Files\\Microsoft Visual Studio 8\\Team Tools\\Static Analysis Tools\\FxCop\\rules</CodeAnalysisRuleAssemblies>");
            WriteLine("    <CodeAnalysisUseTypeNameInSuppression>true</CodeAnalysisUseTypeNameInSuppression>");
            WriteLine("    <CodeAnalysisModuleSuppressionsFile>GlobalSuppressions.cs</CodeAnalysisModuleSuppressionsFile>");
            WriteLine("    <ErrorReport>prompt</ErrorReport>");
            WriteLine("    <RunCodeAnalysis>true</RunCodeAnalysis>");
            WriteLine("  </PropertyGroup>");

            #endregion

            // These framework assemblies cover the workflow, ServiceModel, configuration, data and
            // XML types the listed sources compile against; each reference is written
            // unconditionally.
            WriteLine("  <ItemGroup>");
            WriteLine("    <Reference Include=\"System\" />");
            WriteLine("    <Reference Include=\"System.configuration\" />");
            WriteLine("    <Reference Include=\"System.Data\" />");
            WriteLine("    <Reference Include=\"System.Drawing\" />");
            WriteLine("    <Reference Include=\"System.Drawing.Design\" />");
            WriteLine("    <Reference Include=\"System.Workflow.Activities\" />");
            WriteLine("    <Reference Include=\"System.Workflow.ComponentModel\" />");
            WriteLine("    <Reference Include=\"System.Workflow.Runtime\" />");
            WriteLine("    <Reference Include=\"System.ServiceModel\" />");
            WriteLine("    <Reference Include=\"System.Xml\" />");
            WriteLine("  </ItemGroup>");

            // The fixed sources are listed before the per-table items. The implementation file is
            // named from ServiceName, so "Orders" gives OrdersImplementation.cs.
            WriteLine("  <ItemGroup>");
            WriteLine("    <Compile Include=\"Properties\\AssemblyInfo.cs\" />");
            WriteLine("    <Compile Include=\"{0}Implementation.cs\" />", ServiceName);
            WriteLine("    <Compile Include=\"BusinessHandler.cs\" />");
            WriteLine("    <Compile Include=\"DataAccessHandler.cs\" />");

            #region Business Workflows

            // For each table five workflows are listed. Search takes the plural alias and the rest
            // take the singular: with aliases "Customer"/"Customers" this gives
            // CreateCustomerWorkflow.cs but SearchCustomersWorkflow.cs. Each .cs is marked as a
            // Component, and its .Designer.cs is DependentUpon it so the IDE nests the pair.
            foreach (Table table in this.Domain.ConnectionInfo.Tables)
            {
                string singularName = GetTableSingularAlias(table);
                string pluralName = GetTablePluralAlias(table);

                WriteLine("    <Compile Include=\"BusinessWorkflows\\Create{0}Workflow.cs\">", singularName);
                WriteLine("      <SubType>Component</SubType>");
                WriteLine("    </Compile>");
                WriteLine("    <Compile Include=\"BusinessWorkflows\\Create{0}Workflow.Designer.cs\">", singularName);
                WriteLine("      <DependentUpon>Create{0}Workflow.cs</DependentUpon>", singularName);
                WriteLine("    </Compile>");

                WriteLine("    <Compile Include=\"BusinessWorkflows\\Get{0}Workflow.cs\">", singularName);
                WriteLine("      <SubType>Component</SubType>");
                WriteLine("    </Compile>");
                WriteLine("    <Compile Include=\"BusinessWorkflows\\Get{0}Workflow.Designer.cs\">", singularName);
                WriteLine("      <DependentUpon>Get{0}Workflow.cs</DependentUpon>", singularName);
                WriteLine("    </Compile>");

                WriteLine("    <Compile Include=\"BusinessWorkflows\\Search{0}Workflow.cs\">", pluralName);
                WriteLine("      <SubType>Component</SubType>");
                WriteLine("    </Compile>");
                WriteLine("    <Compile Include=\"BusinessWorkflows\\Search{0}Workflow.Designer.cs\">", pluralName);
                WriteLine("      <DependentUpon>Search{0}Workflow.cs</DependentUpon>", pluralName);
                WriteLine("    </Compile>");

                WriteLine("    <Compile Include=\"BusinessWorkflows\\Update{0}Workflow.cs\">", singularName);
                WriteLine("      <SubType>Component</SubType>");
                WriteLine("    </Compile>");
                WriteLine("    <Compile Include=\"BusinessWorkflows\\Update{0}Workflow.Designer.cs\">", singularName);
                WriteLine("      <DependentUpon>Update{0}Workflow.cs</DependentUpon>", singularName);
                WriteLine("    </Compile>");

                WriteLine("    <Compile Include=\"BusinessWorkflows\\Remove{0}Workflow.cs\">", singularName);
                WriteLine("      <SubType>Component</SubType>");
                WriteLine("    </Compile>");
                WriteLine("    <Compile Include=\"BusinessWorkflows\\Remove{0}Workflow.Designer.cs\">", singularName);
                WriteLine("      <DependentUpon>Remove{0}Workflow.cs</DependentUpon>", singularName);
                WriteLine("    </Compile>");

                // The entity, search and update converters are listed for every table. The insert
                // converter is listed only when DocumentInsertEntityConverter.IsIncluded returns
                // true for that table, so tables vary in the number of converter items.
                WriteLine("    <Compile Include=\"Converters\\{0}EntityConverter.cs\" />", singularName);
                WriteLine("    <Compile Include=\"Converters\\{0}SearchEntityConverter.cs\" />", singularName);

                if (Converters.DocumentInsertEntityConverter.IsIncluded(table))
                {
                    WriteLine("    <Compile Include=\"Converters\\{0}InsertEntityConverter.cs\" />", singularName);
                }

                WriteLine("    <Compile Include=\"Converters\\{0}UpdateEntityConverter.cs\" />", singularName);
            }

            #endregion

            // This closes the single compile group only after every table has been added, so all
            // generated sources share one ItemGroup.
            WriteLine("  </ItemGroup>");

            WriteLine("  <ItemGroup>");

            // The framework workflow project, the Common project and the Services.Common project
            // are referenced with GUIDs fixed in this template.
            WriteLine("    <ProjectReference Include=\"..\\Cylarel.Framework.Workflow\\Cylarel.Framework.Workflow.csproj\">");
            WriteLine("      <Project>{8A36C614-21A2-4F8E-9383-1273A435C53D}</Project>");
            WriteLine("      <Name>Cylarel.Framework.Workflow</Name>");
            WriteLine("    </ProjectReference>");

            WriteLine("    <ProjectReference Include=\"..\\{0}.Common\\{0}.Common.csproj\">", BaseNamespace);
            WriteLine("      <Project>{431A1CA5-C992-4ACD-96B7-3DA6241CD76F}</Project>");
            WriteLine("      <Name>{0}.Common</Name>", BaseNamespace);
            WriteLine("    </ProjectReference>");

            WriteLine("    <ProjectReference Include=\"..\\{0}.{1}.DataAccess\\{0}.{1}.DataAccess.csproj\">", BaseNamespace, ServiceName);
            // The DataAccess, SqlServer and service contract references do not hard-code their
            // GUIDs; each one reads the ProjectGuid member of the matching template class, so the
            // reference follows whatever value that class holds.
            WriteLine("      <Project>{0}</Project>", "{" + Templates.DataAccessContracts.DataAccessProject.ProjectGuid + "}");
            WriteLine("      <Name>{0}.{1}.DataAccess</Name>", BaseNamespace, ServiceName);
            WriteLine("    </ProjectReference>");

            WriteLine("    <ProjectReference Include=\"..\\{0}.{1}.DataAccess.SqlServer\\{0}.{1}.DataAccess.SqlServer.csproj\">", BaseNamespace, ServiceName);
            WriteLine("      <Project>{0}</Project>", "{" + Templates.DataAccess.SqlServer.DataAccessSqlServerProject.ProjectGuid + "}");
            WriteLine("      <Name>{0}.{1}.DataAccess.SqlServer</Name>", BaseNamespace, ServiceName);
            WriteLine("    </ProjectReference>");

            WriteLine("    <ProjectReference Include=\"..\\{0}.{1}\\{0}.{1}.csproj\">", BaseNamespace, ServiceName);
            WriteLine("      <Project>{0}</Project>", "{" + Templates.ServiceContracts.ServiceContractProject.ProjectGuid + "}");
            WriteLine("      <Name>{0}.{1}</Name>", BaseNamespace, ServiceName);
            WriteLine("    </ProjectReference>");

            WriteLine("    <ProjectReference Include=\"..\\{0}.Services.Common\\{0}.Services.Common.csproj\">", BaseNamespace, ServiceName);
            WriteLine("      <Project>{2744B577-A1F0-4305-99C2-16B37154279F}</Project>");
            WriteLine("      <Name>{0}.Services.Common</Name>", BaseNamespace, ServiceName);
            WriteLine("    </ProjectReference>");

            WriteLine("  </ItemGroup>");

            #region Embedded Resources

            // This second pass must visit the tables with the same aliases as the compile loop.
            // Each .rules file names its workflow .cs in DependentUpon, so a mismatch here, such
            // as a singular alias for Search, would point at a file the compile group never
            // listed.
            WriteLine("  <ItemGroup>");

            foreach (Table table in this.Domain.ConnectionInfo.Tables)
            {
                string singularName = GetTableSingularAlias(table);
                string pluralName = GetTablePluralAlias(table);

                // "Customer" gives BusinessWorkflows\CreateCustomerWorkflow.rules, nested under
                // CreateCustomerWorkflow.cs from the compile group.
                WriteLine("    <EmbeddedResource Include=\"BusinessWorkflows\\Create{0}Workflow.rules\">", singularName);
                WriteLine("      <DependentUpon>Create{0}Workflow.cs</DependentUpon>", singularName);
                WriteLine("    </EmbeddedResource>");
                WriteLine("    <EmbeddedResource Include=\"BusinessWorkflows\\Get{0}Workflow.rules\">", singularName);
                WriteLine("      <DependentUpon>Get{0}Workflow.cs</DependentUpon>", singularName);
                WriteLine("    </EmbeddedResource>");
                // Search again uses the plural alias, as in the compile loop, so "Customers"
                // yields SearchCustomersWorkflow.rules under SearchCustomersWorkflow.cs.
                WriteLine("    <EmbeddedResource Include=\"BusinessWorkflows\\Search{0}Workflow.rules\">", pluralName);
                WriteLine("      <DependentUpon>Search{0}Workflow.cs</DependentUpon>", pluralName);
                WriteLine("    </EmbeddedResource>");
                WriteLine("    <EmbeddedResource Include=\"BusinessWorkflows\\Update{0}Workflow.rules\">", singularName);
                WriteLine("      <DependentUpon>Update{0}Workflow.cs</DependentUpon>", singularName);
                WriteLine("    </EmbeddedResource>");
                WriteLine("    <EmbeddedResource Include=\"BusinessWorkflows\\Remove{0}Workflow.rules\">", singularName);
                WriteLine("      <DependentUpon>Remove{0}Workflow.cs</DependentUpon>", singularName);
                WriteLine("    </EmbeddedResource>");
            }

            WriteLine("  </ItemGroup>");

            #endregion

            // The Workflow.Targets import is written after the C# targets import, so the generated
            // project pulls in both sets of build targets in that order.
            WriteLine("  <Import Project=\"$(MSBuildBinPath)\\Microsoft.CSharp.targets\" />");
            WriteLine("  <Import Project=\"$(MSBuildExtensionsPath)\\Microsoft\\Windows Workflow Foundation\\v3.0\\Workflow.Targets\" />");
            // The BeforeBuild and AfterBuild targets are emitted inside an XML comment, so they
            // have no effect; the "<!--" here and the "-->" below must stay paired or the project
            // file becomes malformed XML.
            WriteLine("  <!-- To modify your build process, add your task inside one of the targets below and uncomment it. ");
            WriteLine("       Other similar extension points exist, see Microsoft.Common.targets.");
            WriteLine("  <Target Name=\"BeforeBuild\">");
            WriteLine("  </Target>");
            WriteLine("  <Target Name=\"AfterBuild\">");
            WriteLine("  </Target>");
            WriteLine("  -->");

            // The root element is closed last; every WriteLine above must finish before it for the
            // document to be well formed.
            WriteLine("</Project>");
        }

        /// <summary>
        /// Gets a new guid for the service implementation ProjectGuid
        /// </summary>
        public static Guid ProjectGuid = Guid.NewGuid();
    }
}
