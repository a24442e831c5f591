/*
 * Adds an Initialize step receiving program settings as string key/value pairs.
 */
using System.Collections.Generic;

namespace WorkflowPlugin
{
    public interface IWfPluginConfiguration2 : IWfPluginConfiguration
    {
        void Initialize( Dictionary<string, string> ProgramSettings);
    }

}
