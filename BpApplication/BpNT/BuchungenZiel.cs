/*
 * COM enumeration whose implicit values 0 to 3 depend on this member order.
 */
using System.Runtime.InteropServices;

namespace BpNT
{
	[Guid("149ACF5F-0D8D-4566-A1CD-C05A997B1B63")]
	[TypeIdentifier("c74fb8f0-a6ef-11d2-b95e-004005232b30", "BpNT.BuchungenZiel")]
	public enum BuchungenZiel
	{
		Aufrag,
		FiBu,
		Lohn,
		Kasse
	}
}
