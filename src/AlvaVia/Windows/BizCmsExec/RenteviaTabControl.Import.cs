/*
 * Imports Office documents into the tab control: Word or Excel automation converts them to HTML,
 * and the result is loaded into browsers bound to new tabs. WordExplore splits the converted
 * document into one HTML file per page and opens each in its own tab. ExcelExplore opens the whole
 * workbook in one tab. In both, the DocumentCompleted handlers finish the content after navigation
 * completes, so these methods return before the tabs are filled.
 */
namespace AlvaVia.Windows.BizCmsExec
{
    using System.IO;
    using System.Text;
    using System.Text.RegularExpressions;

    public partial class RenteviaTabControl
    {
        /// <summary>
        /// Imports a Word file with paging: Word saves it as filtered HTML, the body is cut at its
        /// page breaks, and each page is loaded into a new tab, its images uploaded as
        /// WordExploreByNoPaging does them.
        /// </summary>
        private void WordExplore(string FileName, string SavePath)
        {
            Microsoft.Office.Interop.Word.Application app = new Microsoft.Office.Interop.Word.ApplicationClass();
            object sourceFile = FileName;
            // The converted file is written into SavePath, as are the per-page files below.
            object htmlFile = SavePath + @"\PagingDoc.html";
            object saveFormat = Microsoft.Office.Interop.Word.WdSaveFormat.wdFormatFilteredHTML;
            object missing = System.Reflection.Missing.Value;
            object noEncodingDialog = true;
            // Opened read-only and without the encoding prompt, so the automation does not stop on
            // a dialog.
            object readOnly = true;
            Microsoft.Office.Interop.Word.Document document = app.Documents.Open(ref sourceFile, ref missing, ref readOnly, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref noEncodingDialog, ref missing);
            ((Microsoft.Office.Interop.Word._Document)document).Activate();
            ((Microsoft.Office.Interop.Word._Document)document).SaveAs(ref htmlFile, ref saveFormat, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing);
            ((Microsoft.Office.Interop.Word._Document)document).Close(ref missing, ref missing, ref missing);
            ((Microsoft.Office.Interop.Word._Application)app).Quit(ref missing, ref missing, ref missing);

            string html = File.ReadAllText(htmlFile.ToString(), Encoding.UTF8);
            // Singleline lets . cross line breaks, and the greedy group runs to the last </body>;
            // when there is no body tag, the whole file is split instead.
            Match body = Regex.Match(html, "<body[^>]*>(.*)</body>", RegexOptions.Singleline | RegexOptions.IgnoreCase);
            // A page break appears as a br tag with page-break-before:always in its attributes;
            // splitting on it drops the breaks, so two breaks give three pages.
            string[] pages = Regex.Split(body.Success ? body.Groups[1].Value : html, "<br[^>]*page-break-before:\\s*always[^>]*>", RegexOptions.IgnoreCase);
            for (int i = 0; i < pages.Length; i++)
            {
                // Files are numbered from 1 (Page1.html, Page2.html and so on), and files with the
                // same names are overwritten.
                string pageFile = string.Format(@"{0}\Page{1}.html", SavePath, i + 1);
                File.WriteAllText(pageFile, "<html><body>" + pages[i] + "</body></html>", Encoding.UTF8);
                System.Windows.Forms.WebBrowser browser = new System.Windows.Forms.WebBrowser();
                // The browser's Tag carries the tab just created for it, which links each browser
                // to its own page.
                browser.Tag = AddTabPage();
                browser.DocumentCompleted += new System.Windows.Forms.WebBrowserDocumentCompletedEventHandler(webBrowser1_DocumentCompleted);
                browser.Navigate(pageFile);
            }
            // Hidden once every navigation has started, which can be before any page has finished
            // loading.
            toolStripProgressBar1.Visible = false;
        }

        /// <summary>
        /// Imports an Excel workbook: Excel saves it as HTML, which is loaded into a new tab through
        /// webBrowser3_DocumentCompleted (images uploaded, tables given borders).
        /// </summary>
        private void ExcelExplore(string FileName, string SavePath)
        {
            Microsoft.Office.Interop.Excel.Application app = new Microsoft.Office.Interop.Excel.ApplicationClass();
            Microsoft.Office.Interop.Excel.Workbook book = app.Workbooks.Open(FileName);
            string htmlFile = SavePath + @"\Excel.html";
            book.SaveAs(htmlFile, Microsoft.Office.Interop.Excel.XlFileFormat.xlHtml);
            // false closes the workbook without saving changes to the source; Excel is then quit.
            book.Close(false);
            app.Quit();
            System.Windows.Forms.WebBrowser browser = new System.Windows.Forms.WebBrowser();
            browser.Tag = AddTabPage();
            browser.DocumentCompleted += new System.Windows.Forms.WebBrowserDocumentCompletedEventHandler(webBrowser3_DocumentCompleted);
            browser.Navigate(htmlFile);
            toolStripProgressBar1.Visible = false;
        }
    }
}
