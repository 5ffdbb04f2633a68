/*
 * Drives the desktop form through its own controls: the shortcut list with its icons, renaming and
 * removal, the three followed-data grids for forms, tasks and projects with their context menus,
 * and the browser variant chosen by an http parameter. Each test opens a fresh desktop through
 * Open and reaches controls by name strings such as lvDesktopFill or _FormGridControl. It then
 * checks both what the screen shows and the rows left in the database tables. A control renamed in
 * the form breaks the matching helper here.
 */
using System.Linq;
using System.Windows.Forms;
using AlvaVia.Windows.FormRun;
using AlvaVia.Windows.RenteviaDesktop;
using DevExpress.XtraGrid;
using DevExpress.XtraGrid.Views.Grid;
using Xunit;

namespace Tests
{
    public class DesktopTests
    {
        /// <summary>
        /// xUnit builds a new instance for every test, so this constructor runs before each one.
        /// </summary>
        public DesktopTests()
        {
            Db.Reset();
        }

        /// <summary>
        /// An empty param gives the Windows desktop, and the web test passes an http address
        /// instead. The cast throws InvalidCastException if the module returns another form type.
        /// </summary>
        static FrmDesktop Open(string param = "")
        {
            return (FrmDesktop)Ui.Open("RenteviaDesktop", "", param);
        }

        static ListView Shortcuts(FrmDesktop f) { return Ui.Field<ListView>(f, "lvDesktopFill"); }

        /// <summary>
        /// Yields null when no shortcut has that exact text, so callers that read Index, ImageKey
        /// or Selected then fail with NullReferenceException.
        /// </summary>
        static ListViewItem Item(FrmDesktop f, string text) { return Ui.Run(() => Shortcuts(f).Items.Cast<ListViewItem>().FirstOrDefault(i => i.Text == text)); }

        static DataGridView Rows(FrmDesktop f, string grid) { return Ui.Field<DataGridView>(Ui.Field<GridControl>(f, grid), "Grid"); }

        static string[] Names(FrmDesktop f, string grid)
        {
            // Reads column 1, which holds the display name; a non-string cell value makes the cast
            // throw InvalidCastException.
            return Ui.Run(() => Rows(f, grid).Rows.Cast<DataGridViewRow>().Select(r => (string)r.Cells[1].Value).ToArray());
        }

        /// <summary>
        /// Setting CurrentCell on column 0 makes that row the focused one, and the open and rename
        /// menu items act on it.
        /// </summary>
        static void Focus(FrmDesktop f, string grid, int row) { Ui.Run(() => Rows(f, grid).CurrentCell = Rows(f, grid).Rows[row].Cells[0]); }

        static void MenuItem(FrmDesktop f, string grid, string text)
        {
            ContextMenuStrip menu = Ui.Field<GridControl>(f, grid).ContextMenuStrip;
            // Matches the exact item text, including the two spaces inside labels such as 打  开 and
            // 删  除; First throws when no item matches.
            Ui.Post(() => menu.Items.Cast<ToolStripItem>().First(i => i.Text == text).PerformClick());
        }

        /// <summary>
        /// Convert.ToString turns a null result into an empty string and a count into its digits,
        /// so assertions compare text such as 0.
        /// </summary>
        static string Scalar(string sql) { return System.Convert.ToString(Db.Scalar(sql)); }

        [Fact]
        public void Shortcuts_OnlyTheUsersModulesWithIcons_DoubleClickOpensTheModule()
        {
            FrmDesktop f = Open();
            // The list must hold exactly these two items, in this order.
            Assert.Equal(new[] { "部门结构", "我的工作日" }, Ui.Run(() => Shortcuts(f).Items.Cast<ListViewItem>().Select(i => i.Text).ToArray()));
            Assert.True(Ui.Run(() => Shortcuts(f).LargeImageList.Images.ContainsKey(Item(f, "我的工作日").ImageKey)));
            Ui.Run(() => { Shortcuts(f).SelectedItems.Clear(); Item(f, "我的工作日").Selected = true; });
            Ui.Post(() => Ui.Call(Shortcuts(f), "OnDoubleClick", System.EventArgs.Empty));
            Ui.WaitFor(() => Application.OpenForms.OfType<AlvaVia.Windows.WorkingDayLib.MainForm>().FirstOrDefault());
        }

