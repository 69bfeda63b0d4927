// Stand-in: empty namespaces for CefSharp, CefSharp.WinForms and FlexLib, which the partials import
// but whose types they never use. No package served here provides them for this program.
namespace CefSharp { }
namespace CefSharp.WinForms { }
namespace FlexLib { }
