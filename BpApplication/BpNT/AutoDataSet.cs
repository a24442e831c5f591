/*
 * Declares the dataset state enumeration and the COM dataset interface that BPDataset and
 * BPDataTable call for navigation, field access, index selection, ranges and the info string. The
 * dispatch ids must match the server's type library.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace BpNT
{
	[Guid("1695A450-AA32-11D2-B963-004005232B30")]
	[TypeIdentifier("c74fb8f0-a6ef-11d2-b95e-004005232b30", "BpNT.DataSetState")]
	public enum DataSetState
	{
		dsInactive,
		dsBrowse,
		dsEdit,
		dsInsert,
		dsSetKey,
		dsCalcFields,
		dsFilter,
		dsNewValue,
		dsOldValue,
		dsCurValue,
		dsBlockRead,
		dsInternalCalc
	}

	[ComImport]
	[Guid("189F4E90-A6F1-11D2-B95E-004005232B30")]
	[TypeIdentifier]
	public interface IAutoDataSet : IAutoBase
	{
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[DispId(4)]
		void Next();

		[DispId(13)]
		bool Eof
		{
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
			[DispId(13)]
			get;
		}

		[DispId(22)]
		AutoFields Fields
		{
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
			[DispId(22)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}

		[DispId(17)]
		AutoIndices Indices
		{
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
			[DispId(17)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}

		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[DispId(24)]
		void SetRangeStart();

		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[DispId(25)]
		void SetRangeEnd();

		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[DispId(26)]
		void ApplyRange();

		/// <summary>
		/// BPDataTable calls this to fill its "GlobalInfo" column.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[DispId(23)]
		[return: MarshalAs(UnmanagedType.BStr)]
		string GetInfoString();

		[DispId(42)]
		int KeyFieldCount
		{
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
			[DispId(42)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
			[DispId(42)]
			[param: In]
			set;
		}
	}
}
