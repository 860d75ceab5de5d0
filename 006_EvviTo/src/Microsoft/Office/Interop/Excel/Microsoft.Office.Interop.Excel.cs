/*
 * Hand-written Excel COM interfaces. Each is marked ComImport and TypeIdentifier with Excel's
 * GUID, which lets the runtime treat it as the same type as Excel's own interface. Range and
 * Borders are dispatch-only, so every member call goes through IDispatch by its DispId. A DispId
 * must match Excel's, or the call reaches the wrong member or fails.
 */
using System;
using System.Collections;
using System.Diagnostics.CodeAnalysis;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Excel
{
    /// <summary>
    /// MarshalAs(UnmanagedType.Struct) on parameters and results means VARIANT, which is why values
    /// are typed object or dynamic: numbers, strings or omitted arguments all pass through the same
    /// slot.
    /// </summary>
    [ComImport]
    [TypeIdentifier]
    [Guid("00020846-0000-0000-C000-000000000046")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface Range
    {
        /// <summary>
        /// DispId 0 makes this the default member, so range[row, col] maps to Excel's indexed
        /// default property. Both indices are optional. Its value comes back as dynamic, as an embedded
        /// interop type gives it, so callers read Cells[row, col].Value.
        /// </summary>
        [IndexerName("_Default")]
        [DispId(0)]
        dynamic this[
          [In][Optional][MarshalAs(UnmanagedType.Struct)] object RowIndex, 
          [In][Optional][MarshalAs(UnmanagedType.Struct)] object ColumnIndex] { [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)] [DispId(0)] [return: MarshalAs(UnmanagedType.Struct)] get; [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)] [DispId(0)] [param: In] [param: Optional] [param: MarshalAs(UnmanagedType.Struct)] set; }

        /// <summary>
        /// Borders comes back as an interface pointer covering the whole range; setting LineStyle
        /// on it applies to every border of that range in Excel.
        /// </summary>
        [DispId(435)]
        Borders Borders { [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)] [DispId(435)] [return: MarshalAs(UnmanagedType.Interface)] get; }
        /// <summary>
        /// Typed object because Excel takes the alignment as a VARIANT holding one of its XlHAlign
        /// constants.
        /// </summary>
        [DispId(136)]
        object HorizontalAlignment { [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)] [DispId(136)] [return: MarshalAs(UnmanagedType.Struct)] get; [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)] [DispId(136)] [param: In] [param: MarshalAs(UnmanagedType.Struct)] set; }

        /// <summary>
        /// Cells returns a Range again, so Cells[row, col] chains into the default indexer above;
        /// Excel's row and column indices start at 1.
        /// </summary>
        [DispId(238)]
        Range Cells { [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)] [DispId(238)] [return: MarshalAs(UnmanagedType.Interface)] get; }
    }

    [ComImport]
    [Guid("00020855-0000-0000-C000-000000000046")]
    [TypeIdentifier]
    [DefaultMember("_Default")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface Borders
    {
        /// <summary>
        /// LineStyle also travels as a VARIANT, carrying one of Excel's XlLineStyle values.
        /// </summary>
        [DispId(119)]
        object LineStyle { [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)] [DispId(119)] [param: In] [param: MarshalAs(UnmanagedType.Struct)] set; [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)] [DispId(119)] [return: MarshalAs(UnmanagedType.Struct)] get; }
    }

    /// <summary>
    /// Sheets has no InterfaceType attribute, so it defaults to a dual interface, unlike the
    /// IDispatch-only interfaces above.
    /// </summary>
    [ComImport]
    [TypeIdentifier]
    [Guid("000208D7-0000-0000-C000-000000000046")]
    public interface Sheets : IEnumerable
    {
        /// <summary>
        /// Index may be a 1-based position or a sheet name; the item comes back as a bare IDispatch
        /// object that callers must cast to the sheet type they expect.
        /// </summary>
        [DispId(170)]
        object this[[In][MarshalAs(UnmanagedType.Struct)] object Index] { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(170)] [return: MarshalAs(UnmanagedType.IDispatch)] get; }
        /// <summary>
        /// DispId -4 is DISPID_NEWENUM. The custom marshaler wraps Excel's IEnumVARIANT as an
        /// IEnumerator, so foreach over Sheets works. The new keyword hides IEnumerable's member
        /// with this COM-bound one.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(-4)]
        [return: MarshalAs(UnmanagedType.CustomMarshaler, MarshalType = "System.Runtime.InteropServices.CustomMarshalers.EnumeratorToEnumVariantMarshaler, CustomMarshalers, Version=1.0.5000.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a")]
        new IEnumerator GetEnumerator();
    }
}
