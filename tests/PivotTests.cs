/*
 * Opens the BizPivotExec module for a business type and reads its cross-tab back as comma-joined
 * rows, so each expected string spells out a region, its amount per quarter column and its row
 * total, ending with a totals row. Open also checks the window title and its maximized state.
 */
using System.Linq;
using System.Windows.Forms;
using AlvaVia.Windows.WinControl;
using Xunit;

namespace Tests
{
    public class PivotTests
    {
        public PivotTests()
        {
            Db.Reset();
        }

        static string[] Open(string bizType)
        {
            Form form = Ui.Open("BizPivotExec", bizType);
            Assert.Equal("多维分析", Ui.Run(() => form.Text));
            Assert.Equal(FormWindowState.Maximized, Ui.Run(() => form.WindowState));
            DataGridView grid = Grid(form);
            Ui.WaitFor(() => grid.Rows.Count > 0 ? grid : null);
            // Decimal cells are formatted with 0 so an amount such as 150.00 compares as 150;
            // other values are joined as they are, and a null cell becomes empty text.
            return Ui.Run(() => grid.Rows.Cast<DataGridViewRow>().Select(r => string.Join(",", r.Cells.Cast<DataGridViewCell>()
                .Select(c => c.Value is decimal ? ((decimal)c.Value).ToString("0") : c.Value))).ToArray());
        }

        /// <summary>The cross-tab as the screen shows it.</summary>
        static DataGridView Grid(Form form)
        {
            return Ui.Field<DataGridView>(Ui.Field<ucPublicPivotList>(form, "ucPublicPivotList1"), "_Grid");
        }

        [Fact]
        public void Open_ShowsTheCrossTabOfTheTopDataView()
        {
            Assert.Equal(new[] { "华东,150,150,300", "华北,80,20,100", "合计,230,170,400" }, Open("SalesAnalysis"));
        }

        [Fact]
        public void ReopenedScreen_ShowsANewRow()
        {
            Db.Execute("insert into PV_SALES (Region, Quarter, Product, Amount) values ('华南', 'Q3', '螺栓', 70)");
            // A region in a new quarter adds a column, giving the existing regions 0 there and
            // adding 70 to the grand total, from 400 to 470.
            Assert.Equal(new[] { "华东,150,150,0,300", "华北,80,20,0,100", "华南,0,0,70,70", "合计,230,170,70,470" }, Open("SalesAnalysis"));
        }

        [Fact]
        public void BizTypeWithoutDataView_ShowsTheMessage()
        {
            Form form = Ui.Open("BizPivotExec", "NoSuchBiz");
            Assert.Equal("业务类型<NoSuchBiz>没有配置数据视图！", Ui.Answer());
            Assert.Equal(0, Ui.Run(() => Grid(form).Rows.Count));
        }
    }
}
