/*
 * Sets the project definition file and item name on a template, then renders the project's names
 * and the chosen item's fields to the console.
 */
namespace Cylarel.Examples
{
    using System;
    using System.IO;
    using Cylarel.CodeSmith;

    /// <summary>
    ///   Part 003: does the generator's part for a template derived from TemplateBase, then prints what the template
    ///   sees of an item of the shipped project definition.
    /// </summary>
    public static class CodeSmithExample
    {
        public class FieldListTemplate : TemplateBase
        {
            public void Render(TextWriter output)
            {
                output.WriteLine(Project.ProductName + " / " + Project.Name + " (" + Project.BaseNamespace + ")");
                // When Item is null, the name requested through the ItemName property is printed
                // instead of the field list.
                if (Item == null)
                {
                    output.WriteLine("The project definition has no item named " + CodeTemplate.GetProperty("ItemName") + ".");
                    return;
                }

                output.WriteLine("Item " + Item.Name + " (" + Item.PluralName + ")");
                foreach (Field field in Item.Fields)
                {
                    // Each field prints as its managed type and camel-cased name, with " (key)"
                    // added for primary key fields.
                    output.WriteLine("  " + GetManagedType(field) + " " + ConvertToCamelCase(field.Name) + (field.IsPrimaryKey ? " (key)" : string.Empty));
                }
            }
        }

        public static void Run(string[] args)
        {
            string definition = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ProjectDefinition.xml");

            FieldListTemplate template = new FieldListTemplate();
            // Both properties are set before Render, which reads Project and Item; the item name
            // is the second argument, or "Document" when there is none.
            template.SetProperty("ProjectDefinitionFile", definition);
            template.SetProperty("ItemName", args.Length > 1 ? args[1] : "Document");
            template.Render(Console.Out);
        }
    }
}
