/*
 * COM interface that appends with a VorgangsArt number and an AdressNr and then posts. It exposes
 * the underlying AutoDataSet and an AutoVorgangPositionen object as read-only properties.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace BpNT
{
	[Guid("64DF2CA6-10CC-40D7-8928-4853ECDD066C")]
	[ComImport]
	[TypeIdentifier]
	public interface IAutoVorgang : IAutoBase
	{
		/// <summary>
		/// VorgangsArt crosses as a plain int and AdressNr as a BSTR.
		/// </summary>
		[DispId(1)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void Append(
			[In]
			int VorgangsArt,
			[In]
			[MarshalAs(UnmanagedType.BStr)]
			string AdressNr);

		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[DispId(3)]
		void Post();

		[DispId(5)]
		AutoDataSet DataSet
		{
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
			[DispId(5)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}

		[DispId(7)]
		AutoVorgangPositionen Positionen
		{
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
			[DispId(7)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}
	}
}
