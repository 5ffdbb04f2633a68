/*
 * A dialog that adds or edits one department record. Before showing it, the caller sets
 * _DeptDefTable, and for an edit also _DeptDefRow and _IsEdit. On load, edit mode copies that
 * row's fields into the controls. OK checks the name, builds a one-row change table named
 * SYS_DEPTDEF with _DeptDefTable's schema, and marks its row Modified or Added. It then writes the
 * form values into that row and returns it through _ReturnDataRow with DialogResult.OK. Cancel
 * closes without setting _ReturnDataRow.
 */
using System;
using System.Data;
using System.Windows.Forms;
using AlvaVia.Windows.CoreRuntime;
using AlvaVia.Windows.SkinsLib;

namespace AlvaVia.Windows.UserDeptManageLib
{
    public partial class frmDeptDef : EcaForm
    {
        public DataRow _DeptDefRow;
        public DataTable _DeptDefTable;
        public bool _IsEdit = false;
        public DataRow _ReturnDataRow;
        public frmDeptDef()
        {
            InitializeComponent();
        }

        private void frmDeptDef_Load(object sender, EventArgs e)
        {
            if (this._IsEdit)
            {
                this.txtNodeID.Text = Convert.ToString(_DeptDefRow["DeptID"]);
                this.txtNodeName.Text = Convert.ToString(_DeptDefRow["Dept_NAME"]);
                // The designer sets no Minimum or Maximum on txtNodeType, so the NumericUpDown
                // default range of 0–100 applies, and a stored value outside it throws on
                // assignment.
                this.txtNodeType.Value = Convert.ToDecimal(_DeptDefRow["NodeType"]);
                this.txtDeptCode.Text = Convert.ToString(_DeptDefRow["Dept_Code"]);
                this.txtNodeDesc.Text = Convert.ToString(_DeptDefRow["Dept_DESC"]);
                // Checked only when the column is non-null and its text is exactly "1"; DBNull,
                // "0" or "True" all leave it unchecked.
                this.cbIsAssignDept.Checked = Convert.ToBoolean((_DeptDefRow["IsAssignDept"]!=DBNull.Value)&&(_DeptDefRow["IsAssignDept"].ToString()=="1"));

            }
        }
        private void btnOK_Click(object sender, EventArgs e)
        {
            // A name of only spaces counts as empty; the dialog stays open with the name box
            // focused.
            if (txtNodeName.Text.Trim() == string.Empty)
            {
                SystemInfo.ShowMessageInfo("请输入部门名称！");
                txtNodeName.Focus();
                txtNodeName.SelectAll();
                return;
            }
            // Clone copies the schema without rows, so the change table holds only the row built
            // below.
            DataTable dtChange = _DeptDefTable.Clone();
            dtChange.TableName = "SYS_DEPTDEF";
            DataRow drChange = null;
            if (_IsEdit)
            {
                dtChange.ImportRow(this._DeptDefRow);
                // SetModified throws unless the row is Unchanged, so the imported row is accepted
                // first and then forced to Modified whatever state it had.
                dtChange.AcceptChanges();
                dtChange.Rows[0].SetModified();
                // The values go into the copy, so the cached row keeps its own until the caller
                // has saved the edit.
                drChange = dtChange.Rows[0];
            }
            else
            {
                drChange = dtChange.NewRow();
                dtChange.Rows.Add(drChange);
                // SetAdded also needs an Unchanged row, hence add, accept, then mark Added.
                dtChange.AcceptChanges();
                drChange.SetAdded();
                // A new key looks like {3F2504E0-4F89-11D3-9A0C-0305E82C3301}: upper case, in
                // braces.
                drChange["ROW_GUID"] = "{" + System.Guid.NewGuid().ToString().ToUpper() + "}";
            }

            drChange["Dept_NAME"] =
                txtNodeName.Text;
            drChange["NodeType"] =
                Convert.ToInt32(txtNodeType.Value);
            drChange["Dept_Code"] =
                txtDeptCode.Text;
            drChange["Dept_DESC"] =
               txtNodeDesc.Text;
            // Stored as 1 or 0, which the load step reads back by comparing with "1".
            drChange["IsAssignDept"] = (this.cbIsAssignDept.Checked? 1:0);
            this._ReturnDataRow = drChange;
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }
    }
}
