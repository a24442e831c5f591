/*
 * Delegate signature for a COM notification event: the handler receives a text and a VARIANT of
 * buttons, and must assign BtnResult.
 */
using System.Runtime.InteropServices;

namespace BpNT
{
	[TypeIdentifier("c74fb8f0-a6ef-11d2-b95e-004005232b30", "BpNT.IAutoNotificationsEvents_OnMeldFensterEventHandler")]
	public delegate void IAutoNotificationsEvents_OnMeldFensterEventHandler([In] [MarshalAs(UnmanagedType.BStr)] string Text, [In] [MarshalAs(UnmanagedType.Struct)] object Buttons, out int BtnResult);
}
