/*
 * Enumerable COM collection interface, usable with foreach, that imports a layout from a file and
 * returns the resulting AutoLayout.
 */
using System;
using System.Collections;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace BpNT
{
	[ComImport]
	[Guid("F5947021-E692-47BA-8676-CF86CEA8E0AB")]
	[TypeIdentifier]
	public interface IAutoLayoutGroup : IAutoBase, IEnumerable
	{
		/// <summary>
		/// aLayoutName is passed by reference in both directions, so the server may hand back a
		/// different name in it.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[DispId(1)]
		[return: MarshalAs(UnmanagedType.Interface)]
		AutoLayout ImportLayoutFromFile(
			[In]
			[MarshalAs(UnmanagedType.BStr)]
			string aFileName,
			[In]
			[Out]
			[MarshalAs(UnmanagedType.BStr)]
			ref string aLayoutName,
			[In]
			bool aOverwrite);
	}
}
