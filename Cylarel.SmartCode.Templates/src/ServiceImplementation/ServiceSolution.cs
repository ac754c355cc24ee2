/*
 * Writes a solution file for one generated service that lists seven C# projects. Four are
 * generated projects whose GUIDs are read from the static ProjectGuid fields of the matching
 * project templates; three are shared projects with fixed GUIDs. Each GUID string is repeated in
 * its Project line, in the dependency section where relevant, and in the configuration section.
 * Changing where a project's GUID comes from therefore means changing every occurrence. The file
 * is named after BaseNamespace and ServiceName and is placed at the output root.
 */
using System;

using Cylarel.SmartCode.Templates.DataAccess.SqlServer;
using Cylarel.SmartCode.Templates.DataAccessContracts;

namespace Cylarel.SmartCode.Templates.ServiceImplementation
{
    public class ServiceSolution :
        ProjectTemplateBase
    {
        /// <summary>
        /// Created once per process when the type is first initialized, so each generator run gets
        /// a different GUID.
        /// </summary>
        public static Guid ProjectGuid =
            Guid.NewGuid();

        public ServiceSolution()
        {
            this.createFile =
                true;
            this.description =
                "Generates a C# solution that represents a service";
            this.name =
                "Service Solution";
            // IsProjectTemplate is set in addition to the three fields every template here sets.
            this.IsProjectTemplate =
                true;
        }

        public override string OutputFileName
        {
            get
            {
                // With a Domain set, BaseNamespace Demo and ServiceName Orders give
                // Demo.Orders.sln; without one, a fixed name is used.
                if (Domain != null)
                {
                    return string.Format(
                        "{0}.{1}.sln",
                        BaseNamespace,
                        ServiceName
                        );
                }

                return "ServiceSolution.sln";
            }
        }

        public override string OutputFolder
        {
            get
            {
                // Returns an empty string whatever the setter stored, so the solution is written
                // at the output root.
                return string.Empty;
            }
            set
            {
                base.OutputFolder = value;
            }
        }

        public override void ProduceCode()
        {
            // Lines are written in the order the solution format expects: the header, then the
            // Project blocks, then the Global section.
            WriteLine("Microsoft Visual Studio Solution File, Format Version 9.00");
            WriteLine("# Visual Studio 2005");

            // Doubled braces come out as single braces because format arguments are passed. The
            // GUID argument is wrapped in braces by hand because Guid.ToString() yields the
            // hyphenated form without them.
            WriteLine(@"Project(""{{FAE04EC0-301F-11D3-BF4B-00C04F79EFBC}}"") = ""{0}.{1}.DataAccess.SqlServer"", ""{0}.{1}.DataAccess.SqlServer\{0}.{1}.DataAccess.SqlServer.csproj"", ""{2}""", BaseNamespace, ServiceName, "{" + DataAccessSqlServerProject.ProjectGuid.ToString() + "}");

            WriteLine("EndProject");

            WriteLine(@"Project(""{{FAE04EC0-301F-11D3-BF4B-00C04F79EFBC}}"") = ""{0}.{1}.DataAccess"", ""{0}.{1}.DataAccess\{0}.{1}.DataAccess.csproj"", ""{2}""", BaseNamespace, ServiceName, "{" + DataAccessProject.ProjectGuid.ToString() + "}");

            WriteLine("EndProject");

            WriteLine(@"Project(""{{FAE04EC0-301F-11D3-BF4B-00C04F79EFBC}}"") = ""{0}.{1}"", ""{0}.{1}\{0}.{1}.csproj"", ""{2}""", BaseNamespace, ServiceName, "{" + ServiceContracts.ServiceContractProject.ProjectGuid.ToString() + "}");

            WriteLine("EndProject");

            // Only the Service project gets a ProjectDependencies section. It names the
            // DataAccess.SqlServer project so that project builds first even without a project
            // reference.
            WriteLine(@"Project(""{{FAE04EC0-301F-11D3-BF4B-00C04F79EFBC}}"") = ""{0}.{1}.Service"", ""{0}.{1}.Service\{0}.{1}.Service.csproj"", ""{2}""", BaseNamespace, ServiceName, "{" + ServiceImplementationProject.ProjectGuid.ToString() + "}");

            WriteLine("\tProjectSection(ProjectDependencies) = postProject");
            // {0} is used twice, so the same braced GUID fills both sides of the equals sign.
            WriteLine(@"		{0} = {0}", "{" + DataAccessSqlServerProject.ProjectGuid.ToString() + "}");

            WriteLine("	EndProjectSection");
            WriteLine("EndProject");

            WriteLine(@"Project(""{FAE04EC0-301F-11D3-BF4B-00C04F79EFBC}"") = ""Cylarel.Framework.Workflow"", ""Cylarel.Framework.Workflow\Cylarel.Framework.Workflow.csproj"", ""{8A36C614-21A2-4F8E-9383-1273A435C53D}""");

            WriteLine("EndProject");

            // Common and Services.Common are named from BaseNamespace alone, without ServiceName,
            // and keep fixed GUIDs.
            WriteLine(@"Project(""{{FAE04EC0-301F-11D3-BF4B-00C04F79EFBC}}"") = ""{0}.Common"", ""{0}.Common\{0}.Common.csproj"", ""{{431A1CA5-C992-4ACD-96B7-3DA6241CD76F}}""", BaseNamespace);

            WriteLine("EndProject");

            WriteLine(@"Project(""{{FAE04EC0-301F-11D3-BF4B-00C04F79EFBC}}"") = ""{0}.Services.Common"", ""{0}.Services.Common\{0}.Services.Common.csproj"", ""{{2744B577-A1F0-4305-99C2-16B37154279F}}""", BaseNamespace);

            WriteLine("EndProject");

            WriteLine("Global");
            WriteLine("	GlobalSection(SolutionConfigurationPlatforms) = preSolution");
            WriteLine("		Debug|Any CPU = Debug|Any CPU");
            WriteLine("		Release|Any CPU = Release|Any CPU");
            WriteLine("	EndGlobalSection");
            // Each project gets four lines here: ActiveCfg and Build.0 for Debug and for Release.
            // A project without a Build.0 line is not built in that configuration.
            WriteLine("	GlobalSection(ProjectConfigurationPlatforms) = postSolution");

            WriteLine("		{0}.Debug|Any CPU.ActiveCfg = Debug|Any CPU", "{" + DataAccessSqlServerProject.ProjectGuid.ToString() + "}");
            WriteLine("		{0}.Debug|Any CPU.Build.0 = Debug|Any CPU", "{" + DataAccessSqlServerProject.ProjectGuid.ToString() + "}");
            WriteLine("		{0}.Release|Any CPU.ActiveCfg = Release|Any CPU", "{" + DataAccessSqlServerProject.ProjectGuid.ToString() + "}");
            WriteLine("		{0}.Release|Any CPU.Build.0 = Release|Any CPU", "{" + DataAccessSqlServerProject.ProjectGuid.ToString() + "}");

            WriteLine("		{0}.Debug|Any CPU.ActiveCfg = Debug|Any CPU", "{" + DataAccessProject.ProjectGuid.ToString() + "}");
            WriteLine("		{0}.Debug|Any CPU.Build.0 = Debug|Any CPU", "{" + DataAccessProject.ProjectGuid.ToString() + "}");
            WriteLine("		{0}.Release|Any CPU.ActiveCfg = Release|Any CPU", "{" + DataAccessProject.ProjectGuid.ToString() + "}");
            WriteLine("		{0}.Release|Any CPU.Build.0 = Release|Any CPU", "{" + DataAccessProject.ProjectGuid.ToString() + "}");

            WriteLine("		{0}.Debug|Any CPU.ActiveCfg = Debug|Any CPU", "{" + ServiceContracts.ServiceContractProject.ProjectGuid.ToString() + "}");
            WriteLine("		{0}.Debug|Any CPU.Build.0 = Debug|Any CPU", "{" + ServiceContracts.ServiceContractProject.ProjectGuid.ToString() + "}");
            WriteLine("		{0}.Release|Any CPU.ActiveCfg = Release|Any CPU", "{" + ServiceContracts.ServiceContractProject.ProjectGuid.ToString() + "}");
            WriteLine("		{0}.Release|Any CPU.Build.0 = Release|Any CPU", "{" + ServiceContracts.ServiceContractProject.ProjectGuid.ToString() + "}");

            WriteLine("		{0}.Debug|Any CPU.ActiveCfg = Debug|Any CPU", "{" + ServiceImplementationProject.ProjectGuid.ToString() + "}");
            WriteLine("		{0}.Debug|Any CPU.Build.0 = Debug|Any CPU", "{" + ServiceImplementationProject.ProjectGuid.ToString() + "}");
            WriteLine("		{0}.Release|Any CPU.ActiveCfg = Release|Any CPU", "{" + ServiceImplementationProject.ProjectGuid.ToString() + "}");
            WriteLine("		{0}.Release|Any CPU.Build.0 = Release|Any CPU", "{" + ServiceImplementationProject.ProjectGuid.ToString() + "}");

            WriteLine("		{8A36C614-21A2-4F8E-9383-1273A435C53D}.Debug|Any CPU.ActiveCfg = Debug|Any CPU");
            WriteLine("		{8A36C614-21A2-4F8E-9383-1273A435C53D}.Debug|Any CPU.Build.0 = Debug|Any CPU");
            WriteLine("		{8A36C614-21A2-4F8E-9383-1273A435C53D}.Release|Any CPU.ActiveCfg = Release|Any CPU");
            WriteLine("		{8A36C614-21A2-4F8E-9383-1273A435C53D}.Release|Any CPU.Build.0 = Release|Any CPU");

            WriteLine("		{431A1CA5-C992-4ACD-96B7-3DA6241CD76F}.Debug|Any CPU.ActiveCfg = Debug|Any CPU");
            WriteLine("		{431A1CA5-C992-4ACD-96B7-3DA6241CD76F}.Debug|Any CPU.Build.0 = Debug|Any CPU");
            WriteLine("		{431A1CA5-C992-4ACD-96B7-3DA6241CD76F}.Release|Any CPU.ActiveCfg = Release|Any CPU");
            WriteLine("		{431A1CA5-C992-4ACD-96B7-3DA6241CD76F}.Release|Any CPU.Build.0 = Release|Any CPU");

            WriteLine("		{2744B577-A1F0-4305-99C2-16B37154279F}.Debug|Any CPU.ActiveCfg = Debug|Any CPU");
            WriteLine("		{2744B577-A1F0-4305-99C2-16B37154279F}.Debug|Any CPU.Build.0 = Debug|Any CPU");
            WriteLine("		{2744B577-A1F0-4305-99C2-16B37154279F}.Release|Any CPU.ActiveCfg = Release|Any CPU");
            WriteLine("		{2744B577-A1F0-4305-99C2-16B37154279F}.Release|Any CPU.Build.0 = Release|Any CPU");

            WriteLine("	EndGlobalSection");
            WriteLine("	GlobalSection(SolutionProperties) = preSolution");
            // FALSE keeps the solution node visible in Solution Explorer.
            WriteLine("		HideSolutionNode = FALSE");
            WriteLine("	EndGlobalSection");
            WriteLine("EndGlobal");
        }
    }
}
