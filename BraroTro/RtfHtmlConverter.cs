using RtfPipe;

namespace BraroTro
{
    public class RtfHtmlConverter
    {
        public static string ConvertRtfToHtml(string rtfText)
        {
            return Rtf.ToHtml(rtfText, null);
        }
    }
}
