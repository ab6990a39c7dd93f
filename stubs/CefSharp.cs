// Stand-in for CefSharp (the Chromium browser control, Windows-only and not served here).
// It renders nothing: it keeps the settings it was given, and the browser keeps the address it
// loads and the scripts it is asked to run, so the program's map code runs and can be looked at.
using System.Collections.Generic;
using System.Windows.Forms;

namespace CefSharp
{
    public interface ISchemeHandlerFactory { }

    public class CefCustomScheme
    {
        public string SchemeName { get; set; }
        public string DomainName { get; set; }
        public ISchemeHandlerFactory SchemeHandlerFactory { get; set; }
        public bool IsFetchEnabled { get; set; }
    }

    public static class Cef
    {
        public static bool IsInitialized { get; private set; }
        public static CefSharp.WinForms.CefSettings Settings { get; private set; }

        public static bool Initialize(CefSharp.WinForms.CefSettings settings)
        {
            Settings = settings;
            IsInitialized = true;
            return true;
        }
    }
}

namespace CefSharp.Internals { }

namespace CefSharp.SchemeHandler
{
    public class FolderSchemeHandlerFactory : ISchemeHandlerFactory
    {
        public string RootFolder, HostName, DefaultPage;

        public FolderSchemeHandlerFactory(string rootFolder, string hostName = null, string defaultPage = "index.html")
        {
            RootFolder = rootFolder;
            HostName = hostName;
            DefaultPage = defaultPage;
        }
    }
}

namespace CefSharp.WinForms
{
    public class CefSettings
    {
        public List<CefCustomScheme> Schemes = new List<CefCustomScheme>();
        public string CachePath { get; set; }
        public Dictionary<string, string> CefCommandLineArgs { get; } = new Dictionary<string, string>();

        public void RegisterScheme(CefCustomScheme scheme)
        {
            Schemes.Add(scheme);
        }
    }

    public class ChromiumWebBrowser : Control
    {
        public string Address { get; private set; }
        public List<string> Scripts { get; } = new List<string>();

        public ChromiumWebBrowser(string address)
        {
            Address = address;
        }

        public void LoadUrl(string address)
        {
            Address = address;
        }

        public void ExecuteScriptAsync(string script)
        {
            Scripts.Add(script);
        }
    }
}
