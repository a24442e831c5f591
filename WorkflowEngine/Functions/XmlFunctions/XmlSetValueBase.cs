/*
 * Writes element text or attributes into an XML tree from workflow arguments, appending missing
 * elements along the way. The class is abstract and its methods are protected, so derived classes
 * call SetValue, whose DataTypeEnum picks how the value becomes text, or SetAttribute. Both
 * methods take the same argument layout: target element, a child name that may contain '/', the
 * value, an optional path below the element and an optional index. A slash in the child name is
 * handled by recursing once, with the part before the last slash moved into the path argument.
 */
using System;
using System.Xml;
using WorkflowEngineNS;

namespace WorkflowEngineNS.Functions.XmlFunctions
{
	/// <summary>
	/// Funktionen zum Setzen von XML-Werten und -Attributen
	/// </summary>
	public abstract class XmlSetValueBase : BaseFunction
	{
		/// <summary>
		/// Chooses the text conversion in SetValue. Each member maps to one case of its switch.
		/// </summary>
		protected enum DataTypeEnum
		{
			String,
			Integer,
			Decimal,
			DateTime,
			Boolean
		}

		public DateTime ValidDate
		{
			get { return dateV0142; }
		}

		public VarType ReturnType
		{
			get { return VarType.Boolean; }
		}

		public XmlSetValueBase()
		{
			// Three arguments are required: element, name and value. A fourth argument is the path
			// below the element, and a fifth is the index.
			SetMinMaxParameterCount(3, 5);
		}

		protected object SetValue(object[] Parameter, DataTypeEnum dataType)
		{
			CheckParameterCount(Parameter);

			XmlElement element = GetXmlElement(Parameter[0]);
			string name = GetString(Parameter[1]);
			string iName = string.Empty;
			// A null or empty path is skipped. Each path segment is looked up with
			// SelectSingleNode and appended as an empty element when missing. For example,
			// "Order/Items" on an empty element creates Order containing Items and moves to Items.
			if (Parameter.Length > 3 && Parameter[3]!=null && Parameter[3].ToString()!=string.Empty)
			{
				iName = GetString(Parameter[3]);
				string[] pathToElement = iName.Split('/');
				for (int iLauf=0; iLauf<pathToElement.Length; iLauf++)
				{
					// With a fifth argument, the last path segment is not walked into. It becomes
					// the tag name used to pick an indexed element below. For path "Order/Item",
					// element moves to Order and iName becomes "Item".
					if (Parameter.Length > 4 && iLauf==pathToElement.Length-1) // Bei insertHopefully - fälschlich für die init, nicht nur für die add Funktion gedacht
					{
						iName = pathToElement[iLauf];
						break;
					}
					XmlElement newElement = (XmlElement)element.SelectSingleNode(pathToElement[iLauf]);
					if (newElement==null)
					{
						element.AppendChild(element.OwnerDocument.CreateNode(XmlNodeType.Element, pathToElement[iLauf], string.Empty));
						newElement = (XmlElement)element.SelectSingleNode(pathToElement[iLauf]);
					}
					element = newElement;
				}
			}
			if (Parameter.Length > 4 && Parameter[4]!=null && Parameter[4].ToString()!=string.Empty) // Bei insertHopefully - fälschlich für die init, nicht nur für die add Funktion gedacht
			{
				int iIndex = GetInteger(Parameter[4]);
				XmlNodeList nodeList = element.GetElementsByTagName(iName);
				// Elements named iName are appended until more than iIndex exist. For example,
				// index 2 with none present appends three and then takes the third.
				while ( nodeList.Count<=iIndex )
				{
					element.AppendChild(element.OwnerDocument.CreateNode(XmlNodeType.Element, iName, string.Empty));
					nodeList = element.GetElementsByTagName(iName);
				}
				element = (XmlElement)nodeList[iIndex];
			}
			#region rekursiver Aufruf
			// Example: name "Address/City" splits into subName "City" and path "Address". The
			// recursive call gets only four arguments, so the whole path is walked, Address is
			// created if needed, and City is set there.
			if (name.Contains("/"))
			{
				int pos = name.LastIndexOf("/");
				string subName = name.Substring(pos+1);
				string path = name.Substring(0, pos);
				SetValue (new object[] {element, subName, Parameter[2], path}, dataType);
			}
			#endregion
			else
			{
			// Suchen nach passendem Element und Groß-/Kleinschreibung ignorieren !!
			bool foundSearchName = false;
			foreach (XmlNode child in element.ChildNodes)
			{
				// Matching ignores case and then adopts the stored spelling, because the
				// element[name] indexer used below compares names exactly. With an existing Amount
				// child, the name "amount" becomes "Amount".
				if (child.Name.Equals(name, StringComparison.InvariantCultureIgnoreCase))
				{
					name = child.Name;
					foundSearchName = true;
					break;
				}
			}
			if (!foundSearchName)
			{
				// Only when no child matches is a new empty element appended, using the spelling
				// given by the caller.
				XmlNode newNode = element.OwnerDocument.CreateNode(XmlNodeType.Element, name, string.Empty);
				element.AppendChild(newNode);
			}

			// A null value is stored as an empty string, and because Parameter is the caller's
			// array, the replacement is visible to the caller too.
			if (Parameter[2]==null) {Parameter[2]=string.Empty;}

			switch (dataType)
			{
				case DataTypeEnum.String:
					element[name].InnerText = Parameter[2].ToString(); break;
				case DataTypeEnum.Integer:
					element[name].InnerText = GetInteger(Parameter[2]).ToString(); break;
				case DataTypeEnum.Decimal:
					// XmlConvert produces culture-independent text: one and a half becomes "1.5"
					// and true becomes "true". Dates are written in Unspecified mode, so no offset
					// is added.
					element[name].InnerText = XmlConvert.ToString(GetDecimal(Parameter[2])); break;
				case DataTypeEnum.DateTime:
					element[name].InnerText = XmlConvert.ToString(GetDateTime(Parameter[2]), XmlDateTimeSerializationMode.Unspecified); break;
				case DataTypeEnum.Boolean:
					element[name].InnerText = XmlConvert.ToString(GetBoolean(Parameter[2])); break;
				default:
					throw new Exception(string.Format("Datentyp {0} nicht implementiert", dataType));
			}
			}

