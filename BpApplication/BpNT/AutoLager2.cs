/*
 * COM interface that extends IAutoLager. InitLager takes an ArtikelNr and an optional Waehrung and
 * reports success as a bool, and four parameterless methods return the AutoSeriennummern,
 * AutoLagerAbgang, AutoLagerUmbuchen and AutoLagerEinbuchen objects.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace BpNT
{
	[ComImport]
	[Guid("324F0877-A30F-4470-ABB9-593A7D1FA7D2")]
	[TypeIdentifier]
	public interface IAutoLager2 : IAutoLager
	{
		/// <summary>
		/// Both arguments are marshalled as BSTR, and Waehrung carries the COM optional flag, so
		/// callers may leave it out.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[DispId(1)]
		bool InitLager(
			[In]
			[MarshalAs(UnmanagedType.BStr)]
			string ArtikelNr,
			[In]
			[Optional]
			[MarshalAs(UnmanagedType.BStr)]
			string Waehrung);

		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[DispId(2)]
		[return: MarshalAs(UnmanagedType.Interface)]
		AutoSeriennummern SerienNrObj();

		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[DispId(3)]
		[return: MarshalAs(UnmanagedType.Interface)]
		AutoLagerAbgang Abgang();

		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[DispId(4)]
		[return: MarshalAs(UnmanagedType.Interface)]
		AutoLagerUmbuchen Umbuchen();

		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[DispId(5)]
		[return: MarshalAs(UnmanagedType.Interface)]
		AutoLagerEinbuchen Einbuchen();
	}
}
