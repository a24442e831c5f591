/*
 * Declares an MSXML HTTP request COM interface, so that managed code can open a request, set
 * headers, send a body and read the response text and headers.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace MSXML
{
	/// <summary>
	/// TypeIdentifier marks this as a local equivalent of the COM type with the same GUID. The
	/// DispIds and marshaling attributes must therefore match that type.
	/// </summary>
	[Guid("ED8C108D-4349-11D2-91A4-00C04F7969E8")]
	[ComImport]
	[TypeIdentifier]
	public interface IXMLHttpRequest
	{
		/// <summary>
		/// Optional arguments are marshaled as VARIANTs and strings as BSTRs.
		/// </summary>
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[DispId(1)]
		void open([In] [MarshalAs(UnmanagedType.BStr)] string bstrMethod, [In] [MarshalAs(UnmanagedType.BStr)] string bstrUrl, [In] [Optional] [MarshalAs(UnmanagedType.Struct)] object varAsync, [In] [Optional] [MarshalAs(UnmanagedType.Struct)] object bstrUser, [In] [Optional] [MarshalAs(UnmanagedType.Struct)] object bstrPassword);

		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[DispId(2)]
		void setRequestHeader([In] [MarshalAs(UnmanagedType.BStr)] string bstrHeader, [In] [MarshalAs(UnmanagedType.BStr)] string bstrValue);

		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[return: MarshalAs(UnmanagedType.BStr)]
		[DispId(4)]
		string getAllResponseHeaders();

		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[DispId(5)]
		void send([In] [Optional] [MarshalAs(UnmanagedType.Struct)] object varBody);

		[DispId(10)]
		string responseText
		{
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
			[return: MarshalAs(UnmanagedType.BStr)]
			[DispId(10)]
			get;
		}
	}
}
