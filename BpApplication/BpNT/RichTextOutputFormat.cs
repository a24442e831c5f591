/*
 * COM enum numbered 0 to 4; rtofUnicode is 4 here but 2 in RichTextInputFormat, so the two enums
 * are not interchangeable.
 */
using System.Runtime.InteropServices;

namespace BpNT
{
    [Guid("A7193F77-567C-11D5-B088-00C026283F7F")]
    [TypeIdentifier("c74fb8f0-a6ef-11d2-b95e-004005232b30", "BpNT.RichTextOutputFormat")]
    public enum RichTextOutputFormat
    {
        rtofText,
        rtofRTF,
        rtofRTFNoObjs,
        rtofTextized,
        rtofUnicode,
    }
}
