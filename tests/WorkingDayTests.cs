using System;
using System.Linq;
using System.Windows.Forms;
using AlvaVia.Windows.WorkingDayLib;
using DevExpress.XtraGrid;
using Xunit;

namespace Tests
{
    public class WorkingDayTests
    {
        readonly Form form;

        public WorkingDayTests()
        {
            Db.Reset();
            form = Ui.Open("WorkingDayLib");
            // The constructor waits until index 6 is ticked, the sign that the rest weekdays have
            // loaded.
            Ui.WaitFor(() => Ui.Field<CheckedListBox>(form, "txtWeekDay").GetItemChecked(6) ? form : null);
        }

        DataGridView Grid(string name) { return Ui.Field<DataGridView>(Ui.Field<GridControl>(form, name), "Grid"); }

        /// <summary>The dates the grid shows, in its row order (group rows left out).</summary>
        string[] Dates(string grid)
        {
            // Group rows carry a negative Tag; the date sits in the third cell.
            return Ui.Run(() => Grid(grid).Rows.Cast<DataGridViewRow>().Where(r => (int)r.Tag >= 0)
                .Select(r => ((DateTime)r.Cells[2].Value).ToString("MM-dd")).ToArray());
        }

        static string Stored(int type)
        {
            // Type 0 holds working days and 1 rest days; null when none are stored, as string_agg
            // over no rows gives null.
            return Db.Scalar("select string_agg(to_char(WD_DATE, 'MM-DD'), ',' order by WD_DATE) from SYS_WORKINGDAY where ST_ID=-1 and WD_TYPE=" + type) as string;
        }

        void AddDates(string item, DateTime from, DateTime to)
        {
            Ui.Click(form, item);
            frmAddDate dlg = Ui.Dialog<frmAddDate>();
            Ui.Run(() => { dlg.txtMinDate.Value = from; dlg.txtMaxDate.Value = to; });
            // Posted, as OK shows the result box answered next.
            Ui.Post(() => Ui.Field<Button>(dlg, "btnOK").PerformClick());
            Assert.Equal("添加成功！", Ui.Answer());
        }

        [Fact]
        public void Open_ShowsSharedCalendarGroupedWithCountsAndRestWeekdays()
        {
            Assert.Equal("公共日期", Ui.Run(() => Ui.Field<TreeView>(Ui.Field<ucStaffList>(form, "ucStaffList1"), "tvUserList").SelectedNode.Text));
            Assert.Equal(new[] { "12-28", "12-29", "12-30" }, Dates("gridWorkDate"));
            // Header rows come first: the year, then the month indented, each with its record
            // count.
            Assert.Equal(new[] { "年份: 2026  记录数:3", "    月份: 12  记录数:3" },
                Ui.Run(() => Grid("gridWorkDate").Rows.Cast<DataGridViewRow>().Take(2).Select(r => (string)r.Cells[0].Value).ToArray()));
            Assert.Equal(new[] { "01-01" }, Dates("gridUnWorkDate"));
            CheckedListBox week = Ui.Field<CheckedListBox>(form, "txtWeekDay");
            Assert.Equal(new[] { 5, 6 }, Ui.Run(() => week.CheckedIndices.Cast<int>().ToArray()));
        }

        [Fact]
        public void SelectingStaffThenFirstLetter_KeepsTheStaffCalendar()
        {
            TreeView tree = Ui.Field<TreeView>(Ui.Field<ucStaffList>(form, "ucStaffList1"), "tvUserList");
            // A staff member under the first letter group; selecting the group afterwards keeps
            // that staff calendar, and Init stays disabled.
            Ui.Run(() => tree.SelectedNode = tree.Nodes[1].Nodes[0].Nodes[0]);
            Assert.Equal("加班时间", Ui.Run(() => Ui.Field<GroupBox>(form, "gbWorkDate").Text));
            Ui.Run(() => tree.SelectedNode = tree.Nodes[1].Nodes[0]);
            Assert.Equal("加班时间", Ui.Run(() => Ui.Field<GroupBox>(form, "gbWorkDate").Text));
            Assert.False(Ui.Run(() => Ui.Field<ToolStripItem>(form, "initWorkDate").Enabled));

            // Built for choosing several, the list starts with the preset staff chosen.
            ucStaffList staff = Ui.Run(() => new ucStaffList { _MultiSelect = true, _ST_ids = "2,4" });
            Ui.Run(() => staff.InitUserTree());
            Assert.Equal(new[] { "2", "4" }, Ui.Run(() => staff._SelectedUser.Select(u => u.ST_ID).OrderBy(id => id).ToArray()));
        }

