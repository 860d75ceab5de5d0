// Stand-in for the Internet Explorer COM interop libraries: what makes this an interop library
// (its type library) and the types the callers use beyond the declarations moved here from 006:
// the InternetExplorer object, the IWebBrowser base and the HTML document's tag lookup.
using System.Runtime.InteropServices;

[assembly: ImportedFromTypeLib("SHDocVw")]
[assembly: Guid("EAB22AC0-30C1-11CF-A7EB-0000C05BAE0B")]

namespace SHDocVw {

    [ComImport]
    [Guid("EAB22AC1-30C1-11CF-A7EB-0000C05BAE0B")]
    public interface IWebBrowser {
    }

    /// <summary>
    /// The browser window object; "new InternetExplorer()" starts Internet Explorer through its class id.
    /// </summary>
    [ComImport]
    [Guid("D30C1661-CDAF-11D0-8A3E-00C04FC9E26E")]
    [CoClass(typeof(InternetExplorerClass))]
    public interface InternetExplorer : IWebBrowser2 {
    }

    [ComImport]
    [Guid("0002DF01-0000-0000-C000-000000000046")]
    [ClassInterface(ClassInterfaceType.None)]
    public class InternetExplorerClass {
    }
}

namespace mshtml {

    [ComImport]
    [Guid("3050F485-98B5-11CF-BB82-00AA00BDCE0B")]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface IHTMLDocument3 {
        // Dispatched by name: no dispatch id is declared.
        IHTMLElementCollection getElementsByTagName([In][MarshalAs(UnmanagedType.BStr)] string v);
    }

    /// <summary>The page a browser window shows (wb.Document).</summary>
    [ComImport]
    [Guid("3050F485-98B5-11CF-BB82-00AA00BDCE0B")]
    [CoClass(typeof(HTMLDocumentClass))]
    public interface HTMLDocument : IHTMLDocument3 {
    }

    [ComImport]
    [Guid("25336920-03F9-11CF-8FD0-00AA00686F13")]
    [ClassInterface(ClassInterfaceType.None)]
    public class HTMLDocumentClass {
    }
}
