/*
 * Exercises the CMS screen of BizCmsExec on the stored model CMS-SITE, the page editor control and
 * the FTP transport. A static constructor starts one FTP server for the whole class, rooted at
 * FtpRoot, so uploads are checked by reading that folder directly, while the instance constructor
 * resets the database for each test. Screen tests open the form, focus channels by key, press its
 * menu items and fill the FormContainer dialog, then compare the tree as "name<parent" strings and
 * the tables through Scalar.
 */
using System;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using AlvaVia.DataView;
using AlvaVia.Windows.BizCmsExec;
using AlvaVia.Windows.FormRun;
using AlvaVia.Windows.WinControl;
using DevExpress.XtraGrid;
using DevExpress.XtraTab;
using DevExpress.XtraTreeList;
using Xunit;

namespace Tests
{
    /// <summary>The CMS screen over the stored model CMS-SITE; uploads go to an FTP server on loopback.</summary>
    public class CmsTests
    {
        static readonly string FtpRoot = Path.Combine(Path.GetTempPath(), "cms-ftp");

        static CmsTests()
        {
            // The folder is emptied once per test run, so the count of upload images later sees
            // only files written in this run.
            if (Directory.Exists(FtpRoot)) Directory.Delete(FtpRoot, true);
            Directory.CreateDirectory(FtpRoot);
            // The server ends with the test run, at the latest after ten minutes.
            Process ftp = Process.Start(new ProcessStartInfo("/usr/bin/timeout", "600 /usr/bin/python3 -m pyftpdlib -i 127.0.0.1 -p 2121 -u cms -P cms -w -d " + FtpRoot) { UseShellExecute = false, RedirectStandardError = true });
            AppDomain.CurrentDomain.ProcessExit += delegate { if (!ftp.HasExited) ftp.Kill(); };
            System.Threading.Thread.Sleep(1500);
        }

        public CmsTests()
        {
            Db.Reset();
        }

        static frmCmsMain Open()
        {
            // Waits until the channel tree has nodes, which is why the empty-tree case opens the
            // form without this helper.
            frmCmsMain f = (frmCmsMain)Ui.Open("BizCmsExec", "CmsSite", "CmsConfig=CMS-SITE;ShowContent=0");
            Ui.WaitFor(() => Tree(f).AllNodesCount > 0 ? f : null);
            return f;
        }

        static TreeList Tree(frmCmsMain f) { return Ui.Field<TreeList>(f, "treeList1"); }

        static string[] Channels(frmCmsMain f)
        {
            // Each live row becomes "CHANNEL_NAME<PARENT_ID", e.g. "公司新闻<1" for a channel under
            // channel 1 and "首页<-1" for a top-level one; rows marked Deleted stay in the DataTable
            // until accepted and are skipped.
            return Ui.Run(() => ((DataTable)Tree(f).DataSource).Rows.Cast<DataRow>().Where(r => r.RowState != DataRowState.Deleted)
                .Select(r => r["CHANNEL_NAME"] + "<" + r["PARENT_ID"]).ToArray());
        }

        /// <summary>
        /// FindNodeByKeyID finds the node by its key field value, so the number is a CHANNEL_ID,
        /// not a position.
        /// </summary>
        static void Focus(frmCmsMain f, int channel) { Ui.Run(() => Tree(f).SetFocusedNode(Tree(f).FindNodeByKeyID(channel))); }

        static DataGridView Rows(ucPublicList list) { return Ui.GridRows(list.ucECAViewGrid1); }

        static string Scalar(string sql) { return Convert.ToString(Db.Scalar(sql)); }

        static void Fill(string field, string value)
        {
            FormContainer dlg = Ui.Dialog<FormContainer>();
            // Sets Text on the first control of that name anywhere in the dialog, whatever its
            // type.
            Ui.Run(() => dlg.Controls.Find(field, true)[0].Text = value);
            Ui.Post(() => ((Button)dlg.Controls.Find("btnSave", true)[0]).PerformClick());
            Ui.WaitFor(() => dlg.Visible ? null : dlg);
        }

