/*
 * Tests the Ufida data-exchange module: its menu tree, the header and body grids of a view, and
 * the sales-order upload page. On that page it covers the check buttons, the stored-procedure
 * buttons, export to XML, and manual and automatic upload. It also covers the settings page that
 * controls where exports go. The static constructor starts Receiver.Program once for the whole
 * class. Each instance opens Ufida and waits for the default view panel. Menu selects a
 * second-level node of tvModules and waits for that page's control in panelModule. Synchro opens
 * the upload page, and Dialog drives the FrmDataSynchro confirmation path.
 */
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using AlvaVia.Windows.WinControl;
using DevExpress.XtraGrid;
using DevExpress.XtraTab;
using Ufida;
using Xunit;

namespace Tests
{
    public class UfidaTests
    {
        static UfidaTests()
        {
            // A static constructor runs once, before the first instance is created, so every test
            // in the class shares a single started receiver.
            Receiver.Program.Start("http://127.0.0.1:8089/ufida/");
        }

        readonly Form form;
        /// <summary>
        /// Export folder under the system temp path, set as the export location on the settings
        /// page.
        /// </summary>
        readonly string dir = Path.Combine(Path.GetTempPath(), "ufida-export");

        public UfidaTests()
        {
            Db.Reset();
            form = Ui.Open("Ufida");
            Ui.WaitFor(() => Panel<UCViewData>());
        }

        T Panel<T>() where T : Control
        {
            // The first control of type T in panelModule, or null while none is there yet.
            return Ui.Run(() => Ui.Field<Panel>(form, "panelModule").Controls.OfType<T>().FirstOrDefault());
        }

        T Menu<T>(string text) where T : Control
        {
            TreeView tree = Ui.Field<TreeView>(form, "tvModules");
            // Only second-level nodes are searched, and First throws when no node has that text.
            Ui.Run(() => tree.SelectedNode = tree.Nodes.Cast<TreeNode>().SelectMany(n => n.Nodes.Cast<TreeNode>()).First(n => n.Text == text));
            return Ui.WaitFor(() => Panel<T>());
        }

        static ucECAViewGrid Header(UCViewData view) { return Ui.Field<ucECAViewGrid>(view, "HeaderGrid"); }
        static ucECAViewGrid Body(UCViewData view) { return Ui.Field<ucECAViewGrid>(view, "BodyGrid"); }

        static DataGridView Rows(ucECAViewGrid grid) { return Ui.GridRows(grid); }

        static object[] Column(ucECAViewGrid grid, string column)
        {
            return Ui.Run(() => Rows(grid).Rows.Cast<DataGridViewRow>().Select(r => r.Cells[column].Value).ToArray());
        }

        UCViewData Synchro(out UCDataSynchro synchro)
        {
            synchro = Menu<UCDataSynchro>("订单上报");
            XtraTabControl tabs = Ui.Field<XtraTabControl>(synchro, "_MdiTabControl");
            // Single also asserts that the upload page has exactly one tab.
            Assert.Equal("销售订单", Ui.Run(() => tabs.TabPages.Cast<XtraTabPage>().Single().Text));
            UCViewData view = Ui.Run(() => (UCViewData)tabs.TabPages[0].Controls[0]);
            Ui.WaitFor(() => Header(view).GridViewDataTable);
            return view;
        }

        static void Press(object owner, string button) { Ui.Run(() => Ui.Field<Button>(owner, button).PerformClick()); }

        void Dialog(UCDataSynchro synchro, string item, string question, int rows)
        {
            Ui.Click(synchro, item);
            // The item opens FrmDataSynchro, whose first tab lists the rows to be sent; rows is
            // that expected count, then OK is pressed and the confirmation question must match.
            FrmDataSynchro dlg = Ui.Dialog<FrmDataSynchro>();
            ucECAViewGrid grid = Ui.Run(() => (ucECAViewGrid)Ui.Field<XtraTabControl>(dlg, "_XtraTabControl").TabPages[0].Controls[0]);
            Assert.Equal(rows, Ui.Run(() => grid.GridViewDataTable.Rows.Count));
            Ui.Post(() => Ui.Field<Button>(dlg, "btnOK").PerformClick());
            Assert.Equal(question, Ui.Answer(DialogResult.Yes));
        }