        [Fact]
        public void TickAndUntickWeekday_StoredAtOnce()
        {
            CheckedListBox week = Ui.Field<CheckedListBox>(form, "txtWeekDay");
            Ui.Run(() => week.SetItemChecked(2, true));
            // Each box is stored as its index plus one: index 2 becomes 3, and the seeded 6 and 7
            // are indexes 5 and 6.
            Assert.Equal("3,6,7", Db.Scalar("select string_agg(WD_Day::text, ',' order by WD_Day) from SYS_WEEKDAY"));
            Ui.Run(() => week.SetItemChecked(6, false));
            Assert.Equal("3,6", Db.Scalar("select string_agg(WD_Day::text, ',' order by WD_Day) from SYS_WEEKDAY"));

            // A refused store leaves the box as the database has it.
            Db.Execute("alter table SYS_WEEKDAY add check (WD_Day <> 2)");
            // Posted because the refused insert shows a box; its text names the table.
            Ui.Post(() => week.SetItemChecked(1, true));
            Assert.Contains("sys_weekday", Ui.Answer());
            Assert.False(Ui.Run(() => week.GetItemChecked(1)));
        }

        [Fact]
        public void Init_FillsRangeSkippingRestDaysAndDropsWorkingDaysNowOnRest()
        {
            // Ticking index 2 makes Wednesday a rest weekday, so the working day 12-30, a
            // Wednesday, is dropped by Init.
            Ui.Run(() => Ui.Field<CheckedListBox>(form, "txtWeekDay").SetItemChecked(2, true));
            Ui.Click(form, "initWorkDate");
            frmInitWorkDate dlg = Ui.Dialog<frmInitWorkDate>();
            Ui.Run(() => { dlg.txtMinDate.Value = new DateTime(2026, 12, 26); dlg.txtMaxDate.Value = new DateTime(2027, 1, 4); });
            Ui.Post(() => Ui.Field<Button>(dlg, "btnOK").PerformClick());
            Assert.Equal("初始化成功！", Ui.Answer());
            // From 12-26 to 01-04 the weekend days, Wednesday 12-30 and 01-01, which is on the
            // rest list, are left out.
            Assert.Equal("12-28,12-29,12-31,01-04", Stored(0));
            Ui.Until(() => Dates("gridWorkDate").Length == 4);
            Assert.Equal(new[] { "12-28", "12-29", "12-31", "01-04" }, Dates("gridWorkDate"));
            // WD_YEAR follows each date, not the start of the range.
            Assert.Equal(2027, Db.Scalar("select WD_YEAR from SYS_WORKINGDAY where WD_DATE='2027-01-04'"));
        }

        [Fact]
        public void AddWorkingAndRestDays_SkipsDatesAlreadyInTheGrid()
        {
            // 12-28 to 12-30 exist already and aren't stored twice; 12-27 is added although it
            // falls on a rest weekday.
            AddDates("itemAddWorkDate", new DateTime(2026, 12, 27), new DateTime(2026, 12, 31));
            Assert.Equal("12-27,12-28,12-29,12-30,12-31", Stored(0));
            Ui.Until(() => Dates("gridWorkDate").Length == 5);
            Assert.Equal(new[] { "12-27", "12-28", "12-29", "12-30", "12-31" }, Dates("gridWorkDate"));
            Assert.Equal("星期四", Db.Scalar("select WD_WEEKDATE from SYS_WORKINGDAY where WD_DATE='2026-12-31'"));
            AddDates("itemAddUnWorkDate", new DateTime(2027, 1, 1), new DateTime(2027, 1, 2));
            Assert.Equal("01-01,01-02", Stored(1));
            Ui.Until(() => Dates("gridUnWorkDate").Length == 2);
            Assert.Equal(new[] { "01-01", "01-02" }, Dates("gridUnWorkDate"));
        }

        [Fact]
        public void Delete_SelectedRowsAfterQuestion_AsksForASelectionFirst()
        {
            Ui.Click(form, "itemDeleteWorkDate");
            Assert.Equal("请选择要删除的工作日！", Ui.Answer());
            DataGridView grid = Grid("gridWorkDate");
            // Tag is the data row index, negative for group rows; rows 0 and 2 are 12-28 and
            // 12-30.
            Ui.Run(() => { foreach (DataGridViewRow r in grid.Rows) r.Selected = (int)r.Tag == 0 || (int)r.Tag == 2; });
            Ui.Click(form, "itemDeleteWorkDate");
            Assert.Equal("确定要删除选中的工作日吗？", Ui.Answer(DialogResult.Yes));
            Assert.Equal("删除成功！", Ui.Answer());
            Assert.Equal("12-29", Stored(0));
            Assert.Equal(new[] { "12-29" }, Dates("gridWorkDate"));

            // Rows 0 and 1 are the year and month headers, so row 2 is 01-01, the only rest day.
            Ui.Run(() => Grid("gridUnWorkDate").Rows[2].Selected = true);
            Ui.Click(form, "itemDeleteUnWorkDate");
            Assert.Equal("确定要删除选中的放假日吗？", Ui.Answer(DialogResult.Yes));
            Assert.Equal("删除成功！", Ui.Answer());
            Assert.Null(Stored(1));
        }
    }
}
