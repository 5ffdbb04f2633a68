/*
 * Exercises the portal management screen: the widget tab (add, edit, delete, order and state
 * reset) and the roles tab, a tree of roles with their granted widgets and templates. Each test
 * gets a freshly opened form whose widget grid already shows three rows. The helpers share the
 * form, widgets and grid fields. Edit fills the widget dialog from a name|url string. Roles
 * switches to the second tab and hands back its tree, RightClickMenu clicks a tree node and then a
 * menu item, and Tree flattens the tree into one string that the assertions compare.
 */
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using AlvaVia.PortalManageLib;
using DevExpress.XtraGrid;
using Xunit;

namespace Tests
{
    public class PortalTests
    {
        readonly Form form;
        readonly UCWidgets widgets;
        readonly DataGridView grid;

        public PortalTests()
        {
            Db.Reset();
            form = Ui.Open("PortalManageLib");
            widgets = Ui.Field<UCWidgets>(form, "ucWidgets");
            grid = Ui.Field<DataGridView>(Ui.Field<GridControl>(widgets, "gridControlWidget"), "Grid");
            // The constructor expects exactly three seeded widgets in the list.
            Ui.WaitFor(() => grid.Rows.Count == 3 ? grid : null);
        }

        /// <summary>
        /// Column 0 holds the widget name.
        /// </summary>
        string[] Names() { return Ui.Run(() => grid.Rows.Cast<DataGridViewRow>().Select(r => (string)r.Cells[0].Value).ToArray()); }

        /// <summary>
        /// With no arguments this only clears the selection, which the delete test uses for the
        /// empty case.
        /// </summary>
        void Select(params int[] rows) { Ui.Run(() => { grid.ClearSelection(); foreach (int r in rows) grid.Rows[r].Selected = true; }); }

        static string Scalar(string sql) { return System.Convert.ToString(Db.Scalar(sql)); }

        void Edit(string values)
        {
            FrmWidgetEdit dlg = Ui.Dialog<FrmWidgetEdit>();
            // A value without a | makes v[1] throw IndexOutOfRangeException; the first part goes
            // to the name box, the second to the url box.
            string[] v = values.Split('|');
            Ui.Run(() => { Ui.Field<TextBox[]>(dlg, "_Inputs")[0].Text = v[0]; Ui.Field<TextBox[]>(dlg, "_Inputs")[1].Text = v[1]; });
            Ui.Post(() => Ui.Field<Button>(dlg, "btnOK").PerformClick());
            // Continues once the dialog is no longer visible.
            Ui.WaitFor(() => dlg.Visible ? null : dlg);
        }

        UCWidgetsInRoles Roles(out TreeView tree)
        {
            TabControl tabs = Ui.Field<TabControl>(form, "tabMain");
            Ui.Run(() => tabs.SelectedIndex = 1);
            UCWidgetsInRoles roles = Ui.Field<UCWidgetsInRoles>(form, "ucWidgetsInRoles");
            // An out parameter cannot be used inside a lambda, so the tree is also held in the
            // local t for the wait.
            TreeView t = tree = Ui.Field<TreeView>(roles, "tvWidgetsInRenteviaRoles");
            Ui.WaitFor(() => t.Nodes.Count > 0 ? t : null);
            return roles;
        }

        static string Tree(TreeView tree)
        {
            // Walks three levels depth-first, each parent before its children, and joins the texts
            // with semicolons; nodes deeper than three levels are left out. For example, the root
            // 全体员工 comes first, then its widget 待办事项, then the role 管理人员 followed by its template
            // and its widget.
            return Ui.Run(() => string.Join(";", tree.Nodes.Cast<TreeNode>().SelectMany(n => new[] { n }.Concat(n.Nodes.Cast<TreeNode>().SelectMany(c => new[] { c }.Concat(c.Nodes.Cast<TreeNode>()))))
                .Select(n => n.Text)));
        }

