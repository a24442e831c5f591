/*
 * Callback signature: takes Verbindung, an address number and an int VorgangArt, returns a string.
 */
namespace WorkflowPlugin
{
    public delegate string VorgangAddDelegate(string Verbindung, string AdressNumber, int VorgangArt);

}
