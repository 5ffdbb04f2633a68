/*
 * Tests the master-detail form opened as CSMasterDetail with function OrderMD: the maximized
 * master list, detail rows filtered by the focused master row, and a detail view the user may not
 * see. The helpers read cells by column name from the DataGridView behind each list. The detail
 * list is taken as the first control on the first page of tabDetail.
 */
using System.Linq;
using System.Windows.Forms;
using AlvaVia.Windows.CSMasterDetail;
using AlvaVia.Windows.WinControl;
using DevExpress.XtraGrid;
using DevExpress.XtraTab;
using Xunit;

namespace Tests
{
    public class MasterDetailTests
    {
        public MasterDetailTests()
        {
            Db.Reset();
        }

        static DataGridView Rows(ucPublicList list)
        {
            return Ui.GridRows(list.ucECAViewGrid1);
        }

        static object[] Column(ucPublicList list, string column)
        {
            return Ui.Run(() => Rows(list).Rows.Cast<DataGridViewRow>().Select(r => r.Cells[column].Value).ToArray());
        }

        static ucPublicList Detail(Form form)
        {
            // The cast throws if the first detail page holds another control first.
            return Ui.Run(() => (ucPublicList)Ui.Field<XtraTabControl>(form, "tabDetail").TabPages[0].Controls[0]);
        }

        [Fact]
        public void Open_ShowsTheMasterRowsMaximizedWithTheParameter()
        {
            frmMasterDetail form = (frmMasterDetail)Ui.Open("CSMasterDetail", "OrderMD", "p=1");
            Assert.Equal(FormWindowState.Maximized, Ui.Run(() => form.WindowState));
            Assert.Equal("p=1", form.MasterDetail.FunctionParam);
            // The master rows are counted before they are read, so the assertion does not run
            // against a list that is still empty.
            Ui.WaitFor(() => Rows(form.MasterDetail).Rows.Count == 2 ? form : null);
            Assert.Equal(new object[] { "SO0001", "SO0002" }, Column(form.MasterDetail, "SO_CODE"));
        }

        [Fact]
        public void AnotherMasterRow_ShowsOnlyItsDetailRows()
        {
            frmMasterDetail form = (frmMasterDetail)Ui.Open("CSMasterDetail", "OrderMD");
            ucPublicList detail = Ui.WaitFor(() => Detail(form));
            Ui.WaitFor(() => Rows(detail).Rows.Count == 2 ? form : null);
            Assert.Equal(new object[] { "螺栓", "螺母" }, Column(detail, "PRODUCT"));
            // Focusing the second master order narrows the detail list from two products to its
            // single product.
            Ui.Run(() => Rows(form.MasterDetail).CurrentCell = Rows(form.MasterDetail).Rows[1].Cells[0]);
            Assert.Equal(new object[] { "垫圈" }, Column(detail, "PRODUCT"));
        }

        [Fact]
        public void DeniedDetailView_ShowsTheMessageInsteadOfRows()
        {
            // A permission row for the MD-SOITEM detail view of OrderMD.
            Db.Execute("insert into SYS_PERMISSION values (1, 'OrderMD', 'MD-SOITEM', '708')");
            frmMasterDetail form = (frmMasterDetail)Ui.Open("CSMasterDetail", "OrderMD");
            ucPublicList detail = Ui.WaitFor(() => Detail(form));
            Ui.WaitFor(() => Rows(form.MasterDetail).Rows.Count == 2 ? form : null);
            Ui.Run(() => Rows(form.MasterDetail).CurrentCell = Rows(form.MasterDetail).Rows[1].Cells[0]);
            Label message = Ui.Field<Label>(detail, "_ConfigMessage");
            // The denied detail view shows no rows and puts the message label in their place.
            Assert.Equal(0, Ui.Run(() => Rows(detail).Rows.Count));
            Assert.True(Ui.Run(() => message.Visible));
            Assert.Equal("没有查看权限！", Ui.Run(() => message.Text));
        }
    }
}
