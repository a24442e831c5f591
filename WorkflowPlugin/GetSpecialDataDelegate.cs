/*
 * Callback signature: takes Verbindung, a SpecialDataEnum selector and string parameters, returns
 * a string.
 */
namespace WorkflowPlugin
{
    public delegate string GetSpecialDataDelegate(string Verbindung, SpecialDataEnum SpecialData, string[] Parameter);
}
