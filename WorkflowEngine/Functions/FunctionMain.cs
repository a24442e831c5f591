/*
 * Discovers and loads the workflow functions built into this assembly and the plugin assemblies
 * found under the plugin folder and its subfolders. It validates plugin licenses and passes plugin
 * callbacks on to the engine through its own events. The constructor runs loading, then licensing,
 * then publishing of encoding keys, and each step relies on the one before it. Calls are then
 * resolved by lower-case name: GetFunction for built-in functions and GetPluginFunction for
 * "Namespace.Function" plugin calls, which is refused while the plugin's license is not valid.
 */
using System;
using WorkflowEngineNS.Functions.MailFunctions;
using WorkflowEngineNS.Functions.DateTimeFunctions;
using WorkflowEngineNS.Functions.XmlFunctions;
using System.Collections.Generic;
using System.Xml;
using WorkflowData;
using BraroTro;
using System.Reflection;
using System.IO;
using System.Linq;
using WorkflowPlugin;
using WorkflowEngineNS.Functions;
using WorkflowEngineNS.LicenseRestService;
using Newtonsoft.Json;

namespace WorkflowEngineNS.Functions
{
    /// <summary>
    /// Placeholder license for plugins that are described only by a .plugininfo file; it holds the
    /// name and key it was built with, and SetLicenseInfo keeps nothing.
    /// </summary>
    public class WFPluginLicenseDummy : IWFPluginLicense
    {
        public string Name { get; set; }
        public string PluginKey { get; set; }
        public WFPluginLicenseDummy() { }
        public WFPluginLicenseDummy(string Name, string PluginKey)
        {
            this.Name = Name;
            this.PluginKey = PluginKey;
        }
        public void SetLicenseInfo(string licenseType, DateTime validTo, string customerName, string options)
        {

        }
    }

    /// <summary>
    /// Wraps one plugin function, and all descriptive properties read through to the wrapped
    /// instance, so BaseFunction must be set before they are used.
    /// </summary>
    public class WorkflowPluginFunction
    {
        public WorkflowPlugin.IWfPluginBasic BaseFunction { get; set; }
        public string Description { get { return BaseFunction.Description; } }
        public string FunctionName { get { return BaseFunction.FunctionName; } }
        public WorkflowPlugin.WorkflowDataType ReturnType { get { return BaseFunction.ReturnType; } }
        /// <summary>
        /// Appends a period to a non-empty description that lacks one, then one line per overload,
        /// e.g. "Adds" with overload "Add(a,b)" gives "Adds.\r\nAdd(a,b)"; an empty description
        /// yields only the overload lines, each preceded by a line break.
        /// </summary>
        public string DescriptionFull
        {
            get
            {
                string s = Description == null ? string.Empty : Description;
                System.Text.StringBuilder sb = new System.Text.StringBuilder(s);
                if (!s.EndsWith(".") && s != string.Empty) sb.Append('.');
                foreach (string fn in BaseFunction.Overloads)
                    sb.Append("\r\n" + fn);
                return sb.ToString();
            }
        }
        public WorkflowPluginFunction(WorkflowPlugin.IWfPluginBasic baseFunction)
        {
            BaseFunction = baseFunction;
        }
    }

    /// <summary>
    /// Holds one loaded plugin: its functions keyed by lower-case name, optional configuration
    /// objects, and the license state that SetLicense fills from a decrypted key.
    /// </summary>
    public class WorkflowPluginInfo
    {
        /// <summary>
        /// Shared by all instances and guarded by lock; maps a license key to when it was first
        /// checked online, so CheckLicense asks the service at most once per key within eight
        /// hours.
        /// </summary>
        private static Dictionary<string, DateTime> _checkLicenseList = new Dictionary<string, DateTime>();
        private string _description = string.Empty;

        public Dictionary<string, WorkflowPluginFunction> Functions { get; set; }
        public string PluginNamespace { get; set; }
        public WorkflowPlugin.IWfPluginConfiguration Configuration { get; set; }
        public WorkflowPlugin.IWfPluginConfiguration2 Configuration2 { get; set; }
        public WorkflowPlugin.IWFPluginLicense License { get; set; }
        public string FolderName { get; set; }
        public string LicenseKey { get; private set; }
        public string LicenseCustomerName { get; private set; }
        public string LicenseType { get; private set; }
        public string LicenseOptions { get; private set; }
        public DateTime? LicenseValidTo { get; private set; }
        public string EncodingKey { get; private set; }
        public string Version { get; set; }

