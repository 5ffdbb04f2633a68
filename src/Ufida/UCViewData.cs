/*
 * A master–detail viewer with a header grid and an optional body grid, each bound to a view by
 * GUID. InitECAViewGrid reads the GUIDs and a relation from an XML element and loads the header
 * grid. When both body settings are present, it also loads and shows the body grid. Each change of
 * the header's focused row refilters the body grid to rows linked to that header row. The bottom
 * buttons set a "Checked" column on header rows; their panel starts hidden.
 */
using System;
using System.Data;
using System.Windows.Forms;
using AlvaVia.ClientModel;
using AlvaVia.Windows.WinControl;

namespace Ufida
{
    public partial class UCViewData : UserControl
    {
        public UCViewData()
        {
            InitializeComponent();

            // Both grids hide their own filter bars, and the body grid also drops its group panel
            // and footer.
            this.HeaderGrid.ucEcaFilter1.Visible = false;
            this.BodyGrid.ucEcaFilter1.Visible = false;
            this.BodyGrid.DevGridView.OptionsView.ShowGroupPanel = false;
            this.BodyGrid.DevGridView.OptionsView.ShowFooter = false;
        }
        private string _HeaderDataGuid;
        private string _BodyDataGuid;
        private string _BodyRelation;

        public string HeaderDataGuid
        {
            get { return _HeaderDataGuid; }
        }

        public string BodyDataGuid
        {
            get { return _BodyDataGuid; }
        }

        public string BodyRelation
        {
            get { return _BodyRelation; }
        }

        /// <summary>
        /// Call once per control: each call subscribes the focus handler again, so a second call
        /// would refilter the body twice per focus change.
        /// </summary>
        public void InitECAViewGrid(System.Xml.XmlElement ele)
        {
            _HeaderDataGuid = ele.GetAttribute("DataGuid");
            _BodyDataGuid = ele.GetAttribute("BodyDataGuid");
            _BodyRelation = ele.GetAttribute("BodyRelation");
            this.HeaderGrid.InitECAViewGridControl(_HeaderDataGuid);
            this.HeaderGrid.DevGridView.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(DevGridView_FocusedRowChanged);
            // Without both a body GUID and a relation, the body panel and splitter stay hidden and
            // focus changes do nothing.
            if (!String.IsNullOrEmpty(_BodyDataGuid) &&
                !String.IsNullOrEmpty(_BodyRelation))
            {
                this.BodyGrid.InitECAViewGridControl(_BodyDataGuid);
                this.bodyPanel.Text = this.BodyGrid.ViewCaption;
                this.bodyPanel.Visible = true;
                this.splitter1.Visible = true;
            }
            this.HeaderGrid.ReflashData();
        }

        void DevGridView_FocusedRowChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e)
        {
            // Negative handles, which mark no valid data row, are skipped.
            if (e.FocusedRowHandle > -1
                &&!String.IsNullOrEmpty(_BodyDataGuid) &&
                !String.IsNullOrEmpty(_BodyRelation))
            {
                EcaDataViewModel viewModel = new EcaDataViewModel(_BodyDataGuid);
                DataRow headerRow = this.HeaderGrid.GetDataRow(e.FocusedRowHandle);
                // BodyRelation must read "bodyField=headerField". For "DeptID=ID" with a header ID
                // of O'Neil, the filter becomes the table-qualified DeptID = 'O''Neil'; the single
                // quote is doubled so it stays inside the literal.
                string[] relationKeys = _BodyRelation.Split(new char[] { '=' });
                object keyValue = headerRow[relationKeys[1]];
                string keyField = viewModel.getFieldNameWithTableName(relationKeys[0]);
                string filterString = String.Format("{0}='{1}'", keyField, Convert.ToString(keyValue).Replace("'", "''"));
                this.BodyGrid.StaticFilterString = filterString;
                this.BodyGrid.ReflashData();
            }
        }

        private void btnCheckSelect_Click(object sender, EventArgs e)
        {
            // A null result is skipped, leaving no row changed.
            DataRow[] selectedRows = this.HeaderGrid.GetSelectedDataRow();
            if (selectedRows != null)
            {
                foreach (DataRow row in selectedRows)
                {
                    row["Checked"] = 1;
                }
            }
        }

        private void btnCheckSelectAll_Click(object sender, EventArgs e)
        {
            if (this.HeaderGrid.GridViewDataTable != null)
            {
                // DefaultView lists only rows passing the table's default RowFilter, so rows it
                // hides keep their Checked value.
                foreach (DataRowView row in this.HeaderGrid.GridViewDataTable.DefaultView)
                {
                    row.Row["Checked"] = 1;
                }
            }
        }

        private void btnUnCheckAll_Click(object sender, EventArgs e)
        {
            if (this.HeaderGrid.GridViewDataTable != null)
            {
                foreach (DataRowView row in this.HeaderGrid.GridViewDataTable.DefaultView)
                {
                    row.Row["Checked"] = 0;
                }
            }
        }
    }
}
