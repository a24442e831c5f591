/*
 * Declares the edit-object kinds, the document import kinds and the COM rich-text interface that
 * saves and loads content through files.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace BpNT
{
	[Guid("EC5ADC71-339F-11D3-BA08-004005232B30")]
	[TypeIdentifier("c74fb8f0-a6ef-11d2-b95e-004005232b30", "BpNT.EditTyp")]
	public enum EditTyp
	{
		etTreeChecker,
		etStrings,
		etBetragGrp,
		etRichText,
		etImage
	}

	[Guid("C94A4BF4-5CAB-4B3C-94D9-E85E326E3F5D")]
	[TypeIdentifier("c74fb8f0-a6ef-11d2-b95e-004005232b30", "BpNT.DokumentImportArt")]
	public enum DokumentImportArt
	{
		doiDatei,
		doiOLE,
		doiLink,
		doiFileLink
	}

	[Guid("EC5ADC72-339F-11D3-BA08-004005232B30")]
	[ComImport]
	[TypeIdentifier]
	public interface IAutoRichText : IAutoBase
	{
		[DispId(1)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void Save();

		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		[DispId(4)]
		void LoadFromFile([In] [MarshalAs(UnmanagedType.BStr)] string FileName, [In] RichTextInputFormat InputFormat, [In] bool Selection, [In] bool PlainRTF);

		/// <summary>
		/// GetValueRtf calls this with rtofRTFNoObjs and both flags false, then reads the file
		/// back.
		/// </summary>
		[DispId(6)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
		void SaveToFile([In] [MarshalAs(UnmanagedType.BStr)] string FileName, [In] RichTextOutputFormat OutputFormat, [In] bool Selection, [In] bool PlainRTF);
	}
}