        [Fact]
        public void Widgets_AddAndEditInPlace()
        {
            Assert.Equal(new[] { "待办事项", "公司新闻", "天气" }, Names());
            Ui.Click(widgets, "btnAdd");
            Edit("通知公告|notice.aspx");
            // A new widget is appended as the fourth row, and its url is stored.
            Ui.WaitFor(() => grid.Rows.Count == 4 ? grid : null);
            Assert.Equal("通知公告", Names()[3]);
            Assert.Equal("notice.aspx", Scalar("select Url from RP_WIDGET where Name='通知公告'"));

            // Modify acts on the row holding the current cell, here the widget with ID 2.
            Ui.Run(() => grid.CurrentCell = grid.Rows[1].Cells[0]);
            Ui.Click(widgets, "itemModify");
            Edit("集团新闻|group.aspx");
            Assert.Equal("集团新闻", Names()[1]);
            Assert.Equal("group.aspx", Scalar("select Url from RP_WIDGET where ID=2"));
        }

        [Fact]
        public void Widgets_DeleteAsksAndNeedsASelection()
        {
            Select();
            Ui.Click(widgets, "btnDelete");
            // With nothing selected, delete reports that a widget must be chosen.
            Assert.Equal("请选择要删除的栏目！", Ui.Answer());
            Select(0, 2);
            Ui.Click(widgets, "btnDelete");
            Assert.Equal("确定要删除吗?", Ui.Answer(DialogResult.Yes));
            Ui.WaitFor(() => grid.Rows.Count == 1 ? grid : null);
            Assert.Equal(new[] { "公司新闻" }, Names());
            // Rows 0 and 2 are deleted, leaving widget 2, and their role grants in RP_WIDGETROLE
            // are removed with them.
            Assert.Equal("2", Scalar("select string_agg(ID::text, ',') from RP_WIDGET"));
            Assert.Equal("2", Scalar("select string_agg(WidgetID::text, ',') from RP_WIDGETROLE"));
        }

        [Fact]
        public void Widgets_OrderIsSavedAndTheListReloads()
        {
            Ui.Click(widgets, "itemSetOrderNo");
            Form dlg = Ui.WaitFor(() => Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Text == "排序设置" && f.Visible));
            TreeView list = Ui.Field<TreeView>(dlg, "tvWidgets");
            // The three moves trace the order [待办事项, 公司新闻, 天气]: node 2 up gives [待办事项, 天气, 公司新闻],
            // node 0 down gives [天气, 待办事项, 公司新闻], and node 2 down leaves that order unchanged
            // because the node is already last.
            Ui.Run(() => { list.SelectedNode = list.Nodes[2]; Ui.Field<Button>(dlg, "btnUp").PerformClick(); });
            Ui.Run(() => { list.SelectedNode = list.Nodes[0]; Ui.Field<Button>(dlg, "btnDown").PerformClick(); });
            Ui.Run(() => { list.SelectedNode = list.Nodes[2]; Ui.Field<Button>(dlg, "btnDown").PerformClick(); });
            Assert.Equal("公司新闻", Ui.Run(() => list.Nodes[2].Text));
            Ui.Post(() => Ui.Field<Button>(dlg, "btnOk").PerformClick());
            Assert.Equal("设置成功！", Ui.Answer());
            Ui.WaitFor(() => Names()[0] == "天气" ? grid : null);
            Assert.Equal(new[] { "天气", "待办事项", "公司新闻" }, Names());
        }

        [Fact]
        public void Widgets_ResetStateOfTheChosenWidgets()
        {
            Select(0);
            Ui.Click(widgets, "itemResetStatus");
            Assert.Equal("确定要重置状态吗?", Ui.Answer(DialogResult.Yes));
            Assert.Equal("重置状态成功！", Ui.Answer());
            // After the first row is reset, only instance rows of widget 2 remain.
            Assert.Equal("2", Scalar("select string_agg(WidgetID::text, ',') from RP_WIDGETINSTANCE"));
        }

