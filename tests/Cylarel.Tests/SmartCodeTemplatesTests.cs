/*
 * Runs the SmartCode templates over a sample model and checks the generated text and files. A
 * shared Domain is loaded once from SampleModel.xml beside the test binaries. Generate sets a
 * template's Domain and Table and returns its output, and RuleSetsOf turns generated workflow
 * rules into rule-set and rule names. One test writes every template's files to a temporary folder
 * through Generator.Run and cross-checks the project and solution files, and another runs each
 * template in memory to find conflicting outputs. The rest check single outputs for names, rules
 * and SQL.
 */
namespace Cylarel.Tests
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Text.RegularExpressions;
    using System.Xml;
    using Cylarel.SmartCode.Templates;
    using global::SmartCode.Model;
    using global::SmartCode.Template;
    using Xunit;
    using Templates = Cylarel.SmartCode.Templates;

    /// <summary>
    ///   Runs the SmartCode templates of part 013 over the sample model (examples/Cylarel.Examples/SampleModel.xml).
    /// </summary>
    public class SmartCodeTemplatesTests
    {
        /// <summary>
        /// Every test in this class shares this model, so a test that changes the model loads its
        /// own copy instead.
        /// </summary>
        private static readonly Domain Model = Domain.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SampleModel.xml"));

        /// <summary>
        /// Tables.Find gives null when no table has that name; tests pass null for project-level
        /// templates, which then run with no table.
        /// </summary>
        private static string Generate<TTemplate>(string tableName) where TTemplate : TemplateBase, new()
        {
            TTemplate template = new TTemplate();
            template.Domain = Model;
            template.Table = Model.ConnectionInfo.Tables.Find(t => t.Name == tableName);
            return template.Generate();
        }

        [Fact]
        public void RunOverTheSampleModelWritesEveryTemplatesFiles()
        {
            // A new GUID-named folder under the temp path keeps runs apart; the finally block
            // deletes it along with everything written under it.
            string root = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());

            try
            {
                // Generator.Run is given the template assembly, the model, the root and the
                // templates to leave out, and it returns the paths it wrote.
                List<string> written = Generator.Run(typeof(ProjectTemplateBase).Assembly, Model, root, Examples.SmartCodeExample.LeftOutTemplates);

                Assert.All(written, path => Assert.True(File.Exists(path), path));
                string[] expected =
                {
                    "Cylarel.Sales.Sales.sln",
                    "Cylarel.Sales.Database/Schema Objects/Stored Procedures/dbo.spCategoriesSearch.proc.sql",
                    "Cylarel.Sales.Sales.DataAccess.SqlServer/Commands/DocumentsUpdateDAC.cs",
                    "Cylarel.Sales.Sales.DataAccess/CategorySearchEntity.cs",
                    "Cylarel.Sales.Sales/DocumentCreateRequest.cs",
                    "Cylarel.Sales.Sales.Service/BusinessWorkflows/SearchCategoriesWorkflow.Designer.cs",
                    "Cylarel.Sales.Sales.Service/Converters/DocumentSearchEntityConverter.cs",
                    "Cylarel.Sales.Sales.Service/Cylarel.Sales.Sales.Service.csproj",
                    "Cylarel.Sales.Sales.Service/SalesImplementation.cs",
                    "Cylarel.Sales.Sales.Service/BusinessWorkflows/CreateDocumentWorkflow.rules",
                    "Cylarel.Sales.Sales.Service/BusinessWorkflows/UpdateCategoryWorkflow.rules",
                    "Cylarel.Sales.Sales.Service/BusinessWorkflows/SearchDocumentsWorkflow.rules",
                };
                foreach (string file in expected)
                {
                    // The expected paths use forward slashes and are converted to the local
                    // separator, because Assert.Contains matches whole strings.
                    Assert.Contains(Path.Combine(root, file.Replace('/', Path.DirectorySeparatorChar)), written);
                }

                string service = Path.Combine(root, "Cylarel.Sales.Sales.Service");
                // Picks each .rules file the service project includes under BusinessWorkflows;
                // there must be 15 of them, and each must exist on disk once the project's
                // backslashes become local separators.
                MatchCollection embedded = Regex.Matches(File.ReadAllText(Path.Combine(service, "Cylarel.Sales.Sales.Service.csproj")), @"Include=""(BusinessWorkflows\\\w+\.rules)""");
                Assert.Equal(15, embedded.Count);
                Assert.All(embedded.Cast<Match>(), rules => Assert.True(File.Exists(Path.Combine(service, rules.Groups[1].Value.Replace('\\', Path.DirectorySeparatorChar))), rules.Value));

                // Each solution project line gives a folder, a project file name and a braced
                // GUID. For projects whose folder starts with Cylarel.Sales.Sales, the project
                // file must carry the same GUID in its ProjectGuid element, ignoring case.
                foreach (Match project in Regex.Matches(File.ReadAllText(Path.Combine(root, "Cylarel.Sales.Sales.sln")), @"= ""[\w.]+"", ""([\w.]+)\\([\w.]+)"", ""(\{[\w-]+\})"""))
                {
                    string file = Path.Combine(root, project.Groups[1].Value, project.Groups[2].Value);
                    if (project.Groups[1].Value.StartsWith("Cylarel.Sales.Sales"))
                    {
                        Assert.Contains("<ProjectGuid>" + project.Groups[3].Value + "</ProjectGuid>", File.ReadAllText(file), StringComparison.OrdinalIgnoreCase);
                    }
                }
            }
            finally
            {
                Directory.Delete(root, true);
            }
        }

        [Fact]
        public void TemplatesThatRunWriteNoPathTwiceWithDifferentText()
        {
            Dictionary<string, string> outputs = new Dictionary<string, string>();
            // Takes every concrete template type with a parameterless constructor, since
            // Activator.CreateInstance needs one.
            IEnumerable<Type> run = typeof(ProjectTemplateBase).Assembly.GetTypes().Where(type => !type.IsAbstract && typeof(TemplateBase).IsAssignableFrom(type) && type.GetConstructor(Type.EmptyTypes) != null);

            foreach (Type type in run.Except(Examples.SmartCodeExample.LeftOutTemplates))
            {
                // A throwaway instance is made only to read IsProjectTemplate: project templates
                // run once with a null table, and table templates run once per model table.
                foreach (Table table in ((TemplateBase)Activator.CreateInstance(type)).IsProjectTemplate ? new Table[] { null } : Model.ConnectionInfo.Tables.ToArray())
                {
                    // Each run gets a fresh instance, so no state carries over from another table.
                    TemplateBase template = (TemplateBase)Activator.CreateInstance(type);
                    template.Domain = Model;
                    template.Table = table;
                    // Templates that write no file for this table are skipped.
                    if (!template.CreateFile)
                    {
                        continue;
                    }

                    string text = template.Generate();
                    // Outputs are keyed by folder and file name joined with a backslash, so two
                    // templates or two tables that target the same path must produce identical
                    // text.
                    string path = template.OutputFolder + "\\" + template.OutputFileName;
                    string earlier;

                    if (outputs.TryGetValue(path, out earlier))
                    {
                        Assert.True(earlier == text, type.FullName + " writes " + path + " with another text.");
                    }

                    // The latest text is stored; any earlier text for this path has already had to
                    // match it.
                    outputs[path] = text;
                }
            }
        }

        [Fact]
        public void EachGroupWritesTheModelsNames()
        {
            // The select procedure for tblCategories takes @CategoryId as INT, aliases the stored
            // column cat_desc to Description and leaves InternalNote out of its output.
            string procedure = Generate<Templates.StoredProcedures.SelectStatement>("tblCategories");
            Assert.Contains("CREATE PROCEDURE dbo.spCategoriesSelect", procedure);
            Assert.Contains("@CategoryId INT", procedure);
            Assert.Contains("[cat_desc] AS Description", procedure);
            Assert.DoesNotContain("InternalNote", procedure);

            // Each later check runs a template from another group over one table and looks for the
            // entity, class or parameter names taken from the model.
            string command = Generate<Templates.DataAccess.SqlServer.InsertDAC>("tblDocuments");
            Assert.Contains("new SqlParameter(\"DocumentId\", System.Data.SqlDbType.UniqueIdentifier)", command);

            string entity = Generate<Templates.DataAccessContracts.DocumentEntity>("tblCategories");
            Assert.Contains("public class CategoryEntity", entity);
            Assert.Contains("public System.String Description", entity);
            Assert.Contains("public System.Nullable<System.Int32> Rank", entity);

            string contract = Generate<Templates.ServiceContracts.DataContract>("tblDocuments");
            Assert.Contains("public class Document : DocumentUpdateRequest", contract);

            string workflow = Generate<Templates.ServiceImplementation.BusinessWorkflows.CreateEntityWorkflowCode>("tblDocuments");
            Assert.Contains("partial class CreateDocumentWorkflow", workflow);

            string converter = Generate<Templates.ServiceImplementation.Converters.DocumentEntityConverter>("tblCategories");
            Assert.Contains("static class CategoryEntityConverter", converter);
            Assert.Contains("Description", converter);

            // The SQL Server data-access project is a project-level template, so it gets a null
            // table, and it must list the categories search command file.
            string project = Generate<Templates.DataAccess.SqlServer.DataAccessSqlServerProject>(null);
            Assert.Contains("<RootNamespace>Cylarel.Sales.Sales.DataAccess.SqlServer</RootNamespace>", project);
            Assert.Contains("CategoriesSearchDAC.cs", project);
        }

        /// <summary>
        /// Parses generated workflow rules and maps each RuleSet's Name to the Names of all Rules
        /// under it, in document order; ToDictionary throws if two rule sets share a name.
        /// </summary>
        private static Dictionary<string, string[]> RuleSetsOf(string rules)
        {
            XmlDocument document = new XmlDocument();
            document.LoadXml(rules);
            XmlNamespaceManager names = new XmlNamespaceManager(document.NameTable);
            // The w prefix binds the workflow XAML namespace so that the XPath queries match the
            // generated elements.
            names.AddNamespace("w", "http://schemas.microsoft.com/winfx/2006/xaml/workflow");

            return document.SelectNodes("//w:RuleSet", names).Cast<XmlElement>().ToDictionary(
                ruleSet => ruleSet.GetAttribute("Name"),
                ruleSet => ruleSet.SelectNodes(".//w:Rule", names).Cast<XmlElement>().Select(rule => rule.GetAttribute("Name")).ToArray());
        }

        [Fact]
        public void CreateRulesCheckEachRequiredValueAndEachLength()
        {
            string rules = Generate<Templates.ServiceImplementation.BusinessWorkflows.CreateEntityWorkflowRules>("tblCategories");
            Dictionary<string, string[]> ruleSets = RuleSetsOf(rules);

            // For tblCategories the preconditions check the request, then that Name is present,
            // then the lengths of Name, Description and InternalNote, in that order; only Name
            // gets a presence check.
            Assert.Equal(
                new[] { "CreateRequestExists", "CreateRequestNameExists", "CreateRequestNameLength", "CreateRequestDescriptionLength", "CreateRequestInternalNoteLength" },
                ruleSets["PreConditionRuleSet"]);
            Assert.Contains("<RuleHaltAction />", rules);
            Assert.Contains("Description must not be longer than 400 characters.", rules);
            Assert.Contains("<ns0:CodeFieldReferenceExpression FieldName=\"ConditionalExecute\">", rules);

            Dictionary<string, string[]> documentSets = RuleSetsOf(Generate<Templates.ServiceImplementation.BusinessWorkflows.CreateEntityWorkflowRules>("tblDocuments"));
            // tblDocuments follows the same pattern, with Title required and IP checked only for
            // length, and its pre-process rules check the connection settings length of the insert
            // request.
            Assert.Equal(new[] { "CreateRequestExists", "CreateRequestTitleExists", "CreateRequestTitleLength", "CreateRequestIPLength" }, documentSets["PreConditionRuleSet"]);
            Assert.Contains("DataAccessInsertRequestConnectionSettingsLength", documentSets["PreProcessRuleSet"]);
        }

        [Fact]
        public void UpdateRulesCheckTheKeyAndTheSettingsText()
        {
            string rules = Generate<Templates.ServiceImplementation.BusinessWorkflows.UpdateEntityWorkflowRules>("tblDocuments");
            Dictionary<string, string[]> ruleSets = RuleSetsOf(rules);

            // Update rules add a presence check on the key DocumentId right after the request
            // check.
            Assert.Equal(new[] { "UpdateRequestExists", "UpdateRequestDocumentIdExists", "UpdateRequestTitleExists", "UpdateRequestTitleLength", "UpdateRequestIPLength" }, ruleSets["PreConditionRuleSet"]);
            Assert.Contains("DataAccessUpdateRequestConnectionSettingsLength", ruleSets["PreProcessRuleSet"]);
            Assert.Contains("FieldName=\"Empty\"", rules);
        }

        [Fact]
        public void GetRulesCheckTheKeyAndConvertTheSelectedEntity()
        {
            string rules = Generate<Templates.ServiceImplementation.BusinessWorkflows.GetEntityWorkflowRules>("tblDocuments");
            Dictionary<string, string[]> ruleSets = RuleSetsOf(rules);

            Assert.Equal(new[] { "PreConditionRuleSet", "PostProcessRuleSet", "PostConditionRuleSet" }, ruleSets.Keys);
            Assert.Equal(new[] { "DocumentIdExists" }, ruleSets["PreConditionRuleSet"]);
            Assert.Equal(new[] { "AssignGetResponse" }, ruleSets["PostProcessRuleSet"]);
            Assert.Contains("<ns0:CodePropertyReferenceExpression PropertyName=\"GetResponse\">", rules);
            Assert.Contains("Type=\"Cylarel.Sales.Sales.Service.Converters.DocumentEntityConverter\"", rules);
            Assert.Contains("MethodName=\"ToDocument\"", rules);
        }

        [Fact]
        public void RemoveRulesCheckTheKeyAndWhetherTheCurrentEntityMayBeWritten()
        {
            Templates.ServiceImplementation.BusinessWorkflows.RemoveEntityWorkflowRules template = new Templates.ServiceImplementation.BusinessWorkflows.RemoveEntityWorkflowRules();
            // Loads its own model because the test adds a column, which would otherwise change the
            // shared Model for other tests.
            template.Domain = Domain.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SampleModel.xml"));
            template.Table = template.Domain.ConnectionInfo.Tables.Find(t => t.Name == "tblDocuments");
            Dictionary<string, string[]> ruleSets = RuleSetsOf(template.Generate());

            Assert.Equal(new[] { "PreConditionRuleSet", "ValidateAuthorizationPreConditionRuleSet" }, ruleSets.Keys);
            Assert.Equal(new[] { "DocumentIdExists" }, ruleSets["PreConditionRuleSet"]);
            // Without a CanWrite column, the authorization rule set has no rules.
            Assert.Empty(ruleSets["ValidateAuthorizationPreConditionRuleSet"]);

            // Adding a System.Boolean CanWrite column and generating again with the same instance
            // yields a CheckCanRemove rule that reads CurrentDocumentEntity and calls
            // ThrowAccessDeniedSecurityException.
            template.Table.Columns.Add(new Column("CanWrite", template.Table) { NetDataType = "System.Boolean" });
            string rules = template.Generate();

            Assert.Equal(new[] { "CheckCanRemove" }, RuleSetsOf(rules)["ValidateAuthorizationPreConditionRuleSet"]);
            Assert.Contains("PropertyName=\"CurrentDocumentEntity\"", rules);
            Assert.Contains("MethodName=\"ThrowAccessDeniedSecurityException\"", rules);
        }

        [Fact]
        public void SearchRulesCheckTheRequestAndConvertBothWays()
        {
            string rules = Generate<Templates.ServiceImplementation.BusinessWorkflows.SearchEntitiesWorkflowRules>("tblCategories");
            Dictionary<string, string[]> ruleSets = RuleSetsOf(rules);

            // Search rules check the request, convert it with
            // CategorySearchEntityConverter.FromCategorySearchRequest in pre-processing, and
            // convert the results with CategoryEntityConverter.ToCategories in post-processing.
            Assert.Equal(new[] { "SearchRequestExists" }, ruleSets["PreConditionRuleSet"]);
            Assert.Equal(new[] { "AssignSearchRequest" }, ruleSets["PreProcessRuleSet"]);
            Assert.Equal(new[] { "AssignSearchResponse" }, ruleSets["PostProcessRuleSet"]);
            Assert.Contains("Type=\"Cylarel.Sales.Sales.Service.Converters.CategorySearchEntityConverter\"", rules);
            Assert.Contains("MethodName=\"FromCategorySearchRequest\"", rules);
            Assert.Contains("Type=\"Cylarel.Sales.Sales.Service.Converters.CategoryEntityConverter\"", rules);
            Assert.Contains("MethodName=\"ToCategories\"", rules);
        }

        [Fact]
        public void DataAgentsNameTheServicesConnectionKeyInTheirError()
        {
            // Both data agent templates must build the same missing-configuration message, which
            // names SalesConnectionKey.
            string expected = "String.Format(\"No configuration value found for key {0}.\", SalesConnectionKey)";

            Assert.Contains(expected, Generate<Templates.DataAccess.SqlServer.DataAgent>(null));
            Assert.Contains(expected, Generate<Templates.DataAccessContracts.DataAgent>(null));
        }

        [Fact]
        public void WorkflowsReadTheirOwnOutputsAndFactories()
        {
            // The business handler casts the UpdateResponse output to Category and never reads an
            // UpdateRequest output.
            string handler = Generate<Templates.ServiceImplementation.BusinessHandler>(null);
            Assert.Contains("(Category)result.OutputParameters[\"UpdateResponse\"]", handler);
            Assert.DoesNotContain("OutputParameters[\"UpdateRequest\"]", handler);

            // For tblAuditEntries the create rules call the factory CreateAuditEntryInsertEntity,
            // which is named from the singular entity.
            string rules = Generate<Templates.ServiceImplementation.BusinessWorkflows.CreateEntityWorkflowRules>("tblAuditEntries");
            Assert.Contains("MethodName=\"CreateAuditEntryInsertEntity\"", rules);
        }

        [Fact]
        public void SearchProcedureUsesAliasesAndTheEnumsSortNumbers()
        {
            string categories = Generate<Templates.StoredProcedures.SearchStatement>("tblCategories");
            // Description gets a MatchEmpty BIT parameter, and the procedure tests it when
            // @Description is null or empty.
            Assert.Contains("@DescriptionMatchEmpty BIT", categories);
            Assert.Contains("IF (ISNULL(@Description, '') = '' AND @DescriptionMatchEmpty = 1)", categories);
            // The dynamic SQL compares the stored column cat_desc with the alias-named parameter
            // @Description; no parameter may be named after the stored column.
            Assert.Contains("'cat_desc = @Description'", categories);
            Assert.DoesNotContain("@cat_desc", categories);
            // The @CreatedBy declaration ends with a closing quote, so it is the last entry of the
            // quoted parameter text.
            Assert.Contains("\t@CreatedBy NVARCHAR(100)'", categories);

            string documents = Generate<Templates.StoredProcedures.SearchStatement>("tblDocuments");
            string sortEnum = Generate<Templates.DataAccessContracts.DocumentSearchEntitySortBy>("tblDocuments");
            // The sort enum gives IP the value 3, and the procedure's branch for @SortBy = 3 with
            // @SortDirection = 0 orders by IP, so enum values and procedure branches must stay in
            // step.
            Assert.Contains("IP = 3,", sortEnum);
            Assert.Contains("IF (@SortBy = 3 AND @SortDirection = 0)" + Environment.NewLine + "\tBEGIN" + Environment.NewLine + Environment.NewLine + "\t\tSET @orderBy = ' ORDER BY IP'", documents);

            // Both search command templates must pass the DescriptionMatchEmpty flag that the
            // procedure declares.
            Assert.Contains("new SqlParameter(\"DescriptionMatchEmpty\"", Generate<Templates.DataAccess.SqlServer.SearchDAC>("tblCategories"));
            Assert.Contains("new SqlParameter(\"DescriptionMatchEmpty\"", Generate<Templates.DataAccessContracts.SearchDAC>("tblCategories"));
        }

        [Fact]
        public void InsertAndUpdateProceduresDeclareEachParameterOnce()
        {
            string insert = Generate<Templates.StoredProcedures.InsertStatement>("tblCategories");
            // The single-column key @CategoryId is an OUTPUT parameter and is not declared again
            // inside the body.
            Assert.Contains("@CategoryId INT OUTPUT", insert);
            Assert.DoesNotContain("DECLARE @CategoryId", insert);

            // Builds an in-memory tblOrderLines table with a two-column key, OrderId and
            // LineNumber, and a plain Quantity column, all of them required INT columns.
            Table lines = new Table("tblOrderLines", Model) { Code = "tblOrderLines" };
            foreach (string name in new[] { "OrderId", "LineNumber", "Quantity" })
            {
                lines.Columns.Add(new Column(name, lines) { Code = name, NetDataType = "System.Int32", SqlType = SqlType.Int, OriginalSQLType = "int", IsRequired = true, IsPrimaryKey = name != "Quantity" });
            }

            string keys = new Templates.StoredProcedures.InsertStatement { Domain = Model, Table = lines }.Generate();
            // With a composite key, the key columns are inserted like any other: [OrderId] appears
            // in the column list and @LineNumber in the values list.
            Assert.Contains("\t\t[OrderId],", keys);
            Assert.Contains("\t\t@LineNumber,", keys);

            string update = Generate<Templates.StoredProcedures.UpdateStatement>("tblCategories");
            // Update procedures and commands leave out CreatedBy and Created; the trailing space
            // keeps @Created from matching inside @CreatedBy.
            Assert.DoesNotContain("@CreatedBy", update);
            Assert.DoesNotContain("@Created ", update);
            Assert.DoesNotContain("CreatedBy", Generate<Templates.DataAccess.SqlServer.UpdateDAC>("tblCategories"));
        }

        [Fact]
        public void TwoLetterAliasesNameTheirFieldsAsTheirAccessorsDo()
        {
            foreach (string entity in new[]
            {
                Generate<Templates.DataAccessContracts.DocumentInsertEntity>("tblDocuments"),
                Generate<Templates.DataAccessContracts.Documents.DocumentInsertEntity>("tblDocuments"),
                Generate<Templates.DataAccessContracts.Documents.DocumentUpdateEntity>("tblDocuments"),
            })
            {
                // Each insert and update entity template names the IP field _ip, the same name its
                // getter returns.
                Assert.Contains("private System.String _ip;", entity);
                Assert.Contains("get { return _ip; }", entity);
            }
        }

        [Fact]
        public void SolutionNamesEveryProjectWithItsGuid()
        {
            string solution = Generate<ServiceSolution>(null);

            // The solution lists the data-access project under the C# project type GUID and
            // includes the braced GUID that DataAccessProject exposes.
            Assert.Contains("Project(\"{FAE04EC0-301F-11D3-BF4B-00C04F79EFBC}\") = \"Cylarel.Sales.Sales.DataAccess\"", solution);
            Assert.Contains("{" + Templates.DataAccessContracts.DataAccessProject.ProjectGuid + "}", solution);
        }
    }
}
