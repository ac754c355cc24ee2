/*
 * Writes a solution file for one generated service. It holds seven C# project entries, a build
 * dependency of the Service project on the DataAccess.SqlServer project, and Debug and Release
 * settings for every entry. Four project GUIDs come from the static ProjectGuid fields of the
 * generated project templates, reached through the Templates namespace prefix; the other three are
 * fixed literals. The file takes its name from BaseNamespace and ServiceName and always lands at
 * the output root, because OutputFolder ignores the stored value.
 */
using System;

namespace Cylarel.SmartCode.Templates
{
	using System;
	using System.IO;

    /// <summary>
    /// Generates a C# solution that represents a service
    /// </summary>
    public class ServiceSolution : ProjectTemplateBase
    {
        /// <summary>
        /// Sets the template's display name and description and marks it as a project template
        /// through IsProjectTemplate.
        /// </summary>
        public ServiceSolution()
        {
			this.createFile = true;
			this.description = "Generates a C# solution that represents a service";
			this.name = "Service Solution";
			
            this.IsProjectTemplate = true;
        }

		public override string OutputFileName
		{
			get
			{
                // BaseNamespace Demo and ServiceName Orders give Demo.Orders.sln; without a Domain
                // the fixed name below is used.
                if (Domain != null)
                {
                    return string.Format("{0}.{1}.sln", this.BaseNamespace, this.ServiceName);                        
                }

                return "ServiceSolution.sln";
			}
		}

		public override string OutputFolder
		{
			// The setter stores into the base, but the getter below returns a constant instead of
			// reading it.
			set
			{
				base.OutputFolder = value;
			}
			get
			{
                // An empty folder puts the solution at the output root, above the per-project
                // folders named in the Project lines.
                return string.Empty;
			}
		}