        [Fact]
        public void Roles_TreeShowsGrantsAndTemplate_DragGrantsNewWidgetsOnly()
        {
            TreeView tree;
            UCWidgetsInRoles roles = Roles(out tree);
            Assert.Equal("全体员工;待办事项;管理人员;模板<经理首页>,级别1;公司新闻;财务人员", Tree(tree));
            ListView list = Ui.Field<ListView>(roles, "lvWidgets");
            Ui.Run(() =>
            {
                list.Items[0].Selected = list.Items[2].Selected = true;
                TreeNode target = tree.Nodes[0];
                // DragEventArgs takes screen coordinates, so a point just inside the root node's
                // bounds is converted with PointToScreen.
                Point p = tree.PointToScreen(new Point(target.Bounds.X + 2, target.Bounds.Y + 2));
                Ui.Call(tree, "OnDragDrop", new DragEventArgs(new DataObject(list.SelectedItems), 0, p.X, p.Y, DragDropEffects.Move, DragDropEffects.Move));
            });
            // Items 0 and 2 are dropped on the root role, which then holds widgets 1 and 3.
            Assert.Equal("1,3", Scalar("select string_agg(WidgetID::text, ',' order by WidgetID) from RP_WIDGETROLE where RoleID=1"));
            // The root holds two widget nodes, one for each granted widget.
            Assert.Equal(2, Ui.Run(() => tree.Nodes[0].Nodes.Cast<TreeNode>().Count(n => n.ImageKey == "Item")));
        }

        void RightClickMenu(UCWidgetsInRoles roles, TreeView tree, TreeNode node, string item)
        {
            Ui.Run(() => Ui.Call(tree, "OnNodeMouseClick", new TreeNodeMouseClickEventArgs(node, MouseButtons.Right, 1, 0, 0)));
            Ui.Post(() => Ui.Field<ToolStripItem>(roles, item).PerformClick());
        }

        [Fact]
        public void Roles_DeleteActsOnTheRightClickedNode()
        {
            TreeView tree;
            UCWidgetsInRoles roles = Roles(out tree);
            TreeNode manager = Ui.Run(() => tree.Nodes[0].Nodes.Cast<TreeNode>().First(n => n.Text == "管理人员"));
            // Another node is selected first, so the test shows that the command follows the node
            // that was right-clicked.
            Ui.Run(() => tree.SelectedNode = tree.Nodes[0].Nodes[0]);
            // Removing a widget grant asks nothing, and only the grant of widget 1 remains.
            RightClickMenu(roles, tree, Ui.Run(() => manager.Nodes[1]), "itemDelete");
            Ui.WaitFor(() => manager.Nodes.Count == 1 ? manager : null);
            Assert.Equal("1", Scalar("select string_agg(WidgetID::text, ',') from RP_WIDGETROLE"));

            RightClickMenu(roles, tree, Ui.Run(() => manager.Nodes[0]), "itemDelete");
            // Deleting a template asks for confirmation, then the template row is removed.
            Assert.Equal("确定要删除吗？", Ui.Answer(DialogResult.Yes));
            Ui.Until(() => Scalar("select count(*) from RP_ROLETEMPLATE") == "0");
        }

        [Fact]
        public void Roles_TemplateIsSetAndAWidgetNodeEditsItsWidget()
        {
            TreeView tree;
            UCWidgetsInRoles roles = Roles(out tree);
            TreeNode finance = Ui.Run(() => tree.Nodes[0].Nodes.Cast<TreeNode>().First(n => n.Text == "财务人员"));
            RightClickMenu(roles, tree, finance, "itemSetWidgetRoleTemplate");
            FrmWidgetRoleTemplate dlg = Ui.Dialog<FrmWidgetRoleTemplate>();
            Ui.Run(() => { Ui.Field<TextBox>(dlg, "txtTemplateName").Text = "财务首页"; Ui.Field<NumericUpDown>(dlg, "txtPriority").Value = 3; });
            Ui.Post(() => Ui.Field<Button>(dlg, "btnOK").PerformClick());
            Ui.WaitFor(() => finance.Nodes.Count == 1 ? finance : null);
            // The template node is labelled with its name in angle brackets and its priority after
            // the comma, and both values are stored for role 3.
            Assert.Equal("模板<财务首页>,级别3", Ui.Run(() => finance.Nodes[0].Text));
            Assert.Equal("财务首页|3", Scalar("select TemplateName || '|' || Priority from RP_ROLETEMPLATE where RoleID=3"));

            TreeNode widget = Ui.Run(() => tree.Nodes[0].Nodes[0]);
            Ui.Run(() => tree.SelectedNode = widget);
            // Double-clicking a widget node opens the same edit dialog as the widget tab, and the
            // new name appears in the tree, the table and the widget grid.
            Ui.Post(() => Ui.Call(tree, "OnNodeMouseDoubleClick", new TreeNodeMouseClickEventArgs(widget, MouseButtons.Left, 2, 0, 0)));
            Edit("我的待办|todo2.aspx");
            Assert.Equal("我的待办", Ui.Run(() => widget.Text));
            Assert.Equal("我的待办", Scalar("select Name from RP_WIDGET where ID=1"));
            Ui.Run(() => Ui.Field<TabControl>(form, "tabMain").SelectedIndex = 0);
            Assert.Equal("我的待办", Names()[0]);
        }

