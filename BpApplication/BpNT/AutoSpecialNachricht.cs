/*
 * COM interface with one method, GrpNachricht, which takes a Meldung, a MeldungArt, an
 * naNachrichtArt importance and the two flags AlleMandanten and Erledigt.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace BpNT
{
	[ComImport]
	[Guid("6113E49E-AC78-463E-AF2A-56237BDE218D")]
	[TypeIdentifier]
	public interface IAutoSpecialNachricht : IAutoBase
	{
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[DispId(1)]
		void GrpNachricht(
			[In]
			[MarshalAs(UnmanagedType.BStr)]
			string Meldung,
			[In]
			[MarshalAs(UnmanagedType.BStr)]
			string MeldungArt,
			[In]
			naNachrichtArt MeldungWichtigkeit,
			[In]
			bool AlleMandanten,
			[In]
			bool Erledigt);
	}
}
