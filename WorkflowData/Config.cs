using System;
using System.Xml;

namespace WorkflowData
{
    public static class Config
    {
        private static XmlDocument configXml;
        private static string docXml;

        /// <summary>
        /// Öffnet ein XML-Dokument welches sich unter dem path Zielort befindet.
        /// </summary>
        /// <param name="path">Pfad zu der XML-Datei der auszulesenden Konfiguration.</param>
        public static void Init(string path)
        {
            // The path is kept so SaveXML writes back to the same file. Init must run before every
            // other member, since all of them use configXml.
            docXml = path;
            configXml = new XmlDocument();
            // With no resolver, Load does not fetch external DTDs or entities referenced by the
            // file.
            configXml.XmlResolver = null;
            configXml.Load(docXml);
        }

        /// <summary>
        /// Gibt den Wert der spezifischen Einstellung aus der XML Datei zurück.
        /// </summary>
        /// <param name="attribute">Name des XML-Knotens der die Einstellung beinhaltet.</param>
        /// <returns>Einstellung</returns>
        public static string GetSetting(string attribute)
        {
            try
            {
                // InnerText of the whole setting element, so the text of its value child is
                // included. An unknown name makes SelectSingleNode return null, and a
                // NullReferenceException reaches the caller.
                string xPath = "/configuration/applicationSettings/WorkflowPlus.Properties.Settings/setting[@name='" + attribute + "']";
                return configXml.SelectSingleNode(xPath).InnerText;
            }
            catch (NullReferenceException ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Setzt den vom Nutzer gewählten Wert in die gewünschte Einstellung im XML Dokument.
        /// </summary>
        /// <param name="attribute">Name des XML-Knotens der die Einstellung beinhaltet.</param>
        /// <param name="value">Einstellung, die angelegt werden soll.</param>
        public static void SetSetting(string attribute, string value)
        {
            try
            {
                // Targets the value child. A setting without one, or an unknown name, raises
                // NullReferenceException, and no node is created.
                string xPath = "/configuration/applicationSettings/WorkflowPlus.Properties.Settings/setting[@name='" + attribute + "']/value";
                configXml.SelectSingleNode(xPath).InnerText = value;
            }
            catch (NullReferenceException ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Speichern der gemachten Änderungen im config-File
        /// </summary>
        public static void SaveXML()
        {
            // Overwrites the file passed to Init.
            configXml.Save(docXml);
        }
    }
}