        [Fact]
        public void Open_BuildsEachMenusOwnChildrenAndOpensTheDefault()
        {
            TreeView tree = Ui.Field<TreeView>(form, "tvModules");
            // Each top node lists its own children only.
            Assert.Equal(new[] { "数据交换:销售订单,订单上报", "系统:上报日志,设置" }, Ui.Run(() => tree.Nodes.Cast<TreeNode>()
                .Select(n => n.Text + ":" + string.Join(",", n.Nodes.Cast<TreeNode>().Select(c => c.Text))).ToArray()));
            Assert.Equal("销售订单", Ui.Run(() => tree.SelectedNode.Text));
        }

        [Fact]
        public void ViewGrid_FocusedHeaderRowFiltersTheDetail()
        {
            UCViewData view = Panel<UCViewData>();
            Assert.Equal(new object[] { "SO0001", "SO0002" }, Column(Header(view), "SO_CODE"));
            Assert.Equal(new object[] { "螺栓", "螺母" }, Column(Body(view), "PRODUCT"));
            // Focusing the second order leaves only its single product in the body grid.
            Ui.Run(() => Rows(Header(view)).CurrentCell = Rows(Header(view)).Rows[1].Cells[0]);
            Assert.Equal(new object[] { "垫圈" }, Column(Body(view), "PRODUCT"));
        }

        [Fact]
        public void DataSynchro_CheckButtonsSetTheCheckedColumn()
        {
            UCDataSynchro synchro;
            UCViewData view = Synchro(out synchro);
            Ui.Run(() => { Rows(Header(view)).ClearSelection(); Rows(Header(view)).Rows[1].Selected = true; });
            Press(view, "btnCheckSelect");
            // btnCheckSelect sets Checked to 1 on the selected row only, btnCheckSelectAll sets it
            // on every row, and btnUnCheckAll clears it again.
            Assert.Equal(new object[] { 0, 1 }, Column(Header(view), "Checked"));
            Press(view, "btnCheckSelectAll");
            Assert.Equal(new object[] { 1, 1 }, Column(Header(view), "Checked"));
            Press(view, "btnUnCheckAll");
            Assert.Equal(new object[] { 0, 0 }, Column(Header(view), "Checked"));
        }

        [Fact]
        public void Procedures_GenerateAndCustomButtonWithCheckedKeys_FailureIsShown()
        {
            UCDataSynchro synchro;
            UCViewData view = Synchro(out synchro);
            Assert.Equal("生成订单", Ui.Run(() => Ui.Field<ToolStripItem>(synchro, "itemExeProc").Text));
            Ui.Click(synchro, "itemExeProc");
            // The procedure item, labelled 生成订单, adds a third order to the header list.
            Ui.WaitFor(() => Header(view).GridViewDataTable.Rows.Count == 3 ? view : null);

            Ui.Run(() => { Rows(Header(view)).ClearSelection(); Rows(Header(view)).Rows[0].Selected = true; Rows(Header(view)).Rows[2].Selected = true; });
            Press(view, "btnCheckSelect");
            ToolStripItem mark = Ui.Run(() => Ui.Field<ToolStrip>(synchro, "toolStrip1").Items.Cast<ToolStripItem>().First(i => i.Text == "标记审核"));
            Ui.Post(() => mark.PerformClick());
            Assert.Equal("确定标记勾选的订单吗？", Ui.Answer(DialogResult.Yes));
            // Equals is compared with 2L because count(*) yields a bigint, and an int 2 is not
            // equal to a boxed long.
            Ui.Until(() => Db.Scalar("select count(*) from UF_SO where Status=1").Equals(2L));
            // Checking rows 0 and 2 marks orders 1 and 3, while the header still lists all three
            // orders.
            Assert.Equal("1,3", Db.Scalar("select string_agg(SO_ID::text, ',' order by SO_ID) from UF_SO where Status=1"));
            Assert.Equal(new object[] { "SO0001", "SO0002", "SO0003" }, Column(Header(view), "SO_CODE"));

            Db.Execute("drop procedure uf_mark_checked");
            Ui.Post(() => mark.PerformClick());
            Ui.Answer(DialogResult.Yes);
            // Once the procedure is dropped, the same button reports a failure that names the
            // procedure.
            Assert.StartsWith("存储过程<uf_mark_checked>执行失败。", Ui.Answer());
        }

