/*
 * COM interface for tracking changes to a named table. Init and Setup take the table name,
 * FindFirst and FindNext step through entries and return function codes through out parameters,
 * and FindClose ends the walk. Field lists are acquired as integer handles, which
 * ReadFieldListDiffValues reads and ReleaseFieldList frees.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace BpNT
{
	[ComImport]
	[Guid("683312FE-1F0A-46F3-B632-4E36A57842C1")]
	[TypeIdentifier]
	public interface IAutoModificationMonitor : IAutoBase
	{
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[DispId(301)]
		bool Init(
			[In]
			[MarshalAs(UnmanagedType.BStr)]
			string aTableName);

		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[DispId(302)]
		void Setup(
			[In]
			[MarshalAs(UnmanagedType.BStr)]
			string aTableName,
			[In]
			[MarshalAs(UnmanagedType.BStr)]
			string aBezeichnung);

		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[DispId(304)]
		void FindClose();

		/// <summary>
		/// FindFirst starts the walk, while FindNext also takes a status code as input besides
		/// returning the next function code.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[DispId(305)]
		bool FindFirst(out int aFunktionCode);

		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[DispId(306)]
		bool FindNext([In] int aStatusCode, out int aFunktionCode);

		/// <summary>
		/// The int returned here is the handle that ReleaseFieldList and ReadFieldListDiffValues
		/// take.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[DispId(307)]
		int AcquireFieldList([In] [MarshalAs(UnmanagedType.BStr)] string aFields);

		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[DispId(308)]
		void ReleaseFieldList([In] int aHandle);

		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[DispId(303)]
		bool WriteAenderungsInfo(out int aStatusCode);

		/// <summary>
		/// The VARIANT result surfaces as object, and aOldValueMode is a plain int.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[DispId(310)]
		[return: MarshalAs(UnmanagedType.Struct)]
		object ReadFieldListDiffValues([In] int aHandle, [In] int aOldValueMode);
	}
}