        /// <summary>
        /// A plugin needs a license exactly when a license object was found in its assembly or
        /// created from its .plugininfo file.
        /// </summary>
        public bool LicenseRequired { get { return License != null; } }

        /// <summary>
        /// Unlicensed plugins always pass; otherwise a customer name and an expiry date are needed,
        /// options "P" pass regardless of date, and any other license passes while its expiry is
        /// today or later.
        /// </summary>
        public bool LicenseOk
        {
            get
            {
                if (!LicenseRequired) return true;
                if (LicenseCustomerName == string.Empty || !LicenseValidTo.HasValue) return false;
                if (LicenseOptions == "P") return true;
                if (!LicenseValidTo.HasValue) return false;
                return LicenseValidTo.Value >= DateTime.Now.Date;
            }
        }

        /// <summary>
        /// The date uses colons as separators, e.g. a licence ending on 31 January 2030 would read
        /// 31:01:2030.
        /// </summary>
        public string GetLicenseInfo()
        {
            return string.Format("Plugin: {0} / LicenseCustomerName: {1} / ValidTo: {2:dd:MM:yyyy} / LicenseOptions: {3}", Name, LicenseCustomerName, LicenseValidTo, LicenseOptions);
        }

        public string Description { get { if (Configuration != null) return Configuration.Description; return _description; } set { _description = value; } }
        /// <summary>
        /// The configuration's non-empty name wins over the assembly or .plugininfo name; this name
        /// is also the key for encoding keys and the online license lookup.
        /// </summary>
        public string Name { get { if (Configuration != null && Configuration.Name != string.Empty) return Configuration.Name; return PluginNamespace; } }
        public bool HasUpdate { get; set; }

        public WorkflowPluginInfo()
        {
            PluginNamespace = string.Empty;
            Functions = new Dictionary<string, WorkflowPluginFunction>();
            Configuration = null;
            License = null;
            LicenseCustomerName = string.Empty;
            LicenseType = string.Empty;
            LicenseOptions = string.Empty;
            LicenseValidTo = null;
            LicenseKey = string.Empty;
            EncodingKey = string.Empty;
        }

        public WorkflowPluginInfo(string Name) : this()
        {
            PluginNamespace = Name;
        }

        /// <summary>
        /// Returns true only when the key decrypts for this plugin and the company name matches; on
        /// success all License* fields and EncodingKey are copied from the decryption and pushed to
        /// the plugin's license object. The step variable records progress for the error log.
        /// </summary>
        public bool SetLicense(String licenseKey, string CompanyNameCompare, String CustomerNumber)
        {
            string step = "1";
            // A company name ending in " - DEV" is compared without that six-character suffix,
            // e.g. "X - DEV" becomes "X".
            if (CompanyNameCompare.EndsWith(" - DEV"))
                CompanyNameCompare = CompanyNameCompare.Substring(0, CompanyNameCompare.Length - 6);
            step = "2";
            // With no key, no license object or no plugin key there is nothing to check, so the
            // license stays unset.
            if (licenseKey == string.Empty || License == null || License.PluginKey == string.Empty) return false;
            try
            {
                step = "3";
                var Dec = new BraroTro.Decryption();
                // CheckPluginKey both validates the key and fills Dec with the company, type,
                // options, expiry and encoding key read below.
                if (Dec.CheckPluginKey(licenseKey, CompanyNameCompare, License.PluginKey))
                {
                    step = "3.1";
                    // A key that decrypts for a different company is rejected even though it is
                    // otherwise valid.
                    if (CompanyNameCompare != Dec.CompanyName) return false;
                    step = "3.2";
                    // Temporary licenses, and any license within five days of expiry, are checked
                    // online for a newer key, e.g. expiry on the 10th triggers the check from the
                    // 5th on. CheckLicense may replace both licenseKey and Dec through ref.
                    if (Dec.LicenseTypeText.Contains("Temp"))
                    {
                        step = "3.3";
                        CheckLicense(ref licenseKey, CompanyNameCompare, CustomerNumber, ref Dec);
                    }
                    else if (Dec.ValidTo.AddDays(-5) <= DateTime.Now.Date)
                    {
                        step = "3.4";
                        CheckLicense(ref licenseKey, CompanyNameCompare, CustomerNumber, ref Dec);
                    }
                    // From here Dec may be the newer license fetched by CheckLicense, so the
                    // stored values reflect it.
                    step = "3.5";
                    LicenseCustomerName = Dec.CompanyName;
                    LicenseType = Dec.LicenseTypeText;
                    LicenseOptions = Dec.Options;
                    LicenseValidTo = Dec.ValidTo;
                    LicenseKey = licenseKey;
                    EncodingKey = Dec.PluginEncodingKey;
                    step = "3.6";
                    License.SetLicenseInfo(LicenseType, LicenseValidTo.Value, LicenseCustomerName, LicenseOptions);
                    return true;
                }
                return false;
            }
            catch(Exception e)
            {
                string s = string.Format("Error in SetLicense: licenseKey=*** / CompanyNameCompare={0} / CustomerNumber={1} / Step={2}", CompanyNameCompare, CustomerNumber, step);
                BraroTro.Utility.LogError(e, s, BraroTro.Utility.EventIdEnum.WF_PluginLicense);
                return false;
            }
        }

