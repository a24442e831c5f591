/*
 * Adds VorgangPositionAdd2, whose handler also takes an XML data string.
 */
namespace WorkflowPlugin
{
    public interface IWfPluginData2 : IWfPluginData, IWfPluginBasic
    {
        event VorgangPositionAddDelegate2 VorgangPositionAdd2;
    }
}