        [Fact]
        public void RenameAndRemovePersonalShortcut_CommonOneCannotBeRenamed()
        {
            FrmDesktop f = Open();
            int common = Ui.Run(() => Item(f, "部门结构").Index), mine = Ui.Run(() => Item(f, "我的工作日").Index);
            LabelEditEventArgs before = new LabelEditEventArgs(common);
            Ui.Run(() => Ui.Call(Shortcuts(f), "OnBeforeLabelEdit", before));
            // The common shortcut refuses label editing by cancelling it before the edit starts.
            Assert.True(before.CancelEdit);

            Ui.Post(() => Ui.Call(Shortcuts(f), "OnAfterLabelEdit", new LabelEditEventArgs(mine, "")));
            Assert.Equal("请输入名称！", Ui.Answer());
            // A name the database refuses (longer than its 60 characters): the edit is cancelled, the old name stays.
            LabelEditEventArgs refused = new LabelEditEventArgs(mine, new string('长', 61));
            Ui.Post(() => Ui.Call(Shortcuts(f), "OnAfterLabelEdit", refused));
            Assert.StartsWith("修改失败！", Ui.Answer());
            Assert.True(refused.CancelEdit);
            // SYS_DESKTOPMODULE holds a single row here, so the query needs no where clause.
            Assert.Equal("我的工作日", Scalar("select navname from SYS_DESKTOPMODULE"));
            LabelEditEventArgs after = new LabelEditEventArgs(mine, "考勤日历");
            Ui.Post(() => Ui.Call(Shortcuts(f), "OnAfterLabelEdit", after));
            Assert.Equal("修改成功！", Ui.Answer());
            // A valid name leaves CancelEdit false so the list keeps the new text, and the table
            // row takes the same name.
            Assert.False(after.CancelEdit);
            Assert.Equal("考勤日历", Scalar("select navname from SYS_DESKTOPMODULE"));

            Ui.Run(() => { Shortcuts(f).SelectedItems.Clear(); Shortcuts(f).Items[mine].Selected = true; });
            ToolStripItem remove = Ui.Field<ToolStripItem>(f, "itemRemove");
            Ui.Post(() => remove.PerformClick());
            // Removal asks for confirmation before deleting and then reports success.
            Assert.Equal("确定要删除这些快捷方式吗？", Ui.Answer(DialogResult.Yes));
            Assert.Equal("删除成功！", Ui.Answer());
            // Only the common shortcut remains in the list, and the table, which held just the
            // personal row, is empty.
            Ui.Until(() => Shortcuts(f).Items.Count == 1);
            Assert.Equal("0", Scalar("select count(*) from SYS_DESKTOPMODULE"));
        }

        [Fact]
        public void FollowedData_OpensEditOrViewAsPermissionAndRuleDecide_TaskShowsItsTask()
        {
            FrmDesktop f = Open();
            Assert.Equal(new[] { "钢材采购合同", "设备租赁合同" }, Names(f, "_FormGridControl"));
            Assert.Equal(new[] { "合同审批(张三)" }, Names(f, "_TaskGridControl"));
            Assert.Equal(new[] { "新厂房项目" }, Names(f, "_ProjectGridControl"));

            Focus(f, "_FormGridControl", 0);
            MenuItem(f, "_FormGridControl", "打  开");
            FormContainer edit = Ui.Dialog<FormContainer>();
            // The first contract opens in edit mode: its save button is visible and its name field
            // is filled.
            Assert.True(Ui.Run(() => edit.Controls.Find("btnSave", true)[0].Visible));
            Assert.Equal("钢材采购合同", Ui.Run(() => edit.Controls.Find("CONTRACT_NAME", true)[0].Text));
            Ui.Run(() => edit.Close());

            Focus(f, "_FormGridControl", 1);
            MenuItem(f, "_FormGridControl", "打  开");
            FormContainer view = Ui.Dialog<FormContainer>();
            // The second contract opens for viewing only, without the save button.
            Assert.False(Ui.Run(() => view.Controls.Find("btnSave", true)[0].Visible));
            Ui.Run(() => view.Close());

            // Once this permission row exists for the Contract module and the BV-CONTRACT view,
            // the contract that opened for editing before now opens without the save button.
            Db.Execute("insert into SYS_PERMISSION values (1, 'Contract', 'BV-CONTRACT', '704')");
            Focus(f, "_FormGridControl", 0);
            MenuItem(f, "_FormGridControl", "打  开");
            FormContainer denied = Ui.Dialog<FormContainer>();
            Assert.False(Ui.Run(() => denied.Controls.Find("btnSave", true)[0].Visible));
            Ui.Run(() => denied.Close());

            Focus(f, "_TaskGridControl", 0);
            MenuItem(f, "_TaskGridControl", "打  开");
            // A task row opens no form; it shows its task code in a message instead.
            Assert.Equal("工作流任务：TASK-0001", Ui.Answer());
        }

