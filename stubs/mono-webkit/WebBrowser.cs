// Stand-in for the HTML engine of Mono's WebBrowser control (libgluezilla is not shipped by
// Debian). Mono loads it with MONO_BROWSER_ENGINE=webkit. It renders no HTML: it keeps the page
// that DocumentText sets, raises the load events, finds the page's elements by scanning its tags
// and shows the page's text, tags stripped, in a read-only text box inside the control.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Mono.WebBrowser;
using Mono.WebBrowser.DOM;

namespace Mono.WebKit
{
    public class WebBrowser : IWebBrowser, INavigation
    {
        private TextBox view;
        private Document document;

        public WebBrowser()
        {
            this.document = new Document(this, "<html></html>");
        }

        /// <summary>
        /// This stub renders nothing. It ignores width and height, adds a read-only text box to
        /// whatever control owns the handle, and returns true even when no control is found.
        /// </summary>
        public bool Load(IntPtr handle, int width, int height)
        {
            Control host = Control.FromHandle(handle);
            if (host != null)
            {
                this.view = new TextBox();
                this.view.Multiline = true;
                this.view.ReadOnly = true;
                this.view.ScrollBars = ScrollBars.Vertical;
                this.view.Dock = DockStyle.Fill;
                host.Controls.Add(this.view);
            }
            return true;
        }

        internal void LoadPage(string html)
        {
            if (this.LoadStarted != null)
            {
                this.LoadStarted(this, new LoadStartedEventArgs("about:blank", ""));
            }
            this.document = new Document(this, html);
            if (this.view != null)
            {
                this.view.Text = this.document.Text;
            }
            if (this.LoadCommited != null)
            {
                this.LoadCommited(this, new LoadCommitedEventArgs("about:blank"));
            }
            if (this.LoadFinished != null)
            {
                this.LoadFinished(this, new LoadFinishedEventArgs("about:blank"));
            }
        }

        public void Render(byte[] data)
        {
            this.LoadPage(Encoding.UTF8.GetString(data));
        }

        public void Render(string html)
        {
            this.LoadPage(html);
        }

        /// <summary>
        /// In this stub the uri and contentType arguments are ignored, and every load event reports
        /// about:blank, unlike a real engine, which loads content under the given address.
        /// </summary>
        public void Render(string html, string uri, string contentType)
        {
            this.LoadPage(html);
        }

        public IDocument Document { get { return this.document; } }
        public bool Initialized { get { return true; } }
        public INavigation Navigation { get { return this; } }
        public IWindow Window { get { return null; } }
        public bool Offline { get; set; }

        public void Activate() { }
        public void Deactivate() { }
        /// <summary>
        /// Scripts never run in this stub. ExecuteScript does nothing and Document.InvokeScript
        /// returns an empty string, unlike a real browser engine.
        /// </summary>
        public void ExecuteScript(string script) { }
        public void FocusIn(FocusOption focus) { }
        public void FocusOut() { }
        public void Resize(int width, int height) { }
        public void Shutdown() { }

        // The control reloads after a modal dialog: the page stays and its document comes back.
        public void Reload() { this.LoadPage(this.document.Html); }
        public void Reload(ReloadOption option) { this.Reload(); }
        /// <summary>
        /// This stub keeps no history. Back and Forward return false, Go and Home do nothing, and a
        /// URL passed to Go is never loaded.
        /// </summary>
        public bool Back() { return false; }
        public bool Forward() { return false; }
        public void Go(int index) { }
        public void Go(int index, bool relative) { }
        public void Go(string url) { }
        public void Go(string url, LoadFlags flags) { }
        public void Home() { }
        public void Stop() { }
        public bool CanGoBack { get { return false; } }
        public bool CanGoForward { get { return false; } }
        public int HistoryCount { get { return 0; } }

        public event LoadStartedEventHandler LoadStarted;
        public event LoadCommitedEventHandler LoadCommited;
        public event LoadFinishedEventHandler LoadFinished;
        public event AlertEventHandler Alert { add { } remove { } }
        public event ContextMenuEventHandler ContextMenuShown { add { } remove { } }
        public event CreateNewWindowEventHandler CreateNewWindow { add { } remove { } }
        public event EventHandler Focus { add { } remove { } }
        public event NodeEventHandler KeyDown { add { } remove { } }
        public event NodeEventHandler KeyPress { add { } remove { } }
        public event NodeEventHandler KeyUp { add { } remove { } }
        public event NodeEventHandler MouseClick { add { } remove { } }
        public event NodeEventHandler MouseDoubleClick { add { } remove { } }
        public event NodeEventHandler MouseDown { add { } remove { } }
        public event NodeEventHandler MouseEnter { add { } remove { } }
        public event NodeEventHandler MouseLeave { add { } remove { } }
        public event NodeEventHandler MouseMove { add { } remove { } }
        public event NodeEventHandler MouseUp { add { } remove { } }
        public event NavigationRequestedEventHandler NavigationRequested { add { } remove { } }
        public event Mono.WebBrowser.ProgressChangedEventHandler ProgressChanged { add { } remove { } }
        public event SecurityChangedEventHandler SecurityChanged { add { } remove { } }
        public event StatusChangedEventHandler StatusChanged { add { } remove { } }
    }

