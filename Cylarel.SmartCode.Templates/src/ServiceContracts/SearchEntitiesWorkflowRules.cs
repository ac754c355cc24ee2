using System;

using SmartCode.Model;
using SmartCode.Template;

namespace Cylarel.SmartCode.Templates.ServiceContracts
{
	public partial class SearchEntitiesWorkflowRules : TableTemplateBase
	{
		public SearchEntitiesWorkflowRules()
		{
			this.createFile = true;

			this.description = "Generates a C# class that represents the service implementation search request business workflow rules.";
			this.name = "Service Search Request Workflow Rules";
		}

		public override string OutputFileName
		{
			get
			{
				// The file name is built from ClassName; for example, a PluralAlias of "Orders"
				// gives "SearchOrdersWorkflow.rules".
				return this.ClassName + ".rules";
			}
		}

		private string ClassName
		{
			get
			{
				return String.Format("Search{0}Workflow", this.PluralAlias);
			}
		}

		public override string OutputFolder
		{
			get
			{
				// Without a Domain there is no service folder to build, so the folder from the
				// base class is used.
				if (this.Domain != null)
				{
					return String.Format("{0}.{1}.Service\\BusinessWorkflows", this.BaseNamespace, this.ServiceName);
				}

				return base.OutputFolder;
			}
			set
			{
				// A value set here is only read back when Domain is null.
				base.OutputFolder = value;
			}
		}

	}
}
