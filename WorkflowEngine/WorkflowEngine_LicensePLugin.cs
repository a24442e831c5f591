/*
 * Validates a plugin runtime key by decrypting it with the plugin's encoding key and license
 * plugin key, then comparing the result with the archive file name. Encoding keys are fetched from
 * the license service once per plugin name and cached in a static dictionary. The plugin list is
 * loaded once into a shared static FunctionMain. Any exception is logged and returns false.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BraroTro;
using WorkflowEngineNS;
using WorkflowEngineNS.Functions;
using WorkflowEngineNS.LicenseRestService;

namespace WorkflowEngineNS
{
    /// <summary>
    /// Zentrale Funktion für Lizenzierung von Plugins
    /// </summary>
    public class LicenseStuff
    {
        /// <summary>
        /// Caches encoding keys by plugin name; an empty key is cached too, so later calls for that
        /// plugin return false without querying the service again.
        /// </summary>
        private static Dictionary<string, string> _encodingKeys = new Dictionary<string, string>();
        private static FunctionMain _pluginFunctions = null;
        /// <summary>
        /// Prüfung Runtime Key
        /// </summary>
        /// <param name="PluginName">Plugin Name</param>
        /// <param name="RuntimeKey">RuntimeKey</param>
        /// <param name="Filename">Archive Name</param>
        /// <returns>gültiger Key erfolgreich</returns>
        public static bool CheckRuntimeKey(string PluginName, string RuntimeKey,string Filename)
        {
            try
            {
                if (PluginName == string.Empty || RuntimeKey==String.Empty) { return false; }

                string encodingKey;
                if (_encodingKeys.ContainsKey(PluginName))
                {
                    encodingKey = _encodingKeys[PluginName];
                }
                else
                {
                    var pdInfo = LicenseService.PluginDevGetByName(PluginName);
                    
                    encodingKey = pdInfo.EncodingKey;
                    _encodingKeys.Add(PluginName, encodingKey);
                }
                if (encodingKey == String.Empty) { return false; }

                if(_pluginFunctions==null)
                    _pluginFunctions  = new FunctionMain(false);

                WorkflowPluginInfo workflowPlugin= _pluginFunctions.Plugins.Values.FirstOrDefault(x => x.Name == PluginName);
                if (workflowPlugin==null || workflowPlugin.License == null || workflowPlugin.License.PluginKey == string.Empty)
                {
                    return false;
                }
                // Licenses with option P skip the expiry check. For any other option,
                // LicenseValidTo must be today or later, so a license valid only until yesterday
                // returns false.
                if (workflowPlugin.LicenseOptions != "P")
                {
                    if (workflowPlugin.LicenseValidTo.Value < DateTime.Now.Date)
                    { return false; }
                }

                string decrpytedFilename = CustomEncryption.Decrypt(RuntimeKey, encodingKey, workflowPlugin.License.PluginKey);
                // The comparison ignores case, so a key that decrypts to the file name in
                // different casing still passes.
                return decrpytedFilename.Equals(Filename, StringComparison.InvariantCultureIgnoreCase);
            }
            catch(Exception ex)
            {
                Utility.LogError(ex, "Fehler beim Prüfen der Runtime Lizenz", Utility.EventIdEnum.WorkflowEngine30000);
                return false;
            }
        }
    }
}
