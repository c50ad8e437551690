/*
 * Settings in an .ini file: [section] lines, each followed by its key=value lines. Other lines are
 * kept as they are when a value is written. Entries have no attributes.
 */
using System.Collections.Generic;
using System.IO;

namespace Privilio.Profile
{
    public class Ini : Profile
    {
        public Ini(string fileName) : base(fileName)
        {
        }

        public override string[] GetSectionNames()
        {
            if (!File.Exists(Name))
            {
                return null;
            }
            List<string> names = new List<string>();
            foreach (string line in File.ReadAllLines(Name))
            {
                string section = SectionOf(line);
                if (section != null)
                {
                    names.Add(section);
                }
            }
            return names.ToArray();
        }

        public override string[] GetEntryNames(string section)
        {
            List<string> names = new List<string>();
            foreach (KeyValuePair<int, string[]> entry in Entries(Read(), section))
            {
                names.Add(entry.Value[0]);
            }
            return names.ToArray();
        }

        public override object GetValue(string section, string entry, out object attributes)
        {
            attributes = null;
            foreach (KeyValuePair<int, string[]> pair in Entries(Read(), section))
            {
                if (pair.Value[0] == entry)
                {
                    return pair.Value[1];
                }
            }
            return null;
        }

        protected override void Write(string section, string entry, string value)
        {
            List<string> lines = Read();
            string line = entry + "=" + value;
            int last = lines.FindIndex(l => SectionOf(l) == section);
            foreach (KeyValuePair<int, string[]> pair in Entries(lines, section))
            {
                if (pair.Value[0] == entry)
                {
                    lines[pair.Key] = line;
                    File.WriteAllLines(Name, lines);
                    return;
                }
                last = pair.Key;
            }
            if (last == -1)
            {
                lines.Add("[" + section + "]");
                last = lines.Count - 1;
            }
            lines.Insert(last + 1, line);
            File.WriteAllLines(Name, lines);
        }

        private List<string> Read()
        {
            return File.Exists(Name) ? new List<string>(File.ReadAllLines(Name)) : new List<string>();
        }

        private static string SectionOf(string line)
        {
            string trimmed = line.Trim();
            if (trimmed.StartsWith("[") && trimmed.EndsWith("]"))
            {
                return trimmed.Substring(1, trimmed.Length - 2);
            }
            return null;
        }

        /// <summary>
        /// The key=value lines of a section, by line index, as { key, value }.
        /// </summary>
        private static IEnumerable<KeyValuePair<int, string[]>> Entries(List<string> lines, string section)
        {
            bool inside = false;
            for (int i = 0; i < lines.Count; i++)
            {
                string name = SectionOf(lines[i]);
                if (name != null)
                {
                    inside = name == section;
                    continue;
                }
                int equal = lines[i].IndexOf('=');
                if (inside && equal > 0)
                {
                    yield return new KeyValuePair<int, string[]>(i, new[] { lines[i].Substring(0, equal).Trim(), lines[i].Substring(equal + 1).Trim() });
                }
            }
        }
    }
}