        [Fact]
        public void ChannelTree_ContentFollowsTheChannel_PagesFollowTheContent()
        {
            frmCmsMain f = Open();
            Assert.Equal(new[] { "首页<-1", "公司新闻<1", "行业动态<1" }, Channels(f));
            ucPublicList contents = Ui.Field<ucPublicList>(f, "ucMainPublicList");
            Focus(f, 2);
            Ui.WaitFor(() => Rows(contents).Rows.Count == 2 ? contents : null);
            // btnRelate shows the pages of the current content in the first tab: two for the first
            // content, none once the current cell moves to the second row.
            Ui.Run(() => ((ToolStrip)contents.Controls.OfType<ToolStrip>().Single()).Items["btnRelate"].PerformClick());
            ucPublicList pages = Ui.Run(() => (ucPublicList)Ui.Field<XtraTabControl>(f, "tabMain").TabPages[0].Controls[0]);
            Ui.WaitFor(() => Rows(pages).Rows.Count == 2 ? pages : null);
            Ui.Run(() => Rows(contents).CurrentCell = Rows(contents).Rows[1].Cells[0]);
            Ui.WaitFor(() => Rows(pages).Rows.Count == 0 ? pages : null);

            // A model without child views has no tab for the pages: relating only opens the lower panel.
            Db.Execute("delete from SYS_BIZVIEW where GUID='BV-PAGE'");
            f = Open();
            contents = Ui.Field<ucPublicList>(f, "ucMainPublicList");
            Focus(f, 2);
            Ui.WaitFor(() => Rows(contents).Rows.Count == 2 ? contents : null);
            Ui.Run(() => ((ToolStrip)contents.Controls.OfType<ToolStrip>().Single()).Items["btnRelate"].PerformClick());
            Assert.False(Ui.Run(() => Ui.Field<SplitContainer>(f, "splitContainer2").Panel2Collapsed));
        }

        [Fact]
        public void UserWithoutRights_SeesOnlyThePurviewChannels()
        {
            // With only these three codes for user 1 on BV-CHANNEL, the tree keeps 首页 and 公司新闻 and
            // leaves out 行业动态.
            Db.Execute("insert into SYS_PERMISSION values (1, 'CmsSite', 'BV-CHANNEL', '702'), (1, 'CmsSite', 'BV-CHANNEL', '704'), (1, 'CmsSite', 'BV-CHANNEL', '706')");
            Assert.Equal(new[] { "首页<-1", "公司新闻<1" }, Channels(Open()));
        }

        [Fact]
        public void Channels_AddAddSubEditViewDelete()
        {
            frmCmsMain f = Open();
            // The tree focuses its first channel on opening; the channel added beside it can be selected.
            Ui.Click(f, "ToolStripMenuItemAdd");
            Fill("CHANNEL_NAME", "科技新闻");
            // Added beside the focused top channel, the new one also gets PARENT_ID -1; it is then
            // focused as channel 4.
            Assert.Equal("-1", Scalar("select PARENT_ID from CMS_CHANNEL where CHANNEL_NAME='科技新闻'"));
            Assert.Contains("科技新闻<-1", Channels(f));
            Focus(f, 4);
            Assert.True(Ui.Run(() => Ui.Field<ucPublicList>(f, "ucMainPublicList").Enabled));

            Focus(f, 2);
            Ui.Click(f, "ToolStripMenuItemEdit");
            Fill("CHANNEL_NAME", "集团新闻");
            Assert.Equal("集团新闻", Scalar("select CHANNEL_NAME from CMS_CHANNEL where CHANNEL_ID=2"));
            Ui.Until(() => Channels(f).Contains("集团新闻<1"));

            Ui.Click(f, "toolBtnAddSub");
            Fill("CHANNEL_NAME", "厂区新闻");
            Assert.Equal("2", Scalar("select PARENT_ID from CMS_CHANNEL where CHANNEL_NAME='厂区新闻'"));
            Ui.Until(() => Channels(f).Contains("厂区新闻<2"));

            Ui.Click(f, "ToolStripMenuItemView");
            FormContainer view = Ui.Dialog<FormContainer>();
            Assert.False(Ui.Run(() => view.Controls.Find("btnSave", true)[0].Visible));
            Ui.Run(() => view.Close());

            // A channel that still holds contents cannot be deleted: it stays, and the next delete works.
            Db.Execute("alter table CMS_CONTENT add foreign key (channelid) references CMS_CHANNEL (CHANNEL_ID)");
            Focus(f, 3);
            Ui.Click(f, "ToolStripMenuItemDelete");
            Assert.Equal("确定要删除当前被选中的[栏目]数据吗?", Ui.Answer(DialogResult.Yes));
            Assert.StartsWith("删除数据出错！原因：", Ui.Answer());
            Assert.Contains("行业动态<1", Channels(f));
            Db.Execute("delete from CMS_CONTENT where channelid=3");
            Focus(f, 3);
            Ui.Click(f, "ToolStripMenuItemDelete");
            Assert.Equal("确定要删除当前被选中的[栏目]数据吗?", Ui.Answer(DialogResult.Yes));
            Ui.Until(() => !Channels(f).Contains("行业动态<1"));
            Assert.Equal("0", Scalar("select count(*) from CMS_CHANNEL where CHANNEL_ID=3"));
            // Opened again, the channels come in key order, the edited one in its place.
            Assert.Equal(new[] { "首页<-1", "集团新闻<1", "科技新闻<-1", "厂区新闻<2" }, Channels(Open()));

            // In an empty tree the first channel is added at the top level.
            Db.Execute("delete from CMS_CONTENT; delete from CMS_CHANNEL");
            // Opened without Open, whose wait needs at least one node in the tree.
            f = (frmCmsMain)Ui.Open("BizCmsExec", "CmsSite", "CmsConfig=CMS-SITE;ShowContent=0");
            Ui.Click(f, "ToolStripMenuItemAdd");
            Fill("CHANNEL_NAME", "首页");
            Ui.Until(() => Channels(f).SequenceEqual(new[] { "首页<-1" }));
        }