			return true;
		}

		protected object SetAttribute(object[] Parameter)
		{
			CheckParameterCount(Parameter);

			XmlElement element = GetXmlElement(Parameter[0]);
			string name = GetString(Parameter[1]);
			string value = GetString(Parameter[2]);
			// An empty value ends the call with false before any node is looked up or created.
			if ( value == string.Empty ) { return false; }
			string iName = string.Empty;
			if (Parameter.Length > 3 && Parameter[3]!=null && Parameter[3].ToString()!=string.Empty)
			{
				iName = GetString(Parameter[3]);
				string[] pathToElement = iName.Split('/');
				for (int iLauf=0; iLauf<pathToElement.Length; iLauf++)
				{
					if (Parameter.Length > 4 && iLauf==pathToElement.Length-1) // Bei insertHopefully - fälschlich für die init, nicht nur für die add Funktion gedacht
					{
						iName = pathToElement[iLauf];
						break;
					}
					XmlElement newElement = (XmlElement)element.SelectSingleNode(pathToElement[iLauf]);
					if (newElement==null)
					{
						element.AppendChild(element.OwnerDocument.CreateNode(XmlNodeType.Element, pathToElement[iLauf], string.Empty));
						newElement = (XmlElement)element.SelectSingleNode(pathToElement[iLauf]);
					}
					element = newElement;
				}
			}
			if (Parameter.Length > 4 && Parameter[4]!=null && Parameter[4].ToString()!=string.Empty) // Bei insertHopefully - fälschlich für die init, nicht nur für die add Funktion gedacht
			{
				int iIndex = GetInteger(Parameter[4]);
				XmlNodeList nodeList = element.GetElementsByTagName(iName);
				while ( nodeList.Count<=iIndex )
				{
					element.AppendChild(element.OwnerDocument.CreateNode(XmlNodeType.Element, iName, string.Empty));
					nodeList = element.GetElementsByTagName(iName);
				}
				element = (XmlElement)nodeList[iIndex];
			}
			#region rekursiver Aufruf

			if (name.Contains("/"))
			{
				int pos = name.LastIndexOf("/");
				string subName = name.Substring(pos+1);
				string path = name.Substring(0, pos);
				SetAttribute (new object[] {element, subName, value, path});
			}
			#endregion
			else
			{

			// Suchen nach passendem Element und Groß-/Kleinschreibung ignorieren !!
			bool foundSearchName = false;
			foreach (XmlNode child in element.ChildNodes)
			{
				if (child.Name.Equals(name, StringComparison.InvariantCultureIgnoreCase))
				{
					name = child.Name;
					foundSearchName = true;
					break;
				}
			}
			// Unlike SetValue, a missing child is not created here; the call returns false
			// instead.
			if (!foundSearchName) { return false; }

			element[name].Attributes.Append(element.OwnerDocument.CreateAttribute(value));
			}
			return true;
		}

	}
}
