using System;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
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
            Directory.CreateDirectory(FtpRoot);
            Process ftp = Process.Start(new ProcessStartInfo("/usr/bin/python3", "-m pyftpdlib -i 127.0.0.1 -p 2121 -u cms -P cms -w -d " + FtpRoot) { UseShellExecute = false, RedirectStandardError = true });
            AppDomain.CurrentDomain.ProcessExit += delegate { ftp.Kill(); };
            System.Threading.Thread.Sleep(1500);
        }

        public CmsTests()
        {
            Db.Reset();
        }

        static frmCmsMain Open()
        {
            frmCmsMain f = (frmCmsMain)Ui.Open("BizCmsExec", "CmsSite", "CmsConfig=CMS-SITE;ShowContent=0");
            Ui.WaitFor(() => Tree(f).AllNodesCount > 0 ? f : null);
            return f;
        }

        static TreeList Tree(frmCmsMain f) { return Ui.Field<TreeList>(f, "treeList1"); }

        static string[] Channels(frmCmsMain f)
        {
            return Ui.Run(() => ((DataTable)Tree(f).DataSource).Rows.Cast<DataRow>().Where(r => r.RowState != DataRowState.Deleted)
                .Select(r => r["CHANNEL_NAME"] + "<" + r["PARENT_ID"]).ToArray());
        }

        static void Focus(frmCmsMain f, int channel) { Ui.Run(() => Tree(f).SetFocusedNode(Tree(f).FindNodeByKeyID(channel))); }

        static DataGridView Rows(ucPublicList list) { return Ui.Field<DataGridView>(Ui.Field<GridControl>(list.ucECAViewGrid1, "_Grid"), "Grid"); }

        static string Scalar(string sql) { return Convert.ToString(Db.Scalar(sql)); }

        static void Fill(string field, string value)
        {
            FormContainer dlg = Ui.Dialog<FormContainer>();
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
            Ui.Run(() => ((ToolStrip)contents.Controls.OfType<ToolStrip>().Single()).Items["btnRelate"].PerformClick());
            ucPublicList pages = Ui.Run(() => (ucPublicList)Ui.Field<XtraTabControl>(f, "tabMain").TabPages[0].Controls[0]);
            Ui.WaitFor(() => Rows(pages).Rows.Count == 2 ? pages : null);
            Ui.Run(() => Rows(contents).CurrentCell = Rows(contents).Rows[1].Cells[0]);
            Ui.WaitFor(() => Rows(pages).Rows.Count == 0 ? pages : null);
        }

        [Fact]
        public void UserWithoutRights_SeesOnlyThePurviewChannels()
        {
            Db.Execute("insert into SYS_PERMISSION values (1, 'CmsSite', 'BV-CHANNEL', '702'), (1, 'CmsSite', 'BV-CHANNEL', '704'), (1, 'CmsSite', 'BV-CHANNEL', '706')");
            Assert.Equal(new[] { "首页<-1", "公司新闻<1" }, Channels(Open()));
        }

        [Fact]
        public void Channels_AddAddSubEditViewDelete()
        {
            frmCmsMain f = Open();
            Focus(f, 2);
            Ui.Post(() => Ui.Call(f, "ToolStripMenuItemAdd_Click", null, EventArgs.Empty));
            Fill("CHANNEL_NAME", "科技新闻");
            Assert.Equal("1", Scalar("select PARENT_ID from CMS_CHANNEL where CHANNEL_NAME='科技新闻'"));
            Assert.Contains("科技新闻<1", Channels(f));

            Focus(f, 2);
            Ui.Post(() => Ui.Call(f, "ToolStripMenuItemEdit_Click", null, EventArgs.Empty));
            Fill("CHANNEL_NAME", "集团新闻");
            Assert.Equal("集团新闻", Scalar("select CHANNEL_NAME from CMS_CHANNEL where CHANNEL_ID=2"));
            Ui.Until(() => Channels(f).Contains("集团新闻<1"));

            Ui.Post(() => Ui.Call(f, "toolBtnAddSub_Click", null, EventArgs.Empty));
            Fill("CHANNEL_NAME", "厂区新闻");
            Assert.Equal("2", Scalar("select PARENT_ID from CMS_CHANNEL where CHANNEL_NAME='厂区新闻'"));
            Ui.Until(() => Channels(f).Contains("厂区新闻<2"));

            Focus(f, 2);
            Ui.Post(() => Ui.Call(f, "ToolStripMenuItemView_Click", null, EventArgs.Empty));
            FormContainer view = Ui.Dialog<FormContainer>();
            Assert.False(Ui.Run(() => view.Controls.Find("btnSave", true)[0].Visible));
            Ui.Run(() => view.Close());

            Focus(f, 3);
            Ui.Post(() => Ui.Call(f, "ToolStripMenuItemDelete_Click", null, EventArgs.Empty));
            Assert.Equal("确定要删除当前被选中的[栏目]数据吗?", Ui.Answer(DialogResult.Yes));
            Ui.Until(() => !Channels(f).Contains("行业动态<1"));
            Assert.Equal("0", Scalar("select count(*) from CMS_CHANNEL where CHANNEL_ID=3"));
        }

        [Fact]
        public void Upload_CreatesTheFoldersOnTheServer()
        {
            string local = Path.Combine(Path.GetTempPath(), "cms-page.shtml");
            File.WriteAllText(local, "<p>页面</p>");
            new CmsTransport("127.0.0.1", "2121", "cms", "cms").upLoad(local, "/news/2026/page.shtml");
            Assert.Equal("<p>页面</p>", File.ReadAllText(Path.Combine(FtpRoot, "news", "2026", "page.shtml")));
        }
    }
}
