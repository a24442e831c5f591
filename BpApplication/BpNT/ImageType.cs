/*
 * COM enum of image kinds; the two negative members come first, so itLink is 0 and itPNG is 5.
 */
using System.Runtime.InteropServices;

namespace BpNT
{
    [Guid("E9B55435-59A1-11D5-B08B-00C026283F7F")]
    [TypeIdentifier("c74fb8f0-a6ef-11d2-b95e-004005232b30", "BpNT.ImageType")]
    public enum ImageType
    {
        itUnknown = -2,
        itEmpty = -1,
        itLink,
        itBitmap,
        itMetafile,
        itIcon,
        itJPEG,
        itPNG,
    }
}
