/*
 * Extends the function plugin with events the plugin raises to read data, load and update records,
 * and add Vorgang entries and positions through whoever subscribes.
 */
namespace WorkflowPlugin
{
    public interface IWfPluginData : IWfPluginBasic
    {
        event GetDataDelegate GetData;
        event LoadDataBueroPlusDelegate LoadDataBueroPlus;
        event UpdateDataBueroPlusDelegate UpdateDataBueroPlus;
        event VorgangAddDelegate VorgangAdd;
        event VorgangPositionAddDelegate VorgangPositionAdd;
    }


}