    // What INode asks of every node here; the members no caller needs do nothing.
    public abstract class Node : INode
    {
        public INode AppendChild(INode child) { throw new NotSupportedException(); }
        public void AttachEventHandler(string eventName, Delegate handler) { }
        public void AttachEventHandler(string eventName, EventHandler handler) { }
        public void DetachEventHandler(string eventName, Delegate handler) { }
        public void DetachEventHandler(string eventName, EventHandler handler) { }
        public void FireEvent(string eventName) { }
        public INode InsertBefore(INode newChild, INode refChild) { throw new NotSupportedException(); }
        public INode RemoveChild(INode child) { throw new NotSupportedException(); }
        public INode ReplaceChild(INode newChild, INode oldChild) { throw new NotSupportedException(); }
        public IntPtr AccessibleObject { get { return IntPtr.Zero; } }
        public IAttributeCollection Attributes { get { throw new NotSupportedException(); } }
        public INodeList ChildNodes { get { throw new NotSupportedException(); } }
        /// <summary>
        /// In this stub nodes are not linked to each other. FirstChild, LastChild, Next, Parent and
        /// Previous return null and ChildNodes throws, whereas a DOM walks the tree through them.
        /// </summary>
        public INode FirstChild { get { return null; } }
        public INode LastChild { get { return null; } }
        public abstract string LocalName { get; }
        public INode Next { get { return null; } }
        public abstract IDocument Owner { get; }
        public INode Parent { get { return null; } }
        public INode Previous { get { return null; } }
        public abstract NodeType Type { get; }
        public string Value { get { return null; } set { } }
        public event NodeEventHandler Click { add { } remove { } }
        public event NodeEventHandler DoubleClick { add { } remove { } }
        public event NodeEventHandler KeyDown { add { } remove { } }
        public event NodeEventHandler KeyPress { add { } remove { } }
        public event NodeEventHandler KeyUp { add { } remove { } }
        public event NodeEventHandler MouseDown { add { } remove { } }
        public event NodeEventHandler MouseEnter { add { } remove { } }
        public event NodeEventHandler MouseLeave { add { } remove { } }
        public event NodeEventHandler MouseMove { add { } remove { } }
        public event NodeEventHandler MouseOver { add { } remove { } }
        public event NodeEventHandler MouseUp { add { } remove { } }
        public event NodeEventHandler OnBlur { add { } remove { } }
        public event NodeEventHandler OnFocus { add { } remove { } }
    }

    public class Document : Node, IDocument
    {
        private static readonly Regex TagPattern = new Regex("<(/?)([a-zA-Z][a-zA-Z0-9]*)((?:[^>\"']|\"[^\"]*\"|'[^']*')*)>");
        private static readonly Regex AttributePattern = new Regex("([a-zA-Z_:][-a-zA-Z0-9_:.]*)(?:\\s*=\\s*(?:\"([^\"]*)\"|'([^']*)'|([^\\s>]+)))?");
        private static readonly string[] VoidTags = { "input", "br", "img", "hr", "meta", "link", "param", "col" };

        private readonly WebBrowser browser;
        internal readonly string Html;
        private readonly List<Element> elements = new List<Element>();
        private readonly Element root;

        public Document(WebBrowser browser, string html)
        {
            this.browser = browser;
            this.Html = html ?? "";
            this.root = new Element(this, "html", 0, this.Html.Length, new List<KeyValuePair<string, string>>());
            // The tags are read in order; a closing tag ends the nearest open element of its name.
            List<Element> open = new List<Element>();
            foreach (Match m in TagPattern.Matches(this.Html))
            {
                string tag = m.Groups[2].Value.ToLowerInvariant();
                if (m.Groups[1].Value == "/")
                {
                    int i = open.FindLastIndex(e => e.Tag == tag);
                    if (i >= 0)
                    {
                        open[i].End = m.Index + m.Length;
                        open.RemoveRange(i, open.Count - i);
                    }
                    continue;
                }
                List<KeyValuePair<string, string>> attributes = new List<KeyValuePair<string, string>>();
                foreach (Match a in AttributePattern.Matches(m.Groups[3].Value.TrimEnd('/')))
                {
                    string value = a.Groups[2].Success ? a.Groups[2].Value : a.Groups[3].Success ? a.Groups[3].Value : a.Groups[4].Value;
                    attributes.Add(new KeyValuePair<string, string>(a.Groups[1].Value.ToLowerInvariant(), WebUtility.HtmlDecode(value)));
                }
                Element element = new Element(this, tag, m.Index, this.Html.Length, attributes);
                this.elements.Add(element);
                if (Array.IndexOf(VoidTags, tag) >= 0 || m.Groups[3].Value.EndsWith("/"))
                {
                    element.End = m.Index + m.Length;
                }
                else
                {
                    open.Add(element);
                }
            }
        }

