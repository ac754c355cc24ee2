/*
 * Exercises the code-generation template base class against ProjectDefinition.xml in the test
 * output folder. It checks how the project and a named item load from properties set on a
 * template, how field definitions map to managed type names, and how the case helpers behave. It
 * also covers XPath reads with and without a namespace prefix, and relative paths between folders.
 * Each test builds fresh templates with TemplateFor, and the file-based tests create temporary
 * files or folders that they remove in finally blocks.
 */
namespace Cylarel.Tests
{
    using System;
    using System.Data;
    using System.IO;
    using Cylarel.CodeSmith;
    using Xunit;

    public class CodeSmithTests
    {
        private static readonly string Definition = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ProjectDefinition.xml");

        /// <summary>
        /// Gives each caller a new template pointed at the shared definition file, with the given
        /// item name selecting which item the Item property returns.
        /// </summary>
        private static TemplateBase TemplateFor(string itemName)
        {
            TemplateBase template = new TemplateBase();
            template.SetProperty("ProjectDefinitionFile", Definition);
            template.SetProperty("ItemName", itemName);
            return template;
        }

        [Fact]
        public void TemplateLoadsTheProjectAndItsNamedItem()
        {
            TemplateBase template = TemplateFor("Document");

            Assert.Equal("Jabiru", template.Project.ProductName);
            Assert.Equal("Documents", template.Project.Name);
            Assert.Equal("Cylarel.Jabiru.Documents", template.Project.BaseNamespace);
            // The definition holds two items; Document and Folder are both used below.
            Assert.Equal(2, template.Project.Items.Count);

            Item item = template.Item;
            Assert.Equal("Documents", item.PluralName);
            Assert.False(item.BusinessCanDelete);
            Assert.True(item.BusinessCanCreate);
            Assert.Equal(4, item.Fields.Count);
            // The reference lists hand back their elements as object, hence the casts to
            // Reference.
            Assert.True(((Reference)item.BinaryReferences[0]).IsBusinessReference);
            Assert.Equal("Documents.Data/Documents.Data.csproj", ((Reference)item.ProjectReferences[0]).Path);

            // An item name absent from the definition, or a null name, yields a null Item rather
            // than an exception.
            Assert.Null(TemplateFor("Invoice").Item);
            Assert.Null(TemplateFor(null).Item);

            // Reloading the same file through Project.Current must leave the template's project
            // with two items, not duplicates.
            Project.Current.Load(Definition);
            Assert.Equal(2, template.Project.Items.Count);
        }

        [Fact]
        public void FieldsCarryTheirSqlAndManagedTypesAndFlags()
        {
            Item item = TemplateFor("Document").Item;
            Field id = (Field)item.Fields[0];
            Field title = (Field)item.Fields[1];
            Field published = (Field)item.Fields[2];
            Field content = (Field)item.Fields[3];

            Assert.Equal(SqlDbType.Int, id.DataType);
            Assert.True(id.IsPrimaryKey && id.IsIdentity && id.IsRequired);
            Assert.Equal(200, title.Length);
            Assert.False(content.DataAccessCanSearch);

            // The second argument asks for the nullable form. Int32 becomes Nullable<Int32>, while
            // String stays as it is, since it is a reference type. The published field is expected
            // to be nullable even without the flag, and the binary content maps to Byte[].
            Assert.Equal("Int32", TemplateBase.GetManagedType(id));
            Assert.Equal("Nullable<Int32>", TemplateBase.GetManagedType(id, true));
            Assert.Equal("String", TemplateBase.GetManagedType(title, true));
            Assert.Equal("Nullable<DateTime>", TemplateBase.GetManagedType(published));
            Assert.Equal("Byte[]", TemplateBase.GetManagedType(content));
            Assert.Equal("Guid", TemplateBase.GetManagedType((Field)TemplateFor("Folder").Item.Fields[0]));
        }

        [Fact]
        public void CaseHelpersTreatTwoLetterNamesAsAcronyms()
        {
            // Two-letter names are treated as acronyms: ID camel-cases to id, and id pascal-cases
            // to ID. Longer names change only their first letter.
            Assert.Equal("orderLine", TemplateBase.ConvertToCamelCase("OrderLine"));
            Assert.Equal("id", TemplateBase.ConvertToCamelCase("ID"));
            Assert.Equal("OrderLine", TemplateBase.ConvertToPascalCase("orderLine"));
            Assert.Equal("ID", TemplateBase.ConvertToPascalCase("id"));
        }

        [Fact]
        public void GetXmlValueReadsWithAndWithoutANamespacePrefix()
        {
            string plain = Path.GetTempFileName();
            File.WriteAllText(plain, "<settings><server name='files' /></settings>");

            try
            {
                // GetXmlValue returns the attribute or element text at the XPath. It returns the
                // supplied default when the node is absent or the file does not exist.
                Assert.Equal("files", TemplateBase.GetXmlValue(plain, "/settings/server/@name"));
                Assert.Equal("none", TemplateBase.GetXmlValue(plain, "/settings/port", "none"));
                Assert.Equal("Documents", TemplateBase.GetXmlValue(Definition, "//dn:Project/@Name", "x", "dn", "http://cylarel.example/generatecode/projectdefinition.xsd"));
                // Without the dn prefix, the path cannot match the namespaced Project element, so
                // the default comes back.
                Assert.Equal("x", TemplateBase.GetXmlValue(Definition, "//Project/@Name", "x"));
                Assert.Equal("x", TemplateBase.GetXmlValue(plain + ".missing", "/settings", "x"));
            }
            finally
            {
                File.Delete(plain);
            }
        }

        [Fact]
        public void GetRelativePathWalksUpAndDownBetweenFolders()
        {
            // A GUID-named folder keeps runs from colliding with each other or with existing temp
            // content.
            string root = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            string from = Directory.CreateDirectory(Path.Combine(root, "a", "b")).FullName;
            string to = Directory.CreateDirectory(Path.Combine(root, "a", "c", "d")).FullName;
            string file = Path.Combine(from, "Project.csproj");
            File.WriteAllText(file, string.Empty);

            try
            {
                // The expected path is built with Path.Combine, so separators match the running
                // platform.
                string expected = Path.Combine("..", "c", "d");
                Assert.Equal(expected, TemplateBase.GetRelativePath(from, to));
                // A file as the source resolves from its containing folder, giving the same result
                // as the folder itself.
                Assert.Equal(expected, TemplateBase.GetRelativePath(file, to));
                // Going the other way climbs two levels, out of d and c, before descending into b.
                Assert.Equal(Path.Combine("..", "..", "b"), TemplateBase.GetRelativePath(to, from));
            }
            finally
            {
                Directory.Delete(root, true);
            }
        }
    }
}
