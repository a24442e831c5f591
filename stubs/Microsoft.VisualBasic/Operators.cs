// Stand-in for the Microsoft.VisualBasic runtime, which Debian's Mono lacks.
// Only what the tree calls: Operators.LikeString (used by BraroTro.Extensions.MatchPattern) with the VB "Like" rules.
using System.Text;
using System.Text.RegularExpressions;

namespace Microsoft.VisualBasic
{
    public enum CompareMethod
    {
        Binary = 0,
        Text = 1
    }
}

namespace Microsoft.VisualBasic.CompilerServices
{
    public static class Operators
    {
        /// <summary>VB "Like": ? one character, * any characters, # one digit, [list] / [!list] with ranges a-z.</summary>
        public static bool LikeString(string Source, string Pattern, CompareMethod CompareOption)
        {
            var regex = new StringBuilder("^");
            string pattern = Pattern ?? string.Empty;

            for (int i = 0; i < pattern.Length; i++)
            {
                char c = pattern[i];
                switch (c)
                {
                    case '?': regex.Append('.'); break;
                    case '*': regex.Append(".*"); break;
                    case '#': regex.Append("[0-9]"); break;
                    case '[':
                        int end = pattern.IndexOf(']', i + 1);
                        if (end < 0)
                        {
                            throw new System.ArgumentException("Ungültiges Muster: " + Pattern);
                        }
                        string list = pattern.Substring(i + 1, end - i - 1);
                        i = end;
                        if (list.Length == 0) break; // "[]" stands for the empty string
                        bool negate = list.StartsWith("!");
                        if (negate) list = list.Substring(1);
                        regex.Append(negate ? "[^" : "[");
                        foreach (char l in list)
                        {
                            regex.Append(l == '-' ? "-" : Regex.Escape(l.ToString()).Replace("]", "\\]"));
                        }
                        regex.Append(']');
                        break;
                    default: regex.Append(Regex.Escape(c.ToString())); break;
                }
            }
            regex.Append('$');

            var options = RegexOptions.Singleline | RegexOptions.CultureInvariant;
            if (CompareOption == CompareMethod.Text) options |= RegexOptions.IgnoreCase;
            return Regex.IsMatch(Source ?? string.Empty, regex.ToString(), options);
        }
    }
}
