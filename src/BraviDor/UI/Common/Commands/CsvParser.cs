using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace BraviDor.UI.Common.Commands
{
    /// <summary>
    /// Reads a CSV file column by column.
    /// </summary>
    public static class CsvParser
    {
        /// <summary>
        /// Returns the values of each column, in column order. Fields may be quoted ("a, b" and
        /// "say ""hi""" are single fields); the separator is a semicolon when the first line holds
        /// one and no comma, otherwise a comma. Empty fields and empty lines are left out, and
        /// with <paramref name="hasHeader"/> the first line is taken as column titles and left
        /// out too. The file is opened for reading only, so an <see cref="IOException"/> tells
        /// that another program holds it.
        /// </summary>
        public static List<List<string>> Parse(string fileName, bool hasHeader)
        {
            var lines = ReadLines(fileName).Where(l => !string.IsNullOrWhiteSpace(l)).ToList();
            var columns = new List<List<string>>();
            if (!lines.Any())
            {
                return columns;
            }

            var separator = lines[0].Contains(';') && !lines[0].Contains(',') ? ';' : ',';
            foreach (var line in hasHeader ? lines.Skip(1) : lines)
            {
                var fields = SplitLine(line, separator);
                for (var i = 0; i < fields.Count; i++)
                {
                    while (columns.Count <= i)
                    {
                        columns.Add(new List<string>());
                    }

                    if (!string.IsNullOrEmpty(fields[i]))
                    {
                        columns[i].Add(fields[i]);
                    }
                }
            }

            return columns;
        }

        private static IEnumerable<string> ReadLines(string fileName)
        {
            using (var stream = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.Read))
            using (var reader = new StreamReader(stream, Encoding.UTF8, true))
            {
                var lines = new List<string>();
                string line;
                while ((line = reader.ReadLine()) != null)
                {
                    lines.Add(line);
                }

                return lines;
            }
        }

        private static List<string> SplitLine(string line, char separator)
        {
            var fields = new List<string>();
            var field = new StringBuilder();
            var quoted = false;
            for (var i = 0; i < line.Length; i++)
            {
                var c = line[i];
                if (quoted)
                {
                    if (c == '"' && i + 1 < line.Length && line[i + 1] == '"')
                    {
                        field.Append('"');
                        i++;
                    }
                    else if (c == '"')
                    {
                        quoted = false;
                    }
                    else
                    {
                        field.Append(c);
                    }
                }
                else if (c == '"')
                {
                    quoted = true;
                }
                else if (c == separator)
                {
                    fields.Add(field.ToString().Trim());
                    field.Clear();
                }
                else
                {
                    field.Append(c);
                }
            }

            fields.Add(field.ToString().Trim());
            return fields;
        }
    }
}
