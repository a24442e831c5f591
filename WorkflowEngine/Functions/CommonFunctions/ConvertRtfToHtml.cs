/*
 * Converts RTF text from a workflow script to HTML and, by default, returns only the markup inside
 * the body element. Execute passes the RTF to RtfHtmlConverter. When only the body is wanted, it
 * parses the result as XML and takes the inner XML of the body element, so the converter output
 * must be well-formed XML. Empty input returns an empty string without calling the converter.
 */
using System;
using BraroTro;

namespace WorkflowEngineNS.Functions.CommonFunctions
{
    class ConvertRtfToHtml : BaseFunction, IWorkflowFunction
    {
        #region Properties

        public string Description
        {
            get
            {
                return "Konvertiert ein Text im RTF Format zu HTML. Wenn BodyOnly = true, wird nur der Inhalt von Body, sonst ein komplettes HTML Dokument zurückgegeben";
            }
        }

        public string FunctionName
        {
            get
            {
                return "ConvertRtfToHtml";
            }
        }

        public string[] Overloads
        {
            get
            {
                return new string[]
                {
                    "ConvertRtfToHtml(RtfText)",
                    "ConvertRtfToHtml(RtfText, BodyOnly)"
                };
            }
        }

        public VarType ReturnType
        {
            get
            {
                return VarType.String;
            }
        }

        public DateTime ValidDate
        {
            get
            {
                return this.dateV0144;
            }
        }
        #endregion

        #region Constructors

        public ConvertRtfToHtml()
        {
            AddPossibleParameterCount(1);
            AddPossibleParameterCount(2);
        }

        #endregion

        #region Methods

        public object Execute(object[] Parameter)
        {
            CheckParameterCount(Parameter);
            string rtf = Parameter[0].ToString();
            // An empty RTF string returns an empty result at once, so neither the converter nor
            // the XML parser sees it. A null first parameter throws from ToString before this
            // check.
            if (rtf == string.Empty)
            {
                return string.Empty;
            }

            // Body-only is the default, so the one-parameter call ConvertRtfToHtml(RtfText)
            // returns just the body content, not a complete document.
            bool bodyOnly = true;
            if (Parameter.Length > 1)
            {
                bodyOnly = this.GetBoolean(Parameter[1]);
            }

            string html = RtfHtmlConverter.ConvertRtfToHtml(rtf);
            if (bodyOnly)
            {
                var doc = new System.Xml.XmlDocument();
                // LoadXml throws an XmlException if the converter output is not well-formed XML,
                // and that exception leaves Execute.
                doc.LoadXml(html);

                // Names are compared exactly: only a top-level element named html with a direct
                // child named body matches. If no such pair is found, html still holds the full
                // document and is returned unchanged.
                foreach (System.Xml.XmlNode node in doc.ChildNodes)
                {
                    if (node.Name == "html")
                    {
                        foreach (System.Xml.XmlNode node2 in node.ChildNodes)
                        {
                            if (node2.Name == "body")
                            {
                                html = node2.InnerXml;
                            }
                        }
                    }
                }
            }

            return html;
        }
        #endregion
    }
}