        [Fact]
        public void ConfigPage_SavesSettings_ExportWritesCheckedRowsThere_ManualUploadKeepsTheFile()
        {
            Directory.CreateDirectory(dir);
            // The folder is created first because File.Delete throws when the directory is
            // missing, though not when only the file is absent.
            File.Delete(Path.Combine(dir, "销售订单.xml"));
            UCDataSynchro synchro;
            UCViewData view = Synchro(out synchro);
            // No export folder set and the folder picker cancelled: nothing exported, no success.
            Dialog(synchro, "itemExportData", "确定要数据导出吗？", 0);
            // The folder picker is found by its form type name.
            Form picker = Ui.WaitFor(() => Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "DialogForm" && f.Visible));
            Ui.Run(() => picker.CancelButton.PerformClick());
            Ui.Until(() => !picker.Visible);
            // No message box appears, so no success is reported.
            Assert.False(Ui.Run(() => Application.OpenForms.Cast<Form>().Any(f => f.GetType().Name == "MessageBoxForm")));
            Ui.Run(() => Ui.Dialog<FrmDataSynchro>().Close());

            UCConfig config = Menu<UCConfig>("设置");
            Ui.Run(() => { Ui.Field<TextBox>(config, "txtLocation").Text = dir; Ui.Field<CheckBox>(config, "cbDeleteXml").Checked = false; });
            Ui.Post(() => Ui.Field<Button>(config, "btnSave").PerformClick());
            Assert.Equal("保存成功！", Ui.Answer());
            // The unchecked box is stored for user 1 as 0.
            Assert.Equal("0", Db.Scalar("select ConfigValue from SYS_USERCONFIG where UserID=1 and ConfigKey='Ufida_DeleteXml'"));

            view = Synchro(out synchro);
            Ui.Run(() => { Rows(Header(view)).ClearSelection(); Rows(Header(view)).Rows[0].Selected = true; });
            Press(view, "btnCheckSelect");
            Dialog(synchro, "itemExportData", "确定要数据导出吗？", 1);
            // With one order checked, the dialog lists one row and the export succeeds.
            Assert.Equal("导出成功！", Ui.Answer());
            XmlDocument doc = new XmlDocument();
            doc.Load(Path.Combine(dir, "销售订单.xml"));
            Assert.Equal("1", doc.SelectSingleNode("/ufinterface/salesorder/@id").Value);
            Assert.Equal("SO0001|2026/12/01", doc.SelectSingleNode("//salesorder_head/so_code").InnerText + "|" + doc.SelectSingleNode("//salesorder_head/so_date").InnerText);
            Assert.Equal(2, doc.SelectNodes("//salesorder_body/entry").Count);
            // The file holds the order id, its head fields and two body entries, and leaves out
            // the Checked column.
            Assert.Null(doc.SelectSingleNode("//salesorder_head/checked"));

            Ui.Click(synchro, "itemUserSynchro");
            // The dialog opens in the export folder, so the bare name is enough.
            Ui.ChooseFile("销售订单.xml", "手动上报");
            Assert.Equal("上报成功！", Ui.Answer());
            // The file stays because deleting the XML was turned off, and order 1 is set to status
            // 2.
            Assert.True(File.Exists(Path.Combine(dir, "销售订单.xml")));
            Assert.Equal("1", Db.Scalar("select string_agg(SO_ID::text, ',') from UF_SO where Status=2"));
        }

        [Fact]
        public void AutoUpload_PostsLogsAndMarksTheRecords_ARefusedFileIsNamed()
        {
            UCDataSynchro synchro;
            UCViewData view = Synchro(out synchro);
            Dialog(synchro, "itemAutoSynchro", "确定要自动上报吗？", 0);
            Assert.Equal("<销售订单>上报失败！文件中没有单据记录", Ui.Answer().Trim());
            // With nothing checked the upload is refused and logged with result code -1; Trim
            // drops the whitespace around the message.
            Assert.Equal("-1", Db.Scalar("select resultcode from UF_LOG"));
            Ui.Until(() => !Application.OpenForms.OfType<FrmDataSynchro>().Any());

            Press(view, "btnCheckSelectAll");
            Dialog(synchro, "itemAutoSynchro", "确定要自动上报吗？", 2);
            Assert.Equal("上报成功！", Ui.Answer());
            Assert.Equal("1,2", Db.Scalar("select billpk from UF_LOG where resultcode='1'"));
            Assert.Equal(2L, Db.Scalar("select count(*) from UF_SO where Status=2"));
            // Both orders are logged as one accepted bill list and set to status 2, and no XML
            // file is left in the temp folder.
            Assert.False(File.Exists(Path.Combine(Path.GetTempPath(), "销售订单.xml")));

            // Accepted, but the records cannot be marked: that is said.
            Db.Execute("drop procedure uf_set_reported");
            Press(view, "btnCheckSelectAll");
            Dialog(synchro, "itemAutoSynchro", "确定要自动上报吗？", 2);
            Assert.StartsWith("<销售订单>上报成功，修改单据状态失败！", Ui.Answer().Trim());
        }
    }
}
