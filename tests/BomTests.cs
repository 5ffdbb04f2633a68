/*
 * Drives the BOM screen of BomBizExec, opened as BikeBOM, through its controls and checks each
 * result both in the tree and in the BOM_PART table. xUnit makes a new instance for each test, so
 * every test begins from Db.Reset. Helpers find nodes by PART_NAME, focus them, walk the btnAction
 * drop-down by a slash-separated path, and fill and save the FormContainer dialog. Clicks that
 * open a window go through Ui.Post, and the window is then taken with Ui.Dialog or Ui.Answer; all
 * other control access goes through Ui.Run.
 */
using System.Linq;
using System.Windows.Forms;
using AlvaVia.Windows.BomBizExec;
using AlvaVia.Windows.FormRun;
using AlvaVia.Windows.WinControl;
using DevExpress.XtraTab;
using DevExpress.XtraTreeList;
using DevExpress.XtraTreeList.Nodes;
using Xunit;

namespace Tests
{
    public class BomTests
    {
        public BomTests()
        {
            Db.Reset();
        }

        /// <summary>
        /// Returns only once the tree holds a node: the lambda yields null until then, so callers
        /// can look nodes up straight away.
        /// </summary>
        FrmBomBiz Open()
        {
            FrmBomBiz f = (FrmBomBiz)Ui.Open("BomBizExec", "BikeBOM");
            TreeList t = Ui.Field<ucECAViewTreeList>(f, "ucECAViewTreelist").DevTreeList;
            Ui.WaitFor(() => t.AllNodesCount > 0 ? t : null);
            return f;
        }

        static TreeList Tree(FrmBomBiz f) { return Ui.Field<ucECAViewTreeList>(f, "ucECAViewTreelist").DevTreeList; }

        static TreeListNode Node(FrmBomBiz f, string name)
        {
            TreeList t = Tree(f);
            // Tries node ids from 0 up to one less than the row count of the bound table and
            // returns the first node whose PART_NAME matches, or null when none does; a node whose
            // id lies outside that range is never found.
            return Ui.Run(() => Enumerable.Range(0, t.Rows()).Select(i => t.FindNodeByID(i)).FirstOrDefault(n => n != null && (string)n["PART_NAME"] == name));
        }

        static void Select(FrmBomBiz f, string name)
        {
            TreeListNode node = Node(f, name);
            Ui.Run(() => Tree(f).SetFocusedNode(node));
        }

        static ToolStripMenuItem Menu(FrmBomBiz f, string path)
        {
            ToolStripDropDownButton action = Ui.Field<ToolStripDropDownButton>(f, "btnAction");
            // The drop-down is shown for the walk and hidden again before the last item of the
            // path is returned; for "添加下级/部件" the item 添加下级 is found first and its sub-item 部件 is
            // returned, and First throws when a segment matches no item text.
            return Ui.Run(() =>
            {
                action.ShowDropDown();
                ToolStripItemCollection items = action.DropDownItems;
                ToolStripMenuItem item = null;
                foreach (string name in path.Split('/'))
                {
                    item = items.OfType<ToolStripMenuItem>().First(i => i.Text == name);
                    items = item.DropDownItems;
                }
                action.HideDropDown();
                return item;
            });
        }

        static void Fill(string values)
        {
            FormContainer dlg = Ui.Dialog<FormContainer>();
            Ui.Run(() =>
            {
                // Each pair is "control=value", so "PART_NAME=车把;PART_CODE=BAR" sets the text
                // boxes PART_NAME and PART_CODE; the first control of that name anywhere in the
                // dialog must be a TextBox, and a value cannot itself hold ';' or '='.
                foreach (string pair in values.Split(';'))
                    ((TextBox)dlg.Controls.Find(pair.Split('=')[0], true)[0]).Text = pair.Split('=')[1];
            });
            Ui.Post(() => ((Button)dlg.Controls.Find("btnSave", true)[0]).PerformClick());
            Ui.WaitFor(() => dlg.Visible ? null : dlg);
        }

        /// <summary>
        /// Convert.ToString gives "" for both null and DBNull, so a missing row reads as "", which
        /// the Until checks below wait on.
        /// </summary>
        static string Scalar(string sql) { return System.Convert.ToString(Db.Scalar(sql)); }