        [Fact]
        public void Roles_FailedLoadsAreReported()
        {
            TreeView tree;
            Roles(out tree);
            string shown = Tree(tree);
            TabControl tabs = Ui.Field<TabControl>(form, "tabMain");
            Db.Execute("drop table RP_ROLETEMPLATE");
            Ui.Run(() => tabs.SelectedIndex = 0);
            // Switching the tab away and back loads the tree again, now without the template
            // table.
            Ui.Post(() => tabs.SelectedIndex = 1);
            Assert.StartsWith("加载模板信息失败！", Ui.Answer());
            // The tree is rebuilt without the template entry, and the rest stays as it was.
            Assert.Equal(shown.Replace("模板<经理首页>,级别1;", ""), Tree(tree));

            Db.Execute("drop table RP_ROLE");
            Ui.Run(() => tabs.SelectedIndex = 0);
            System.Exception thrown = null;
            // Any exception from the tab switch is caught into thrown, so the null assertion
            // proves the role failure is shown as a message instead of escaping.
            Ui.Post(() => { try { tabs.SelectedIndex = 1; } catch (System.Exception ex) { thrown = ex; } });
            Assert.StartsWith("加角色信息失败！", Ui.Answer());
            Assert.Null(thrown);

            TreeNode widget = Ui.Run(() => tree.Nodes[0].Nodes[0]);
            Db.Execute("delete from RP_WIDGET where ID=1");
            Ui.Run(() => tree.SelectedNode = widget);
            Ui.Post(() => Ui.Call(tree, "OnNodeMouseDoubleClick", new TreeNodeMouseClickEventArgs(widget, MouseButtons.Left, 2, 0, 0)));
            // The node still refers to widget 1, which no longer exists, so the edit reports a
            // load failure.
            Assert.Equal("加载栏目信息失败！", Ui.Answer());
        }

        [Fact]
        public void Roles_ConfigureTemplateRecordsTheRequestThePortalAddressCarries()
        {
            TreeView tree;
            UCWidgetsInRoles roles = Roles(out tree);
            TreeNode template = Ui.Run(() => tree.Nodes[0].Nodes.Cast<TreeNode>().First(n => n.Text == "管理人员").Nodes[0]);
            RightClickMenu(roles, tree, template, "itemEditTemplate");
            // Configuring a template writes one RP_REQUEST row holding the user, login name, role
            // 2 and the template name.
            Ui.WaitFor(() => Scalar("select count(*) from RP_REQUEST") == "1" ? tree : null);
            Assert.Equal("1|zhangsan|2|经理首页", Scalar("select UserID || '|' || LoginName || '|' || RoleID || '|' || TemplateName from RP_REQUEST"));
        }

        [Fact]
        public void ModelEntry_OpensTheSameScreen()
        {
            Ui.Run(() => form.Close());
            Ui.Run(() => Host.Program.LoadModel("PortalManageLib"));
            // The model entry opens the portal MainForm maximized as an MDI child.
            Form other = Ui.WaitFor(() => Application.OpenForms.OfType<MainForm>().FirstOrDefault(f => f.Visible));
            Assert.Equal(FormWindowState.Maximized, Ui.Run(() => other.WindowState));
            Assert.NotNull(Ui.Run(() => other.MdiParent));
        }
    }
}