        /// <summary>
        /// Asks the license service for a newer key for this plugin and, if it decrypts for this
        /// company, hands it back to SetLicense through both ref parameters and saves it in the
        /// settings.
        /// </summary>
        private void CheckLicense(ref string licenseKey, string CompanyNameCompare, string CustomerNumber, ref BraroTro.Decryption dec)
        {
            // The first call for a key records the time and goes on; a key seen less than eight
            // hours ago returns without asking the service.
            lock (_checkLicenseList)
            {
                if(!_checkLicenseList.ContainsKey(licenseKey))
                {
                    _checkLicenseList.Add(licenseKey, DateTime.Now);
                }
                else
                {
                    DateTime dt = _checkLicenseList[licenseKey];
                    if((DateTime.Now - dt).TotalHours < 8)
                    {
                        return;
                    }
                }
            }
            // Plugin Lizenz prüfen
            LicenseRestService.Model.License licNew = LicenseRestService.LicenseService.PluginLicenseKeyGet(Name, CustomerNumber);
            // The new key is only taken when it differs from the current one and the settings
            // already hold an entry for this license name.
            if (licNew != null && licNew.LicenseKeyString != licenseKey && Settings.PluginLicenses.FirstOrDefault(x => x.Name == this.License.Name) != null)
            {
                licenseKey = licNew.LicenseKeyString; // Neue Lizenz in der Datenbank zum überprüfen benutzen
                var Dec = new BraroTro.Decryption();
                if (Dec.CheckPluginKey(licenseKey, CompanyNameCompare, License.PluginKey))
                {
                    // Only a key that passes CheckPluginKey replaces the caller's decryption; an
                    // invalid one leaves the original license in place.
                    dec = Dec;
                    Settings.SetPluginLicenseKey(License.Name, licenseKey);
                }
            }

        }
    }

    /// <summary>
    /// Central registry of callable functions; plugins reach the host only through the events
    /// declared here, which the host must subscribe before plugins call them.
    /// </summary>
    public class FunctionMain
    {
        /// <summary>
        /// Shared by all instances and separate from the per-key list in WorkflowPluginInfo; keyed
        /// by license name, it limits SetLicenses' online fallback to one request per plugin within
        /// eight hours.
        /// </summary>
        private static Dictionary<string, DateTime> _checkLicenseList = new Dictionary<string, DateTime>();

        public Dictionary<string, IWorkflowFunction> Functions;
        public Dictionary<string, WorkflowPluginInfo> Plugins;

        // Events
        public event MessageEventHandler MessageEvent;
        public event WorkflowPlugin.GetDataDelegate GetData;
        public event WorkflowPlugin.LoadDataBueroPlusDelegate LoadDataBueroPlus;
        public event WorkflowPlugin.UpdateDataBueroPlusDelegate UpdateDataBueroPlus;
        public event WorkflowPlugin.VorgangAddDelegate VorgangAdd;
        public event WorkflowPlugin.VorgangPositionAddDelegate VorgangPositionAdd;
        public event WorkflowPlugin.VorgangPositionAddDelegate2 VorgangPositionAdd2;
        public event WorkflowPlugin.GetSpecialDataDelegate GetSpecialData;
        public bool PluginLicenseUpdated { get; set; }

        /// <summary>
        /// An empty or null configured folder falls back to a "Plugins" folder next to the
        /// executing assembly.
        /// </summary>
        public static string GetPluginFolder()
        {
            string s = Settings.PluginFolder;
            if (s == null || s == string.Empty)
            {
                s = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "Plugins");
            }
            return s;
        }

        public FunctionMain() : this(true)
        {
        }

