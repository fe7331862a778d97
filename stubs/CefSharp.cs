// Stand-in for the CefSharp embedded browser, which the package registry does not serve.
// Form1.cs names its two namespaces in using directives; no member of them is called.
namespace CefSharp
{
}

namespace CefSharp.WinForms
{
}
