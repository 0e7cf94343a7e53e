// Stand-in for ObvaVo's type library ObvaVo9 (the takeoff program, which can't be had here): the
// project's own declarations of it, implemented in ObvaVo.cs by an in-memory job kept in a file.
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security.Permissions;

namespace ObvaVo9
{
	/// <summary>
	/// Takeoff item interface matched to the ObvaVo type library by its GUID; DispIds must match
	/// the host's own.
	/// </summary>
	[Guid("037C8C66-2738-490D-953C-EA6F211A56F0")]
	[ComImport()]
	public interface IItem
	{
		[DispId(201)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		[return: MarshalAs(UnmanagedType.BStr)]
		string FullPath();

		[DispId(202)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		int ChildCount();

		/// <summary>
		/// Child access by integer index; pair it with ChildCount when walking the item tree.
		/// </summary>
		[DispId(0)]
		[IndexerName("ChildItem")]
		Item this[[In] int Index]
		{
			[DispId(0)]
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
			[return: MarshalAs(UnmanagedType.Interface)]
			get;
		}

		[DispId(203)]
		string Name
		{
			[DispId(203)]
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
			[return: MarshalAs(UnmanagedType.BStr)]
			get;
			[DispId(203)]
			[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
			[param: In]
			[param: MarshalAs(UnmanagedType.BStr)]
			set;
		}

		/// <summary>
		/// AName defaults to an empty string, so a caller may create the item first and assign Name
		/// afterwards.
		/// </summary>
		[DispId(213)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		[return: MarshalAs(UnmanagedType.Interface)]
		Item NewItem([MarshalAs(UnmanagedType.BStr)] [In] string ItemType, 
					 [MarshalAs(UnmanagedType.BStr)] [In] string AName = "");

		/// <summary>
		/// Omitting the formula and type creates a numeric property with an empty formula.
		/// </summary>
		[DispId(217)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		[return: MarshalAs(UnmanagedType.Interface)]
		PropertyObject NewProperty([MarshalAs(UnmanagedType.BStr)] [In] string PropertyName, 
								   [MarshalAs(UnmanagedType.BStr)] [In] string AFormula = "", 
								   [In] PropertyTypes PropertyType = PropertyTypes.ptNumber);

		[DispId(218)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		[return: MarshalAs(UnmanagedType.Interface)]
		PropertyObject GetProperty([MarshalAs(UnmanagedType.BStr)] [In] string PropertyName);

		/// <summary>
		/// Returns Default when the host cannot produce a result for the named property.
		/// </summary>
		[DispId(224)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		[return: MarshalAs(UnmanagedType.BStr)]
		string GetPropertyResultAsString([MarshalAs(UnmanagedType.BStr)] [In] string PropertyName, 
										 [MarshalAs(UnmanagedType.BStr)] [In] string Default = "");

		[DispId(226)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		void SetPropertyFormula([MarshalAs(UnmanagedType.BStr)] [In] string PropertyName, 
								[MarshalAs(UnmanagedType.BStr)] [In] string Value);

		[DispId(227)]
		[MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
		[return: MarshalAs(UnmanagedType.BStr)]
		string GUID();

		// Further members that the project calls, declared as the ObvaVo stand-in implements them.
		string ItemType { get; }
		Item ParentItem();
		bool HasChildren();
		Item GetItem(string Name);
		int PropertyCount();
		PropertyObject get_PropertyItem(int Index);
		void DeleteProperty(string PropertyName);
		string GetPropertyFormula(string PropertyName);
		bool GetPropertyResultAsBoolean(string PropertyName);
		int GetPropertyResultAsInteger(string PropertyName);
	}

	/// <summary>
	/// The values are sent to the host as integers, so they must stay exactly as numbered; adding,
	/// removing or reordering members changes what the host receives.
	/// </summary>
	[Guid("08DCB364-32AF-4936-A2EC-F0E0D9134B82")]
	public enum PropertyTypes
	{
		ptNumber = 0,
		ptColor = 1,
		ptText = 2,
		ptMemo = 3,
		ptCheckBox = 4,
		ptPath = 5,
		ptImage = 6,
		ptLargeImage = 7,
		ptType = 8,
		ptScript = 9,
		ptFile = 10,
		ptLargeFile = 11,
		ptFileName = 12,
		ptConnectionString = 13,
		ptSlider = 14,
		ptDimension = 15
	}
}