        // The page's text as a reader sees it: no head, no tags, one line a row or paragraph.
        internal string Text
        {
            get
            {
                string text = Regex.Replace(this.Html, "<head[^>]*>.*?</head[^>]*>", "", RegexOptions.Singleline | RegexOptions.IgnoreCase);
                text = Regex.Replace(text, "<(br|/tr|/td|/p|hr|/h[1-6]|/li|/div)[^>]*>", "\n", RegexOptions.IgnoreCase);
                text = Regex.Replace(text, "<[^>]*>", "");
                text = Regex.Replace(WebUtility.HtmlDecode(text), "[ \t\u00a0]+", " ");
                return Regex.Replace(text.Trim(), "\\s*\n\\s*", "\r\n");
            }
        }

        internal WebBrowser Browser { get { return this.browser; } }

        internal IElementCollection Select(Element within, string tag)
        {
            ElementCollection result = new ElementCollection();
            foreach (Element e in this.elements)
            {
                // An element counts as inside another when its start tag lies between that
                // element's start and end offsets. A tag that is never closed ends at the end of
                // the page, so in this stub it contains every later element.
                if ((within == this.root || (e.Start > within.Start && e.Start < within.End)) && (tag == null || e.Tag == tag.ToLowerInvariant()))
                {
                    result.Add(e);
                }
            }
            return result;
        }

        public IElementCollection GetElementsByTagName(string id) { return this.Select(this.root, id); }
        public IElementCollection Forms { get { return this.Select(this.root, "form"); } }
        public IElementCollection Images { get { return this.Select(this.root, "img"); } }
        public IElementCollection Links { get { return this.Select(this.root, "a"); } }
        public IElementCollection Anchors { get { return this.Select(this.root, "a"); } }
        public IElementCollection Applets { get { return this.Select(this.root, "applet"); } }
        public IElement DocumentElement { get { return this.root; } }
        public IElement Body { get { IElementCollection b = this.Select(this.root, "body"); return b.Count > 0 ? b[0] : null; } }

        public IElement GetElementById(string id)
        {
            foreach (Element e in this.elements)
            {
                if (e.GetAttribute("id") == id)
                {
                    return e;
                }
            }
            return null;
        }

        public string Title
        {
            get { Match m = Regex.Match(this.Html, "<title[^>]*>(.*?)</title>", RegexOptions.Singleline | RegexOptions.IgnoreCase); return m.Success ? WebUtility.HtmlDecode(m.Groups[1].Value) : ""; }
            // The setter is ignored in this stub, so setting the title leaves the page and the
            // returned title unchanged.
            set { }
        }

        public void Write(string text) { this.browser.LoadPage(text); }
        public IAttribute CreateAttribute(string name) { throw new NotSupportedException(); }
        public IElement CreateElement(string tagName) { throw new NotSupportedException(); }
        public IElement GetElement(int x, int y) { return null; }
        public string InvokeScript(string script) { return ""; }
        public IElement Active { get { return null; } }
        public string ActiveLinkColor { get; set; }
        public string BackColor { get; set; }
        public string Background { get; set; }
        /// <summary>
        /// This stub always reports utf-8 and ignores writes, and Render(byte[]) always decodes the
        /// bytes as UTF-8.
        /// </summary>
        public string Charset { get { return "utf-8"; } set { } }
        public string Cookie { get; set; }
        public IDocumentType DocType { get { return null; } }
        public string Domain { get { return ""; } }
        public string ForeColor { get; set; }
        public IDOMImplementation Implementation { get { throw new NotSupportedException(); } }
        public string LinkColor { get; set; }
        public IStylesheetList Stylesheets { get { throw new NotSupportedException(); } }
        public string Url { get { return "about:blank"; } }
        public string VisitedLinkColor { get; set; }
        public IWindow Window { get { return null; } }
        public override string LocalName { get { return "#document"; } }
        public override IDocument Owner { get { return this; } }
        public override NodeType Type { get { return NodeType.Document; } }
        public event EventHandler LoadStopped { add { } remove { } }
    }

    public class Element : Node, IElement
    {
        private static readonly string[] BooleanAttributes = { "checked", "disabled", "selected", "readonly" };

        private readonly Document document;
        internal readonly string Tag;
        internal readonly int Start;
        internal int End;
        private readonly List<KeyValuePair<string, string>> attributes;