        [Fact]
        public void FollowedItems_RenameNeedsAName_DeleteAsks()
        {
            FrmDesktop f = Open();
            Focus(f, "_FormGridControl", 1);
            MenuItem(f, "_FormGridControl", "重命名");
            FrmInput input = Ui.Dialog<FrmInput>();
            Assert.Equal("设备租赁合同", Ui.Run(() => input.Input.Text));
            // A name made of a single space is refused like an empty one, so the text is trimmed
            // before the check.
            Ui.Run(() => input.Input.Text = " ");
            Ui.Post(() => Ui.Field<Button>(input, "btnOK").PerformClick());
            Assert.Equal("请输入数据名称！", Ui.Answer());
            Ui.Run(() => input.Input.Text = "租赁合同");
            Ui.Post(() => Ui.Field<Button>(input, "btnOK").PerformClick());
            Assert.Equal("修改成功！", Ui.Answer());
            // Row ID 2 is the second followed form, and the grid shows the new name without being
            // reopened.
            Assert.Equal("租赁合同", Scalar("select NAME from SYS_DESKTOPDATA where ID=2"));
            Assert.Equal("租赁合同", Names(f, "_FormGridControl")[1]);

            Ui.Run(() => { Rows(f, "_TaskGridControl").ClearSelection(); Rows(f, "_TaskGridControl").Rows[0].Selected = true; });
            MenuItem(f, "_TaskGridControl", "删  除");
            Assert.Equal("确定要删除吗？", Ui.Answer(DialogResult.Yes));
            Ui.Until(() => Names(f, "_TaskGridControl").Length == 0);
            Assert.Equal("0", Scalar("select count(*) from SYS_DESKTOPDATA where Type='事务'"));
        }

        [Fact]
        public void ProjectMenu_ListsTheProjectsFunctionsAndRunsOne()
        {
            FrmDesktop f = Open();
            Focus(f, "_ProjectGridControl", 0);
            ContextMenuStrip menu = Ui.Field<GridControl>(f, "_ProjectGridControl").ContextMenuStrip;
            // OnOpening is raised directly because the menu's items are built when it opens: the
            // project's own functions come first, then rename and delete.
            Ui.Run(() => Ui.Call(menu, "OnOpening", new System.ComponentModel.CancelEventArgs()));
            Assert.Equal(new[] { "项目销售分析", "项目订单", "重命名", "删  除" }, Ui.Run(() => menu.Items.Cast<ToolStripItem>().Select(i => i.Text).ToArray()));
            Ui.Post(() => menu.Items[1].PerformClick());
            AlvaVia.Windows.CSMasterDetail.frmMasterDetail opened = Ui.WaitFor(() => Application.OpenForms.OfType<AlvaVia.Windows.CSMasterDetail.frmMasterDetail>().FirstOrDefault());
            // The opened form's FunctionParam carries the project code after a semicolon, as in
            // orders;PRJ-0001.
            Assert.Equal("orders;PRJ-0001", opened.MasterDetail.FunctionParam);
        }

        [Fact]
        public void WebDesktop_AnHttpParameterGivesTheBrowserInsteadOfTheWindowsDesktop()
        {
            // An http parameter switches the desktop to a browser pane in place of the Windows
            // panel.
            FrmDesktop f = Open("http://127.0.0.1/desk.aspx?uid={0}");
            WebBrowser browser = Ui.Field<WebBrowser>(f, "_DesktopBrowser");
            Assert.NotNull(browser);
            Assert.False(Ui.Run(() => Ui.Field<Panel>(f, "panelWinDesktop").Visible));
        }
    }
}