        /// <summary>
        /// LoadPlugins, SetLicenses and SetEncodingKeys must run in this order: licenses need the
        /// loaded plugins and encoding keys come from the licenses. A failure is logged and not
        /// rethrown, so Plugins may be only partly filled.
        /// </summary>
        public FunctionMain(bool loadIntegratedFunctions)
        {
            PluginLicenseUpdated = false;
            if (loadIntegratedFunctions) LoadIntegratedFunctions();
            try
            {
                LoadPlugins();
                SetLicenses();
                SetEncodingKeys();
            }
            catch (Exception exc)
            {
                Utility.LogError(exc, "Fehler beim Laden der Plugins", BraroTro.Utility.EventIdEnum.WF_LoadPlugins);
            }
        }

        /// <summary>
        /// For each licensed plugin, first tries the key stored in the settings; if that fails,
        /// fetches a key from the license service, applies it and writes it back to the settings,
        /// setting PluginLicenseUpdated whenever stored keys changed.
        /// </summary>
        public void SetLicenses()
        {
            string KundenNummer = string.Empty;
            string KundenName = string.Empty;
            string BPVersion = string.Empty;
            // Customer number and name come from the host application; the number selects the
            // license online, while the stored-key path compares against Settings.BPCompanyName
            // instead of this name.
            BpApplication.BPApplication.GetKundendaten(ref KundenNummer, ref KundenName, ref BPVersion);
            foreach (WorkflowPluginInfo plugin in Plugins.Values)
            {
                if (plugin.LicenseRequired)
                {
                    WorkflowData.PluginLicense pl = Settings.PluginLicenses.FirstOrDefault(x => x.Name == plugin.License.Name);
                    bool b = false;
                    if (pl != null && pl.LicenseKey != string.Empty)
                    {
                        string knzOld = pl.LicenseKey;
                        b = plugin.SetLicense(pl.LicenseKey, Settings.BPCompanyName, KundenNummer);
                        // The stored entry can change during SetLicense, when CheckLicense saves a
                        // newer key through the settings.
                        if (knzOld != pl.LicenseKey)
                        {
                            PluginLicenseUpdated = true;
                        }
                    }
                    // Reached when there is no stored key or it did not validate.
                    if (!b)
                    {
                        // Plugin Lizenz prüfen
                        lock (_checkLicenseList)
                        {
                            // The first failure for a license name is recorded and followed by a
                            // request; later failures within eight hours skip this plugin.
                            if (!_checkLicenseList.ContainsKey(plugin.License.Name))
                            {
                                _checkLicenseList.Add(plugin.License.Name, DateTime.Now);
                            }
                            else
                            {
                                DateTime dt = _checkLicenseList[plugin.License.Name];
                                if ((DateTime.Now - dt).TotalHours < 8)
                                {
                                    continue;
                                }
                            }
                        }
                        LicenseRestService.Model.License lic = LicenseRestService.LicenseService.PluginLicenseKeyGet(plugin.License.Name, KundenNummer);
                        if (lic != null)
                        {
                            // Here the customer name from the host application is used as the
                            // company to compare, and the result is not checked, so the key saved
                            // below is whatever LicenseKey holds afterwards.
                            plugin.SetLicense(lic.LicenseKeyString, KundenName, KundenNummer);
                            if (pl != null)
                                pl.LicenseKey = plugin.LicenseKey;
                            else
                                Settings.PluginLicenses.Add(new WorkflowData.PluginLicense(plugin.License.Name, plugin.LicenseKey));
                            PluginLicenseUpdated = true;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Publishes each plugin's encoding key, keyed by plugin Name, into the shared DataMain
        /// dictionary; plugins without a valid license have an empty key and are skipped, and
        /// existing entries are overwritten.
        /// </summary>
        private void SetEncodingKeys()
        {
            // PlugIn EncodingKeys
            if (WorkflowData.DataMain.PluginEncodingKeys == null) WorkflowData.DataMain.PluginEncodingKeys = new Dictionary<string, string>();
            using (var lck = new WorkflowData.Semaphor(WorkflowData.DataMain.PluginEncodingKeys, 5000))
            {
                foreach (WorkflowPluginInfo pl in Plugins.Values)
                {
                    if (pl.EncodingKey != string.Empty)
                    {
                        if (WorkflowData.DataMain.PluginEncodingKeys.ContainsKey(pl.Name))
                        {
                            WorkflowData.DataMain.PluginEncodingKeys[pl.Name] = pl.EncodingKey;
                        }
                        else
                        {
                            WorkflowData.DataMain.PluginEncodingKeys.Add(pl.Name, pl.EncodingKey);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Creates one instance of every concrete type in this assembly that implements
        /// IWorkflowFunction, keyed by lower-case function name, and forwards each function's
        /// messages through MessageEvent. Two functions with the same name make Dictionary.Add
        /// throw.
        /// </summary>
        private void LoadIntegratedFunctions()
        {
            Functions = new Dictionary<string, IWorkflowFunction>(100);
            Assembly assembly = Assembly.GetExecutingAssembly();
            string type = typeof(IWorkflowFunction).Name;
            foreach (System.Type t in assembly.GetTypes())
            {
                if (!t.IsAbstract && t.GetInterface(type) != null)
                {
                    IWorkflowFunction func = (System.Activator.CreateInstance(t)) as IWorkflowFunction;
                    Functions.Add(func.FunctionName.ToLower(), func);
                    func.MessageEvent += Instance_MessageEvent;
                }
            }
        }

        /// <summary>
        /// Resets Plugins and loads the whole plugin folder tree, collecting a text report that is
        /// logged at debug level.
        /// </summary>
        private void LoadPlugins()
        {
            Plugins = new Dictionary<string, WorkflowPluginInfo>();
            string PluginPath = GetPluginFolder();
            string loadInfo = "Lade Plugins: " + PluginPath;

            LoadPlugins(PluginPath, ref loadInfo);
            Utility.LogMessage(loadInfo, Utility.LogTypeEnum.Debug, Utility.EventIdEnum.WF_EngineInfoAndWarning);
        }
        /// <summary>
        /// Loads one folder and then recurses into its subfolders, so parent plugins are registered
        /// before child ones. Each DLL is loaded on its own; a failure is added to loadInfo and the
        /// next file is tried.
        /// </summary>
        private void LoadPlugins(string PluginPath, ref string loadInfo)
        {
            if (!Directory.Exists(PluginPath)) return;
            try
            {
                // Files matching WorkflowPlugin.* are deleted in every scanned folder, and errors
                // from deleting are ignored.
                foreach (string file in Directory.GetFiles(PluginPath, "WorkflowPlugin.*"))
                {
                    File.Delete(file);
                }
            }
            catch { }
            foreach (string file in Directory.GetFiles(PluginPath, "*.dll"))
            {
                try
                {
                    string type = typeof(WorkflowPlugin.IWfPluginBasic).Name;
                    string type3 = typeof(WorkflowPlugin.IWfPluginData).Name;
                    string type4 = typeof(WorkflowPlugin.IWfPluginData2).Name;
                    string type5 = typeof(WorkflowPlugin.IWfPluginDataExtended).Name;
                    string type2 = typeof(WorkflowPlugin.IWfPluginConfiguration).Name;
                    string type6 = typeof(WorkflowPlugin.IWfPluginConfiguration2).Name;
                    string type10 = typeof(WorkflowPlugin.IWFPluginLicense).Name;
                    Assembly assembly = Assembly.LoadFrom(file);
                    var plugin = new WorkflowPluginInfo(assembly.GetName().Name);
                    plugin.Version = assembly.GetName().Version.ToString();
                    // FolderName is the path relative to the root plugin folder without a leading
                    // separator, e.g. root "P" and path "P\Sub" give "Sub"; the root itself gives
                    // an empty string.
                    string FolderName = PluginPath.Replace(GetPluginFolder(), string.Empty);
                    if (FolderName.StartsWith(Path.DirectorySeparatorChar.ToString())) FolderName = FolderName.Substring(1);
                    plugin.FolderName = FolderName;
                    Type[] types = null;
                    try
                    {
                        // An assembly whose types cannot be read is skipped without a report line.
                        types = assembly.GetTypes();
                    }
                    catch
                    {
                        continue; // Fehlerhaftes Plugin ignorieren
                    }
                    // Each concrete type is checked against the interfaces from the richest to the
                    // plainest; a single instance is created and every matching interface's events
                    // are wired to it. Only types that are not functions are tried as
                    // configuration or license, in that order.
                    foreach (Type t in types)
                    {
                        WorkflowPlugin.IWfPluginBasic bf = null;
                        if (!t.IsAbstract)
                        {
                            if (t.GetInterface(type5) != null)
                            {
                                bf = (System.Activator.CreateInstance(t)) as WorkflowPlugin.IWfPluginDataExtended;
                                ((WorkflowPlugin.IWfPluginDataExtended)bf).GetSpecialData += PluginFunction_GetSpecialData;
                            }
                            if (t.GetInterface(type4) != null)
                            {
                                if (bf == null) bf = (System.Activator.CreateInstance(t)) as WorkflowPlugin.IWfPluginData2;
                                ((WorkflowPlugin.IWfPluginData2)bf).VorgangPositionAdd2 += PluginFunctionMain_VorgangPositionAdd2;
                            }
                            if (t.GetInterface(type3) != null)
                            {
                                if (bf == null) bf = (System.Activator.CreateInstance(t)) as WorkflowPlugin.IWfPluginData;
                                ((WorkflowPlugin.IWfPluginData)bf).GetData += PluginFunction_GetData;
                                ((WorkflowPlugin.IWfPluginData)bf).LoadDataBueroPlus += PluginFunction_LoadDataBueroPlus;
                                ((WorkflowPlugin.IWfPluginData)bf).UpdateDataBueroPlus += PluginFunction_UpdateDataBueroPlus;
                                ((WorkflowPlugin.IWfPluginData)bf).VorgangAdd += PluginFunctionMain_VorgangAdd;
                                ((WorkflowPlugin.IWfPluginData)bf).VorgangPositionAdd += PluginFunctionMain_VorgangPositionAdd;
                            }
                            // A type with none of the data interfaces but IWfPluginBasic is a
                            // plain function with no host callbacks.
                            if (t.GetInterface(type) != null)
                            {
                                if (bf == null) bf = (System.Activator.CreateInstance(t)) as WorkflowPlugin.IWfPluginBasic;
                            }
                            if (bf != null)
                            {
                                bf.SendMessage += PluginFunction_SendMessage;
                                // A duplicate function name in one assembly throws, so the whole
                                // assembly is reported as not loaded.
                                plugin.Functions.Add(bf.FunctionName.ToLower(), new WorkflowPluginFunction(bf));
                            }
                            else if (t.GetInterface(type6) != null)
                            {
                                // IWfPluginConfiguration2 is used as the plain configuration too,
                                // so Description and Name read from it; it also receives the host
                                // settings through Initialize.
                                plugin.Configuration2 = (System.Activator.CreateInstance(t)) as WorkflowPlugin.IWfPluginConfiguration2;
                                ((WorkflowPlugin.IWfPluginConfiguration)plugin.Configuration2).GetFields += Configuration_GetFields;
                                var settings = LoadSettingsForPlugin();
                                plugin.Configuration2.Initialize(settings);
                                plugin.Configuration = plugin.Configuration2;
                            }
                            else if (t.GetInterface(type2) != null)
                            {
                                plugin.Configuration = (System.Activator.CreateInstance(t)) as WorkflowPlugin.IWfPluginConfiguration;
                                plugin.Configuration.GetFields += Configuration_GetFields;
                            }
                            else if (t.GetInterface(type10) != null)
                            {
                                plugin.License = (System.Activator.CreateInstance(t)) as WorkflowPlugin.IWFPluginLicense;
                            }
                        }
                    }
                    // Assemblies that contribute only a license, or nothing, are not registered.
                    // Keys are lower-case namespaces; a duplicate throws and is reported as a load
                    // failure.
                    if (plugin.Functions.Count > 0 || plugin.Configuration != null)
                    {
                        Plugins.Add(plugin.PluginNamespace.ToLower(), plugin);
                        loadInfo += string.Format("\r\nAssembly {0} geladen", file);
                    }
                }
                catch (Exception e)
                {
                    loadInfo += string.Format("\r\nAssembly {0} konnt nicht geladen werden: {1}", file, e.Message);
                }
            }

            // A .plugininfo file describes a plugin without an assembly, as key=value lines: 1 is
            // the name, 2 the description, 3 whether a license is needed, 4 the encrypted plugin
            // key. Other keys and lines without "=" are ignored.
            foreach (string file in Directory.GetFiles(PluginPath, "*.plugininfo"))
            {
                string Name = string.Empty;
                string Description = string.Empty;
                string LicenseKey = string.Empty;
                // A license is needed unless key 3 is present with a value other than exactly
                // "true".
                bool hasLicense = true;
                using (var rd = new StreamReader(file))
                {
                    while (!rd.EndOfStream)
                    {
                        string s = rd.ReadLine();
                        string[] data = Extensions.Split(s, "=");
                        if (data.Length > 1)
                        {
                            switch (data[0])
                            {
                                case "1":
                                    Name = data[1]; break;
                                case "2":
                                    Description = data[1]; break;
                                case "3":
                                    hasLicense = (data[1] == "true"); break;
                                case "4":
                                    {
                                        LicenseKey = data[1];
                                        if (LicenseKey != string.Empty)
                                        {
                                            try
                                            {
                                                // The first five characters of the decrypted text
                                                // are dropped. If decryption throws, the raw value
                                                // is kept; if the text is shorter than five
                                                // characters, the decrypted value is kept.
                                                LicenseKey = BraroTro.Decryption.CommDecrypt(data[1]);
                                                LicenseKey = LicenseKey.Substring(5);
                                            }
                                            catch { }
                                        }
                                        break;
                                    }
                            }
                        }
                    }
                }
                // Files without a name are skipped. The registry key is the name as written, not
                // lower-cased as for DLL plugins, and a name already in use throws out of
                // LoadPlugins.
                if (Name != string.Empty)
                {
                    WorkflowPluginInfo Plugin = new WorkflowPluginInfo(Name);
                    Plugin.Description = Description;
                    if(hasLicense)
                    {
                        // The key from the file becomes the placeholder's PluginKey, which
                        // SetLicense requires to be non-empty.
                        Plugin.License = new WFPluginLicenseDummy(Name, LicenseKey);
                    }
                    Plugins.Add(Name, Plugin);
                }
            }
            foreach (string dir in Directory.GetDirectories(PluginPath))
                LoadPlugins(dir, ref loadInfo);
        }

        /// <summary>
        /// These four values are what every IWfPluginConfiguration2 receives in Initialize.
        /// </summary>
        private Dictionary<string, string> LoadSettingsForPlugin()
        {
            Dictionary<string, string> d = new Dictionary<string, string>();
            d.Add("BueroPlusCompanyName", Settings.BPCompanyName);
            d.Add("BueroPlusClientName", Settings.BPClientName);
            d.Add("BueroPlusLoginName", Settings.BPLoginName);
            d.Add("WorkingDirectory", Settings.WorkingDirectory);
            return d;
        }

        /// <summary>
        /// Answers a plugin's request for the field names of a table from the table XML file,
        /// matching the table name case-insensitively; an unknown table yields an empty array.
        /// </summary>
        private string[] Configuration_GetFields(string TableName)
        {
            string source = Settings.TableXmlFile();
            NextTableList tl = new WorkflowData.NextTableList(source);
            NextTable table = tl.FirstOrDefault(x => x.TableName.ToLower() == TableName.ToLower());
            if (table == null) return new string[0];
            List<string> list = new List<string>(table.Fields.Count);
            foreach (NextField field in table.Fields)
            {
                list.Add(field.FieldName);
            }
            return list.ToArray();
        }

        /// <summary>
        /// This and the following plugin callbacks pass the call straight to the matching host
        /// event and throw when no handler is subscribed.
        /// </summary>
        private string PluginFunction_GetSpecialData(string Verbindung, SpecialDataEnum SpecialData, string[] Parameter)
        {
            if (GetSpecialData != null)
                return GetSpecialData.Invoke(Verbindung, SpecialData, Parameter);
            else
                throw new Exception("GetSpecialData Event not registered.");
        }

        private bool PluginFunctionMain_VorgangPositionAdd(string Verbindung, string BelegNr, string ArtikelNr, decimal Menge, string Einheit)
        {
            if (VorgangPositionAdd != null)
                return VorgangPositionAdd.Invoke(Verbindung, BelegNr, ArtikelNr, Menge, Einheit);
            else
                throw new Exception("VorgangPositionAdd Event not registered.");
        }

        private bool PluginFunctionMain_VorgangPositionAdd2(string Verbindung, string BelegNr, string ArtikelNr, decimal Menge, string Einheit, string XmlData)
        {
            if (VorgangPositionAdd2 != null)
                return VorgangPositionAdd2.Invoke(Verbindung, BelegNr, ArtikelNr, Menge, Einheit, XmlData);
            else
                throw new Exception("VorgangPositionAdd2 Event not registered.");
        }

        private string PluginFunctionMain_VorgangAdd(string Verbindung, string AdressNumber, int VorgangArt)
        {
            if (VorgangAdd != null)
                return VorgangAdd.Invoke(Verbindung, AdressNumber, VorgangArt);
            else
                throw new Exception("VorgangAdd Event not registered.");
        }

        /// <summary>
        /// Converts a plugin message into an engine message, with the plugin value mapped to the
        /// engine enum member of the same name; a name missing in the engine enum makes Enum.Parse
        /// throw. Line number is always 0 and the sender is this FunctionMain.
        /// </summary>
        private void PluginFunction_SendMessage(string Message, WorkflowPlugin.MessageTypeEnum MessageType)
        {
            if (MessageEvent == null) return;
            var Empty = new MessageEventArgs();
            Empty.LineNumber = 0;
            Empty.Message = Message;
            Empty.MessageType = (WorkflowEngineNS.MessageTypeEnum)Enum.Parse(typeof(WorkflowEngineNS.MessageTypeEnum), MessageType.ToString());
            MessageEvent(this, Empty);
        }

        private int PluginFunction_UpdateDataBueroPlus(string TableName, int Id, FieldValuePair[] Values)
        {
            if (UpdateDataBueroPlus != null)
                return UpdateDataBueroPlus.Invoke(TableName, Id, Values);
            else
                throw new Exception("UpdateDataBueroPlus Event not registered.");
        }

        private System.Xml.XmlDocument PluginFunction_LoadDataBueroPlus(string TableName, FilterCriteria Filter, string[] Fields)
        {
            if (LoadDataBueroPlus != null)
                return LoadDataBueroPlus.Invoke(TableName, Filter, Fields);
            else
                throw new Exception("LoadDataBueroPlus Event not registered.");
        }

        private System.Xml.XmlDocument PluginFunction_GetData(string Name, string[] Fields)
        {
            if (GetData != null)
                return GetData.Invoke(Name, Fields);
            else
                throw new Exception("GetData Event not registered.");
        }

        /// <summary>
        /// Forwards messages of built-in functions, keeping the function as sender.
        /// </summary>
        private void Instance_MessageEvent(object sender, MessageEventArgs e)
        {
            if (MessageEvent != null) MessageEvent(sender, e);
        }

        /// <summary>
        /// Returns the lower-case text before the first "(", or the whole text lower-cased if there
        /// is none, e.g. "Left(a,2)" gives "left".
        /// </summary>
        public string GetFunctionName(string Operation)
        {
            int p = Operation.IndexOf('(');
            if (p < 0) return Operation.ToLower();

            return Operation.Substring(0, p).ToLower();
        }

        /// <summary>
        /// The name must already be lower-case, since the keys are; GetFunctionName produces such
        /// names.
        /// </summary>
        public bool GetFunction(string FunctionName, out IWorkflowFunction Function)
        {
            Function = null;
            // "lenght" is accepted as another name for the "length" function.
            if (FunctionName == "lenght") FunctionName = "length";
            if (!Functions.ContainsKey(FunctionName)) return false;
            Function = Functions[FunctionName];
            return true;
        }

        /// <summary>
        /// Shared by all instances; time of the last license reload triggered by a call, limiting
        /// reloads to one per hour. Its initial value lies in the past so the first invalid license
        /// reloads at once.
        /// </summary>
        private static DateTime _licenseFault = new DateTime(2021, 01, 01);
        /// <summary>
        /// Resolves "Namespace.Function" by splitting at the first dot, both parts lower-cased,
        /// e.g. "MyPlugin.DoIt" gives "myplugin" and "doit". Returns false when the form, plugin or
        /// function is unknown, and throws when the plugin's license is still invalid after a
        /// possible reload.
        /// </summary>
        public bool GetPluginFunction(string FunctionName, out WorkflowPlugin.IWfPluginBasic Function)
        {
            Function = null;
            int p = FunctionName.IndexOf(".");
            if (p < 0) return false;
            string nsp = FunctionName.Substring(0, p).ToLower();
            string name = FunctionName.Substring(p + 1).ToLower();
            if (!Plugins.ContainsKey(nsp)) return false;
            WorkflowPluginInfo plugin = Plugins[nsp];
            if (!plugin.Functions.ContainsKey(name)) return false;
            // An invalid license first triggers a full SetLicenses run, at most once an hour;
            // errors there are logged and the license is checked again below.
            if (!plugin.LicenseOk)
            {
                try
                {
                    if ((DateTime.Now - _licenseFault).TotalHours >= 1)
                    {
                        _licenseFault = DateTime.Now;
                        Utility.LogMessage($"Keine oder ungültige Lizenz für {plugin.Name}. Lizenzen werden neu geladen.", Utility.LogTypeEnum.Warning, Utility.EventIdEnum.WF_LICENSE);
                        SetLicenses();
                    }
                }
                catch(Exception e)
                {
                    Utility.LogError(e, "Fehler beim Laden der Plugin Lizenzen", BraroTro.Utility.EventIdEnum.WF_EngineFunctions);
                }
            }
            if (!plugin.LicenseOk)
                throw new Exception(string.Format("Die Plugin Lizenz ist ungültig oder konnte nicht geprüft werden.\r\n{0}", plugin.GetLicenseInfo()));
            Function = plugin.Functions[name].BaseFunction;
            return true;
        }
    }
}
