/*
 * Contract for a plugin that exposes a key and name and receives license type, expiry, customer
 * and options.
 */
using System;

namespace WorkflowPlugin
{
    public interface IWFPluginLicense
    {
        string PluginKey { get; }

        string Name { get; }

        void SetLicenseInfo(string licenseType, DateTime validTo, String customerName, string options);
        
    }
}
