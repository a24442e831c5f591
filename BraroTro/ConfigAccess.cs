/*
 * Reads and edits one XML configuration file in memory and picks its layout from the file name. A
 * file ending in web.config uses appSettings add entries and the system.web identity element. Any
 * other file uses setting elements under the service's applicationSettings section. The
 * constructor loads the whole document once, and every getter and setter works on that single
 * copy. UpdateAssemblyBinding edits the runtime binding-redirect section whatever the layout.
 * Changes made by SetSetting, UpdateAssemblyBinding or SetWebConfigIdentityImpersonate stay in
 * memory and are lost unless SaveXML writes the document back to the same path.
 */
using System;
using System.Xml;

namespace BraroTro
{
    public class ConfigAccess
    {
        /// <summary>
        /// The single parsed copy of the file that every member reads and changes for the lifetime
        /// of the object.
        /// </summary>
        private XmlDocument _xmlDocument;
        /// <summary>
        /// Serves both as the load and save path and as the only input to IsWebConfig, so it
        /// decides which XPath layout every setting call uses.
        /// </summary>
        private string _configFileName;

        /// <summary>
        /// Loads at once, so a missing or malformed file throws from XmlDocument.Load here rather
        /// than on first use.
        /// </summary>
        public ConfigAccess(string Filename)
        {
            _configFileName = Filename;
			_xmlDocument = new XmlDocument();
            _xmlDocument.Load(_configFileName);
        }

