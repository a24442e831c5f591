/*
 * Adds a GetSpecialData event, selected by SpecialDataEnum, to the data plugin.
 */
namespace WorkflowPlugin
{
    public interface IWfPluginDataExtended : IWfPluginData, IWfPluginBasic
    {
        event GetSpecialDataDelegate GetSpecialData;
    }


}
