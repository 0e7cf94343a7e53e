// Part of the Excel stand-in (Excel, a host program, can't be had here): the project's own
// declarations of two of Excel's interfaces, implemented in Excel.cs by a plain in-memory Excel.
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Collections;
using System.Security.Permissions;
using System.Runtime.InteropServices;
using Microsoft.Office.Core;
using Excel = Microsoft.Office.Interop.Excel;

namespace Microsoft.Office.Interop.Excel
{
	/// <summary>
	/// Local COM interop declaration matched to Excel's Workbooks collection by its interface GUID,
	/// so only the members declared here can be called through it.
	/// </summary>
	[ComImport()]
	[Guid("000208DB-0000-0000-C000-000000000046")]
	public interface Workbooks : IEnumerable
	{
		/// <summary>
		/// Only Close, Add, the default indexer and Open are declared here, in a different order
		/// from the Excel interop's Workbooks, which also declares Application, Count and further
		/// members ahead of and between them.
		/// </summary>
		[DispId(277)]
		[LCIDConversion(0)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		void Close();

		/// <summary>
		/// Add has none of the DispId and marshalling attributes that the Excel interop puts on it.
		/// </summary>
		Excel.Workbook Add([Optional] object Template);
		
		[DispId(0)]
		[IndexerName("_Default")]
		Excel.Workbook this[[MarshalAs(UnmanagedType.Struct)] [In] object Index] {
			[DispId(0)]
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}
		
		[DispId(1923)]
		[LCIDConversion(15)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		[return: MarshalAs(UnmanagedType.Interface)]
		Excel.Workbook Open([MarshalAs(UnmanagedType.BStr)] [In] string Filename, [Optional] [MarshalAs(UnmanagedType.Struct)] [In] object UpdateLinks, [Optional] [MarshalAs(UnmanagedType.Struct)] [In] object ReadOnly, [Optional] [MarshalAs(UnmanagedType.Struct)] [In] object Format, [Optional] [MarshalAs(UnmanagedType.Struct)] [In] object Password, [Optional] [MarshalAs(UnmanagedType.Struct)] [In] object WriteResPassword, [Optional] [MarshalAs(UnmanagedType.Struct)] [In] object IgnoreReadOnlyRecommended, [Optional] [MarshalAs(UnmanagedType.Struct)] [In] object Origin, [Optional] [MarshalAs(UnmanagedType.Struct)] [In] object Delimiter, [Optional] [MarshalAs(UnmanagedType.Struct)] [In] object Editable, [Optional] [MarshalAs(UnmanagedType.Struct)] [In] object Notify, [Optional] [MarshalAs(UnmanagedType.Struct)] [In] object Converter, [Optional] [MarshalAs(UnmanagedType.Struct)] [In] object AddToMru, [Optional] [MarshalAs(UnmanagedType.Struct)] [In] object Local, [Optional] [MarshalAs(UnmanagedType.Struct)] [In] object CorruptLoad);
	}

	[ComImport()]
	[Guid("000208DA-0000-0000-C000-000000000046")]
	public interface _Workbook
	{
		/// <summary>
		/// Only five members are declared, whereas the Excel interop's _Workbook declares many
		/// more, so these sit at other interface positions than in Excel's own.
		/// </summary>
		[DispId(304)]
		[LCIDConversion(0)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		void Activate();
		
		[DispId(1177)]
		dynamic CustomDocumentProperties
		{
			[DispId(1177)]
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
			[return: MarshalAs(UnmanagedType.IDispatch)]
			get;
		}
		
		[DispId(110)]
		string Name
		{
			[DispId(110)]
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
		}
		
		[DispId(1925)]
		[LCIDConversion(12)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		void SaveAs([Optional] [MarshalAs(UnmanagedType.Struct)] [In] object Filename, [Optional] [MarshalAs(UnmanagedType.Struct)] [In] object FileFormat, [Optional] [MarshalAs(UnmanagedType.Struct)] [In] object Password, [Optional] [MarshalAs(UnmanagedType.Struct)] [In] object WriteResPassword, [Optional] [MarshalAs(UnmanagedType.Struct)] [In] object ReadOnlyRecommended, [Optional] [MarshalAs(UnmanagedType.Struct)] [In] object CreateBackup, [Optional] [DefaultParameterValue(XlSaveAsAccessMode.xlNoChange)] [In] XlSaveAsAccessMode AccessMode, [Optional] [MarshalAs(UnmanagedType.Struct)] [In] object ConflictResolution, [Optional] [MarshalAs(UnmanagedType.Struct)] [In] object AddToMru, [Optional] [MarshalAs(UnmanagedType.Struct)] [In] object TextCodepage, [Optional] [MarshalAs(UnmanagedType.Struct)] [In] object TextVisualLayout, [Optional] [MarshalAs(UnmanagedType.Struct)] [In] object Local);
		
		[DispId(2530)]
		Microsoft.Office.Core.CustomXMLParts CustomXMLParts
		{
			[DispId(2530)]
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}
	}
}