        /// <summary>
        /// Returns a setting's text, or an empty string when the setting is absent; the key is
        /// matched exactly and case-sensitively by the XPath predicate.
        /// </summary>
        public string GetSetting(string attribute)
        {
            try
            {
                if (IsWebConfig)
                {
                    string xPath = "/configuration/appSettings/add[@key='" + attribute + "']";
                    // When no add element has this key, SelectSingleNode returns null and the
                    // chained access throws NullReferenceException, which the catch below turns
                    // into an empty string.
                    return _xmlDocument.SelectSingleNode(xPath).Attributes["value"].Value;
                }
                else
                {
                    // In this layout the value sits in a value child of the setting element.
                    string xPath = "/configuration/applicationSettings/WorkflowPlusService.Properties.Settings/setting[@name='" + attribute + "']";
                    XmlNode xmlNode = _xmlDocument.SelectSingleNode(xPath);
                    // InnerText of the setting element is the text of its value child, so a
                    // setting named Port whose value child holds 8080 returns "8080".
                    return xmlNode != null ? xmlNode.InnerText : string.Empty;
                }
            }
            catch (NullReferenceException)
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Inserts the setting if it is missing, otherwise overwrites it, in the layout chosen by
        /// IsWebConfig; the change reaches disk only through SaveXML.
        /// </summary>
        public void SetSetting(string attribute, string value)
        {
            try
            {
                if (IsWebConfig)
                {
                    string xPath = "/configuration/appSettings/add[@key='" + attribute + "']";
                    XmlNode xmlNode = _xmlDocument.SelectSingleNode(xPath);

                    // No entry for this key yet: append a new add element with key and value as
                    // the last child of appSettings, so a later GetSetting finds it.
                    if (xmlNode == null)
                    {
                        xPath = "/configuration/appSettings";
                        xmlNode = _xmlDocument.SelectSingleNode(xPath);

                        XmlElement newElement = _xmlDocument.CreateElement("add");
                        newElement.SetAttribute("key", attribute);
                        newElement.SetAttribute("value", value);
                        xmlNode.AppendChild(newElement);
                    }
                    else
                    {
                        // An existing entry keeps its position and only its value attribute is
                        // replaced.
                        xmlNode.Attributes["value"].Value = value;
                    }
                }
                else
                {
                    // Targets the value child directly, so an update replaces only that child's
                    // text.
                    string xPath = "/configuration/applicationSettings/WorkflowPlusService.Properties.Settings/setting[@name='" + attribute + "']/value";
                    XmlNode xmlNode = _xmlDocument.SelectSingleNode(xPath);

                    // Builds a setting element with serializeAs String and a nested value child,
                    // the same structure that GetSetting reads back.
                    if (xmlNode == null)
                    {
                        xPath = "/configuration/applicationSettings/WorkflowPlusService.Properties.Settings";
                        xmlNode = _xmlDocument.SelectSingleNode(xPath);

                        XmlElement newElement = _xmlDocument.CreateElement("setting");
                        newElement.SetAttribute("name", attribute);
                        newElement.SetAttribute("serializeAs", "String");
                        XmlElement valueElement = _xmlDocument.CreateElement("value");
                        valueElement.InnerText = value;
                        newElement.AppendChild(valueElement);
                        xmlNode.AppendChild(newElement);
                    }
                    else
                    {
                        xmlNode.InnerText = value;
                    }
                }
            }
            catch (NullReferenceException ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Makes sure that a binding redirect for assemblyName exists with the given versions.
        /// Returns true only when the in-memory document changed; returns false when nothing
        /// changed or when an error was logged, so the caller cannot tell those two cases apart.
        /// Either way, SaveXML is still needed to persist the change.
        /// </summary>
        public bool UpdateAssemblyBinding(string assemblyName, string publicKeyToken, string oldVersion, string newVersion)
        {
            bool modified = false;
            try
            {
                // Without an existing runtime element nothing is created and false is returned, so
                // the configuration must already contain one.
                XmlNode runtimeNode = _xmlDocument.SelectSingleNode("configuration/runtime");
                if (runtimeNode == null)
                {
                    return false;
                }

                // look for a <assemblyBinding> node.  If one doesn't exist, spin it up
                XmlNode assemblyBinding;
                XmlElement newDependentAssemblyNode;
                // The container is found by LocalName, which ignores any namespace prefix, and the
                // first match wins; if none exists, a new one is created in the assembly-binding
                // namespace and appended.
                if (!runtimeNode.HasChildNodes)
                {
                    assemblyBinding = _xmlDocument.CreateElement("assemblyBinding", "urn:schemas-microsoft-com:asm.v1");
                    runtimeNode.AppendChild(assemblyBinding);
                }
                else
                {
                    assemblyBinding = null;
                    foreach (XmlNode child in runtimeNode.ChildNodes)
                    {
                        if (child.LocalName == "assemblyBinding")
                        {
                            assemblyBinding = child;
                            break;
                        }
                    }
                    if (assemblyBinding == null)
                    {
                        assemblyBinding = _xmlDocument.CreateElement("assemblyBinding", "urn:schemas-microsoft-com:asm.v1");
                        runtimeNode.AppendChild(assemblyBinding);
                    }
                }

                bool found = false;

                // Walks only the direct dependentAssembly children and compares each one's
                // assemblyIdentity name with the requested assembly.
                foreach (XmlNode node in assemblyBinding.ChildNodes)
                {
                    if (node.Name == "dependentAssembly")
                    {
                        XmlNode dependentAssembly = null;
                        XmlNode bindingRedirect = null;
                        // If a dependentAssembly has several assemblyIdentity or bindingRedirect
                        // children, the last of each is the one used.
                        foreach (XmlNode subNode in node.ChildNodes)
                        {
                            if (subNode.Name == "assemblyIdentity")
                            {
                                dependentAssembly = subNode;
                            }
                            if (subNode.Name == "bindingRedirect")
                            {
                                bindingRedirect = subNode;
                            }
                        }

                        // The name comparison is ordinal and case-sensitive, only the first
                        // matching entry is processed, and the publicKeyToken of an existing entry
                        // is neither compared nor changed.
                        if (dependentAssembly != null && dependentAssembly.Attributes["name"].Value == assemblyName)
                        {
                            found = true;
                            if (bindingRedirect.Attributes["oldVersion"].Value != oldVersion)
                            {
                                bindingRedirect.Attributes["oldVersion"].Value = oldVersion;
                                modified = true;
                            }
                            if (bindingRedirect.Attributes["newVersion"].Value != newVersion)
                            {
                                bindingRedirect.Attributes["newVersion"].Value = newVersion;
                                modified = true;
                            }
                            // Returns right after the first matching entry, so later duplicates
                            // are never touched.
                            return modified;
                        }
                    }
                }

                // No entry matched: append a new dependentAssembly at the end of the container,
                // with an assemblyIdentity carrying name, publicKeyToken and neutral culture,
                // followed by a bindingRedirect.
                if (!found)
                {
                    // add new dependentAssembly node
                    newDependentAssemblyNode = _xmlDocument.CreateElement("dependentAssembly");
                    XmlNode newAssemblyIdentity = _xmlDocument.CreateElement("assemblyIdentity");
                    XmlAttribute attribute = _xmlDocument.CreateAttribute("name");
                    attribute.Value = assemblyName;
                    newAssemblyIdentity.Attributes.Append(attribute);
                    attribute = _xmlDocument.CreateAttribute("publicKeyToken");
                    attribute.Value = publicKeyToken;
                    newAssemblyIdentity.Attributes.Append(attribute);
                    attribute = _xmlDocument.CreateAttribute("culture");
                    attribute.Value = "neutral";
                    newAssemblyIdentity.Attributes.Append(attribute);

                    XmlNode newBindingRedirect = _xmlDocument.CreateElement("bindingRedirect");
                    attribute = _xmlDocument.CreateAttribute("oldVersion");
                    attribute.Value = oldVersion;
                    newBindingRedirect.Attributes.Append(attribute);
                    attribute = _xmlDocument.CreateAttribute("newVersion");
                    attribute.Value = newVersion;
                    newBindingRedirect.Attributes.Append(attribute);

                    newDependentAssemblyNode.AppendChild(newAssemblyIdentity);
                    newDependentAssemblyNode.AppendChild(newBindingRedirect);

                    assemblyBinding.AppendChild(newDependentAssemblyNode);
                    modified = true;
                }

                return modified;
            }
            catch (Exception ex)
            {
                // Any exception while walking or building the nodes is logged with the assembly
                // name and reported as false.
                Utility.LogError(ex, string.Format("dependentAssembly {0} konnte nicht hinzugefügt oder aktualisiert werden", assemblyName), Utility.EventIdEnum.Error_Standard);
                return false;
            }
        }

        /// <summary>
        /// Writes the whole in-memory document over the file it was loaded from.
        /// </summary>
        public void SaveXML()
        {
            _xmlDocument.Save(_configFileName);
        }

        /// <summary>
        /// Does nothing outside web.config mode. In web.config mode the identity element must
        /// already exist, or a plain Exception is thrown. The impersonate, userName and password
        /// attributes are set, and any values they already had are overwritten.
        /// </summary>
        public void SetWebConfigIdentityImpersonate(string Username, string Password)
        {
            if (!this.IsWebConfig)
            {
                return;
            }
            string xPath = "/configuration/system.web/identity";
            XmlNode xmlNode = _xmlDocument.SelectSingleNode(xPath);
            if (xmlNode == null)
            {
                throw new Exception("Fehler in web.config: Identity node in system.web nicht vorhanden.");
            }
            ((XmlElement)xmlNode).SetAttribute("impersonate", "true");
            ((XmlElement)xmlNode).SetAttribute("userName", Username);
            ((XmlElement)xmlNode).SetAttribute("password", Password);
        }

        /// <summary>
        /// Both out values start empty, so a file that is not web.config yields two empty strings.
        /// In web.config mode a missing identity element throws, and both attributes must be
        /// present, because a missing one makes the indexer return null before .Value is read.
        /// </summary>
        public void GetWebConfigIdentityImpersonate(out string Username, out string Password)
        {
            Username = String.Empty;
            Password = String.Empty;
            if (!this.IsWebConfig)
            {
                return;
            }
            string xPath = "/configuration/system.web/identity";
            XmlNode xmlNode = _xmlDocument.SelectSingleNode(xPath);
            if (xmlNode == null)
            {
                throw new Exception("Fehler in web.config: Identity node in system.web nicht vorhanden.");
            }
            Username = xmlNode.Attributes["userName"].Value;
            Password = xmlNode.Attributes["password"].Value;
        }

        /// <summary>
        /// Decided only from the path suffix via EndsWithIgnoreCase. For example, a path ending in
        /// Web.config selects the appSettings layout, while Service.exe.config selects the
        /// applicationSettings layout.
        /// </summary>
        bool IsWebConfig
        {
            get { return (this._configFileName.EndsWithIgnoreCase("web.config")); }
        }
    }
}
