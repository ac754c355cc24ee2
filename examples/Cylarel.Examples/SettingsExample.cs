/*
 * Builds a three-entry settings list and prints its string form. It then reads a new list back
 * from that string and prints the copy's count, whether it equals the original, and its entries.
 */
namespace Cylarel.Examples
{
    using System;
    using Cylarel.Jabiru.Services.Common;

    /// <summary>
    ///   Part 011: a settings list turned into its XML string and read back from it.
    /// </summary>
    public static class SettingsExample
    {
        public static void Run(string[] args)
        {
            SettingsList settings = new SettingsList();
            settings.Add("Server", "files.example");
            settings.Add("Account", "alice");
            settings.Add("Folder", "/shared/reports");

            string text = settings.ToString();
            Console.WriteLine("As a string:");
            Console.WriteLine(text);

            // The string constructor reads the text that ToString produced, so the copy comes only
            // from the printed form.
            SettingsList copy = new SettingsList(text);
            Console.WriteLine();
            Console.WriteLine("Read back (" + copy.Count + " settings, equal to the original: " + copy.Equals(settings) + "):");
            foreach (Setting setting in copy)
            {
                Console.WriteLine("  " + setting.Key + " = " + setting.Value);
            }
        }
    }
}
