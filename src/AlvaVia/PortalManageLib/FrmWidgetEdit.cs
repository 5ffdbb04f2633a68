using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using AlvaVia.Framework;
using AlvaVia.Windows.CoreRuntime;
using AlvaVia.Windows.SkinsLib;

namespace AlvaVia.PortalManageLib
{
    /// <summary>
    /// 栏目编辑：添加栏目，或修改EditDataRow的栏目并把保存的值写回该行。
    /// </summary>
    public class FrmWidgetEdit : RenteviaForm
    {
        private static readonly string[] c_Fields = { "Name", "Url", "Icon", "DefaultState" };
        private readonly TextBox[] _Inputs = new TextBox[c_Fields.Length];
        private Button btnOK;
        private Button btnCancel;

        public bool IsAdd { get; set; }
        /// <summary>The widget's row; its columns are found by name in any case.</summary>
        public DataRow EditDataRow { get; set; }

        public FrmWidgetEdit()
        {
            string[] captions = { "名称：", "页面：", "图标：", "初始状态：" };
            for (int i = 0; i < c_Fields.Length; i++)
            {
                Domain.Controls.Add(new Label { Text = captions[i], Location = new Point(12, 18 + i * 30), AutoSize = true });
                _Inputs[i] = new TextBox { Name = "txt" + c_Fields[i], Location = new Point(90, 14 + i * 30), Width = 260 };
                Domain.Controls.Add(_Inputs[i]);
            }
            btnOK = new Button { Name = "btnOK", Text = "确定", Location = new Point(194, 140) };
            btnCancel = new Button { Name = "btnCancel", Text = "取消", Location = new Point(275, 140), DialogResult = DialogResult.Cancel };
            btnOK.Click += new EventHandler(btnOK_Click);
            Domain.Controls.AddRange(new Control[] { btnOK, btnCancel });
            ClientSize = new Size(380, 205);
            AcceptButton = btnOK;
            CancelButton = btnCancel;
            MaximizeBox = MinimizeBox = ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Load += new EventHandler(FrmWidgetEdit_Load);
        }

        private void FrmWidgetEdit_Load(object sender, EventArgs e)
        {
            labelText.Text = Text = IsAdd ? "添加栏目" : "修改栏目";
            for (int i = 0; !IsAdd && i < c_Fields.Length; i++)
            {
                _Inputs[i].Text = Convert.ToString(EditDataRow[c_Fields[i]]);
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            if (_Inputs[0].Text.Trim() == string.Empty)
            {
                SystemInfo.ShowMessageInfo("请输入栏目名称！");
                return;
            }
            string errMsg = null;
            string[] values = Array.ConvertAll(_Inputs, t => t.Text.Trim());
            bool result = IsAdd
                ? RenteviaPortal.AddRenteviaPortalWidget(MainForm.RenteviaPortalDataSourceGuid, values[0], values[1], values[2], values[3], ref errMsg)
                : RenteviaPortal.UpdateRenteviaPortalWidget(MainForm.RenteviaPortalDataSourceGuid, Convert.ToInt32(EditDataRow["ID"]), values[0], values[1], values[2], values[3], ref errMsg);
            if (!result)
            {
                SystemInfo.ShowMessageInfo("保存栏目失败！" + errMsg);
                return;
            }
            for (int i = 0; !IsAdd && i < c_Fields.Length; i++)
            {
                EditDataRow[c_Fields[i]] = values[i];
            }
            DialogResult = DialogResult.OK;
        }
    }
}
