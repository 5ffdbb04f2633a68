/*
 * Shows a dialog where the user reorders portal widgets and saves that order. SetWidgets must be
 * called before the dialog is shown. It fills a flat tree with one node per row, using the Name
 * column for the text and keeping ID in the node's Tag. The up and down buttons swap the selected
 * node with a neighbouring sibling. On OK, GetOrderNoTable turns each top-level node's position
 * into a WID/OrderNo row and sends it to RenteviaPortal.SetRenteviaPortalWidgetOrderNo.
 * DialogResult becomes OK only when that save succeeds.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using AlvaVia.Windows.CoreRuntime;
using AlvaVia.Windows.SkinsLib;
using AlvaVia.Framework;

namespace AlvaVia.PortalManageLib
{
    /// <summary>
    /// 门户页面排序设置器
    /// </summary>
    internal class FrmSetWidgetOrderNo : RenteviaForm
    {
        private System.ComponentModel.IContainer components = null;
        private TreeView tvWidgets;
        private Panel panel1;
        private Button btnCancel;
        private Button btnOk;
        private Button btnDown;
        private Button btnUp;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmSetWidgetOrderNo));
            this.tvWidgets = new TreeView();
            this.panel1 = new Panel();
            this.btnCancel = new Button();
            this.btnOk = new Button();
            this.btnUp = new Button();
            this.btnDown = new Button();
            this.Domain.SuspendLayout();
            this.PanelTitileICO.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.FormIco)).BeginInit();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // PanelFooter
            // 
            this.PanelFooter.Size = new Size(597, 0);
            // 
            // Domain
            // 
            this.Domain.Controls.Add(this.btnDown);
            this.Domain.Controls.Add(this.btnUp);
            this.Domain.Controls.Add(this.tvWidgets);
            this.Domain.Controls.Add(this.panel1);
            this.Domain.Size = new Size(256, 288);
            // 
            // labelText
            // 
            this.labelText.Size = new Size(218, 24);
            this.labelText.Text = "排序设置";
            // 
            // tvWidgets
            // 
            this.tvWidgets.Dock = DockStyle.Left;
            this.tvWidgets.Font = new Font("宋体", 10.5F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(134)));
            this.tvWidgets.Location = new Point(0, 0);
            this.tvWidgets.Name = "tvWidgets";
            this.tvWidgets.ShowRootLines = false;
            this.tvWidgets.Size = new Size(213, 237);
            this.tvWidgets.TabIndex = 0;
            this.tvWidgets.AfterSelect += new TreeViewEventHandler(this.tvWidgets_AfterSelect);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.btnCancel);
            this.panel1.Controls.Add(this.btnOk);
            this.panel1.Dock = DockStyle.Bottom;
            this.panel1.Location = new Point(0, 237);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(256, 51);
            this.panel1.TabIndex = 1;
            // 
            // btnCancel
            // 
            this.btnCancel.Location = new Point(138, 11);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(75, 23);
            this.btnCancel.TabIndex = 0;
            this.btnCancel.Text = "取消(&C)";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
            // 
            // btnOk
            // 
            this.btnOk.Location = new Point(28, 11);
            this.btnOk.Name = "btnOk";
            this.btnOk.Size = new Size(75, 23);
            this.btnOk.TabIndex = 0;
            this.btnOk.Text = "确定(&O)";
            this.btnOk.UseVisualStyleBackColor = true;
            this.btnOk.Click += new EventHandler(this.btnOk_Click);
            // 
            // btnUp
            // 
            this.btnUp.Image = ((Image)(resources.GetObject("btnUp.Image")));
            this.btnUp.Location = new Point(220, 84);
            this.btnUp.Name = "btnUp";
            this.btnUp.Size = new Size(27, 26);
            this.btnUp.TabIndex = 2;
            this.btnUp.UseVisualStyleBackColor = true;
            this.btnUp.Click += new EventHandler(this.btnUp_Click);
            // 
            // btnDown
            // 
            this.btnDown.Image = ((Image)(resources.GetObject("btnDown.Image")));
            this.btnDown.Location = new Point(220, 124);
            this.btnDown.Name = "btnDown";
            this.btnDown.Size = new Size(27, 26);
            this.btnDown.TabIndex = 2;
            this.btnDown.UseVisualStyleBackColor = true;
            this.btnDown.Click += new EventHandler(this.btnDown_Click);
            // 
            // FrmSetWidgetOrderNo
            // 
            this.AcceptButton = this.btnOk;
            this.AutoScaleDimensions = new SizeF(6F, 12F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(266, 317);
            this.Name = "FrmSetWidgetOrderNo";
            this.Text = "排序设置";
            this.Domain.ResumeLayout(false);
            this.PanelTitileICO.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.FormIco)).EndInit();
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
        #endregion

        public FrmSetWidgetOrderNo()
        {
            InitializeComponent();
        }

        #region 公共方法
        /// <summary>
        /// 返回门户窗体对象集合
        /// </summary>
        /// <param name="dtWidgets">门户窗体对象集合</param>
        internal void SetWidgets(DataTable dtWidgets)
        {
            // Clearing first means a second call replaces the list instead of appending to it.
            tvWidgets.Nodes.Clear();
            TreeNode node;
            foreach (DataRow row in dtWidgets.Rows)
            {
                node = new TreeNode(row["Name"].ToString());
                // The ID is kept as a string and is written back unchanged as WID when the order
                // is saved.
                node.Tag = row["ID"].ToString();
                tvWidgets.Nodes.Add(node);
            }

        }
        #endregion

        #region 私有方法
        private void btnUp_Click(object sender, EventArgs e)
        {
            if (tvWidgets == null) return;
            TreeNode curNode = tvWidgets.SelectedNode;
            if (curNode == null)
            {
                SystemInfo.ShowMessageInfo("请选择要移动的节点！");
                return;
            }
            TreeNode parentNode = curNode.Parent;
            int idx = curNode.Index;
            // Index 0 is already the first node, so moving it would insert at -1.
            if (idx < 1) return; // 已经是第一个
            TreeNodeCollection nodes = (parentNode == null) ? tvWidgets.Nodes : parentNode.Nodes;
            // Removing and then inserting at idx - 1 swaps the node with its previous sibling: a
            // node at index 2 moves to 1, and the old index-1 node shifts to 2.
            nodes.Remove(curNode);
            nodes.Insert(idx - 1, curNode);
            // Reselecting the moved node keeps it selected and highlighted, so the user can press
            // the button again.
            tvWidgets.SelectedNode = curNode;
        }

        private void btnDown_Click(object sender, EventArgs e)
        {
            if (tvWidgets == null) return;
            TreeNode curNode = tvWidgets.SelectedNode;
            if (curNode == null)
            {
                SystemInfo.ShowMessageInfo("请选择要移动的节点！");
                return;
            }
            TreeNode parentNode = curNode.Parent;
            int idx = curNode.Index;
            TreeNodeCollection nodes = (parentNode == null) ? tvWidgets.Nodes : parentNode.Nodes;
            // With three nodes, index 2 equals Count - 1, so the last node stays where it is.
            if (idx >= nodes.Count - 1) return; // 已经是最后一个
            nodes.Remove(curNode);
            nodes.Insert(idx + 1, curNode);
            tvWidgets.SelectedNode = curNode;
        }

        /// <summary>
        /// 获取排序结果数据集，在保存时使用
        /// </summary>
        /// <returns></returns>
        private DataTable GetOrderNoTable()
        {
            DataTable tb = new DataTable();
            tb.Columns.Add("WID");
            tb.Columns.Add("OrderNo");
            DataRow nr;
            // Only top-level nodes are read, and the order number is the node's current index, so
            // the first node gets OrderNo 0.
            foreach (TreeNode node in tvWidgets.Nodes)
            {
                nr = tb.NewRow();
                nr["WID"] = node.Tag;
                nr["OrderNo"] = node.Index;  // 序号相当于节点下标
                tb.Rows.Add(nr);
            }
            return tb;
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            string msg = null;
            // On failure, msg receives the reason, which is added to the error message.
            if (RenteviaPortal.SetRenteviaPortalWidgetOrderNo(MainForm.RenteviaPortalDataSourceGuid, GetOrderNoTable(), out msg))
            {
                SystemInfo.ShowMessageInfo("设置成功！");
            }
            else
            {
                SystemInfo.ShowMessageInfo("设置失败！" + msg);
                // Returning here leaves DialogResult unset, so the dialog stays open for another
                // try or Cancel.
                return;
            }
            DialogResult = DialogResult.OK;
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// 选择节点后设置颜色
        /// </summary>
        TreeNode _selectedNode = null;
        /// <summary>
        /// _selectedNode holds the node that was last highlighted, so its colour can be reset when
        /// the selection moves.
        /// </summary>
        private void tvWidgets_AfterSelect(object sender, TreeViewEventArgs e)
        {
            if (_selectedNode != null)
            {
                // The previous node gets the tree's default colour back before the new selection
                // is painted blue.
                _selectedNode.ForeColor = tvWidgets.ForeColor;
            }
            _selectedNode = tvWidgets.SelectedNode;
            _selectedNode.ForeColor = Color.Blue;
        }
        #endregion
    }
}
