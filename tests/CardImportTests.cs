/*
 * Checks that the built card-import program contains the compiled view its `App.xaml` names as the
 * startup page.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Text.RegularExpressions;
using Xunit;

namespace PhoenixNextGen.Tests
{
    /// <summary>The card-import tool (005) as built: its start finds its view.</summary>
    public class CardImportTests
    {
        [Fact]
        public void StartNamesTheViewAsItIsCompiled()
        {
            // Four levels up from the test output folder is the folder that holds the tool's
            // project.
            string project = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../005_PhoenixSQL"));
            string start = Regex.Match(File.ReadAllText(Path.Combine(project, "src/App.xaml")), "StartupUri=\"([^\"]+)\"").Groups[1].Value;
            // WPF stores compiled views as lower-case `.baml` keys in `g.resources`. The startup
            // path is therefore converted to that form before it is looked up among the keys.
            Assembly tool = Assembly.LoadFile(Path.Combine(project, "bin/Debug/net48/PSQLCardImport.exe"));
            using (ResourceReader views = new ResourceReader(tool.GetManifestResourceStream("PSQLCardImport.g.resources")))
                Assert.Contains(Path.ChangeExtension(start, ".baml").ToLowerInvariant(), views.Cast<DictionaryEntry>().Select(e => (string)e.Key));
        }
    }
}
