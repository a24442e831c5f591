/*
 * Declares named protocol values whose nonzero members occupy non-overlapping bits, so they can be
 * combined with bitwise OR without colliding.
 */
using System.Diagnostics.CodeAnalysis;
using System.Net.NetworkInformation;
using System.Net.Security;
using System.Runtime.CompilerServices;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Forms;
using Microsoft.Win32;

namespace BraroTro
{
    public enum SecurityProtocolTypeX
    {
        None = 0,
        Ssl3 = 48,
        Tls = 192,
        Tls11 = 768,
        Tls12 = 3072
    }
}
