using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Excel
{
    /// <summary>
    /// Excel's Application, Workbook and Worksheet, declared like the other interop types here with
    /// only the members this code uses. new Application() starts Excel through its class id.
    /// </summary>
    [ComImport]
    [TypeIdentifier]
    [Guid("000208D5-0000-0000-C000-000000000046")]
    [CoClass(typeof(ApplicationClass))]
    public interface Application
    {
        [DispId(572)]
        Workbooks Workbooks { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(572)] [return: MarshalAs(UnmanagedType.Interface)] get; }

        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(302)]
        void Quit();
    }

    [ComImport]
    [Guid("00024500-0000-0000-C000-000000000046")]
    [ClassInterface(ClassInterfaceType.None)]
    public class ApplicationClass
    {
    }

    [ComImport]
    [TypeIdentifier]
    [Guid("000208DA-0000-0000-C000-000000000046")]
    public interface Workbook : _Workbook
    {
    }

    [ComImport]
    [TypeIdentifier]
    [Guid("000208D8-0000-0000-C000-000000000046")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface Worksheet
    {
        [DispId(110)]
        string Name { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(110)] [return: MarshalAs(UnmanagedType.BStr)] get; }

        [DispId(238)]
        Range Cells { [MethodImpl(MethodImplOptions.InternalCall)] [DispId(238)] [return: MarshalAs(UnmanagedType.Interface)] get; }
    }
}
