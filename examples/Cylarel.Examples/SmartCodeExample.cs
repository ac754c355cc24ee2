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
        public static void Run(string[] args)
        {
            string model = args.Length > 1 ? args[1] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SampleModel.xml");
            string output = Path.GetFullPath(args.Length > 2 ? args[2] : "generated");

            foreach (string file in Generator.Run(typeof(ProjectTemplateBase).Assembly, Domain.Load(model), output))
            {
                Console.WriteLine(file);
            }
        }
    }
}
