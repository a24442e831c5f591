using BraroTro;
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Xml.Serialization;

namespace WorkflowData
{
    /// <summary>
    /// Datenklasse fï¿½r Einheiten (Sekunden, Minuten)
    /// </summary>
    public class DataMain
    {
        #region public functions

        /// <summary>
        /// Gibt einen Anzeigename fï¿½r die Einheit zurï¿½ck.
        /// </summary>
        /// <param name="Unit"></param>
        /// <returns></returns>
        public static string GetUnitShort(IntervalUnitEnum Unit)
        {
            // Any value outside these four cases falls through to an empty string.
            switch(Unit)
            {
                case IntervalUnitEnum.Days: return "Tag";
                case IntervalUnitEnum.Hours: return "Std";
                case IntervalUnitEnum.Minutes: return "Min";
                case IntervalUnitEnum.Seconds: return "Sek";
            }

            return string.Empty;
        } //EndFunc GetUnitShort

        /// <summary>
        /// Erstellt eine Liste mit Einheiten für die GUI
        /// </summary>
        /// <returns></returns>
        public static List<Unit> GetUnitList()
        {
            // The list holds the units in the order Days, Hours, Minutes, Seconds.
            return new List<Unit>(4) {
                new Unit(IntervalUnitEnum.Days),
                new Unit(IntervalUnitEnum.Hours),
                new Unit(IntervalUnitEnum.Minutes),
                new Unit(IntervalUnitEnum.Seconds)
            };
        }

        /// <summary>
        /// Speichert die XML Daten in einem File
        /// </summary>
        /// <param name="Filename"></param>
        /// <param name="Data"></param>
        public static void SaveXML(string Filename, Object Data)
        {
            Utility.SaveXML(Filename, Data);
        } //EndProc SaveXML()


        /// <summary>
        /// Lï¿½dt die XML Daten aus einem File
        /// </summary>
        /// <param name="Filename"></param>
        /// <returns></returns>
        public static Object LoadXML(string Filename, Type ObjectType)
        {
            Object ret = Utility.LoadXML(Filename, ObjectType);
            return ret;
        }


        /// <summary>
        /// Schlï¿½sseldictionary fï¿½r Plugins zum enkripieren.
        /// Nur da nï¿½tig, falls Dataplugin im Workflow direkt auf externer Plugindll aufsetzt.
        /// Engine ï¿½bergibt ï¿½ber C.PluginEncodingKeys und kann komplett NULL bleiben.
        /// Damit kï¿½nnen Plugins unabhï¿½ngig bleiben.
        /// </summary>
        public static Dictionary<string, string> PluginEncodingKeys { get; set; }

        /// <summary>
        /// Encrypts and Saves Data to File
        /// </summary>
        /// <param name="Filename"></param>
        /// <param name="Data"></param>
        /// <param name="PluginName"></param>
        public static void SaveDataEncrypted(string Filename, object Data, string PluginName, string EncodingKey)
        {
            try
            {
                // File.OpenWrite does not truncate. Without the delete, an older and longer file
                // would keep trailing bytes after the new content.
                if (File.Exists(Filename))
                {
                    File.Delete(Filename);
                }

                // The header is the UTF-8 text of the encrypted plugin name, followed by byte 4.
                // LoadDataEncrypted reads up to the first byte 4, so the encrypted name must not
                // contain that byte.
                string s = Utility.EasyEncrypt(PluginName);
                List<byte> headerBytes = new List<byte>();
                headerBytes.AddRange(Encoding.UTF8.GetBytes(s));
                headerBytes.Add(4);

                // Pluginname zum Key adden; damit keine 2 Pluginnamen die gleichten Files erzeugen.
                string key = PluginName + "Wz36u";
                // The IV is capped at 16 characters. "Abc" gives "AbcWz36u" (8 characters). A
                // 14-character name keeps all 14 characters plus "Wz". LoadDataEncrypted derives
                // it the same way, so both sides must change together.
                if (key.Length > 16)
                {
                    key = key.Substring(0, 16);
                }

                TripleDESCryptoServiceProvider tdes = new TripleDESCryptoServiceProvider();

                // EncodingKey is Base64. A file saved with it loads only if PluginEncodingKeys
                // maps this plugin name to the same key.
                byte[] _key = Convert.FromBase64String(EncodingKey);
                byte[] _iv = Encoding.UTF8.GetBytes(key);

                using (FileStream fs = File.OpenWrite(Filename))
                {
                    // The header is written as plain bytes before the CryptoStream wraps the file
                    // stream. Only the XML that follows is encrypted.
                    fs.Write(headerBytes.ToArray(), 0, headerBytes.Count);
                    using (CryptoStream cs = new CryptoStream(fs, tdes.CreateEncryptor(_key, _iv),
                                                                CryptoStreamMode.Write))
                    {
                        XmlSerializer serializer = new XmlSerializer(Data.GetType());
                        serializer.Serialize(cs, Data);
                    }
                }
            }
            catch(Exception ex)
            {
                Utility.LogError(ex, string.Format("Fehler beim Speichern der Daten: {0}", Filename), Utility.EventIdEnum.EntSvDatenEx);
                // The error is logged and then rethrown, so callers still see the failure.
                throw;
            }
        }


