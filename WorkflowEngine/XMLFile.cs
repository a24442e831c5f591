using System;
using System.Xml;
using BraroTro;
using WorkflowData;


namespace WorkflowEngineNS
{
    /// <summary>
    /// Klasse für XML Dateien
    /// </summary>
    public class XMLFile : IDataFile
    {
        XmlDocument _xmlDocument;
        XmlElement _rootElement;
        XmlNode _childNode;
        int _position;

        /// <summary>Gets or sets the filename.</summary>
        /// <value>The filename.</value>
        public string Filename { get; set; }

        /// <summary>Gets or sets the name of the data.</summary>
        /// <value>The name of the data.</value>
        public string DataName { get; set; }
        /// <summary>
        /// Diese Methode öffnet die angegebene XML Datei
        /// </summary>
        /// <param name="Filename">Ort und Name der XML Datei</param>
        /// <param name="DataName">virtueller Name</param>
        public XMLFile(string Filename, string DataName)
        {
            this.Filename = Filename;
            this.DataName = DataName.ToLower();

            this.FileType = FileTypeEnum.XML;

            _xmlDocument = new XmlDocument();
            _xmlDocument.XmlResolver = null;
            _xmlDocument.Load(Filename);
            _rootElement = _xmlDocument.DocumentElement;
            _position = 0;
            if (_rootElement.HasChildNodes)
            {
                _childNode = _rootElement.ChildNodes[_position];

            }
            else
            {
                _childNode = null;
            }
        }

        /// <summary>Gets the type of the file.</summary>
        /// <value>The type of the file.</value>
        public FileTypeEnum FileType { get; set; }
  
        /// <summary>
        /// Gibt an, ob hinter dem letzten Knoten positioniert ist
        /// </summary>
        public bool EOF
        {
            get
            {
                return _position >= _rootElement.ChildNodes.Count;
            }
        }
        /// <summary>
        /// Anzahl der Knoten unter dem Hauptknoten
        /// </summary>
        public int Count
        {
            get
            {
                return _rootElement.ChildNodes.Count;
            }
        }
        /// <summary>
        /// Diese Methode prüft ob Knoten (Nodes) vorhanden sind
        /// </summary>
        /// <returns></returns>
        public bool HasChildNodes()
        {
            return _rootElement.HasChildNodes;
        }

        /// <summary>
        /// Diese Methode positioniert auf den nächsten Knoten (Node)
        /// </summary>
        /// <returns>true, wenn es dem nächsten Knotent gibt, ansonsten false</returns>
        public bool FetchNext()
        {
            _position++;
            return FetchNode();

        }

        /// <summary>
        /// Diese Methode positioniert auf den ersten Knoten (Node)
        /// </summary>
        /// <returns>true, wenn es einen  ersten Knotent gibt, ansonsten false</returns>
        public bool FetchFirst()
        {
            _position = 0;
            return FetchNode();

        }

        /// <summary>
        /// Diese Methode positinoiert sich aktiv auf der angegebenen Position
        /// </summary>
        private bool FetchNode()
        {
            if (!EOF)
            {
                _childNode = _rootElement.ChildNodes[_position];
                return true;
            }
            _childNode = null;
            return false;
        }
    
        /// <summary>
        /// Diese Methode ermittelt den Hauptknoten (RootElement)
        /// </summary>
        /// <returns></returns>
        public XmlElement GetRootElement()
        {
            return _rootElement;
        }

        /// <summary>
        /// Diese Methode liestet den Inhalt bei gegebenen Knoten (NodeName) aus
        /// </summary>
        /// <param name="NodeName">Name des Knotens (Node),
        /// wenn der NodeName = "Root" ist, dann wird der Hauptnknoten (Root) ausgewählt</param>
        /// <returns>gelesener Text</returns>
        public string GetInfo(string NodeName)
        {
            if (NodeName.ToLower() == "root")
            {
                return _rootElement.LocalName;
            }
            else
            {
                if (_childNode == null) { throw new Exception("Es ist kein ChildNode selektiert"); }
                return _childNode.LocalName;
            }
        }

        /// <summary>
        /// Diese Methode liestet den Inhalt bei gegebenen Knoten und Element aus
        /// </summary>
        /// <param name="NodeName">Name des Knotens (Node)</param>
        /// <param name="ElementName">Name des Elements</param>
        /// <returns>gelesener Text</returns>
        public string GetText(string NodeName, string ElementName)
        {
            if (NodeName.ToLower() == "root")
            {
                if (_rootElement[ElementName] == null) { throw new Exception("Das Element " + ElementName + " ist nicht vorhanden"); }
                return _rootElement[ElementName].InnerText;
            }
            else
            {
                if (_childNode == null) { throw new Exception("Es ist kein ChildNode selektiert"); }
                if (_childNode[ElementName] == null) { throw new Exception("Das Element " + ElementName + " ist nicht vorhanden"); }
                return _childNode[ElementName].InnerText;
            }
        }

        /// <summary>
        /// Diese Methode liestet den Inhalt bei gegebenen Knoten und Element aus
        /// </summary>
        /// <param name="NodeName">Name des Knotens (Node)</param>
        /// <param name="ElementName">Name des Elements</param>
        /// <returns>gelesener Betrag als Integer</returns>
        public int GetInt(string NodeName, string ElementName)
        {
            return GetText(NodeName, ElementName).GetNumericValue();
        }
        /// <summary>
        /// Diese Methode liestet den Inhalt bei gegebenen Knoten und Element aus
        /// </summary>
        /// <param name="NodeName">Name des Knotens (Node)</param>
        /// <param name="ElementName">Name des Elements</param>
        /// <returns>gelesener Betrag als DateTime</returns>
        public DateTime GetDateTime(string NodeName, string ElementName)
        {
            return XmlConvert.ToDateTime(GetText(NodeName, ElementName), XmlDateTimeSerializationMode.Unspecified);

        }

        /// <summary>
        /// Diese Methode liestet den Inhalt bei gegebenen Knoten und Element aus
        /// </summary>
        /// <param name="NodeName">Name des Knotens (Node)</param>
        /// <param name="ElementName">Name des Elements</param>
        /// <returns>gelesener Betrag als Decimal</returns>
        public decimal GetDecimal(string NodeName, string ElementName)
        {
            return GetText(NodeName, ElementName).ToString().GetDecimal();


        }
        /// <summary>
        /// Diese Methode liestet den Inhalt bei gegebenen Knoten und Element aus
        /// </summary>
        /// <param name="NodeName">Name des Knotens (Node)</param>
        /// <param name="ElementName">Name des Elements</param>
        /// <returns>gelesener Betrag als Boolean</returns>
        public bool GetBoolean(string NodeName, string ElementName)
        {
            return (GetText(NodeName, ElementName).ToLower() == "true");


        }
    }
}
