/*
 * Drives the user-and-department module through its window the way a user would, checking both the
 * tree on screen and the rows in SYS_DEPTDEF, SYS_UserDept and SYS_STAFFDEF. xUnit builds a new
 * instance for each test, so the constructor resets the database from schema.sql and then opens a
 * fresh module window before every test. Reset must come before Open, or the first load would read
 * the previous test's rows. The helpers find nodes by text anywhere in the tree, select them, fill
 * the department dialog and reload. Actions that may raise a message box are posted, not invoked,
 * and their messages are read back through Ui.Answer.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using AlvaVia.Windows.UserDeptManageLib;
using Xunit;

namespace Tests
{
    public class UserDeptTests
    {
        readonly Form form;
        readonly TreeView tree;

        public UserDeptTests()
        {
            // Ui.Open closes every other window first, so the previous test's module window never
            // lingers beside this one.
            Db.Reset();
            form = Ui.Open("UserDeptManageLib");
            tree = Ui.Field<TreeView>(form, "tvUserNode");
            Loaded();
        }

        /// <summary>
        /// Both conditions are needed: the loading label hides, and the root gets children. WaitFor
        /// only accepts a reference result, so the tree stands for "ready" and null for "not yet";
        /// it gives up after 200 tries 50 ms apart, about 10 s.
        /// </summary>
        void Loaded()
        {
            Ui.WaitFor(() => !Ui.Field<Label>(form, "labLoadInfo").Visible && tree.Nodes[0].Nodes.Count > 0 ? tree : null);
        }

        /// <summary>
        /// Returns the first node with that text in depth-first pre-order, or null when none
        /// exists. Callers therefore wrap it in WaitFor to wait for a node to appear.
        /// </summary>
        TreeNode Node(string text)
        {
            return Ui.Run(() => All(tree.Nodes).FirstOrDefault(n => n.Text == text));
        }

        /// <summary>
        /// The walk is lazy and touches TreeNode objects, so it must be enumerated on the UI
        /// thread; Node does this inside Ui.Run.
        /// </summary>
        static IEnumerable<TreeNode> All(TreeNodeCollection nodes)
        {
            foreach (TreeNode n in nodes)
            {
                yield return n;
                foreach (TreeNode c in All(n.Nodes)) yield return c;
            }
        }

        /// <summary>
        /// If no node has that text, node is null and the selection is cleared rather than an error
        /// raised.
        /// </summary>
        void Select(string text)
        {
            TreeNode node = Node(text);
            Ui.Run(() => tree.SelectedNode = node);
        }

        /// <summary>
        /// The menu click and the OK click are both posted because the dialog is modal and OK may
        /// raise a refusal message box. Either would block a synchronous Invoke.
        /// </summary>
        void AddDept(string item, string name, string code)
        {
            Ui.Click(form, item);
            frmDeptDef dlg = Ui.Dialog<frmDeptDef>();
            Ui.Run(() =>
            {
                Ui.Field<TextBox>(dlg, "txtNodeName").Text = name;
                Ui.Field<TextBox>(dlg, "txtDeptCode").Text = code;
            });
            Ui.Post(() => Ui.Field<Button>(dlg, "btnOK").PerformClick());
        }

        /// <summary>
        /// Waiting for the root to empty first keeps Loaded from passing on the old tree before the
        /// reload has cleared it.
        /// </summary>
        void Refresh()
        {
            Ui.Click(form, "itemReflash");
            Ui.WaitFor(() => tree.Nodes[0].Nodes.Count == 0 ? tree : null);
            Loaded();
        }

        [Fact]
        public void Open_ShowsDepartmentsAndStaffListInBothViews()
        {
            Assert.Equal("总部", Node("总部").Text);
            Assert.Same(Node("总部"), Node("财务部").Parent);
            ucStaffList staff = Ui.Field<ucStaffList>(form, "ucStaffList1");
            TreeView list = Ui.Field<TreeView>(staff, "tvUserList");
            CheckBox box = Ui.Field<CheckBox>(staff, "cbUseDeptModel");
            // In the default view, staff are grouped under initial letters; ticking the box
            // switches the same list to the department tree.
            Assert.Equal(new[] { "L", "W", "Z" }, Ui.Run(() => list.Nodes[0].Nodes.Cast<TreeNode>().Select(n => n.Text).ToArray()));
            Assert.Equal("按拼音分组显示", Ui.Run(() => box.Text));

            Ui.Run(() => box.Checked = true);
            Assert.Equal("按部门结构显示", Ui.Run(() => box.Text));
            Assert.Equal("总部", Ui.Run(() => list.Nodes[0].Nodes[0].Text));
            Assert.Equal("财务部", Ui.Run(() => list.Nodes[0].Nodes[0].Nodes[0].Text));
            Assert.Same(Ui.Field<ImageList>(staff, "imageList2"), Ui.Run(() => list.ImageList));
        }

        [Fact]
        public void StaffListForSeveral_StartsWithThePresetStaff_KeepsTheChoiceInTheOtherView()
        {
            // Places staff 2 under department 1 and staff 4 under department 2, so both show in
            // the department view.
            Db.Execute("insert into SYS_UserDept (NodeId, isUser, PNodeId) values (2, 1, 1), (4, 1, 2)");
            ucStaffList staff = Ui.Run(() => new ucStaffList { _MultiSelect = true, _ST_ids = "2,4" });
            // Ids are sorted before joining, so the check does not depend on the order in which
            // staff were chosen.
            System.Func<string> chosen = () => string.Join(",", Ui.Run(() => staff._SelectedUser.Select(u => u.ST_ID).OrderBy(id => id).ToArray()));
            // InitUserTree is called directly because this control is built on its own and never
            // placed on a form.
            Ui.Run(() => staff.InitUserTree());
            Assert.Equal("2,4", chosen());

            TreeView list = Ui.Field<TreeView>(staff, "tvUserList");
            Ui.Run(() => Ui.Field<CheckBox>(staff, "cbUseDeptModel").Checked = true);
            Assert.True(Ui.Run(() => list.CheckBoxes));
            Assert.Equal("2,4", chosen());
            // Unchecking 赵六 leaves only "2", so 赵六 is the node for ST_ID 4.
            Ui.Run(() => All(list.Nodes).First(n => n.Text == "赵六").Checked = false);
            Assert.Equal("2", chosen());
        }

        [Fact]
        public void FailedFirstLoad_IsShown()
        {
            // The constructor's window already loaded; Ui.Open closes it and loads a new one
            // against the missing table. Only the start of the message is checked.
            Db.Execute("drop table SYS_UserDept");
            Ui.Open("UserDeptManageLib");
            Assert.StartsWith("加载数据失败！", Ui.Answer());
        }

        [Fact]
        public void AddChildAndSibling_SavesAndShows_RefusesDuplicateCodeAndEmptyName()
        {
            Select("总部");
            AddDept("itemAddNextLevel", "人事部", "HR");
            Assert.Same(Node("总部"), Ui.WaitFor(() => Node("人事部")).Parent);
            // PNodeId 1 is the DeptID of 总部, so this row proves the new department was saved as
            // its child.
            Assert.Equal("人事部", Db.Scalar("select d.Dept_NAME from SYS_DEPTDEF d join SYS_UserDept u on u.NodeId=d.DeptID and u.isUser=0 where u.PNodeId=1 and d.Dept_Code='HR'"));

            Select("人事部");
            // "Same level" taken from 人事部 also lands under 总部, beside it.
            AddDept("itemAddSameLevel", "销售部", "SALE");
            Assert.Same(Node("总部"), Ui.WaitFor(() => Node("销售部")).Parent);

            AddDept("itemAddSameLevel", "重复部", "HR");
            Assert.Equal("部门编号已经存在！", Ui.Answer());
            // The duplicate code was refused before anything was written, so one HQ-free row with
            // code HR remains.
            Assert.Equal(1L, Db.Scalar("select count(*) from SYS_DEPTDEF where Dept_Code='HR'"));

            AddDept("itemAddSameLevel", "", "X");
            Assert.Equal("请输入部门名称！", Ui.Answer());
            // The dialog stays open after the empty-name refusal, so it is closed here.
            Ui.Run(() => Ui.Dialog<frmDeptDef>().Close());
        }

        [Fact]
        public void Edit_RenamesAndSaves_RejectedEditLeavesCache()
        {
            Select("财务部");
            Ui.Click(form, "itemModifyNode");
            frmDeptDef dlg = Ui.Dialog<frmDeptDef>();
            Ui.Run(() => { Ui.Field<TextBox>(dlg, "txtDeptCode").Text = "HQ"; Ui.Field<Button>(dlg, "btnOK").PerformClick(); });
            Assert.Equal("部门编号已经存在！", Ui.Answer());

            // Reopening the dialog shows FIN again, so the refused code HQ did not stick to the
            // node.
            Ui.Click(form, "itemModifyNode");
            dlg = Ui.Dialog<frmDeptDef>();
            Assert.Equal("FIN", Ui.Run(() => Ui.Field<TextBox>(dlg, "txtDeptCode").Text));
            Ui.Run(() => { Ui.Field<TextBox>(dlg, "txtNodeName").Text = "会计部"; Ui.Field<Button>(dlg, "btnOK").PerformClick(); });
            Assert.Equal("修改成功！", Ui.Answer());
            Assert.NotNull(Node("会计部"));
            Assert.Equal("会计部", Db.Scalar("select Dept_NAME from SYS_DEPTDEF where Dept_Code='FIN'"));
        }

        [Fact]
        public void Delete_RemovesSubtreeAfterQuestion()
        {
            // 人事部 beside 财务部, 赵六 inside 财务部.
            Db.Execute("insert into SYS_DEPTDEF (Dept_NAME, Dept_Code) values ('人事部', 'HR'); insert into SYS_UserDept (NodeId, isUser, PNodeId) values (3, 0, 1), (4, 1, 2)");
            // The rows were inserted behind the module's back, so the tree must reload to show
            // them.
            Refresh();
            Select("财务部");
            Ui.Click(form, "itemDeleteNode");
            Assert.Equal("确定要删除吗？", Ui.Answer(DialogResult.Yes));
            Assert.Equal("删除成功！", Ui.Answer());
            Ui.Until(() => Node("财务部") == null);
            Assert.Same(Node("总部"), Node("人事部").Parent);
            // Only 总部 and 人事部 remain: deleting 财务部 removed its definition row.
            Assert.Equal("总部,人事部", Db.Scalar("select string_agg(Dept_NAME, ',' order by DeptID) from SYS_DEPTDEF"));
            // Relations 1 and 3 remain, so 赵六's placement inside 财务部 went with the subtree.
            Assert.Equal("1,3", Db.Scalar("select string_agg(NodeId::text, ',' order by RelationId) from SYS_UserDept"));
        }

        void DoubleClickStaff(string name)
        {
            ucStaffList staff = Ui.Field<ucStaffList>(form, "ucStaffList1");
            TreeView list = Ui.Field<TreeView>(staff, "tvUserList");
            TreeNode node = Ui.Run(() => All(list.Nodes).First(n => n.Text == name));
            // The protected handler is called through reflection to raise the same event a real
            // double-click would. The call is posted because it may raise a message box.
            Ui.Post(() => Ui.Call(list, "OnNodeMouseDoubleClick", new TreeNodeMouseClickEventArgs(node, MouseButtons.Left, 2, 0, 0)));
        }

        /// <summary>Drops the node onto the target as the mouse does and confirms the move.</summary>
        void Drag(TreeNode moved, TreeNode target)
        {
            Ui.Post(() =>
            {
                // DragEventArgs carry screen coordinates, so a point two pixels inside the
                // target's bounds is converted from tree coordinates.
                Point p = tree.PointToScreen(new Point(target.Bounds.X + 2, target.Bounds.Y + 2));
                Ui.Call(tree, "OnDragDrop", new DragEventArgs(new DataObject(moved), 0, p.X, p.Y, DragDropEffects.Move, DragDropEffects.Move));
            });
            // The question comes before any refusal, so every drag is confirmed here and refusals
            // are read afterwards.
            Assert.Equal("确定要移动吗？", Ui.Answer(DialogResult.Yes));
        }

        [Fact]
        public void DoubleClickStaff_PlacesOnceAndSetsHomeDepartment()
        {
            Select("财务部");
            DoubleClickStaff("张三");
            Assert.Same(Node("财务部"), Ui.WaitFor(() => Node("张三")).Parent);
            Assert.Equal(1L, Db.Scalar("select count(*) from SYS_UserDept where isUser=1 and NodeId=1 and PNodeId=2"));
            Assert.Equal(1, Db.Scalar("select ST_DEPTID from SYS_STAFFDEF where ST_ID=1"));

            DoubleClickStaff("张三");
            // The second placement is refused; after the reload 张三 is still found under 财务部, so
            // nothing extra was kept.
            Assert.Equal("张三 已经存在！", Ui.Answer());
            Refresh();
            Assert.Same(Node("财务部"), Node("张三").Parent);
        }

        [Fact]
        public void Drag_MovesDepartmentWithItsStaff_RefusesStaffOnRootOrTwiceInADepartment()
        {
            Select("总部");
            AddDept("itemAddNextLevel", "人事部", "HR");
            Ui.WaitFor(() => Node("人事部"));
            // 李四 (ST_ID 2, the id of 财务部) in 人事部, 赵六 in 财务部, both from an earlier session.
            Db.Execute("insert into SYS_UserDept (NodeId, isUser, PNodeId) values (2, 1, 3), (4, 1, 2)");
            Refresh();

            // Dropping staff onto the root node is refused, and the database row below shows 赵六
            // still under department 2.
            Drag(Node("赵六"), Ui.Run(() => tree.Nodes[0]));
            Assert.Equal("请先选择部门节点！", Ui.Answer());
            Assert.Equal(1L, Db.Scalar("select count(*) from SYS_UserDept where NodeId=4 and isUser=1 and PNodeId=2"));

            TreeNode moved = Node("财务部"), target = Node("人事部");
            Drag(moved, target);
            Ui.WaitFor(() => moved.Parent == target ? moved : null);
            // 赵六 travelled with 财务部, and the move updated ST_DEPTID of staff 4.
            Assert.Equal(3, Db.Scalar("select ST_DEPTID from SYS_STAFFDEF where ST_ID=4"));

            Select("财务部");
            DoubleClickStaff("李四");
            TreeNode placed = Ui.WaitFor(() => Node("财务部").Nodes.Cast<TreeNode>().FirstOrDefault(n => n.Text == "李四"));
            // 李四 already sits in 人事部 from the inserted row, so dropping a second 李四 there is
            // refused.
            Drag(placed, target);
            Assert.Equal("李四 已经存在！", Ui.Answer());
            Refresh();
            // After the reload 财务部 is still under 人事部, so the earlier move was saved.
            Assert.Equal("人事部", Node("财务部").Parent.Text);
        }

        [Fact]
        public void FindExpandCollapse()
        {
            Ui.Click(form, "itemSelectNode");
            frmSelectTreeNode dlg = Ui.Dialog<frmSelectTreeNode>();
            Ui.Run(() => { Ui.Field<TextBox>(dlg, "txtNodeText").Text = "部"; Ui.Field<Button>(dlg, "btnOK").PerformClick(); });
            // With search text "部", 财务部 is expected to be selected even though 总部 also contains
            // it, and 总部 is expected to turn blue.
            Ui.WaitFor(() => tree.SelectedNode == Node("财务部") ? tree : null);
            Assert.Equal(Color.Blue, Ui.Run(() => Node("总部").ForeColor));

            Ui.Click(form, "itemSelectNode");
            dlg = Ui.Dialog<frmSelectTreeNode>();
            Ui.Run(() => { Ui.Field<TextBox>(dlg, "txtNodeText").Text = "无此"; Ui.Field<Button>(dlg, "btnOK").PerformClick(); });
            Assert.Equal("没有您所要查找的节点！", Ui.Answer());

            // Collapse and expand raise no dialog, so invoking them synchronously lets the check
            // run right after the click.
            Ui.Run(() => Ui.Field<ToolStripItem>(form, "itemCloseNode").PerformClick());
            Assert.False(Ui.Run(() => Node("总部").IsExpanded));
            Ui.Run(() => Ui.Field<ToolStripItem>(form, "itemExpandAll").PerformClick());
            Assert.True(Ui.Run(() => Node("总部").IsExpanded));
        }

        [Fact]
        public void MoveUpDown_ByOnePlace_SavedOrderSurvivesRefresh()
        {
            Select("总部");
            AddDept("itemAddNextLevel", "人事部", "HR");
            Ui.WaitFor(() => Node("人事部"));
            Select("总部");
            AddDept("itemAddNextLevel", "销售部", "SALE");
            Ui.WaitFor(() => Node("销售部"));
            // After the reload, the two additions follow 财务部 in the order they were added.
            Refresh();
            System.Func<string[]> order = () => Ui.Run(() => Node("总部").Nodes.Cast<TreeNode>().Select(n => n.Text).ToArray());
            Assert.Equal(new[] { "财务部", "人事部", "销售部" }, order());

            Select("销售部");
            // Each move shifts the selected node by one place among its siblings; without saving,
            // the order lives only in the tree.
            Ui.Run(() => Ui.Field<ToolStripItem>(form, "itemMovePrev").PerformClick());
            Assert.Equal(new[] { "财务部", "销售部", "人事部" }, order());
            Select("财务部");
            Ui.Run(() => Ui.Field<ToolStripItem>(form, "itemMoveNext").PerformClick());
            Assert.Equal(new[] { "销售部", "财务部", "人事部" }, order());

            // Saving raises a message box, so it is clicked through the posting helper and
            // answered.
            Ui.Click(form, "itemSaveSort");
            Assert.Equal("排序保存成功！", Ui.Answer());
            Refresh();
            Assert.Equal(new[] { "销售部", "财务部", "人事部" }, order());
        }

        [Fact]
        public void Refresh_ReloadsWhatWasSaved()
        {
            Db.Execute("insert into SYS_DEPTDEF (Dept_NAME, Dept_Code) values ('外部加入', 'EXT'); insert into SYS_UserDept (NodeId, isUser, PNodeId) values (3, 0, 0)");
            // Outside inserts do not show until the module reloads.
            Assert.Null(Node("外部加入"));
            Refresh();
            // PNodeId 0 puts the department directly under the tree's top node, beside 总部.
            Assert.Null(Node("外部加入").Parent.Parent);
        }
    }
}
