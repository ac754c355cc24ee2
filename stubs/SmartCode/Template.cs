// Stand-in for the SmartCode code generator's template base (SmartCode.Template) and the run that the generator
// does: every concrete template of a templates assembly is created; a project template runs once for the domain,
// any other once for each table; each output goes to <root>/<OutputFolder>/<OutputFileName>.
namespace SmartCode.Template
{
	using System;
	using System.Collections.Generic;
	using System.IO;
	using System.Reflection;
	using System.Text;
	using SmartCode.Model;

	/// <summary>
	/// The base of a code template: the generator sets its domain and table, then calls ProduceCode, which writes
	/// the text.
	/// </summary>
	public abstract class TemplateBase
	{
		protected bool createFile;
		protected string name;
		protected string description;

		private readonly StringBuilder _output = new StringBuilder();
		private string _outputFolder = string.Empty;

		public string Name
		{
			get { return this.name; }
		}

		public bool CreateFile
		{
			get { return this.createFile; }
		}

		/// <summary>
		/// Gets or sets whether the template runs once for the domain rather than once for each table.
		/// </summary>
		public bool IsProjectTemplate { get; set; }

		public Domain Domain { get; set; }

		public Table Table { get; set; }

		public virtual string OutputFolder
		{
			get { return this._outputFolder; }
			set { this._outputFolder = value; }
		}

		public virtual string OutputFileName
		{
			get { return this.name; }
		}

		public abstract void ProduceCode();

		public void Write(string text)
		{
			this._output.Append(text);
		}

		public void WriteLine()
		{
			this._output.AppendLine();
		}

		public void WriteLine(string text)
		{
			this._output.AppendLine(text);
		}

		public void WriteLine(string format, params object[] args)
		{
			this._output.AppendLine(string.Format(format, args));
		}

		/// <summary>
		/// Runs the template and returns the text it wrote.
		/// </summary>
		public string Generate()
		{
			this._output.Length = 0;
			this.ProduceCode();
			return this._output.ToString();
		}
	}

	/// <summary>
	/// The generator's run over a model.
	/// </summary>
	public static class Generator
	{
		/// <summary>
		/// Runs every concrete template of the assembly, but those left out, over the domain and writes the files below
		/// the root folder.
		/// </summary>
		/// <returns>The paths of the files written.</returns>
		public static List<string> Run(Assembly templates, Domain domain, string outputRoot, params Type[] leftOut)
		{
			List<string> written = new List<string>();

			foreach (Type type in templates.GetTypes())
			{
				if (type.IsAbstract || !typeof(TemplateBase).IsAssignableFrom(type) || type.GetConstructor(Type.EmptyTypes) == null || Array.IndexOf(leftOut, type) >= 0)
				{
					continue;
				}

				TemplateBase probe = (TemplateBase)Activator.CreateInstance(type);
				IEnumerable<Table> tables = probe.IsProjectTemplate ? new Table[] { null } : (IEnumerable<Table>)domain.ConnectionInfo.Tables;

				foreach (Table table in tables)
				{
					TemplateBase template = (TemplateBase)Activator.CreateInstance(type);
					template.Domain = domain;
					template.Table = table;
					if (!template.CreateFile)
					{
						continue;
					}

					string text = template.Generate();
					string folder = Path.Combine(outputRoot, template.OutputFolder.Replace('\\', Path.DirectorySeparatorChar));
					string path = Path.Combine(folder, template.OutputFileName.Replace('\\', Path.DirectorySeparatorChar));
					Directory.CreateDirectory(Path.GetDirectoryName(path));
					File.WriteAllText(path, text);
					written.Add(path);
				}
			}

			return written;
		}
	}
}
