/*
 * COM interface that extends IAutoAppObject8 with one indexed property, Propertys, read and
 * written by a PropPropertys key through dispatch id 801. Its values cross as VARIANTs and surface
 * as object.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace BpNT
{
	[ComImport]
	[Guid("D2544A7F-70C2-4F61-AC97-8B097616B9FF")]
	[TypeIdentifier]
	public interface IAutoAppObject9 : IAutoAppObject8
	{
		[IndexerName("Propertys")]
		[DispId(801)]
		object this[[In] PropPropertys Index]
		{
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
			[DispId(801)]
			[return: MarshalAs(UnmanagedType.Struct)]
			get;
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
			[DispId(801)]
			[param: In]
			[param: MarshalAs(UnmanagedType.Struct)]
			set;
		}
	}
}
