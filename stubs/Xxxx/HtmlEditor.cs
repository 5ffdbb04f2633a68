// Stand-in for the outside HTML editor control (XXXX.Windows.Forms.HtmlEditor): it holds the
// page's body HTML and shows it as text; nothing is rendered.
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace XXXX.Windows.Forms.HtmlEditor
{
    public class HtmlEditorControl : UserControl
    {
        private readonly TextBox _Source = new TextBox { Dock = DockStyle.Fill, Multiline = true, ScrollBars = ScrollBars.Both };

        public HtmlEditorControl()
        {
            Controls.Add(_Source);
        }

        public string BaseUrl { get; set; }

        /// <summary>The body's inner HTML.</summary>
        public string InnerHtml
        {
            get { return _Source.Text; }
            set { _Source.Text = value; }
        }

        public string BodyHtml
        {
            get { return InnerHtml; }
            set { InnerHtml = value; }
        }

        /// <summary>The whole editable document.</summary>
        public string DocumentHtml
        {
            get { return string.Format("<html><head><base href=\"{0}\"></head><body contentEditable=true>{1}</body></html>", BaseUrl, InnerHtml); }
        }

        public string InnerText
        {
            get { return Regex.Replace(InnerHtml, "<[^>]*>", string.Empty); }
        }

        public void InsertImage(string url)
        {
            InnerHtml += string.Format("<img src=\"{0}\">", url);
        }

        /// <summary>Takes the body of a local HTML file.</summary>
        public void NavigateToUrl(string url, bool wait)
        {
            Match body = Regex.Match(System.IO.File.ReadAllText(url), "<body[^>]*>(.*)</body>", RegexOptions.Singleline | RegexOptions.IgnoreCase);
            InnerHtml = body.Success ? body.Groups[1].Value : string.Empty;
        }
    }
}
