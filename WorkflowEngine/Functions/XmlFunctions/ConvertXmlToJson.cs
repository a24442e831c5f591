/*
 * Engine function that turns an XML element into compact JSON without the root element's name,
 * e.g. <Root><a>1</a></Root> gives {"a":"1"}. A conversion error is logged and yields an empty
 * string.
 */
using System;
using System.Xml;
using WorkflowData;
using BraroTro;
using Newtonsoft.Json;

namespace WorkflowEngineNS.Functions.XmlFunctions
{
    public class ConvertXmlToJson : BaseFunction, IWorkflowFunction
    {
        public string FunctionName { get { return "ConvertXmlToJson"; } }
        public VarType ReturnType { get { return VarType.String; } }
        public string[] Overloads { get { return new string[] { "ConvertXmlToJson(XmlString)" }; } }
        public string Description { get { return "Konvertiert ein XML Element in ein JSON String"; } }

        public DateTime ValidDate { get { return dateV0179; } }
        public ConvertXmlToJson()
        {
            SetMinMaxParameterCount(1, 1);
        }

        public object Execute(object[] Parameter)
        {
            CheckParameterCount(Parameter);
            // Errors while reading the parameter as an element occur outside the try block and are
            // not caught here.
            XmlElement el = GetXmlElement(Parameter[0]);
            try
            {
                return Newtonsoft.Json.JsonConvert.SerializeXmlNode(el, Newtonsoft.Json.Formatting.None, true);
            }
            catch (Exception exc)
            {
                Utility.LogError(exc, "Fehler beim Umwandeln von XML Element in JSON String", BraroTro.Utility.EventIdEnum.WF_EngineFunctions);
                return string.Empty;
            }
        }
    }
}
