// Stand-in for the Office interop assemblies. Word, Excel and PowerPoint are host programs and are
// not here: these classes open the given file and write what the calling code reads next (the
// file's text as HTML, its lines as an HTML table, and for any presentation one blank JPEG, as
// if it held one slide).
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;

namespace Microsoft.Office.Core
{
    public enum MsoTriState { msoFalse = 0, msoCTrue = 1 }
}

namespace Microsoft.Office.Interop.Word
{
    public enum WdSaveFormat { wdFormatFilteredHTML = 10 }

    public interface _Application { void Quit(ref object saveChanges, ref object originalFormat, ref object routeDocument); }
    public interface Application : _Application { Documents Documents { get; } }

    public interface _Document
    {
        void Activate();
        void SaveAs(ref object fileName, ref object fileFormat, ref object a3, ref object a4, ref object a5, ref object a6, ref object a7, ref object a8,
            ref object a9, ref object a10, ref object a11, ref object a12, ref object a13, ref object a14, ref object a15, ref object a16);
        void Close(ref object saveChanges, ref object originalFormat, ref object routeDocument);
    }
    public interface Document : _Document { }

    public class ApplicationClass : Application
    {
        private readonly Documents _Documents = new Documents();
        public Documents Documents { get { return _Documents; } }
        public void Quit(ref object saveChanges, ref object originalFormat, ref object routeDocument) { }
    }

    public class Documents
    {
        public Document Open(ref object fileName, ref object a2, ref object readOnly, ref object a4, ref object a5, ref object a6, ref object a7, ref object a8,
            ref object a9, ref object a10, ref object a11, ref object a12, ref object a13, ref object a14, ref object noEncodingDialog, ref object a16)
        {
            return new DocumentClass(Convert.ToString(fileName));
        }
    }

    /// <summary>A document: its text, saved as HTML with one paragraph per line.</summary>
    public class DocumentClass : Document
    {
        private readonly string _Text;
        internal DocumentClass(string fileName) { _Text = File.ReadAllText(fileName, Encoding.UTF8); }
        public void Activate() { }
        public void SaveAs(ref object fileName, ref object fileFormat, ref object a3, ref object a4, ref object a5, ref object a6, ref object a7, ref object a8,
            ref object a9, ref object a10, ref object a11, ref object a12, ref object a13, ref object a14, ref object a15, ref object a16)
        {
            string body = string.Join("", _Text.Replace("\r", "").Split('\n').Select(l => l == "\f" ? "<br clear=all style='page-break-before:always'>" : "<p>" + WebUtility.HtmlEncode(l) + "</p>"));
            File.WriteAllText(Convert.ToString(fileName), "<html><body>" + body.Replace("\f", "<br clear=all style='page-break-before:always'>") + "</body></html>", Encoding.UTF8);
        }
        public void Close(ref object saveChanges, ref object originalFormat, ref object routeDocument) { }
    }
}

namespace Microsoft.Office.Interop.Excel
{
    public enum XlFileFormat { xlHtml = 44 }

    public interface Application
    {
        int Hwnd { get; }
        Workbooks Workbooks { get; }
        void Quit();
    }

    public class ApplicationClass : Application
    {
        private readonly Workbooks _Workbooks = new Workbooks();
        public int Hwnd { get { return 0; } }
        public Workbooks Workbooks { get { return _Workbooks; } }
        public void Quit() { }
    }

    public class Workbooks
    {
        public Workbook Open(string fileName) { return new Workbook(fileName); }
    }

    /// <summary>A workbook: its lines as rows (cells split at tabs or commas), saved as an HTML table.</summary>
    public class Workbook
    {
        private readonly string[] _Lines;
        internal Workbook(string fileName) { _Lines = File.ReadAllLines(fileName, Encoding.UTF8); }
        public void SaveAs(string fileName, XlFileFormat format)
        {
            string rows = string.Join("", _Lines.Select(l => "<tr>" + string.Join("", l.Split('\t', ',').Select(c => "<td>" + WebUtility.HtmlEncode(c) + "</td>")) + "</tr>"));
            File.WriteAllText(fileName, "<html><head><style></style></head><body><table>" + rows + "</table></body></html>", Encoding.UTF8);
        }
        public void Close(bool saveChanges) { }
    }
}

namespace Microsoft.Office.Interop.PowerPoint
{
    using Microsoft.Office.Core;

    public enum PpSaveAsFileType { ppSaveAsJPG = 17 }

    public interface Application
    {
        Presentations Presentations { get; }
        void Quit();
    }

    public class ApplicationClass : Application
    {
        private readonly Presentations _Presentations = new Presentations();
        public Presentations Presentations { get { return _Presentations; } }
        public void Quit() { }
    }

    public class Presentations
    {
        public Presentation Open(string fileName, MsoTriState readOnly, MsoTriState untitled, MsoTriState withWindow) { return new Presentation(); }
    }

    public class Slides { public int Count { get { return 1; } } }

    /// <summary>
    /// Any presentation is taken as one slide; saved as JPEGs it writes a blank 幻灯片1.jpg into the
    /// folder, through a stream, since libgdiplus does not map the code's backslash paths.
    /// </summary>
    public class Presentation
    {
        private readonly Slides _Slides = new Slides();
        public Slides Slides { get { return _Slides; } }

        public void SaveAs(string fileName, PpSaveAsFileType type, MsoTriState embedFonts)
        {
            Directory.CreateDirectory(fileName);
            for (int i = 1; i <= Slides.Count; i++)
                using (Bitmap slide = new Bitmap(320, 240))
                using (FileStream stream = File.Create(Path.Combine(fileName, "幻灯片" + i + ".jpg")))
                    slide.Save(stream, ImageFormat.Jpeg);
        }

        public void Close() { }
    }
}
