/*
 * Provides the XML functions of the workflow engine. Each class reports its function name,
 * overload signatures, return type and validity date, and its Execute checks the argument count
 * before it reads any argument. Functions that work on opened files share the _files dictionary,
 * keyed by the lower-cased bare file name. XmlOpenFile adds or replaces an entry there, so it has
 * to run before XmlFetchFirst, XmlFetchNext, XmlEof or the file form of the getters, which throw
 * when the name is missing. The typed getters route through XmlGetValueBase.GetValue, and
 * XmlSetAttribute creates missing path elements before it adds an attribute.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using BraroTro;
using System.Xml.Linq;

namespace WorkflowEngineNS.Functions.XmlFunctions
{
    /// <summary> Prüft, ob ein XML Element vorhanden ist oder nicht </summary>
    public class XmlElementExists : BaseFunction, IWorkflowFunction
    {
        public string Description
        {
            get { return "Prüft, ob ein XML Element vorhanden ist oder nicht"; }
        }

        public string FunctionName
        {
            get { return "XmlElementExists"; }
        }

        public string[] Overloads
        {
            get { return new string[] {"XmlElementExists(xmlElement, Name)"}; }
        }

        public VarType ReturnType
        {
            get { return VarType.Boolean; }
        }

        public DateTime ValidDate
        {
            get { return DateTime.MinValue; }
        }

        public XmlElementExists()
        {
            // Exactly two arguments are accepted: the element to search and the child name to look
            // for.
            AddPossibleParameterCount(2);
        }

        public object Execute(object[] Parameter)
        {
            CheckParameterCount(Parameter);
            XmlElement xmlEle = GetXmlElement(Parameter[0]);
            // The name is lower-cased, and each child name is lower-cased below, so the match
            // ignores case. For example, "item" finds a child named "Item".
            string name = GetString(Parameter[1]).ToLower();
            // Only direct children are checked, not deeper descendants. ChildNodes also holds text
            // and comment nodes, whose names are "#text" and "#comment", so those names can match
            // as well.
            foreach (XmlNode child in xmlEle.ChildNodes)
            {
                if (child.Name.ToLower() == name)
                    return true;
            }
            return false;
        }
    }

    /// <summary> Giebt true zurück, wenn das Ende der Datei erreicht ist. </summary>
    public class XmlEof : BaseFunction, IWorkflowFunction
    {
        public string Description
        {
            get { return "Gibt true zurück, wenn das Ende der Datei erreicht ist"; }
        }

        public string FunctionName
        {
            get { return "XmlEof"; }
        }

        public string[] Overloads
        {
            get { return new string[] { "XmlEof(File)" }; }
        }

        public VarType ReturnType
        {
            get { return VarType.Boolean; }
        }

        /// <summary>
        /// Set to true because Execute looks the file up in _files.
        /// </summary>
        public override bool NeedDataFiles
        {
            get
            {
                return true;
            }
        }

        public DateTime ValidDate
        {
            get { return DateTime.MinValue; }
        }

        public XmlEof()
        {
            AddPossibleParameterCount(1);
        }

        public object Execute(object[] Parameter)
        {
            CheckParameterCount(Parameter);
            // The argument is lower-cased to match the keys XmlOpenFile stores, but no directory
            // is stripped here. The file opened from "C:\in\Orders.xml" is therefore found with
            // "orders.xml" and not with the full path.
            string fileName = GetString(Parameter[0]).ToLower();
            // A name that was never opened through XmlOpenFile ends in an exception, not in a
            // false result.
            if (!_files.ContainsKey(fileName))
                throw new Exception(string.Format("File '{0}' nicht vorhanden", fileName));
            // The EOF flag of the stored file object is returned as it is.
            return _files[fileName].EOF;
        }
    }

    /// <summary> Selektiert das erste Elememt in einem File mit XML Auflistung.</summary>
    public class XmlFetchFirst : BaseFunction, IWorkflowFunction
    {
        public string Description
        {
            get { return "Selektiert das erste Elememt in einem File mit XML Auflistung"; }
        }

        public string FunctionName
        {
            get { return "XmlFetchFirst"; }
        }

        public string[] Overloads
        {
            get { return new string[] { "XmlFetchFirst(File)" }; }
        }

        public VarType ReturnType
        {
            get { return VarType.Boolean; }
        }

        public override bool NeedDataFiles
        {
            get
            {
                return true;
            }
        }

        public DateTime ValidDate
        {
            get { return DateTime.MinValue; }
        }

        public XmlFetchFirst()
        {
            AddPossibleParameterCount(1);
        }

        public object Execute(object[] Parameter)
        {
            CheckParameterCount(Parameter);
            // Lookup follows the same rule as XmlEof: the bare file name, compared in lower case.
            string fileName = GetString(Parameter[0]).ToLower();
            if (!_files.ContainsKey(fileName))
                throw new Exception(string.Format("File '{0}' nicht vorhanden", fileName));
            // Returns whatever FetchFirst of the stored file object yields, reported to the engine
            // as a Boolean.
            return _files[fileName].FetchFirst();
        }
    }

    /// <summary> Selektiert das Nächste Elememt in einem File mit XML Auflistung.</summary>
    public class XmlFetchNext : BaseFunction, IWorkflowFunction
    {
        public string Description
        {
            get { return "Selektiert das nächste Elememt in einem File mit XML Auflistung"; }
        }

        public string FunctionName
        {
            get { return "XmlFetchNext"; }
        }

        public string[] Overloads
        {
            get { return new string[] { "XmlFetchNext(File)" }; }
        }

        public VarType ReturnType
        {
            get { return VarType.Boolean; }
        }

        public override bool NeedDataFiles
        {
            get
            {
                return true;
            }
        }

        public DateTime ValidDate
        {
            get { return DateTime.MinValue; }
        }

        public XmlFetchNext()
        {
            AddPossibleParameterCount(1);
        }

        public object Execute(object[] Parameter)
        {
            CheckParameterCount(Parameter);
            string fileName = GetString(Parameter[0]).ToLower();
            if (!_files.ContainsKey(fileName))
                throw new Exception(string.Format("File '{0}' nicht vorhanden", fileName));
            // Returns whatever FetchNext of the stored file object yields. XmlFetchFirst is the
            // call that selects the first entry of the same file.
            return _files[fileName].FetchNext();
        }
    }

    /// <summary> Giebt ein Attribut eines XML Elements zurück.</summary>
    public class XmlGetAttribut : BaseFunction, IWorkflowFunction
    {
        public string Description
        {
            get { return "Giebt ein Attribut eines XML Elements zurück"; }
        }

        public string FunctionName
        {
            get { return "XmlGetAttribut"; }
        }

        public string[] Overloads
        {
            get { return new string[] { "XmlGetAttribut(xmlElement, Name)" }; }
        }

        public VarType ReturnType
        {
            get { return VarType.String; }
        }

        public DateTime ValidDate
        {
            get { return DateTime.MinValue; }
        }

        public XmlGetAttribut()
        {
            AddPossibleParameterCount(2);
        }

        public object Execute(object[] Parameter)
        {
            CheckParameterCount(Parameter);
            XmlElement element = GetXmlElement(Parameter[0]);
            // The attribute name is not lower-cased, so the lookup by HasAttribute and
            // GetAttribute is case-sensitive.
            string name = GetString(Parameter[1]);
            // A missing attribute gives an empty string instead of an exception. An attribute that
            // exists with an empty value gives the same result, so the two cases can't be told
            // apart.
            if ((element as XmlElement).HasAttribute(name))
                return element.GetAttribute(name);
            return string.Empty;
        }
    }

    /// <summary> Liest einen Boolean-Wert aus einem XML Element oder File.</summary>
    public class XmlGetBoolean : XmlGetValueBase, IWorkflowFunction
    {
        public string Description
        {
            get { return "Liest einen Boolean-Wert aus einem XML Element oder File"; }
        }

        public string FunctionName
        {
            get { return "XmlGetBoolean"; }
        }

        public string[] Overloads
        {
            get
            {
                // The first three forms take an element, a child name, an optional path and an
                // optional index. The last form reads from a file opened by XmlOpenFile. The 2 to
                // 4 argument range is set in the XmlGetValueBase constructor.
                return new string[] {
                    "XmlGetBoolean(xmlElement, Name)",
                    "XmlGetBoolean(xmlElement, Name, Path)",
                    "XmlGetBoolean(xmlElement, Name, Path, Index)",
                    "XmlGetBoolean(xmlFile, \"Root/Child\", Name)"
                };
            }
        }

        public VarType ReturnType
        {
            get { return VarType.Boolean; }
        }
        /// <summary>
        /// Adds no setup, so the base constructor's range of 2 to 4 arguments applies.
        /// </summary>
        public XmlGetBoolean()
        {
        }

        public new object Execute(object[] Parameter)
        {
            CheckParameterCount(Parameter);
            // The boxed result of GetValue is unboxed to bool. In the element form a missing
            // element gives false.
            return (bool)GetValue(Parameter, DataTypeEnum.Boolean);
        }
    }

    /// <summary> Gibt den Inhalt des XmlElements zurück.</summary>
    public class XmlGetInnerText : BaseFunction, IWorkflowFunction
    {
        public string FunctionName
        {
            get
            {
                return nameof(XmlGetInnerText);
            }
        }

        public VarType ReturnType => VarType.String;

        public string[] Overloads => new[] { $"{nameof(XmlGetInnerText)}(XmlElement)" };

        public string Description => "Gibt den Inhalt des XmlElements zurück.";

        public DateTime ValidDate => dateV0160;

        /// <summary>
        /// Exactly one argument, the element, is accepted.
        /// </summary>
        public XmlGetInnerText() => SetMinMaxParameterCount(1, 1);

        public object Execute(object[] Parameter)
        {
            CheckParameterCount(Parameter);
            // InnerText joins the text of all descendants. For example, <a>x<b>y</b></a> gives
            // "xy".
            return GetXmlElement(Parameter[0]).InnerText;
        }
    }

    /// <summary> Giebt alle Namen der Kindelemente eines XmlElements zurück.</summary>
    public class XmlGetNodeNames : XmlGetValueBase, IWorkflowFunction
    {
        public string FunctionName
        {
            get
            {
                return "XmlGetNodeNames";
            }
        }

        public VarType ReturnType
        {
            get
            {
                return VarType.Array;
            }
        }

        public string[] Overloads
        {
            get
            {
                return new string[] {
                    "XmlGetNodeNames(xmlElement)",
                    "XmlGetNodeNames(xmlElement, Path)"
                };
            }
        }

        public string Description
        {
            get
            {
                return "Gibt alle Node Namen in einem Array zurück";
            }
        }

        public XmlGetNodeNames()
        {
            // This runs after the base constructor's SetMinMaxParameterCount(2, 4) and sets a
            // range of one to two arguments for this function.
            SetMinMaxParameterCount(1, 2);
        }

        public new object Execute(object[] Parameter)
        {
            CheckParameterCount(Parameter);
            var element = GetXmlElement(Parameter[0]);
            if(Parameter.Length>1)
            {
                // The path is taken with ToString, unlike the GetString calls used elsewhere.
                string path = Parameter[1].ToString();
                // The XmlElement indexer returns the first direct child element whose name matches
                // exactly, or null. A value such as "a/b" is therefore treated as one name, not as
                // a nested path.
                element = element[path];
            }
            List<string> names = new List<string>();
            // An element that isn't found gives an empty list instead of an exception.
            if (element != null)
            {
                // Every child node is listed, including text and comment nodes, so entries such as
                // "#text" can appear.
                foreach (XmlNode child in element.ChildNodes)
                    names.Add(child.Name);
            }
            // The names are returned as a List<string> in document order.
            return names;
        }
    }

    /// <summary>
    /// Basisklasse für die XmlGetValue Funktionen
    /// </summary>
    public abstract class XmlGetValueBase : BaseFunction
    {
        public DateTime ValidDate
        {
            get { return DateTime.MinValue; }
        }

        /// <summary>
        /// Set to true because the file form of GetValue reads from _files.
        /// </summary>
        public override bool NeedDataFiles
        {
            get { return true; }
        }

        public XmlGetValueBase()
        {
            // Allows 2 to 4 arguments for each derived getter. The file form narrows this to 3 or
            // 4 at run time.
            SetMinMaxParameterCount(2, 4);
        }

        /// <summary>
        /// Selects the conversion GetValue applies, in both the file branch and the element branch.
        /// </summary>
        protected enum DataTypeEnum
        {
            String, Integer, Decimal, DateTime, Boolean
        }

        /// <summary>
        /// Reads one typed value in one of two ways. If the first argument is a file name, the
        /// lookup is passed to the matching XMLFile reader. If the first argument is an element,
        /// GetValue optionally moves to a sub-element by path and index, looks for a child by name
        /// ignoring case, and converts its InnerText. A value that is missing gives a default
        /// instead of an exception.
        /// </summary>
        protected object GetValue(object[] Parameter, DataTypeEnum dataType)
        {
            CheckParameterCount(Parameter);
            string fileNameOrElementName, xPath, elementName;
            // wenn das erste Element im Input kein XML Element ist
            if (Parameter[0].GetType().Name != "XmlElement")
            {
                // The file form needs file, path and name, so two arguments throw. A fourth
                // argument is not read in this branch.
                if (Parameter.Length < 3)
                    throw new Exception("Ungültige Anzahl Parameter in Funktionsaufruf");
                // Lower-cased to match the keys XmlOpenFile stores.
                fileNameOrElementName = GetString(Parameter[0]).ToLower();
                xPath = GetString(Parameter[1]);
                elementName = GetString(Parameter[2]);


                if (!_files.ContainsKey(fileNameOrElementName))
                    throw new Exception(string.Format("File '{0}' nicht vorhanden", fileNameOrElementName));
                // The as-cast turns a _files entry that is not an XMLFile into null. That null
                // raises the descriptive exception below instead of an InvalidCastException.
                XMLFile dataFile = _files[fileNameOrElementName] as XMLFile;
                if (dataFile == null)
                    throw new Exception(string.Format("Das File '{0}' ist kein XML File", fileNameOrElementName));
                // In the file form, parsing and the handling of missing values are up to the
                // XMLFile reader methods.
                switch (dataType)
                {
                    case DataTypeEnum.String:
                        return dataFile.GetText(xPath, elementName);
                    case DataTypeEnum.Integer:
                        return dataFile.GetInt(xPath, elementName);
                    case DataTypeEnum.Decimal:
                        return dataFile.GetDecimal(xPath, elementName);
                    case DataTypeEnum.DateTime:
                        return dataFile.GetDateTime(xPath, elementName);
                    case DataTypeEnum.Boolean:
                        return dataFile.GetBoolean(xPath, elementName);
                    default:
                        throw new Exception(string.Format("Datentyp {0} nicht implementiert", dataType));
                }
            }

            XmlElement xmlMainElement = GetXmlElement(Parameter[0]);
            // In the element form the second argument is the child name. In the file form it was
            // the path.
            elementName = GetString(Parameter[1]);
            string pathName = string.Empty;
            // An empty third argument counts as absent. XmlGetText(el, Name, "") therefore behaves
            // like the two-argument form.
            if (Parameter.Length > 2 && GetString(Parameter[2]) != string.Empty)
            {
                pathName = GetString(Parameter[2]);

                // With exactly three arguments, the path is an XPath evaluated relative to the
                // element. If it matches nothing, or matches a node that is not an element, the
                // result is null, and that null later gives the type's default.
                if (Parameter.Length == 3)
                    xmlMainElement = xmlMainElement.SelectSingleNode(pathName) as XmlElement;
            }

            // In the index form the last path segment is a tag name and the part before it is an
            // XPath to the parent. For example, path "Orders/Order" with index 2 selects Orders.
            // It then takes the third Order element below it, zero-based.
            if (Parameter.Length > 3)
            {
                if(pathName.Contains("/"))
                {
                    int split = pathName.LastIndexOf("/");
                    string section1 = pathName.Substring(0, split);
                    pathName = pathName.Substring(split + 1);
                    xmlMainElement = xmlMainElement.SelectSingleNode(section1) as XmlElement;
                }

                int index = GetInteger(Parameter[3]);
                // GetElementsByTagName searches all descendants, not only children. An index at or
                // beyond the count gives null, and a null parent is carried through by the ?.
                // operator.
                xmlMainElement = xmlMainElement?.GetElementsByTagName(pathName)[index] as XmlElement;
            }

            bool exists = false;
            // A null element gives an empty sequence, so exists stays false and the defaults below
            // are returned without a NullReferenceException.
            foreach (XmlNode nodeElement in xmlMainElement?.ChildNodes.Cast<XmlNode>() ?? Enumerable.Empty<XmlNode>())
            {
                // Matching ignores case and the first match wins. The actual name is kept because
                // the indexer used below is case-sensitive. For example, "price" finds <Price>,
                // and xmlMainElement["Price"] then succeeds.
                if (nodeElement.Name.Equals(elementName,
                     StringComparison.InvariantCultureIgnoreCase))
                {
                    elementName = nodeElement.Name;
                    exists = true;
                    break;
                }

            }
            // A missing element gives a default per type: an empty string, 0, 0M, null or false.
            switch (dataType)
            {
                case DataTypeEnum.String:
                    if (!exists)
                        return string.Empty;
                    return xmlMainElement[elementName].InnerText;
                case DataTypeEnum.Integer:
                    // The string is converted by the GetInteger extension, so its rules decide how
                    // non-numeric text is handled.
                    return exists ? xmlMainElement[elementName].InnerText.GetInteger() : 0;
                case DataTypeEnum.Decimal:
                    return exists ? xmlMainElement[elementName].InnerText.GetDecimal() : 0M;
                case DataTypeEnum.DateTime:
                    if (!exists)
                        return null;
                    // The text must be in XML Schema dateTime form, or XmlConvert throws a
                    // FormatException. The Unspecified mode governs how a time zone part is
                    // treated.
                    return XmlConvert.ToDateTime(xmlMainElement[elementName].InnerText, XmlDateTimeSerializationMode.Unspecified);
                case DataTypeEnum.Boolean:
                    if (!exists)
                    {
                        return false;
                    }
                    // Only "true", in any letter case, counts as true. Text such as "1" or "yes"
                    // gives false.
                    return xmlMainElement[elementName].InnerText.ToLower() == "true";
                default:
                    // Each of the five enum values has its own case above, so this is reached only
                    // for a value outside the enum.
                    throw new Exception(string.Format("Datentyp {0} nicht implementiert", dataType));
            }
        }
    }

    /// <summary> Liest einen DateTime-Wert aus einem XML Element oder File.</summary>
    public class XmlGetDateTime : XmlGetValueBase, IWorkflowFunction
    {
        public string Description
        {
            get { return "Liest einen DateTime-Wert aus einem XML Element oder File"; }
        }

        public string FunctionName
        {
            get { return "XmlGetDateTime"; }
        }

        public string[] Overloads
        {
            get
            {
                return new string[] {
                    "XmlGetDateTime(xmlElement, Name)",
                    "XmlGetDateTime(xmlElement, Name, Path)",
                    "XmlGetDateTime(xmlElement, Name, Path, Index)",
                    "XmlGetDateTime(xmlFile, \"Root/Child\", Name)"
                };
            }
        }

        public VarType ReturnType
        {
            get { return VarType.Date; }
        }
        public XmlGetDateTime()
        {
        }

        public new object Execute(object[] Parameter)
        {
            CheckParameterCount(Parameter);
            // The result can be null when the element is missing, so callers have to allow for a
            // missing date.
            return GetValue(Parameter, DataTypeEnum.DateTime);
        }

    }

    /// <summary> Liest einen Dezimal-Wert aus einem XML Element oder File.</summary>
    public class XmlGetDecimal : XmlGetValueBase, IWorkflowFunction
    {
        public string Description
        {
            get { return "Liest einen Dezimal-Wert aus einem XML Element oder File"; }
        }

        public string FunctionName
        {
            get { return "XmlGetDecimal"; }
        }

        public string[] Overloads
        {
            get
            {
                return new string[] {
                    "XmlGetDecimal(xmlElement, Name)",
                    "XmlGetDecimal(xmlElement, Name, Path)",
                    "XmlGetDecimal(xmlElement, Name, Path, Index)",
                    "XmlGetDecimal(xmlFile, \"Root/Child\", Name)"
                };
            }
        }

        public VarType ReturnType
        {
            get { return VarType.Decimal; }
        }

  

        public XmlGetDecimal()
        {
        }

        /// <summary>
        /// Stellt einen Wert vom Typ Dezimalzahl bereit.
        /// </summary>
        public new object Execute(object[] Parameter)
        {
            CheckParameterCount(Parameter);
            // The boxed result is unboxed to decimal. A missing element gives 0M.
            return (decimal)GetValue(Parameter, DataTypeEnum.Decimal);
        }
    }

    /// <summary> Liest ein komplettes XML Element aus einem übergeordneten Element aus.</summary>
    public class XmlGetElement : BaseFunction, IWorkflowFunction
    {
        public string Description
        {
            get { return "Liest ein komplettes XML Element aus einem übergeordneten Element aus"; }
        }

        public string FunctionName
        {
            get { return "XmlGetElement"; }
        }

        public string[] Overloads
        {
            // Whatever overload is used, the first argument goes to GetXmlElement, so how a file
            // name is resolved depends on that method.
            get { return new string[] { "XmlGetElement(xmlElement, Name)", "XmlGetElement(\"InputFile\")" }; }
        }

        public override bool NeedDataFiles
        {
            get { return true; }
        }

        public VarType ReturnType
        {
            get { return VarType.XmlElement; }
        }

        public DateTime ValidDate
        {
            get { return DateTime.MinValue; }
        }

        public XmlGetElement()
        {
            // Accepts the element alone or the element plus a child name.
            SetMinMaxParameterCount(1, 2);
        }

        public object Execute(object[] Parameter)
        {
            CheckParameterCount(Parameter);
            XmlElement root = GetXmlElement(Parameter[0]);
            if (Parameter.Length >= 2)
            {
                string name = GetString(Parameter[1]);
                // Returns the first direct child whose name matches exactly and case-sensitively,
                // or null. XmlGetValueBase, by contrast, ignores case.
                return root[name];
            }
            // With one argument the element itself is returned.
            return root;
        }
    }

    /// <summary> Liest alle gleichnamigen XML Elemente aus und gibt diese als Liste zurück.</summary>
    public class XmlGetElementList : BaseFunction, IWorkflowFunction
    {
        public string Description
        {
            get { return "Liest alle gleichnamigen XML Elemente aus und gibt diese als Liste zurück"; }
        }

        public string FunctionName
        {
            get { return "XmlGetElementList"; }
        }

        public string[] Overloads
        {
            get { return new string[] { "XmlGetElementList(xmlRoot, Name)" }; }
        }

        public VarType ReturnType
        {
            get { return VarType.XmlElementList; }
        }

        public DateTime ValidDate
        {
            get { return DateTime.MinValue; }
        }

        public XmlGetElementList()
        {
            AddPossibleParameterCount(2);
        }

        public object Execute(object[] Parameter)
        {
            CheckParameterCount(Parameter);
            XmlElement root = GetXmlElement(Parameter[0]);
            string name = GetString(Parameter[1]);
            // Searches all descendants, not only direct children, with an exact name match. "*"
            // matches every element. The returned XmlNodeList is live and reflects later changes
            // to the document.
            return root.GetElementsByTagName(name);
        }
    }

    /// <summary> Liest einen Integer-Wert aus einem XML Element oder File.</summary>
    public class XmlGetInteger : XmlGetValueBase, IWorkflowFunction
    {
        public string Description
        {
            get { return "Liest einen Integer-Wert aus einem XML Element oder File"; }
        }

        public string FunctionName
        {
            get { return "XmlGetInteger"; }
        }

        public string[] Overloads
        {
            get
            {
                return new string[] {
                    "XmlGetInteger(xmlElement, Name)",
                    "XmlGetInteger(xmlElement, Name, Path)",
                    "XmlGetInteger(xmlElement, Name, Path, Index)",
                    "XmlGetInteger(xmlFile, \"Root/Child\", Name)"
                };
            }
        }

        public VarType ReturnType
        {
            get { return VarType.Integer; }
        }

        public XmlGetInteger()
        {
        }

        public new object Execute(object[] Parameter)
        {
            CheckParameterCount(Parameter);
            return (int)GetValue(Parameter, DataTypeEnum.Integer);
        }
    }

    /// <summary> Liest ein String aus einem XML Element oder File.</summary>
    public class XmlGetText : XmlGetValueBase, IWorkflowFunction
    {
        public string Description
        {
            get { return "Liest ein String aus einem XML Element oder File"; }
        }

        public string FunctionName
        {
            get { return "XmlGetText"; }
        }

        public string[] Overloads
        {
            get
            {
                return new string[] {
                    "XmlGetText(xmlElement, Name)",
                    "XmlGetText(xmlElement, Name, Path)",
                    "XmlGetText(xmlElement, Name, Path, Index)",
                    "XmlGetText(xmlFile, \"Root/Child\", Name)"
                };
            }
        }

        public VarType ReturnType
        {
            get { return VarType.String; }
        }
        public XmlGetText()
        {
        }

        public new object Execute(object[] Parameter)
        {
            CheckParameterCount(Parameter);
            return ((string)GetValue(Parameter, DataTypeEnum.String));
        }
    }

    /// <summary>
    /// Returns the markup of an element, including its own tag, either as stored or indented when
    /// the second argument is true.
    /// </summary>
    public class XmlGetXmlString : BaseFunction, IWorkflowFunction
    {
        public string Description
        {
            get { return "Gibt den XML String eines XmlElements zurück"; }
        }

        public string FunctionName
        {
            get { return "XmlGetXmlString"; }
        }

        public string[] Overloads
        {
            get { return new string[] { "XmlGetXmlString(XmlElement)", "XmlGetXmlString(XmlElement, Formatted)" }; }
        }

        public VarType ReturnType
        {
            get { return VarType.String; }
        }

        public DateTime ValidDate
        {
            get { return dateV0142; }
        }

        public XmlGetXmlString()
        {
            SetMinMaxParameterCount(1, 2);
        }

        public object Execute(object[] Parameter)
        {
            CheckParameterCount(Parameter);
            XmlElement element = GetXmlElement(Parameter[0]);
            // Formatting is off unless a second argument is given and reads as true.
            bool formatted = ((Parameter.Length > 1) ? GetBoolean(Parameter[1]) : false);
            // OuterXml contains the element's own start and end tags, not only its content.
            var s = element.OuterXml;
            if (formatted == false)
                return s;

            // Parsing the markup into an XElement and calling ToString gives indented output. For
            // example, "<a><b /></a>" comes back with b on its own indented line.
            XElement xelement = XElement.Parse(s);
            
           return xelement.ToString();
        }
    }

    /// <summary> Öffnet ein XML File.</summary>
    public class XmlOpenFile : BaseFunction, IWorkflowFunction
    {
        public string Description
        {
            get { return "Öffnet ein XML File"; }
        }

        public string FunctionName
        {
            get { return "XmlOpenFile"; }
        }

        public string[] Overloads
        {
            get { return new string[] { "XmlOpenFile(Filename)" }; }
        }

        public VarType ReturnType
        {
            get { return VarType.Boolean; }
        }

        public DateTime ValidDate
        {
            get { return DateTime.MinValue; }
        }

        public override bool NeedDataFiles
        {
            get
            {
                return true;
            }
        }

        public XmlOpenFile()
        {
            AddPossibleParameterCount(1);
        }

        public object Execute(object[] Parameter)
        {
            CheckParameterCount(Parameter);
            string fullFileName = GetString(Parameter[0]);
            // The key is the lower-cased bare file name. "C:\a\Data.xml" and "D:\b\data.xml"
            // therefore share the key "data.xml", and the later open replaces the earlier entry.
            string nameOnly = System.IO.Path.GetFileName(fullFileName).ToLower();
            // The file object is built before _files is touched, so if the constructor throws, an
            // existing entry stays as it was.
            XMLFile file = new XMLFile(fullFileName, nameOnly);
            // Adds the object or replaces the old one, so later fetch and read calls on this name
            // use the new object.
            if (!_files.ContainsKey(nameOnly))
                _files.Add(nameOnly, file);
            else
                _files[nameOnly] = file;
            // Returns true whenever no exception was thrown.
            return true;
        }
    }

    /// <summary>
    /// Adds an attribute to an element or to one of its child nodes. Path elements that are missing
    /// are created, and the node named by NodeName has to exist already.
    /// </summary>
    class XmlSetAttribute : BaseFunction, IWorkflowFunction
    {
        public string FunctionName
        {
            get
            {
                return nameof(XmlSetAttribute);
            }
        }

        public string[] Overloads
        {
            get
            {
                return new[] {
                    $"{nameof(XmlSetAttribute)}(XmlElement, NodeName, AttributeName, Value)",
                    $"{nameof(XmlSetAttribute)}(XmlElement, NodeName, AttributeName, Value, Prefix, Namespace)",
                    $"{nameof(XmlSetAttribute)}(XmlElement, NodeName, AttributeName, Value, Prefix, Namespace, Path)",
                    $"{nameof(XmlSetAttribute)}(XmlElement, NodeName, AttributeName, Value, Prefix, Namespace, Path, Index)"
                };
            }
        }

        public string Description
        {
            get
            {
                return "Fügt einem XML Node ein Attribut hinzu";
            }
        }

        public VarType ReturnType
        {
            get
            {
                return VarType.Boolean;
            }
        }

        public DateTime ValidDate => dateV0173;

        /// <summary>
        /// Accepts 4 to 8 arguments, matching the four overloads listed above.
        /// </summary>
        public XmlSetAttribute() => SetMinMaxParameterCount(4, 8);

        public object Execute(object[] Parameter)
        {
            CheckParameterCount(Parameter);
            return SetAttribute(Parameter);
        }

        /// <summary>
        /// Steps in order: read the arguments, walk or create the path, pick the indexed element,
        /// split a slashed node name through a recursive call, then append the attribute. It
        /// returns false when the attribute name is empty or the node isn't found.
        /// </summary>
        private object SetAttribute(object[] Parameter)
        {
            XmlElement element = GetXmlElement(Parameter[0]);
            string nodeName = GetString(Parameter[1]);
            string attributeName = GetString(Parameter[2]);
            string value = GetString(Parameter[3]);
            // Prefix, namespace and path default to empty strings when not given.
            string prefix = Parameter.Length > 4 ? GetString(Parameter[4]) : string.Empty;
            string namespaceURI = Parameter.Length > 5 ? GetString(Parameter[5]) : string.Empty;            
            string path = Parameter.Length > 6 ? GetString(Parameter[6]) : string.Empty;
            // An index of -1 means the element reached by the path is used without an index
            // lookup.
            int index = Parameter.Length > 7 ? GetInteger(Parameter[7], -1) : -1;

            // An empty attribute name returns false before anything is created.
            if (attributeName == string.Empty) return false;

            // Each segment is resolved with SelectSingleNode relative to the current element. A
            // segment that is missing is appended as a child with no namespace. For example, path
            // "A/B" on an empty element creates <A><B/></A> and continues at B.
            if (path != string.Empty)
            {
                //erstelle den Path wenn nicht vorhanden
                string[] p = path.Split('/');
                for (int i = 0; i < p.Length; i++)
                {
                    // When an index is given, the last segment is not walked. It becomes the tag
                    // name used by the index lookup below. For example, "Orders/Order" walks to
                    // Orders and leaves "Order".
                    if(index >= 0 && i+1 == p.Length)
                    {
                        path = p[i];
                        break;
                    }
                    
                    XmlElement xmlElement = (element.SelectSingleNode(p[i]) as XmlElement);
                    if (xmlElement == null)
                    {

                        element.AppendChild(element.OwnerDocument.CreateNode(XmlNodeType.Element, p[i], string.Empty));
                        // After appending, the node is selected again so the walk continues on the
                        // node now in the tree.
                        xmlElement = (element.SelectSingleNode(p[i]) as XmlElement);
                    }
                    element = xmlElement;

                }
            }
            // GetElementsByTagName counts matching descendants at any depth, but new elements are
            // appended as direct children until the count exceeds the index. For example, index 2
            // with one existing Order appends two more.
            if (index >= 0)
            {
                
                XmlNodeList list = element.GetElementsByTagName(path);
                while(list.Count <= index)
                {                    
                    element.AppendChild(element.OwnerDocument.CreateNode(XmlNodeType.Element, path, string.Empty));
                    list = element.GetElementsByTagName(path);
                }
                element = list[index] as XmlElement;
            }


            // A node name with slashes is split at the last slash. For "Head/Item", "Head" becomes
            // the path of a recursive call and "Item" the node name, so the path part is walked or
            // created below the current element.
            if(nodeName.Contains("/"))
            {
                int split = nodeName.LastIndexOf("/");
                string p2 = nodeName.Substring(split + 1);
                string p1 = nodeName.Substring(0, split);
                return SetAttribute(new object[] { element, p2, attributeName, value, prefix, namespaceURI, p1, null });
            }
            else
            {
                // The node must already exist as a direct child, matched ignoring case. Unlike
                // path segments, it is not created, and a missing node returns false.
                if (nodeName != string.Empty)
                {
                    bool exists = false;
                    foreach (XmlNode nodeElement in element.ChildNodes)
                    {
                        if (nodeElement.Name.Equals(nodeName,
                             StringComparison.InvariantCultureIgnoreCase))
                        {
                            nodeName = nodeElement.Name;
                            exists = true;
                            break;
                        }
                    }
                    if (!exists)
                        return false;
                }
                // An empty prefix and namespace create a plain attribute. Otherwise the attribute
                // gets the given prefix and namespace URI.
                XmlAttribute xmlAttribute = element.OwnerDocument.CreateAttribute(prefix, attributeName, namespaceURI) as XmlAttribute;
                xmlAttribute.Value = value;
                // Attributes.Append replaces an attribute with the same name, so setting it again
                // overwrites the old value.
                if (nodeName != string.Empty)
                    (element[nodeName].Attributes).Append(xmlAttribute);
                else
                    element.Attributes.Append(xmlAttribute);
            }
            // Reached only after the attribute has been appended to the target element.
            return true;
        }
    }

    /// <summary> Schreibt einen Datumswert in das angegebenen Element und legt es bei Bedarf an. </summary>
    public class XmlSetDateTime : XmlSetValueBase, IWorkflowFunction
    {
        public string Description
        {
            get { return "Schreibt einen Datumswert in das angegebenen Element und legt es bei Bedarf an."; }
        }

        public string FunctionName
        {
            get { return "XmlSetDateTime"; }
        }

        public string[] Overloads
        {
            get { return new string[] { "XmlSetDateTime(XmlElement, Name, Value)", "XmlSetDateTime(XmlElement, Name, Value, Path)", "XmlSetDateTime(XmlElement, Name, Value, Path, Index)" }; }
        }

        public object Execute(object[] Parameter)
        {
            // Passes the arguments unchanged to SetValue with the DateTime type. This Execute does
            // not call CheckParameterCount itself.
            return SetValue(Parameter, DataTypeEnum.DateTime);
        }

        public XmlSetDateTime()
        {
        }
    }

    /// <summary> Schreibt einen Boolean Wert in das angegebenen Element und legt es bei Bedarf an. </summary>
    public class XmlSetBoolean : XmlSetValueBase, IWorkflowFunction
    {
        public string Description
        {
            get { return "Schreibt einen Boolean Wert in das angegebenen Element und legt es bei Bedarf an."; }
        }

        public string FunctionName
        {
            get { return "XmlSetBoolean"; }
        }

        public string[] Overloads
        {
            get { return new string[] { "XmlSetBoolean(XmlElement, Name, Value)", "XmlSetBoolean(XmlElement, Name, Value, Path)", "XmlSetBoolean(XmlElement, Name, Value, Path, Index)" }; }
        }

        public object Execute(object[] Parameter)
        {
            // Passes the arguments unchanged to SetValue with the Boolean type.
            return SetValue(Parameter, DataTypeEnum.Boolean);
        }

        public XmlSetBoolean()
        {
        }
    }

    /// <summary> Schreibt einen Decimalwert in das angegebenen Element und legt es bei Bedarf an. </summary>
    public class XmlSetDecimal : XmlSetValueBase, IWorkflowFunction
    {
        public string Description
        {
            get { return "Schreibt einen Decimalwert in das angegebenen Element und legt es bei Bedarf an."; }
        }

        public string FunctionName
        {
            get { return "XmlSetDecimal"; }
        }

        public string[] Overloads
        {
            get { return new string[] { "XmlSetDecimal(XmlElement, Name, Value)", "XmlSetDecimal(XmlElement, Name, Value, Path)", "XmlSetDecimal(XmlElement, Name, Value, Path, Index)" }; }
        }

        public object Execute(object[] Parameter)
        {
            // Passes the arguments unchanged to SetValue with the Decimal type.
            return SetValue(Parameter, DataTypeEnum.Decimal);
        }

        public XmlSetDecimal()
        {
        }
    }

    /// <summary> Schreibt einen Integer Wert in das angegebenen Element und legt es bei Bedarf an. </summary>
    public class XmlSetInteger : XmlSetValueBase, IWorkflowFunction
    {
        public string Description
        {
            get { return "Schreibt einen Integer Wert in das angegebenen Element und legt es bei Bedarf an."; }
        }

        public string FunctionName
        {
            get { return "XmlSetInteger"; }
        }

        public string[] Overloads
        {
            get { return new string[] { "XmlSetInteger(XmlElement, Name, Value)", "XmlSetInteger(XmlElement, Name, Value, Path)", "XmlSetInteger(XmlElement, Name, Value, Path, Index)" }; }
        }

        public object Execute(object[] Parameter)
        {
            // Passes the arguments unchanged to SetValue with the Integer type.
            return SetValue(Parameter, DataTypeEnum.Integer);
        }

        public XmlSetInteger()
        {
        }
    }

    /// <summary> Schreibt einen Text in das angegebenen Element und legt es bei Bedarf an. </summary>
    public class XmlSetText : XmlSetValueBase, IWorkflowFunction
    {
        public string Description
        {
            get { return "Schreibt einen Text in das angegebenen Element und legt es bei Bedarf an."; }
        }

        public string FunctionName
        {
            get { return "XmlSetText"; }
        }

        public string[] Overloads
        {
            get { return new string[] { "XmlSetText(XmlElement, Name, Value)", "XmlSetText(XmlElement, Name, Value, Path)", "XmlSetText(XmlElement, Name, Value, Path, Index)" }; }
        }
        public XmlSetText()
        {
        }

        public new object Execute(object[] Parameter)
        {
            // Passes the arguments unchanged to SetValue with the String type. Like the other
            // setters, it leaves the argument handling to SetValue.
            return SetValue(Parameter, DataTypeEnum.String);
        }
    }
}
