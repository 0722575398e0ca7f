// Stand-in for Crosstales Bad Word Filter (Crosstales.BWF): BWFManager and ManagerMask. Written from the project's callers; not Crosstales' code.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;

namespace Crosstales.BWF.Model
{
    /// <summary>Which filters a check uses.</summary>
    [Flags]
    public enum ManagerMask
    {
        BadWord = 1,
        All = BadWord
    }
}

namespace Crosstales.BWF
{
    using Crosstales.BWF.Model;

    /// <summary>
    /// The bad word filter. Its word lists ship as text files in stubs/BWF/ (embedded in the Stubs assembly); each
    /// file is a source named after the file ("english"). A word matches as a whole word, case-insensitive, also
    /// with a plain ending (s, es, ed, er, ers, ing, ting, y, ty).
    /// </summary>
    public static class BWFManager
    {
        private static Dictionary<string, Regex> _sources;

        /// <summary>True when the text holds a bad word of the sources (all sources when none are named).</summary>
        public static bool Contains(string text, ManagerMask mask = ManagerMask.All, params string[] sources)
        {
            if (string.IsNullOrEmpty(text) || (mask & ManagerMask.BadWord) == 0) return false;

            Dictionary<string, Regex> all = Sources;
            IEnumerable<Regex> used = sources == null || sources.Length == 0
                ? all.Values
                : sources.Where(s => s != null && all.ContainsKey(s)).Select(s => all[s]);
            return used.Any(regex => regex.IsMatch(text));
        }

        private static Dictionary<string, Regex> Sources
        {
            get
            {
                if (_sources == null) _sources = LoadSources();
                return _sources;
            }
        }

        private static Dictionary<string, Regex> LoadSources()
        {
            Dictionary<string, Regex> sources = new Dictionary<string, Regex>(StringComparer.OrdinalIgnoreCase);
            Assembly assembly = typeof(BWFManager).Assembly;
            const string prefix = "BWF.";
            foreach (string resource in assembly.GetManifestResourceNames())
            {
                if (!resource.StartsWith(prefix, StringComparison.Ordinal) || !resource.EndsWith(".txt", StringComparison.Ordinal)) continue;
                string name = resource.Substring(prefix.Length, resource.Length - prefix.Length - ".txt".Length);
                List<string> words = new List<string>();
                using (Stream stream = assembly.GetManifestResourceStream(resource))
                using (StreamReader reader = new StreamReader(stream))
                {
                    string line;
                    while ((line = reader.ReadLine()) != null)
                    {
                        line = line.Trim();
                        if (line.Length == 0 || line.StartsWith("#", StringComparison.Ordinal)) continue;
                        words.Add(Regex.Escape(line));
                    }
                }
                if (words.Count == 0) continue;
                string pattern = @"(?<![\p{L}\p{N}])(?:" + string.Join("|", words) + @")(?:s|es|ed|er|ers|ing|ting|y|ty)?(?![\p{L}\p{N}])";
                sources[name] = new Regex(pattern, RegexOptions.IgnoreCase | RegexOptions.CultureInvariant);
            }
            return sources;
        }
    }
}
