/*
 * COM enum starting at naNormal 0, so naLow is 1 and naHigh is 2.
 */
using System.Runtime.InteropServices;

namespace BpNT
{
    [Guid("5357CAC6-C700-4CA3-815A-7CDEDECF20E0")]
    [TypeIdentifier("c74fb8f0-a6ef-11d2-b95e-004005232b30", "BpNT.naNachrichtArt")]
    public enum naNachrichtArt
    {
        naNormal = 0,
        naLow,
        naHigh,
    }
}