        /// <summary>
        /// Loads and decrypts Data from File
        /// </summary>
        /// <param name="Filename"></param>
        /// <param name="ObjectType"></param>
        public static object LoadDataEncrypted(string Filename, Type ObjectType)
        {
            try
            {
                using (FileStream fstream = new FileStream(Filename, FileMode.Open, FileAccess.Read))
                {
                    List<Byte> headerBytes = new List<Byte>();

                    // Header-Bytes einlesen bis zum Byte 4
                    try
                    {
                        // Reading stops at byte 4. Reaching the end of the file before it counts
                        // as a damaged header.
                        byte readBuf = 0x0;
                        while (readBuf != 0x4)
                        {
                            int readValue = fstream.ReadByte();
                            if (readValue < 0)
                            {
                                throw new EndOfStreamException();
                            }
                            readBuf = (byte)readValue;
                            if (readBuf != 0x4)
                            {
                                headerBytes.Add(readBuf);
                            }
                        } // EndWhile
                    }
                    catch
                    {
                        // Every header read error, including end of file, surfaces as this single
                        // message.
                        throw new Exception("Fehlerhafter Fileheader. File kann nicht gelesen werden.");
                    }

                    string pluginName = Encoding.UTF8.GetString(headerBytes.ToArray());
                    // Reverses the EasyEncrypt from SaveDataEncrypted. The resulting plugin name
                    // drives both the IV and the key lookup.
                    pluginName = Utility.EasyDecrypt(pluginName);

                    // Pluginname zum Key adden; damit keine 2 Pluginnamen die gleichten Files erzeugen.
                    string decodePw = pluginName + "Wz36u";
                    // Same 16-character cap as in SaveDataEncrypted. If only one side changes,
                    // files written earlier no longer decrypt.
                    if (decodePw.Length > 16)
                    {
                        decodePw = decodePw.Substring(0, 16);
                    }

                    TripleDESCryptoServiceProvider tdes = new TripleDESCryptoServiceProvider();

                    byte[] _iv = Encoding.UTF8.GetBytes(decodePw);

                    // Hole Byte[] Key aus Key-Dictionary
                    byte[] _key;
                    // Only the dictionary lookup and the Base64 decode run inside the Semaphor
                    // scope. Decryption runs after it.
                    using (new Semaphor(PluginEncodingKeys, 2000))
                    {
                        // With no entry for the plugin name the file cannot be decrypted. The
                        // message names the plugin.
                        if (!PluginEncodingKeys.ContainsKey(pluginName))
                        {
                            throw new Exception(string.Format("Die Datei {0} benötigt eine Lizenz für das Plugin '{1}'", Path.GetFileName(Filename), pluginName));
                        }
                        _key = Convert.FromBase64String(PluginEncodingKeys[pluginName]);
                    }

                    // Daten decodieren
                    using (CryptoStream cs = new CryptoStream(fstream, tdes.CreateDecryptor(_key, _iv), CryptoStreamMode.Read))
                    {
                        // ObjectType must match the type that was serialized when the file was
                        // saved.
                        XmlSerializer deserializer = new XmlSerializer(ObjectType);
                        object ret = deserializer.Deserialize(cs);
                        return ret;
                    }
                }
            }
            catch (Exception ex)
            {
                Utility.LogError(ex, string.Format("Fehler beim Laden der Daten: {0}", Filename), Utility.EventIdEnum.DeEntlDatEx);
                throw ex;
            }
        }


        #endregion public functions


        #region internal calls

        #region static functions

        /// <summary>
        /// Prï¿½ft ob temporï¿½re ï¿½nderungs-Dateien im WorkingDirectory vorhanden sind. 
        /// Wenn welche vorhanden sind, dann handelt es sich um Dateien welche von Prozessen verwendet wurden und nicht sauber beendet wurden.
        /// Prozessdaten werden vor jedem run gespeichert... ergo kï¿½nnte es sein, dass der letzte Speicherzustand der ï¿½nderungsdateien nicht
        /// sauber beendet wurde. Temporï¿½r gespeicherte Daten enthalten dann .temp in der Namenserweiterung somit kann sichergestellt werden, dass
        /// im Ordner keine unsaubere ï¿½nderungen vor dem Start vorhanden sind.
        /// </summary>
        public static void RestoreTempFiles()
        {
            // Any exception ends the restore silently. Files not yet processed stay as they are.
            try
            {
                // An empty working directory means there is nothing to restore.
                if (Settings.WorkingDirectory == string.Empty)
                {
                    return;
                }

                foreach (string file in Directory.GetFiles(Settings.WorkingDirectory, "*_lastsafe.temp"))
                {
                    // Example: "data_xml_lastsafe.temp" becomes "data_xml", then the last
                    // underscore turns into a dot, giving "data.xml".
                    string destination = Path.GetFileName(file).Replace("_lastsafe.temp", string.Empty);

                    int pos = destination.LastIndexOf("_");
                    // Requires a non-empty part before and after the last underscore. Names
                    // failing this are left in place.
                    if (pos > 0 && pos < destination.Length -1)
                    {
                        destination = destination.Substring(0, pos) + "." + destination.Substring(pos + 1);
                        destination = Path.Combine(Settings.WorkingDirectory, destination);

                        // An existing target is never overwritten. In that case the temp file
                        // stays.
                        if (!File.Exists(destination))
                        {
                            File.Move(file, destination);
                        }
                    }
                }
            }
            catch (Exception)
            {

            }
        }

        #endregion

        #endregion
    }
}
