// Stand-in for the client of the vendor's licence/update REST service (WorkflowEngineNS.LicenseRestService.LicenseService).
// The server's address is nowhere in the tree, so this stand-in answers as that server does when it refuses:
// no licence, no key, no update, no plugin. Every call refuses (null, false, or a service error where the caller
// catches one). Members exactly as 004 and 006 call them.
using System.Collections.Generic;
using System.Net;
using System.Threading.Tasks;
using WorkflowData;
using WorkflowEngineNS.LicenseRestService.Model;

namespace WorkflowEngineNS.LicenseRestService
{
    public static class LicenseService
    {
        private const string Refused = "Der Lizenzserver ist nicht verfügbar.";

        public static Task<bool> CheckTempLoginKey(string Code) => Task.FromResult(false);

        public static Task<string> GetTempLoginKey(string CustomerNumber, string Reseller, string AddressNumber) => Task.FromResult<string>(null);

        public static License WorkflowLicenseGet(string CompanyName, string Zip, Settings.WorkflowModuleEnum Module) => null;

        public static License PluginLicenseKeyGet(string PluginName, string CustomerNumber) => null;

        public static License SendNewUserCountRequest(string LicenseKey, int UserCount) => null;

        public static License WorkflowRegister(LicenseHolder Holder, int UserCount, string RegistrationMode) => null;

        public static LicenseHolder LicenseHolderGet(string CustomerNumber, string Name) => null;

        public static Task<bool> LicenseHolderRequestPrintKey(string CustomerNumber, string Name) => Task.FromResult(false);

        public static Task<List<LicenseHolder>> GetResellerListAsync() => Task.FromException<List<LicenseHolder>>(new WebException(Refused));

        public static SoftwareRelease CheckUpdate(out bool ServiceError)
        {
            ServiceError = true;
            return null;
        }

        public static Plugin PluginInfoGet(string PluginName) => null;

        public static PluginDev PluginDevGetByName(string PluginName) => throw new WebException(Refused);

        public static void DownloadPlugin(int Number, string PluginName) => throw new WebException(Refused);
    }
}
