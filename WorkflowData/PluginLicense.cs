/*
 * Pairs a plugin name with its license key; the parameterless constructor sets both to empty
 * strings rather than null.
 */
namespace WorkflowData
{
    public class PluginLicense
    {
        public string Name { get; set; }
        public string LicenseKey { get; set; }

        public PluginLicense()
        {
            Name = string.Empty;
            LicenseKey = string.Empty;
        }

        public PluginLicense(string name, string license)
        {
            Name = name;
            LicenseKey = license;
        }
    }
}
