/*
 * Shows a read-only user name and lets one department be picked from a drop-down list; the caller
 * sets UserName and UserDeptData before showing the dialog and reads DeptID once OK closes it.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace AlvaVia.Windows.UserDeptManageLib
{
    public partial class frmSelectDept : AlvaVia.Windows.SkinsLib.EcaForm
    {
        /// <summary>
        /// Maps each combo-box item index to the department id it stands for, since the list holds
        /// only names.
        /// </summary>
        private Dictionary<int, int> _UserDeptIDs = new Dictionary<int, int>();

        public frmSelectDept()
        {
            InitializeComponent();
        }

        public string UserName
        {
            set
            {
                this.txtUserName.Text = value;
            }
        }
        /// <summary>
        /// 用户归属部门数组，Key为DeptID,Value为Dept_Name
        /// </summary>
        public Dictionary<int, string> UserDeptData
        {
            set
            {
                this._UserDeptIDs.Clear();
                this.cmbdeptData.Items.Clear();
                foreach (int iKey in value.Keys)
                {
                    this.cmbdeptData.Items.Add(value[iKey]);
                    // Right after Add the new item's index is Count - 1, so data {7:"A", 9:"B"}
                    // gives the map 0→7, 1→9.
                    this._UserDeptIDs.Add(this.cmbdeptData.Items.Count - 1, iKey);
                }
                if (this.cmbdeptData.Items.Count > 0)
                {
                    this.cmbdeptData.SelectedIndex = 0;
                }
            }
        }

        public int DeptID
        {
            get
            {
                // Returns -1 when no item is selected, as after an empty UserDeptData.
                if (this.cmbdeptData.SelectedIndex > -1)
                {
                    return this._UserDeptIDs[this.cmbdeptData.SelectedIndex];
                }
                else return -1;
            }
        }

    }
}