        internal Element(Document document, string tag, int start, int end, List<KeyValuePair<string, string>> attributes)
        {
            this.document = document;
            this.Tag = tag;
            this.Start = start;
            this.End = end;
            this.attributes = attributes;
        }

        private int IndexOf(string name)
        {
            return this.attributes.FindIndex(a => a.Key == name.ToLowerInvariant());
        }

        public bool HasAttribute(string name)
        {
            return this.IndexOf(name) >= 0;
        }

        // As the browser's DOM does, a boolean attribute reads "True" or "False".
        public string GetAttribute(string name)
        {
            int i = this.IndexOf(name);
            if (Array.IndexOf(BooleanAttributes, name.ToLowerInvariant()) >= 0)
            {
                return (i >= 0).ToString();
            }
            return i >= 0 ? this.attributes[i].Value : "";
        }

        // Checking a radio button unchecks the others of its group, as a click does.
        public void SetAttribute(string name, string value)
        {
            name = name.ToLowerInvariant();
            int i = this.IndexOf(name);
            if (Array.IndexOf(BooleanAttributes, name) >= 0 && !(value == "" || value.Equals("true", StringComparison.OrdinalIgnoreCase) || value == name))
            {
                if (i >= 0)
                {
                    this.attributes.RemoveAt(i);
                }
                return;
            }
            if (name == "checked" && this.GetAttribute("type").Equals("radio", StringComparison.OrdinalIgnoreCase))
            {
                foreach (Element e in this.document.GetElementsByTagName("input"))
                {
                    if (e != this && e.HasAttribute("name") && e.GetAttribute("name") == this.GetAttribute("name"))
                    {
                        e.SetAttribute("checked", "False");
                    }
                }
            }
            if (i >= 0)
            {
                this.attributes[i] = new KeyValuePair<string, string>(name, value);
            }
            else
            {
                this.attributes.Add(new KeyValuePair<string, string>(name, value));
            }
        }

        public IElementCollection GetElementsByTagName(string id) { return this.document.Select(this, id); }
        public IElementCollection All { get { return this.document.Select(this, null); } }
        public string TagName { get { return this.Tag.ToUpperInvariant(); } }

        public string OuterHTML
        {
            get { return this.document.Html.Substring(this.Start, this.End - this.Start); }
            // In this stub, setting OuterHTML reloads the whole page with the value, whereas a DOM
            // replaces only this element.
            set { this.document.Browser.LoadPage(value); }
        }

        public string InnerHTML
        {
            get { string outer = this.OuterHTML; int open = outer.IndexOf('>') + 1; int close = outer.LastIndexOf("</", StringComparison.Ordinal); return close >= open ? outer.Substring(open, close - open) : ""; }
            // Setting InnerHTML or InnerText throws in this stub, where a DOM would replace the
            // element's content.
            set { throw new NotSupportedException(); }
        }

        public string InnerText
        {
            get { return WebUtility.HtmlDecode(Regex.Replace(this.InnerHTML, "<[^>]*>", "")); }
            set { throw new NotSupportedException(); }
        }

        public string OuterText { get { return this.InnerText; } set { throw new NotSupportedException(); } }
        public IElement AppendChild(IElement child) { throw new NotSupportedException(); }
        public void Blur() { }
        public void Focus() { }
        public void ScrollIntoView(bool alignWithTop) { }
        public IElementCollection Children { get { throw new NotSupportedException(); } }
        /// <summary>
        /// No layout exists in this stub, so every client, offset and scroll size reads 0.
        /// </summary>
        public int ClientHeight { get { return 0; } }
        public int ClientWidth { get { return 0; } }
        public System.IO.Stream ContentStream { get { return null; } }
        public bool Disabled { get { return this.HasAttribute("disabled"); } set { this.SetAttribute("disabled", value.ToString()); } }
        public int OffsetHeight { get { return 0; } }
        public int OffsetLeft { get { return 0; } }
        public IElement OffsetParent { get { return null; } }
        public int OffsetTop { get { return 0; } }
        public int OffsetWidth { get { return 0; } }
        public int ScrollHeight { get { return 0; } }
        public int ScrollLeft { get; set; }
        public int ScrollTop { get; set; }
        public int ScrollWidth { get { return 0; } }
        public string Style { get { return this.GetAttribute("style"); } set { this.SetAttribute("style", value); } }
        public int TabIndex { get; set; }
        public override string LocalName { get { return this.Tag; } }
        public override IDocument Owner { get { return this.document; } }
        public override NodeType Type { get { return NodeType.Element; } }
    }

    public class ElementCollection : ArrayList, IElementCollection
    {
        IElement IElementCollection.this[int index]
        {
            get { return (IElement) base[index]; }
            set { base[index] = value; }
        }

        INode INodeList.this[int index]
        {
            get { return (INode) base[index]; }
            set { base[index] = value; }
        }
    }
}
