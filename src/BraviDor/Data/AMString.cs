/*
 * Wraps text into lines no longer than a limit, splitting paragraphs at line breaks and words at
 * single spaces, then joins the lines with the platform newline.
 */
using System.Collections.Generic;
using System.Text;

namespace BraviDor.Data
{
    /// <summary>
    /// Text helpers.
    /// </summary>
    public static class AMString
    {
        /// <summary>
        /// Wraps text at spaces so that no line is longer than <paramref name="maximumLineLength"/>;
        /// a word longer than that is cut. Existing line breaks are kept.
        /// </summary>
        public static string BreakLongString(string text, int maximumLineLength)
        {
            // Null, empty text or a limit of zero or less comes back unchanged.
            if (string.IsNullOrEmpty(text) || maximumLineLength <= 0)
            {
                return text;
            }

            var lines = new List<string>();
            // "\r\n" becomes "\n" first, so both kinds of break split paragraphs and each
            // paragraph starts a new line.
            foreach (var paragraph in text.Replace("\r\n", "\n").Split('\n'))
            {
                var line = new StringBuilder();
                foreach (var word in paragraph.Split(' '))
                {
                    var rest = word;
                    // A too-long word is cut into full-length pieces after the current line is
                    // flushed; with limit 4, "abcdefghij" gives "abcd", "efgh", and "ij" carries
                    // on.
                    while (rest.Length > maximumLineLength)
                    {
                        if (line.Length > 0)
                        {
                            lines.Add(line.ToString());
                            line.Clear();
                        }

                        lines.Add(rest.Substring(0, maximumLineLength));
                        rest = rest.Substring(maximumLineLength);
                    }

                    // The 1 counts the joining space: with limit 10, "hello" plus "world" needs
                    // 11, so "hello" is flushed.
                    if (line.Length > 0 && line.Length + 1 + rest.Length > maximumLineLength)
                    {
                        lines.Add(line.ToString());
                        line.Clear();
                    }

                    if (line.Length > 0)
                    {
                        line.Append(' ');
                    }

                    line.Append(rest);
                }

                // Added even when empty, so an empty paragraph keeps its blank line.
                lines.Add(line.ToString());
            }

            return string.Join(System.Environment.NewLine, lines);
        }
    }
}