		public override void ProduceCode()
		{
            WriteLine("Microsoft Visual Studio Solution File, Format Version 9.00");
            WriteLine("# Visual Studio 2005");
            // Concatenating a Guid with strings calls its ToString(), which gives the hyphenated
            // form without braces, so the braces are added by hand. The literal GUID inside
            // Project(...) needs doubled braces because format arguments are passed.
            WriteLine(@"Project(""{{FAE04EC0-301F-11D3-BF4B-00C04F79EFBC}}"") = ""{0}.{1}.DataAccess.SqlServer"", ""{0}.{1}.DataAccess.SqlServer\{0}.{1}.DataAccess.SqlServer.csproj"", ""{2}""", 
                BaseNamespace, 
                ServiceName, 
                "{" + Templates.DataAccess.SqlServer.DataAccessSqlServerProject.ProjectGuid + "}");
            WriteLine("EndProject");

            WriteLine(@"Project(""{{FAE04EC0-301F-11D3-BF4B-00C04F79EFBC}}"") = ""{0}.{1}.DataAccess"", ""{0}.{1}.DataAccess\{0}.{1}.DataAccess.csproj"", ""{2}""", 
                BaseNamespace, 
                ServiceName, 
                "{" + Templates.DataAccessContracts.DataAccessProject.ProjectGuid + "}");
            WriteLine("EndProject");

            WriteLine(@"Project(""{{FAE04EC0-301F-11D3-BF4B-00C04F79EFBC}}"") = ""{0}.{1}"", ""{0}.{1}\{0}.{1}.csproj"", ""{2}""",
                BaseNamespace, 
                ServiceName,
                "{" + Templates.ServiceContracts.ServiceContractProject.ProjectGuid + "}");
            WriteLine("EndProject");

            // This is the only entry with a ProjectDependencies section; it makes the
            // DataAccess.SqlServer project build before the Service project.
            WriteLine(@"Project(""{{FAE04EC0-301F-11D3-BF4B-00C04F79EFBC}}"") = ""{0}.{1}.Service"", ""{0}.{1}.Service\{0}.{1}.Service.csproj"", ""{2}""",
                BaseNamespace, 
                ServiceName,
                "{" + Templates.ServiceImplementation.ServiceImplementationProject.ProjectGuid + "}");
            WriteLine("\tProjectSection(ProjectDependencies) = postProject");
            // The same braced GUID fills both sides of the equals sign.
            WriteLine("\t\t{0} = {0}", "{" + Templates.DataAccess.SqlServer.DataAccessSqlServerProject.ProjectGuid + "}");
            WriteLine("\tEndProjectSection");
            WriteLine("EndProject");
            WriteLine(@"Project(""{FAE04EC0-301F-11D3-BF4B-00C04F79EFBC}"") = ""Cylarel.Framework.Workflow"", ""Cylarel.Framework.Workflow\Cylarel.Framework.Workflow.csproj"", ""{8A36C614-21A2-4F8E-9383-1273A435C53D}""");
            WriteLine("EndProject");


            // Both common projects are named from BaseNamespace only and use fixed GUIDs, so every
            // generated solution refers to them with the same identifiers.
            WriteLine(@"Project(""{{FAE04EC0-301F-11D3-BF4B-00C04F79EFBC}}"") = ""{0}.Common"", ""{0}.Common\{0}.Common.csproj"", ""{{431A1CA5-C992-4ACD-96B7-3DA6241CD76F}}""", 
                BaseNamespace);
            WriteLine("EndProject");

            WriteLine(@"Project(""{{FAE04EC0-301F-11D3-BF4B-00C04F79EFBC}}"") = ""{0}.Services.Common"", ""{0}.Services.Common\{0}.Services.Common.csproj"", ""{{2744B577-A1F0-4305-99C2-16B37154279F}}""", 
                BaseNamespace);
            WriteLine("EndProject");

            WriteLine("Global");
            WriteLine("\tGlobalSection(SolutionConfigurationPlatforms) = preSolution");
            WriteLine("\t\tDebug|Any CPU = Debug|Any CPU");
            WriteLine("\t\tRelease|Any CPU = Release|Any CPU");
            WriteLine("\tEndGlobalSection");
            // Every project entry above needs its GUID repeated here, with ActiveCfg and Build.0
            // for both configurations. A GUID that differs from its Project line leaves that
            // project unconfigured.
            WriteLine("\tGlobalSection(ProjectConfigurationPlatforms) = postSolution");
            WriteLine("\t\t{0}.Debug|Any CPU.ActiveCfg = Debug|Any CPU",
                "{" + Templates.DataAccess.SqlServer.DataAccessSqlServerProject.ProjectGuid + "}");
            WriteLine("\t\t{0}.Debug|Any CPU.Build.0 = Debug|Any CPU",
                "{" + Templates.DataAccess.SqlServer.DataAccessSqlServerProject.ProjectGuid + "}");
            WriteLine("\t\t{0}.Release|Any CPU.ActiveCfg = Release|Any CPU",
                "{" + Templates.DataAccess.SqlServer.DataAccessSqlServerProject.ProjectGuid + "}");
            WriteLine("\t\t{0}.Release|Any CPU.Build.0 = Release|Any CPU",
                "{" + Templates.DataAccess.SqlServer.DataAccessSqlServerProject.ProjectGuid + "}");
            WriteLine("\t\t{0}.Debug|Any CPU.ActiveCfg = Debug|Any CPU",
                "{" + Templates.DataAccessContracts.DataAccessProject.ProjectGuid + "}");
            WriteLine("\t\t{0}.Debug|Any CPU.Build.0 = Debug|Any CPU",
                "{" + Templates.DataAccessContracts.DataAccessProject.ProjectGuid + "}");
            WriteLine("\t\t{0}.Release|Any CPU.ActiveCfg = Release|Any CPU",
                "{" + Templates.DataAccessContracts.DataAccessProject.ProjectGuid + "}");
            WriteLine("\t\t{0}.Release|Any CPU.Build.0 = Release|Any CPU",
                "{" + Templates.DataAccessContracts.DataAccessProject.ProjectGuid + "}");
            WriteLine("\t\t{0}.Debug|Any CPU.ActiveCfg = Debug|Any CPU",
                "{" + Templates.ServiceContracts.ServiceContractProject.ProjectGuid + "}");
            WriteLine("\t\t{0}.Debug|Any CPU.Build.0 = Debug|Any CPU",
                "{" + Templates.ServiceContracts.ServiceContractProject.ProjectGuid + "}");
            WriteLine("\t\t{0}.Release|Any CPU.ActiveCfg = Release|Any CPU",
                "{" + Templates.ServiceContracts.ServiceContractProject.ProjectGuid + "}");
            WriteLine("\t\t{0}.Release|Any CPU.Build.0 = Release|Any CPU",
                "{" + Templates.ServiceContracts.ServiceContractProject.ProjectGuid + "}");
            WriteLine("\t\t{0}.Debug|Any CPU.ActiveCfg = Debug|Any CPU",
                "{" + Templates.ServiceImplementation.ServiceImplementationProject.ProjectGuid + "}");
            WriteLine("\t\t{0}.Debug|Any CPU.Build.0 = Debug|Any CPU",
                "{" + Templates.ServiceImplementation.ServiceImplementationProject.ProjectGuid + "}");
            WriteLine("\t\t{0}.Release|Any CPU.ActiveCfg = Release|Any CPU",
                "{" + Templates.ServiceImplementation.ServiceImplementationProject.ProjectGuid + "}");
            WriteLine("\t\t{0}.Release|Any CPU.Build.0 = Release|Any CPU",
                "{" + Templates.ServiceImplementation.ServiceImplementationProject.ProjectGuid + "}");
            // These fixed GUIDs must stay identical to the ones in the Project lines of the three
            // shared projects.
            WriteLine("\t\t{8A36C614-21A2-4F8E-9383-1273A435C53D}.Debug|Any CPU.ActiveCfg = Debug|Any CPU");
            WriteLine("\t\t{8A36C614-21A2-4F8E-9383-1273A435C53D}.Debug|Any CPU.Build.0 = Debug|Any CPU");
            WriteLine("\t\t{8A36C614-21A2-4F8E-9383-1273A435C53D}.Release|Any CPU.ActiveCfg = Release|Any CPU");
            WriteLine("\t\t{8A36C614-21A2-4F8E-9383-1273A435C53D}.Release|Any CPU.Build.0 = Release|Any CPU");
            WriteLine("\t\t{431A1CA5-C992-4ACD-96B7-3DA6241CD76F}.Debug|Any CPU.ActiveCfg = Debug|Any CPU");
            WriteLine("\t\t{431A1CA5-C992-4ACD-96B7-3DA6241CD76F}.Debug|Any CPU.Build.0 = Debug|Any CPU");
            WriteLine("\t\t{431A1CA5-C992-4ACD-96B7-3DA6241CD76F}.Release|Any CPU.ActiveCfg = Release|Any CPU");
            WriteLine("\t\t{431A1CA5-C992-4ACD-96B7-3DA6241CD76F}.Release|Any CPU.Build.0 = Release|Any CPU");
            WriteLine("\t\t{2744B577-A1F0-4305-99C2-16B37154279F}.Debug|Any CPU.ActiveCfg = Debug|Any CPU");
            WriteLine("\t\t{2744B577-A1F0-4305-99C2-16B37154279F}.Debug|Any CPU.Build.0 = Debug|Any CPU");
            WriteLine("\t\t{2744B577-A1F0-4305-99C2-16B37154279F}.Release|Any CPU.ActiveCfg = Release|Any CPU");
            WriteLine("\t\t{2744B577-A1F0-4305-99C2-16B37154279F}.Release|Any CPU.Build.0 = Release|Any CPU");
            WriteLine("\tEndGlobalSection");
            WriteLine("\tGlobalSection(SolutionProperties) = preSolution");
            // FALSE keeps the solution node shown in Solution Explorer.
            WriteLine("\t\tHideSolutionNode = FALSE");
            WriteLine("\tEndGlobalSection");
            WriteLine("EndGlobal");
		}

		/// <summary>
		/// Initialized once per process from Guid.NewGuid(), so its value changes on every
		/// generator run.
		/// </summary>
		public static Guid ProjectGuid = Guid.NewGuid();
	}
}
