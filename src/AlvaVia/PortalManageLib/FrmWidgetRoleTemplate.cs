/*
 * Dialog that sets one role's template name and priority and mirrors the result in the role's tree
 * node. The template is kept as a child node of RoleNode, marked by the template icon key, with
 * the name in its Tag and the priority at the end of its text. Load reads both back from that
 * node. OK saves through RenteviaPortal and then replaces the node. RoleNode must be set before
 * the dialog loads.
 */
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
        private System.ComponentModel.IContainer components = null;
        private Label label1;
        private Label label2;
        private TextBox txtTemplateName;
        private NumericUpDown txtPriority;
        private Button btnOK;
        private Button btnCancel;

        /// <summary>The role's tree node; its Tag is the RoleID.</summary>
        public TreeNode RoleNode { get; set; }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region 窗体设计器生成的代码
        private void InitializeComponent()
        {
            this.label1 = new Label();
            this.label2 = new Label();
            this.txtTemplateName = new TextBox();
            this.txtPriority = new NumericUpDown();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.Domain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtPriority)).BeginInit();
            this.SuspendLayout();
            // 
            // Domain
            // 
            this.Domain.Controls.Add(this.label1);
            this.Domain.Controls.Add(this.txtTemplateName);
            this.Domain.Controls.Add(this.label2);
            this.Domain.Controls.Add(this.txtPriority);
            this.Domain.Controls.Add(this.btnOK);
            this.Domain.Controls.Add(this.btnCancel);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new Point(12, 18);
            this.label1.Name = "label1";
            this.label1.Size = new Size(65, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "模板名称：";
            // 
            // txtTemplateName
            // 
            this.txtTemplateName.Location = new Point(90, 14);
            this.txtTemplateName.Name = "txtTemplateName";
            this.txtTemplateName.Size = new Size(200, 21);
            this.txtTemplateName.TabIndex = 1;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new Point(12, 48);
            this.label2.Name = "label2";
            this.label2.Size = new Size(41, 12);
            this.label2.TabIndex = 2;
            this.label2.Text = "级别：";
            // 
            // txtPriority
            // 
            this.txtPriority.Location = new Point(90, 44);
            this.txtPriority.Maximum = new decimal(new int[] {
            999,
            0,
            0,
            0});
            this.txtPriority.Name = "txtPriority";
            this.txtPriority.Size = new Size(80, 21);
            this.txtPriority.TabIndex = 3;
            // 
            // btnOK
            // 
            this.btnOK.Location = new Point(134, 80);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new Size(75, 23);
            this.btnOK.TabIndex = 4;
            this.btnOK.Text = "确定";
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(215, 80);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(75, 23);
            this.btnCancel.TabIndex = 5;
            this.btnCancel.Text = "取消";
            // 
            // FrmWidgetRoleTemplate
            // 
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(320, 145);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FrmWidgetRoleTemplate";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Load += new EventHandler(this.FrmWidgetRoleTemplate_Load);
            this.Domain.ResumeLayout(false);
            this.Domain.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtPriority)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion

        public FrmWidgetRoleTemplate()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Recomputed on every access by scanning RoleNode's children for the template icon;
        /// returns the first such child, or null when the role has none.
        /// </summary>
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
                // Reads the priority from the text built in btnOK_Click: for "模板<A>,级别12" the
                // trailing digits match and give 12.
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
            // The up-down control runs from 0 to 999 with no decimals, so the conversion keeps the
            // whole number shown.
            int priority = Convert.ToInt32(txtPriority.Value);
            // RoleNode.Tag holds the RoleID; the tree is changed only after this save succeeds.
            if (!RenteviaPortal.SaveWidgetRoleTemplate(Convert.ToInt32(RoleNode.Tag), templateName, priority, ref errMsg))
            {
                SystemInfo.ShowMessageInfo("保存模板失败！" + errMsg);
                return;
            }
            // Removing the old node first keeps at most one template node under the role.
            if (TemplateNode != null)
            {
                RoleNode.Nodes.Remove(TemplateNode);
            }
            TreeNode templateNode = new TreeNode(string.Format("模板<{0}>,级别{1}", templateName, priority));
            templateNode.Tag = templateName;
            templateNode.ImageKey = templateNode.SelectedImageKey = UCWidgetsInRoles.c_TemplateIcoName;
            // Inserted at index 0 so the template is the role's first child; the role is then
            // expanded to show it.
            RoleNode.Nodes.Insert(0, templateNode);
            RoleNode.Expand();
            DialogResult = DialogResult.OK;
        }
    }
}
