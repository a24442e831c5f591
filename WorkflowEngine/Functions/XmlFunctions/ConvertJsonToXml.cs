/*
 * Engine function that turns a JSON string into an XML element under a root named "Root", e.g.
 * {"a":1} gives <Root><a>1</a></Root>. Invalid JSON is logged and an empty <Root /> element is
 * returned instead of an error.
 */
using System;
using System.Xml;
using WorkflowData;
using BraroTro;
using Newtonsoft.Json;

namespace WorkflowEngineNS.Functions.XmlFunctions
{
    public class ConvertJsonToXml : BaseFunction, IWorkflowFunction
    {
        public string FunctionName { get { return "ConvertJsonToXml"; } }
        public VarType ReturnType { get { return VarType.XmlElement; } }
        public string[] Overloads { get { return new string[] { "ConvertJsonToXml(JsonString)" }; } }
        public string Description { get { return "Konvertiert ein JSON String in ein XML Element"; } }

        public DateTime ValidDate { get { return dateV0179; } }
        public ConvertJsonToXml()
        {
            SetMinMaxParameterCount(1, 1);
        }

        /// <summary>
        /// The parameter is read with ToString, so a null argument throws before the conversion;
        /// only conversion errors are caught.
        /// </summary>
        public object Execute(object[] Parameter)
        {
            CheckParameterCount(Parameter);
            string jasonString = Parameter[0].ToString();
            XmlDocument doc = new XmlDocument();
            try
            {
                doc = Newtonsoft.Json.JsonConvert.DeserializeXmlNode(jasonString, "Root");
            }
            catch(Exception exc)
            {
                Utility.LogError(exc, string.Format("Fehler beim Umwandeln von JSON in XML: JsonString = {0}", jasonString), BraroTro.Utility.EventIdEnum.WF_EngineFunctions);
                doc.LoadXml("<Root />");
            }
            return doc.DocumentElement;
        }
    }
}
