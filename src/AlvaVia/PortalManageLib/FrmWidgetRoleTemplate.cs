using System;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using AlvaVia.Framework;
using AlvaVia.Windows.CoreRuntime;
using AlvaVia.Windows.SkinsLib;

namespace AlvaVia.PortalManageLib
{
    /// <summary>
    /// 角色模板：设置角色的模板名称和级别，保存后显示在角色节点下（每个角色一个模板）。
    /// </summary>
    public class FrmWidgetRoleTemplate : RenteviaForm
    {
        private TextBox txtTemplateName;
        private NumericUpDown txtPriority;
        private Button btnOK;
        private Button btnCancel;

        /// <summary>The role's tree node; its Tag is the RoleID.</summary>
        public TreeNode RoleNode { get; set; }

        public FrmWidgetRoleTemplate()
        {
            txtTemplateName = new TextBox { Name = "txtTemplateName", Location = new Point(90, 14), Width = 200 };
            txtPriority = new NumericUpDown { Name = "txtPriority", Location = new Point(90, 44), Width = 80, Maximum = 999 };
            btnOK = new Button { Name = "btnOK", Text = "确定", Location = new Point(134, 80) };
            btnCancel = new Button { Name = "btnCancel", Text = "取消", Location = new Point(215, 80), DialogResult = DialogResult.Cancel };
            btnOK.Click += new EventHandler(btnOK_Click);
            Domain.Controls.AddRange(new Control[] {
                new Label { Text = "模板名称：", Location = new Point(12, 18), AutoSize = true }, txtTemplateName,
                new Label { Text = "级别：", Location = new Point(12, 48), AutoSize = true }, txtPriority, btnOK, btnCancel });
            ClientSize = new Size(320, 145);
            AcceptButton = btnOK;
            CancelButton = btnCancel;
            MaximizeBox = MinimizeBox = ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Load += new EventHandler(FrmWidgetRoleTemplate_Load);
        }

        private TreeNode TemplateNode
        {
            get
            {
                foreach (TreeNode node in RoleNode.Nodes)
                {
                    if (node.ImageKey == UCWidgetsInRoles.c_TemplateIcoName) return node;
                }
                return null;
            }
        }

        private void FrmWidgetRoleTemplate_Load(object sender, EventArgs e)
        {
            labelText.Text = Text = "模板 - " + RoleNode.Text;
            if (TemplateNode != null)
            {
                txtTemplateName.Text = TemplateNode.Tag.ToString();
                txtPriority.Value = Convert.ToDecimal(Regex.Match(TemplateNode.Text, @"级别(\d+)$").Groups[1].Value);
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            string templateName = txtTemplateName.Text.Trim();
            if (templateName == string.Empty)
            {
                SystemInfo.ShowMessageInfo("请输入模板名称！");
                return;
            }
            string errMsg = null;
            int priority = Convert.ToInt32(txtPriority.Value);
            if (!RenteviaPortal.SaveWidgetRoleTemplate(Convert.ToInt32(RoleNode.Tag), templateName, priority, ref errMsg))
            {
                SystemInfo.ShowMessageInfo("保存模板失败！" + errMsg);
                return;
            }
            if (TemplateNode != null)
            {
                RoleNode.Nodes.Remove(TemplateNode);
            }
            TreeNode templateNode = new TreeNode(string.Format("模板<{0}>,级别{1}", templateName, priority));
            templateNode.Tag = templateName;
            templateNode.ImageKey = templateNode.SelectedImageKey = UCWidgetsInRoles.c_TemplateIcoName;
            RoleNode.Nodes.Insert(0, templateNode);
            RoleNode.Expand();
            DialogResult = DialogResult.OK;
        }
    }
}
