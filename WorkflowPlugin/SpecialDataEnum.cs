/*
 * Request kinds passed to GetSpecialDataDelegate; underlying values run 0 to 2 in declared order.
 */
namespace WorkflowPlugin
{
    public enum SpecialDataEnum
    {
        SettingAddressStatus,
        GetNextAddressNumber,
        ConvertRtfToHtml
    }
}
