/*
 * Renders an HTML string to a PDF with the OpenHtmlToPdf library and writes the bytes to a file.
 * Execute reads the HTML and the target path, and it can take a paper size and a landscape flag
 * from the third and fourth arguments. It then builds the fluent settings chain and saves the
 * result with File.WriteAllBytes.
 */
using System;
using System.IO;

namespace WorkflowEngineNS.Functions.CommonFunctions
{
    /// <summary>
    /// Konvertiert einen HTML String in ein PDF File
    /// </summary>
    public class ConvertHtmlToPdf : BaseFunction, IWorkflowFunction
    {
        /// <summary>
        /// 
        /// </summary>
        public string FunctionName => "ConvertHtmlToPdf";

        /// <summary>
        /// 
        /// </summary>
        public VarType ReturnType => VarType.Boolean;

        /// <summary>
        /// 
        /// </summary>
        public string[] Overloads => new string[] { "ConvertHtmlToPdf(HtmlString, PdfFilename)"
        , "ConvertHtmlToPdf(HtmlString, PdfFilename, Papierformat)",
        "ConvertHtmlToPdf(HtmlString, PdfFilename, Papierformat, Quer[true|false])"};

        /// <summary>
        /// 
        /// </summary>
        public string Description => "Konvertiert einen HTML String in ein PDF File";

        /// <summary>
        /// 
        /// </summary>
        public DateTime ValidDate => dateV0161;

        /// <summary>
        /// 
        /// </summary>
        public ConvertHtmlToPdf() : base()
        {
            SetMinMaxParameterCount(2, 4);
        }

        /// <summary>
        /// 
        /// </summary>
        /// <param name="Parameter"></param>
        /// <returns></returns>
        public object Execute(object[] Parameter)
        {
            CheckParameterCount(Parameter);

            // The HTML and the target filename are taken as their string forms.
            var HtmlString = Parameter[0].ToString();
            var Filename = Parameter[1].ToString();
            // A4 is used when no paper format argument is given.
            var papersize = OpenHtmlToPdf.PaperSize.A4;
            if (Parameter.Length > 2)
            {
                // Names are matched case-sensitively, so "a3" is not recognised. The C codes
                // select envelope sizes, and any unmatched name falls back to A4.
                switch (Parameter[2].ToString())
                {
                    case "A2":
                        papersize = OpenHtmlToPdf.PaperSize.A2;
                        break;
                    case "A3":
                        papersize = OpenHtmlToPdf.PaperSize.A3;
                        break;
                    case "A5":
                        papersize = OpenHtmlToPdf.PaperSize.A5;
                        break;
                    case "A6":
                        papersize = OpenHtmlToPdf.PaperSize.A6;
                        break;
                    case "B4":
                        papersize = OpenHtmlToPdf.PaperSize.B4;
                        break;
                    case "B5":
                        papersize = OpenHtmlToPdf.PaperSize.B5;
                        break;
                    case "C3":
                        papersize = OpenHtmlToPdf.PaperSize.C3Envelope;
                        break;
                    case "C4":
                        papersize = OpenHtmlToPdf.PaperSize.C4Envelope;
                        break;
                    case "C5":
                        papersize = OpenHtmlToPdf.PaperSize.C5Envelope;
                        break;
                    case "C6":
                        papersize = OpenHtmlToPdf.PaperSize.C6Envelope;
                        break;
                    case "Legal":
                        papersize = OpenHtmlToPdf.PaperSize.Legal;
                        break;
                    case "Letter":
                        papersize = OpenHtmlToPdf.PaperSize.Letter;
                        break;
                    default:
                        papersize = OpenHtmlToPdf.PaperSize.A4;
                        break;
                }
            }

            // Landscape applies only when a fourth argument exists, which GetBoolean converts.
            bool landscape = Parameter.Length > 3 ? GetBoolean(Parameter[3]) : false;

            byte[] file;
            if (landscape)
            {
                // The chain is built inside out. Pdf.From wraps the HTML, EncodedWith sets UTF8,
                // OfSize applies the paper size and Landscape turns the page. Content then
                // produces the PDF bytes.
                file = OpenHtmlToPdf.FluentSettings.Landscape(OpenHtmlToPdf.FluentSettings.OfSize(OpenHtmlToPdf.FluentSettings.EncodedWith(OpenHtmlToPdf.Pdf.From(HtmlString), "UTF8"), papersize)).Content();
            }
            else
            {
                // The same chain without the Landscape step, so no orientation change is applied.
                file = OpenHtmlToPdf.FluentSettings.OfSize(OpenHtmlToPdf.FluentSettings.EncodedWith(OpenHtmlToPdf.Pdf.From(HtmlString), "UTF8"), papersize).Content();
            }

            // Writes the whole file at once and replaces an existing file of the same name. An
            // invalid path or a missing directory throws, so true is never returned in that case.
            File.WriteAllBytes(Filename, file);

            return true;

        }
    }
}