        [Fact]
        public void SelectingANode_LoadsItsChildrenAndTheTabsOfItsType()
        {
            // This part has no NODE_TYPE, so selecting it at the end of the test must show no
            // tabs.
            Db.Execute("insert into BOM_PART (PART_NAME, P_PART_ID) values ('铃铛', 1)");
            FrmBomBiz f = Open();
            Select(f, "自行车");
            Ui.WaitFor(() => Node(f, "车轮"));
            Select(f, "车轮");
            Ui.WaitFor(() => Node(f, "辐条"));
            XtraTabControl tabs = Ui.Field<XtraTabControl>(f, "tabMain");
            Assert.Equal("技术文档", Ui.Run(() => tabs.TabPages.Cast<TabPage>().Single().Text));
            ucPublicList docs = Ui.Run(() => ((ucSubordinateGrid)tabs.TabPages[0].Controls[0]).MasterGridView);
            Assert.Equal(2, Ui.Run(() => docs.ucECAViewGrid1.GridViewDataTable.Rows.Count));
            Select(f, "辐条");
            Assert.Equal(0, Ui.Run(() => tabs.TabPages.Count));
            Select(f, "车轮");
            Select(f, "铃铛");
            Assert.Equal(0, Ui.Run(() => tabs.TabPages.Count));
        }

        [Fact]
        public void AddChildAndTop_SavedWithTypeAndParent()
        {
            FrmBomBiz f = Open();
            Select(f, "自行车");
            ToolStripMenuItem child = Menu(f, "添加下级/部件");
            Ui.Post(() => child.PerformClick());
            Fill("PART_NAME=车把;PART_CODE=BAR");
            Ui.Until(() => Scalar("select NODE_TYPE from BOM_PART where PART_NAME='车把'") != "");
            // NODE_TYPE and P_PART_ID joined by '|': "2|1" means a part of type 2 under PART_ID 1,
            // the focused 自行车.
            Assert.Equal("2|1", Scalar("select NODE_TYPE || '|' || P_PART_ID from BOM_PART where PART_NAME='车把'"));
            Assert.Equal("自行车", Ui.WaitFor(() => Node(f, "车把")).ParentNode["PART_NAME"]);

            // A top-level node gets no parent, whatever was selected before.
            Select(f, "车把");
            Ui.Run(() => Ui.Field<TreeView>(Tree(f), "_Tree").SelectedNode = null);
            ToolStripMenuItem top = Menu(f, "添加顶级/产品");
            Ui.Post(() => top.PerformClick());
            Fill("PART_NAME=三轮车");
            Ui.Until(() => Scalar("select NODE_TYPE from BOM_PART where PART_NAME='三轮车'") != "");
            // In PostgreSQL || with a null gives null, so the parent id is cast and coalesced to
            // ''; "1|" thus means NODE_TYPE 1 and no parent.
            Assert.Equal("1|", Scalar("select NODE_TYPE || '|' || coalesce(P_PART_ID::text, '') from BOM_PART where PART_NAME='三轮车'"));
            Assert.Null(Ui.WaitFor(() => Node(f, "三轮车")).ParentNode);

            // A view that does not allow top-level adding offers it disabled.
            Db.Execute("update SYS_DATAVIEW set BomNotAllowAddTop=1 where GUID='BOM-PART'");
            f = Open();
            Ui.Run(() => Ui.Field<TreeView>(Tree(f), "_Tree").SelectedNode = null);
            Assert.False(Ui.Run(() => Menu(f, "添加顶级").Enabled));
        }

        [Fact]
        public void MissingBomDefinition_IsReportedAndTheScreenCloses()
        {
            Db.Execute("update SYS_BIZVIEW set BOMRow_GUID='BOM-NONE' where GUID='BV-PART'");
            Ui.CloseAll();
            // Loading through the host is posted because it shows a message box, whose text
            // Ui.Answer returns before the test waits for every FrmBomBiz to close.
            Ui.Post(() => Host.Program.LoadModule("BomBizExec", "BikeBOM", ""));
            Assert.StartsWith("加载BOM定义失败！", Ui.Answer());
            Ui.Until(() => !Application.OpenForms.OfType<FrmBomBiz>().Any());
        }

        [Fact]
        public void ModifyAndView_OpenTheSelectedRow()
        {
            FrmBomBiz f = Open();
            Select(f, "自行车");
            Ui.WaitFor(() => Node(f, "车轮"));
            Select(f, "车轮");
            ToolStripMenuItem view = Menu(f, "查看");
            Ui.Post(() => view.PerformClick());
            FormContainer dlg = Ui.Dialog<FormContainer>();
            Assert.Equal("车轮", Ui.Run(() => dlg.Controls.Find("PART_NAME", true)[0].Text));
            Ui.Run(() => dlg.Close());

            ToolStripMenuItem modify = Menu(f, "修改");
            Ui.Post(() => modify.PerformClick());
            Fill("PART_NAME=前轮");
            // Only the edited row changes: PART_ID 3, which was 车轮, now reads 前轮, while the root
            // keeps its name.
            Assert.Equal("前轮", Scalar("select PART_NAME from BOM_PART where PART_ID=3"));
            Assert.Equal("自行车", Scalar("select PART_NAME from BOM_PART where PART_ID=1"));
            Assert.NotNull(Ui.WaitFor(() => Node(f, "前轮")));
        }