        /// <summary>The colour in the middle of the uploaded image that a page shows.</summary>
        static Color Shown(RenteviaTabControl editor, int page)
        {
            string src = Regex.Match(Ui.Run(() => editor.GetPageHtmlControl(page).InnerHtml), "src=\"http://127.0.0.1:2180/([^\"]+)\"").Groups[1].Value;
            using (Bitmap image = new Bitmap(Path.Combine(FtpRoot, src)))
                return image.GetPixel(image.Width / 2, image.Height / 2);
        }

        /// <summary>
        /// The page editor over a content's pages, as a screen would create it: new and delete
        /// page, a PDF imported as one image page per PDF page, the pages saved, a preview uploaded.
        /// </summary>
        [Fact]
        public void PageEditor_NewDeleteImportPdfSavePreview()
        {
            Directory.CreateDirectory(Path.Combine(Application.StartupPath, "Config", "temp"));
            string gs = Path.Combine(Application.StartupPath, "gsdll32.dll");
            // gsdll32.dll is linked into the application folder from the test output folder with
            // ln -sf when it is not already there.
            if (!File.Exists(gs)) Process.Start("ln", "-sf " + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "gsdll32.dll") + " " + gs).WaitForExit();
            string pdf = Path.Combine(Path.GetTempPath(), "cms-import.pdf");
            using (FileStream stream = new FileStream(pdf, FileMode.Create))
            {
                // A red page and a blue one.
                iTextSharp.text.Document document = new iTextSharp.text.Document(new iTextSharp.text.Rectangle(200, 200) { BackgroundColor = new iTextSharp.text.BaseColor(255, 0, 0) });
                iTextSharp.text.pdf.PdfWriter.GetInstance(document, stream);
                document.Open();
                document.Add(new iTextSharp.text.Paragraph("page 1"));
                // In iText a new page size takes effect at the next page, so the blue size set
                // here applies to the page begun by NewPage.
                document.SetPageSize(new iTextSharp.text.Rectangle(200, 200) { BackgroundColor = new iTextSharp.text.BaseColor(0, 0, 255) });
                document.NewPage();
                document.Add(new iTextSharp.text.Paragraph("page 2"));
                document.Close();
            }
            string ppt = Path.Combine(Path.GetTempPath(), "cms-import.ppt");
            File.WriteAllText(ppt, "slides");
            Form host = null;
            RenteviaTabControl editor = Ui.Run(() =>
            {
                // Built on the UI thread from the CMS-PAGE data view filtered to content 1, with
                // port 2180 as the base URL of page links and /upload as the server folder; Trans
                // is the FTP transport on port 2121.
                AlvaViaDataView pages = new AlvaViaDataView("CMS-PAGE") { Filter = "contentid=1" };
                pages.OpenDataView();
                RenteviaTabControl control = new RenteviaTabControl(true, pages, "http://127.0.0.1:2180") { Dock = DockStyle.Fill, PRelationValue = 1, ServerPath = "/upload" };
                control.Trans = new CmsTransport("127.0.0.1", "2121", "cms", "cms");
                host = new Form { Text = "页面编辑", ClientSize = new System.Drawing.Size(600, 400) };
                host.Controls.Add(control);
                host.Show();
                return control;
            });
            try
            {
                Assert.Equal(2, Ui.Run(() => editor.TabPageCount));
                Ui.Run(() => Ui.Field<ToolStripItem>(editor, "btnCreatePage").PerformClick());
                Ui.Run(() => Ui.Field<ToolStripItem>(editor, "btnDeletePage").PerformClick());
                Assert.Equal(2, Ui.Run(() => editor.TabPageCount));

                Ui.Post(() => Ui.Field<ToolStripItem>(editor, "btnExport").PerformClick());
                Ui.ChooseFile(pdf);
                // Each PDF page becomes one new tab, so the two pages take the count from 2 to 4,
                // and tabs 2 and 3 are the imported ones.
                Ui.Until(() => editor.TabPageCount == 4);
                Color first = Shown(editor, 2), second = Shown(editor, 3);
                Assert.True(first.R > 200 && first.B < 60, first.ToString());
                Assert.True(second.B > 200 && second.R < 60, second.ToString());

                Ui.Post(() => Ui.Field<ToolStripItem>(editor, "btnExport").PerformClick());
                Ui.ChooseFile(ppt);
                Ui.Until(() => editor.TabPageCount == 5);
                Assert.Equal(3, Directory.GetFiles(Path.Combine(FtpRoot, "upload"), "*.jpg").Length);

                // A failed save is shown and gives no file name; the pages stay changed for the next save.
                Db.Execute("alter table CMS_PAGE add constraint shortname check (length(filename) < 6) not valid");
                string saved = "";
                Ui.Post(() => saved = editor.SavePageSource("/news/{@UID}.shtml", "9"));
                Assert.Contains("shortname", Ui.Answer());
                Assert.Null(saved);
                Db.Execute("alter table CMS_PAGE drop constraint shortname");
                Assert.Equal("/news/9.shtml", Ui.Run(() => editor.SavePageSource("/news/{@UID}.shtml", "9")));
                // {@UID} becomes "9": the first page gets "/news/9.shtml" and the others, in
                // PAGE_ID order, get _2 to _5 before the extension.
                Assert.Equal("/news/9.shtml,/news/9_2.shtml,/news/9_3.shtml,/news/9_4.shtml,/news/9_5.shtml", Scalar("select string_agg(filename, ',' order by PAGE_ID) from CMS_PAGE where contentid=1"));

                Ui.Post(() => Ui.Field<ToolStripItem>(editor, "btnPre").PerformClick());
                frmBrowser preview = Ui.Dialog<frmBrowser>();
                // Preview uploads Pref.shtml to the FTP root and opens it at the base URL with a
                // temp query.
                Assert.StartsWith("http://127.0.0.1:2180/Pref.shtml?temp=", Ui.Run(() => Ui.Field<AxSHDocVw.AxWebBrowser>(preview, "axWebBrowser1").LocationURL));
                Assert.True(File.Exists(Path.Combine(FtpRoot, "Pref.shtml")));
                Ui.Run(() => preview.Close());
            }
            finally
            {
                // Closed in finally so a failed assertion leaves no editor window open for the
                // next test.
                Ui.Run(() => host.Close());
            }
        }

        [Fact]
        public void Upload_CreatesTheFoldersOnTheServer()
        {
            string local = Path.Combine(Path.GetTempPath(), "cms-page.shtml");
            File.WriteAllText(local, "<p>页面</p>");
            // The upload is expected to make the folders news and 2026 itself; the file is read
            // back under FtpRoot with its text unchanged.
            new CmsTransport("127.0.0.1", "2121", "cms", "cms").upLoad(local, "/news/2026/page.shtml");
            Assert.Equal("<p>页面</p>", File.ReadAllText(Path.Combine(FtpRoot, "news", "2026", "page.shtml")));
        }
    }
}
