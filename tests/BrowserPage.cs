/*
 * A RealProxy answers every call the WinForms WebBrowser makes on the Mono.WebBrowser interfaces,
 * so tests can drive the browser and its HtmlDocument without a rendering engine. Hook puts a host
 * proxy into the private webHost field; its Navigation proxy shares the host's URL list and owner.
 * Each Go or Reload runs Load, which puts a new HtmlDocument over a new document proxy into the
 * WebBrowser's private document field. Urls and Of unwrap these proxies with
 * RemotingServices.GetRealProxy, so Hook must run first, and Of gives the document the latest Load
 * installed.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using SYBELOR;

/// <summary>
/// Stands in for the missing browser engine behind Mono's HtmlDocument/HtmlElement: elements by id with their HTML
/// and attributes, the URLs navigated (each loads a fresh page, as a reload does; the member page keeps the server's
/// hidden counts), and the scripts run on the page (HtmlDocument.InvokeScript(name) sends "eval ('name()');"; a script
/// element appended to the body runs its text once, the first time it is inserted, as a browser's does).
/// </summary>
class BrowserPage : RealProxy
{
    /// <summary>
    /// Type.GetType only searches the calling assembly and the core library for a bare name, so the
    /// assembly-qualified suffix is needed to find these interfaces.
    /// </summary>
    const string Asm = ", Mono.WebBrowser, Version=4.0.0.0, Culture=neutral, PublicKeyToken=0738eb9f132ed756";
    /// <summary>
    /// These flags reach the private fields webHost and document and HtmlDocument's non-public
    /// constructor.
    /// </summary>
    const BindingFlags BF = BindingFlags.Instance | BindingFlags.NonPublic;
    static readonly Type IDocument = Type.GetType("Mono.WebBrowser.DOM.IDocument" + Asm), IElement = Type.GetType("Mono.WebBrowser.DOM.IElement" + Asm);
    readonly Dictionary<string, BrowserPage> byId = new Dictionary<string, BrowserPage>();
    public readonly Dictionary<string, string> Attr = new Dictionary<string, string>();
    public readonly List<string> Scripts = new List<string>();
    public string Html = "";
    List<string> urls;
    WebBrowser owner;
    BrowserPage nav, body;
    bool inserted;

    BrowserPage(Type t) : base(t) { }
    /// <summary>
    /// The first lookup of an id creates an empty element, so this never gives null. A test and the
    /// code under test asking for the same id share one object.
    /// </summary>
    public BrowserPage this[string id] { get { if (!byId.ContainsKey(id)) byId[id] = new BrowserPage(IElement); return byId[id]; } }

    public static void Hook(WebBrowser b)
    {
        BrowserPage host = new BrowserPage(Type.GetType("Mono.WebBrowser.IWebBrowser" + Asm)) { urls = new List<string>(), owner = b };
        host.nav = new BrowserPage(Type.GetType("Mono.WebBrowser.DOM.INavigation" + Asm)) { urls = host.urls, owner = b };
        typeof(WebBrowserBase).GetField("webHost", BF).SetValue(b, host.GetTransparentProxy());
    }
    public static List<string> Urls(WebBrowser b) { return ((BrowserPage)RemotingServices.GetRealProxy(typeof(WebBrowserBase).GetField("webHost", BF).GetValue(b))).urls; }
    public static BrowserPage Of(WebBrowser b)
    {
        object doc = typeof(WebBrowser).GetField("document", BF).GetValue(b);
        return (BrowserPage)RemotingServices.GetRealProxy(typeof(HtmlDocument).GetField("document", BF).GetValue(doc));
    }

    void Load(string url)
    {
        BrowserPage doc = new BrowserPage(IDocument);
        typeof(WebBrowser).GetField("document", BF).SetValue(owner, Activator.CreateInstance(typeof(HtmlDocument), BF, null, new object[] { owner, null, doc.GetTransparentProxy() }, null));
        if (url.Contains("/mis/pc_desk/csharp_meeting_user_list.asp"))
        {
            // Only the member-list page takes data from the server. Each id="x" value="y" pair
            // found becomes that element's value attribute. For example, id="online_users"
            // value="3" gives doc["online_users"].Attr["value"] = "3". Values with non-word
            // characters are not matched.
            string html = Data.HttpGet(url, "");
            foreach (Match m in Regex.Matches(html, "id=\"(\\w+)\" value=\"(\\w*)\"")) doc[m.Groups[1].Value].Attr["value"] = m.Groups[2].Value;
        }
    }

    public override IMessage Invoke(IMessage msg)
    {
        IMethodCallMessage c = (IMethodCallMessage)msg;
        object[] a = c.Args;
        object r = null;
        string s;
        switch (c.MethodName)
        {
            case "get_Navigation": r = nav.GetTransparentProxy(); break;
            case "Go": urls.Add((string)a[0]); Load((string)a[0]); break;
            // With no URL recorded yet, Reload does nothing.
            case "Reload": if (urls.Count > 0) Load(urls[urls.Count - 1]); break;   // Mono refreshes a browser whose form is enabled again
            case "GetElementById": r = this[(string)a[0]].GetTransparentProxy(); break;
            case "CreateElement": r = new BrowserPage(IElement).GetTransparentProxy(); break;
            // A document creates its body once, and later calls get the same body.
            case "get_Body": r = (body ?? (body = new BrowserPage(IElement))).GetTransparentProxy(); break;
            case "AppendChild":
                BrowserPage child = (BrowserPage)RemotingServices.GetRealProxy(a[0]);
                // The script text goes into the Scripts of the element receiving AppendChild,
                // usually the body. InvokeScript records into the document's own list.
                if (!child.inserted && child.Attr.TryGetValue("text", out s)) Scripts.Add(s);
                child.inserted = true;
                r = a[0];
                break;
            case "get_InnerHTML": r = Html; break;
            case "set_InnerHTML": Html = (string)a[0]; break;
            // Only tags are stripped, so entities stay as written: "<b>a&amp;b</b>" gives
            // "a&amp;b".
            case "get_InnerText": r = Regex.Replace(Html, "<[^>]*>", ""); break;
            case "GetAttribute": r = Attr.TryGetValue((string)a[0], out s) ? s : ""; break;
            case "SetAttribute": Attr[(string)a[0]] = (string)a[1]; break;
            case "InvokeScript": Scripts.Add((string)a[0]); break;
            default:
                Type t = ((MethodInfo)c.MethodBase).ReturnType;
                // Calls that are not handled return zero or false for value types and null
                // otherwise, so they never throw.
                if (t.IsValueType && t != typeof(void)) r = Activator.CreateInstance(t);
                break;
        }
        return new ReturnMessage(r, null, 0, c.LogicalCallContext, c);
    }
}
