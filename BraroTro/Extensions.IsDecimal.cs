/*
 * Adds a string extension that reports whether the text parses as a decimal, discarding the parsed
 * value.
 */
using MailKit.Net.Imap;
using forms = System.Windows.Forms;
using MimeKit;
using MailKit.Net.Pop3;
using MailKit.Search;
using MailKit;
using System.Net.Security;

namespace BraroTro
{
    public static class Extensions
    {
        public static bool IsDecimal(this string s)
        {
            return decimal.TryParse(s, out _);
        }
    }
}