        [Fact]
        public void Delete_AsksAndCascadesToTheLoadedChildren()
        {
            FrmBomBiz f = Open();
            Select(f, "自行车");
            Ui.WaitFor(() => Node(f, "车轮"));
            Select(f, "车轮");
            Ui.WaitFor(() => Node(f, "辐条"));
            ToolStripMenuItem delete = Menu(f, "删除");
            Ui.Post(() => delete.PerformClick());
            Assert.Equal("确定要删除选中的记录,并级联删除其子节点的记录吗?", Ui.Answer(DialogResult.Yes));
            Ui.Until(() => Node(f, "车轮") == null);
            // string_agg in PART_ID order lists what is left, only parts 1 and 2, so 车轮 and its
            // child 辐条 are gone from the table as well as from the tree.
            Assert.Equal("1,2", Scalar("select string_agg(PART_ID::text, ',' order by PART_ID) from BOM_PART"));
            Assert.Null(Node(f, "辐条"));
            Assert.Null(Node(f, "车轮"));
        }

        [Fact]
        public void FindAndFindNext()
        {
            FrmBomBiz f = Open();
            Select(f, "自行车");
            Ui.WaitFor(() => Node(f, "车轮"));
            // OnKeyDown is protected on a form, so it is invoked through Ui.Call; Ctrl+F opens
            // frmFind, so this call is posted and the window taken with Ui.Dialog.
            Ui.Post(() => Ui.Call(f, "OnKeyDown", new KeyEventArgs(Keys.Control | Keys.F)));
            frmFind find = Ui.Dialog<frmFind>();
            Ui.Run(() => Ui.Field<TextBox>(find, "txtCondition").Text = "车");
            Ui.Post(() => Ui.Field<Button>(find, "btnOK").PerformClick());
            Ui.WaitFor(() => find.Visible ? null : find);
            // The first name containing "车" is 自行车; F3 then moves the focus to the next match, 车架,
            // and opens no window, so it runs through Ui.Run.
            Assert.Equal("自行车", Ui.Run(() => Tree(f).FocusedNode["PART_NAME"]));
            Ui.Run(() => Ui.Call(f, "OnKeyDown", new KeyEventArgs(Keys.F3)));
            Assert.Equal("车架", Ui.Run(() => Tree(f).FocusedNode["PART_NAME"]));
        }

        [Fact]
        public void PermissionCodes_EnableTheMenuItems()
        {
            // User 1 gets three permission codes on BV-PART and one on BV-DOC; with only these
            // stored, adding a child and deleting are expected disabled and modifying enabled.
            Db.Execute("insert into SYS_PERMISSION values (1, 'BikeBOM', 'BV-PART', '702'), (1, 'BikeBOM', 'BV-PART', '706'), (1, 'BikeBOM', 'BV-PART', '703'), (1, 'BikeBOM', 'BV-DOC', '708')");
            FrmBomBiz f = Open();
            TreeListNode bike = Node(f, "自行车");
            // Focusing is posted here rather than run, and the test then looks among the open
            // forms for a MessageBoxForm to make sure the load raised none.
            Ui.Post(() => Tree(f).SetFocusedNode(bike));
            // The hidden document view gets no tab, and no load error.
            Assert.Equal(0, Ui.Run(() => Ui.Field<XtraTabControl>(f, "tabMain").TabPages.Count));
            Assert.False(Ui.Run(() => Application.OpenForms.Cast<Form>().Any(w => w.GetType().Name == "MessageBoxForm")));
            Assert.False(Ui.Run(() => Menu(f, "添加下级/部件").Enabled));
            Assert.False(Ui.Run(() => Menu(f, "删除").Enabled));
            Assert.True(Ui.Run(() => Menu(f, "修改").Enabled));
        }
    }

    static class TreeListRows
    {
        /// <summary>
        /// Counts the rows of the DataTable bound to the tree, rows marked Deleted included until
        /// changes are accepted; Node uses it as the bound of the ids it tries, and the cast throws
        /// when the source is not a DataTable.
        /// </summary>
        public static int Rows(this TreeList tree) { return ((System.Data.DataTable)tree.DataSource).Rows.Count; }
    }
}
