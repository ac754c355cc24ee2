namespace Cylarel.Examples
{
    using System;
    using System.IO;
    using Cylarel.SmartCode.Templates;
    using global::SmartCode.Model;
    using global::SmartCode.Template;

    /// <summary>
    ///   Part 013: runs the SmartCode templates over a model file, as the code generator does, and lists what they wrote.
    /// </summary>
    public static class SmartCodeExample
    {
        /// <summary>
        ///   The older copies of templates whose files the fuller ones write, with the GUIDs and file names that the
        ///   rest of the generated tree uses; the generator's project does not run them.
        /// </summary>
        public static readonly Type[] LeftOutTemplates =
        {
            typeof(Cylarel.SmartCode.Templates.DataAccess.DataAccessProject),
            typeof(Cylarel.SmartCode.Templates.DataAccess.DataAccessAssemblyInfo),
            typeof(Cylarel.SmartCode.Templates.DataAccess.DataAccessSqlServerProject),
            typeof(Cylarel.SmartCode.Templates.DataAccess.DataAccessSqlServerAssemblyInfo),
            typeof(Cylarel.SmartCode.Templates.DataAccess.ServiceImplementationAssemblyInfo),
            typeof(Cylarel.SmartCode.Templates.DataAccess.ServiceContractAssemblyInfo),
            typeof(Cylarel.SmartCode.Templates.ServiceImplementation.ServiceContractProject),
        };

        public static void Run(string[] args)
        {
            string model = args.Length > 1 ? args[1] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SampleModel.xml");
            string output = Path.GetFullPath(args.Length > 2 ? args[2] : "generated");

            foreach (string file in Generator.Run(typeof(ProjectTemplateBase).Assembly, Domain.Load(model), output, LeftOutTemplates))
            {
                Console.WriteLine(file);
            }
        }
    }
}
