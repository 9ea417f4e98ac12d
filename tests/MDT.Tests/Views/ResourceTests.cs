/*
 * Checks that every resource the screens name can be found, working only from text files. It
 * locates the repository root, gathers the C# sources of three projects and the frontend's XAML,
 * then adds to one list every missing item: language dictionary files named by pack URIs and what
 * they merge in, image paths absent from the project's Resource items, looked-up keys no x:Key
 * defines, and zh and en text keys absent from that language's package. One final assertion
 * reports them all together.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace MDT.Tests.Views
{
    /// <summary>The screens' resources, read from the repository's XAML and code files (no WPF under Mono).</summary>
    public class ResourceTests
    {
        /// <summary>
        /// Climbs parent folders from the test assembly's location until one holds MDT.slnx.
        /// </summary>
        private static string RepoRoot()
        {
            var dir = new DirectoryInfo(Path.GetDirectoryName(typeof(ResourceTests).Assembly.Location));
            while (!File.Exists(Path.Combine(dir.FullName, "MDT.slnx"))) dir = dir.Parent;
            return dir.FullName;
        }

        /// <summary>
        /// Yields capture group 1 of every match in every file, so each pattern passed here must
        /// capture the wanted text in its first group.
        /// </summary>
        private static IEnumerable<string> Matches(IEnumerable<string> files, string pattern) =>
            files.SelectMany(f => Regex.Matches(File.ReadAllText(f), pattern).Cast<Match>().Select(m => m.Groups[1].Value));

        [Fact]
        public void PackUrisNameFilesAndLookedUpKeysAreDefined()
        {
            string root = RepoRoot(), front = Path.Combine(root, "frontend");
            var code = new[] { "model", "frontend", "diagnosis_analysis" }
                .SelectMany(p => Directory.GetFiles(Path.Combine(root, p, "src"), "*.cs", SearchOption.AllDirectories)).ToList();
            // Copies under obj/ and bin/ are skipped so only source XAML is counted.
            var xaml = Directory.GetFiles(front, "*.xaml", SearchOption.AllDirectories).Where(f => !f.Contains("/obj/") && !f.Contains("/bin/")).ToList();
            var missing = new List<string>();
            // The file stem is LanguageEnum's member name in lower case.
            var languages = Matches(new[] { Path.Combine(root, "model/src/model/LanguageEnum.cs") }, @"(?m)^\s*([A-Z]{2})\b").Select(l => l.ToLower()).ToList();
            Assert.NotEmpty(languages);

            // SystemCommon.SetLanguageResources: each kind in each language (the XAML keeps its path below src/), and what those dictionaries merge in.
            foreach (var uri in Matches(code, @"pack://application:,,,/MDT;component/([^""]+)"""))
                foreach (var lang in languages)
                {
                    // The {language_} placeholder is replaced once per language, so a URI
                    // producing two languages must have two files.
                    var file = Path.Combine(front, "src", uri.Replace("{language_}", lang));
                    if (!File.Exists(file)) { missing.Add(file); continue; }
                    // Source paths inside a dictionary are resolved from that dictionary's own
                    // folder.
                    foreach (var source in Matches(new[] { file }, @"Source=""([^""]+)"""))
                        if (!File.Exists(Path.Combine(Path.GetDirectoryName(file), source))) missing.Add(file + " -> " + source);
                }

            // Images the XAML names by pack path are Resource items of the project.
            var resources = new HashSet<string>(Matches(new[] { Path.Combine(front, "frontend.csproj") }, @"<Resource Include=""([^""]+)""").SelectMany(r => r.Split(';')));
            // The regex drops the leading slash and the project lists items with "src/", so
            // "/img/a.png" must appear as "src/img/a.png".
            missing.AddRange(Matches(xaml, @"Source=""/([^""]+)""").Where(p => !resources.Contains("src/" + p)));

            var defined = new HashSet<string>(Matches(xaml, @"x:Key=""([^""]+)"""));
            // The lookbehind excludes TryFindResource, whose keys are checked per language below.
            missing.AddRange(Matches(code, @"(?<!Try)FindResource\(""([^""]+)""\)").Concat(Matches(xaml, @"\{(?:Static|Dynamic)Resource\s+([^}\s]+)\}"))
                .Where(k => !defined.Contains(k)));

            var seed = new[] { Path.Combine(root, "model/Config/ConfigDb.seed.sql") };
            foreach (var lang in new[] { "zh", "en" })
            {
                // Only LanguagePackage XAML files whose name ends in the language code count as
                // that language's texts.
                var texts = new HashSet<string>(Matches(xaml.Where(f => Path.GetFileNameWithoutExtension(f).EndsWith(lang) && f.Contains("LanguagePackage")), @"x:Key=""([^""]+)"""));
                // Literal keys, and the parameter fields and control uids the seeded configuration looks up.
                missing.AddRange(Matches(code, @"TryFindResource\(""([^""]+)""\)")
                    .Concat(Matches(seed, @"INSERT INTO \w*Parameter \(fields[^)]*\) VALUES \('([^']+)'"))
                    .Concat(Matches(seed, @"INSERT INTO Command_\w+ \(uid, name, zh[^)]*\) VALUES \('([^']+)', '[^']+'"))
                    .Where(k => !texts.Contains(k)).Select(k => lang + ": " + k));
            }
            // Distinct lists each missing item once even when it was found several times.
            Assert.Empty(missing.Distinct());
        }
    }
}
