using System.Data;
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
            ucPublicPivotList pivot = Ui.Field<ucPublicPivotList>(form, "ucPublicPivotList1");
            DataTable table = Ui.WaitFor(() => pivot.PivotTable);
            return table.Rows.Cast<DataRow>().Select(r => string.Join(",", r.ItemArray.Select(v => v is decimal ? ((decimal)v).ToString("0") : v))).ToArray();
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
            Assert.Equal(new[] { "华东,150,150,0,300", "华北,80,20,0,100", "华南,0,0,70,70", "合计,230,170,70,470" }, Open("SalesAnalysis"));
        }

        [Fact]
        public void BizTypeWithoutDataView_ShowsTheMessage()
        {
            Form form = Ui.Open("BizPivotExec", "NoSuchBiz");
            Assert.Equal("业务类型<NoSuchBiz>没有配置数据视图！", Ui.Answer());
            Assert.Null(Ui.Run(() => Ui.Field<ucPublicPivotList>(form, "ucPublicPivotList1").PivotTable));
        }
    }
}
