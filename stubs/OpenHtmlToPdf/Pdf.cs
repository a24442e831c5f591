// Stand-in for OpenHtmlToPdf (not served by any registry), used by the ConvertHtmlToPdf function.
// Only the members the tree calls: Pdf.From(html), FluentSettings.EncodedWith/OfSize/Landscape, Content(), PaperSize.
// Content() hands the HTML on to Debian's wkhtmltopdf program (package wkhtmltopdf) and returns the PDF's bytes.
using System;
using System.Diagnostics;
using System.IO;

namespace OpenHtmlToPdf
{
    public sealed class PaperSize
    {
        public string Width { get; }
        public string Height { get; }

        private PaperSize(string width, string height)
        {
            Width = width;
            Height = height;
        }

        public static readonly PaperSize A2 = new PaperSize("420mm", "594mm");
        public static readonly PaperSize A3 = new PaperSize("297mm", "420mm");
        public static readonly PaperSize A4 = new PaperSize("210mm", "297mm");
        public static readonly PaperSize A5 = new PaperSize("148mm", "210mm");
        public static readonly PaperSize A6 = new PaperSize("105mm", "148mm");
        public static readonly PaperSize B4 = new PaperSize("250mm", "353mm");
        public static readonly PaperSize B5 = new PaperSize("176mm", "250mm");
        public static readonly PaperSize C3Envelope = new PaperSize("324mm", "458mm");
        public static readonly PaperSize C4Envelope = new PaperSize("229mm", "324mm");
        public static readonly PaperSize C5Envelope = new PaperSize("162mm", "229mm");
        public static readonly PaperSize C6Envelope = new PaperSize("114mm", "162mm");
        public static readonly PaperSize Legal = new PaperSize("8.5in", "14in");
        public static readonly PaperSize Letter = new PaperSize("8.5in", "11in");
    }

    public sealed class HtmlToPdfDocument
    {
        internal string Html;
        internal string Encoding = "UTF8";
        internal PaperSize Size = PaperSize.A4;
        internal bool Landscape;

        public byte[] Content()
        {
            string html = Path.GetTempFileName();
            string pdf = Path.ChangeExtension(html, ".pdf");
            try
            {
                // written as UTF-8 with its mark, which wkhtmltopdf honours before the default encoding
                File.WriteAllText(html + ".html", Html, System.Text.Encoding.UTF8);
                string width = Landscape ? Size.Height : Size.Width;
                string height = Landscape ? Size.Width : Size.Height;
                var info = new ProcessStartInfo("wkhtmltopdf",
                    $"--quiet --encoding {Encoding} --page-width {width} --page-height {height} \"{html}.html\" \"{pdf}\"")
                {
                    UseShellExecute = false,
                    RedirectStandardError = true,
                    CreateNoWindow = true
                };
                using (Process process = Process.Start(info))
                {
                    string error = process.StandardError.ReadToEnd();
                    process.WaitForExit();
                    if (process.ExitCode != 0 || !File.Exists(pdf))
                        throw new Exception($"PDF konnte nicht erstellt werden (wkhtmltopdf {process.ExitCode}): {error}");
                }
                return File.ReadAllBytes(pdf);
            }
            finally
            {
                foreach (string file in new[] { html, html + ".html", pdf })
                    if (File.Exists(file))
                        File.Delete(file);
            }
        }
    }

    public static class Pdf
    {
        public static HtmlToPdfDocument From(string html) => new HtmlToPdfDocument { Html = html };
    }

    public static class FluentSettings
    {
        public static HtmlToPdfDocument EncodedWith(this HtmlToPdfDocument document, string encoding)
        {
            document.Encoding = encoding;
            return document;
        }

        public static HtmlToPdfDocument OfSize(this HtmlToPdfDocument document, PaperSize size)
        {
            document.Size = size;
            return document;
        }

        public static HtmlToPdfDocument Landscape(this HtmlToPdfDocument document)
        {
            document.Landscape = true;
            return document;
        }
    }
}
