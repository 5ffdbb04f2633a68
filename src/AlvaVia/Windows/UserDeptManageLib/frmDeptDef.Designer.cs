namespace AlvaVia.Windows.UserDeptManageLib
{
    partial class frmDeptDef
    {
        /// <summary>
        /// 必需的设计器变量。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 清理所有正在使用的资源。
        /// </summary>
        /// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows 窗体设计器生成的代码

        /// <summary>
        /// 设计器支持所需的方法 - 不要
        /// 使用代码编辑器修改此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.txtNodeID = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.txtNodeType = new System.Windows.Forms.NumericUpDown();
            this.txtNodeDesc = new System.Windows.Forms.TextBox();
            this.txtDeptCode = new System.Windows.Forms.TextBox();
            this.txtNodeName = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.cbIsAssignDept = new System.Windows.Forms.CheckBox();
            this.Domain.SuspendLayout();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtNodeType)).BeginInit();
            this.SuspendLayout();
            // 
            // Domain
            // 
            this.Domain.Controls.Add(this.btnCancel);
            this.Domain.Controls.Add(this.btnOK);
            this.Domain.Controls.Add(this.groupBox1);
            this.Domain.Size = new System.Drawing.Size(394, 337);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.cbIsAssignDept);
            this.groupBox1.Controls.Add(this.txtNodeID);
            this.groupBox1.Controls.Add(this.label5);
            this.groupBox1.Controls.Add(this.txtNodeType);
            this.groupBox1.Controls.Add(this.txtNodeDesc);
            this.groupBox1.Controls.Add(this.txtDeptCode);
            this.groupBox1.Controls.Add(this.txtNodeName);
            this.groupBox1.Controls.Add(this.label6);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.label1);
            this.groupBox1.Dock = System.Windows.Forms.DockStyle.Top;
            this.groupBox1.Location = new System.Drawing.Point(0, 0);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(394, 273);
            this.groupBox1.TabIndex = 0;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "部门信息";
            // 
            // txtNodeID
            // 
            this.txtNodeID.Location = new System.Drawing.Point(92, 23);
            this.txtNodeID.Name = "txtNodeID";
            this.txtNodeID.ReadOnly = true;
            this.txtNodeID.Size = new System.Drawing.Size(202, 21);
            this.txtNodeID.TabIndex = 5;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(22, 27);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(65, 12);
            this.label5.TabIndex = 4;
            this.label5.Text = "NodeID  ：";
            // 
            // txtNodeType
            // 
            this.txtNodeType.Location = new System.Drawing.Point(92, 110);
            this.txtNodeType.Name = "txtNodeType";
            this.txtNodeType.Size = new System.Drawing.Size(202, 21);
            this.txtNodeType.TabIndex = 2;
            this.txtNodeType.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.txtNodeType.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // txtNodeDesc
            // 
            this.txtNodeDesc.Location = new System.Drawing.Point(92, 168);
            this.txtNodeDesc.Multiline = true;
            this.txtNodeDesc.Name = "txtNodeDesc";
            this.txtNodeDesc.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.txtNodeDesc.Size = new System.Drawing.Size(293, 69);
            this.txtNodeDesc.TabIndex = 3;
            // 
            // txtDeptCode
            // 
            this.txtDeptCode.Location = new System.Drawing.Point(92, 80);
            this.txtDeptCode.Name = "txtDeptCode";
            this.txtDeptCode.Size = new System.Drawing.Size(202, 21);
            this.txtDeptCode.TabIndex = 1;
            // 
            // txtNodeName
            // 
            this.txtNodeName.Location = new System.Drawing.Point(92, 50);
            this.txtNodeName.Name = "txtNodeName";
            this.txtNodeName.Size = new System.Drawing.Size(202, 21);
            this.txtNodeName.TabIndex = 0;
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.ForeColor = System.Drawing.Color.Red;
            this.label6.Location = new System.Drawing.Point(90, 245);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(215, 12);
            this.label6.TabIndex = 0;
            this.label6.Tag = "NoSkin";
            this.label6.Text = "部门类型为1，表示作为人员的一级部门";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(21, 166);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(65, 12);
            this.label3.TabIndex = 0;
            this.label3.Text = "部门描述：";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(22, 84);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(65, 12);
            this.label4.TabIndex = 0;
            this.label4.Text = "部门代码：";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(22, 114);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(65, 12);
            this.label2.TabIndex = 0;
            this.label2.Text = "部门类型：";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(22, 54);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(65, 12);
            this.label1.TabIndex = 0;
            this.label1.Text = "部门名称：";
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(169, 293);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 1;
            this.btnOK.Text = "确定";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(296, 293);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 1;
            this.btnCancel.Text = "取消";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // cbIsAssignDept
            // 
            this.cbIsAssignDept.AutoSize = true;
            this.cbIsAssignDept.Location = new System.Drawing.Point(92, 140);
            this.cbIsAssignDept.Name = "cbIsAssignDept";
            this.cbIsAssignDept.Size = new System.Drawing.Size(240, 16);
            this.cbIsAssignDept.TabIndex = 6;
            this.cbIsAssignDept.Text = "指派部门（用于流程中节点的部门指派）";
            this.cbIsAssignDept.UseVisualStyleBackColor = true;
            // 
            // frmDeptDef
            // 
            this.AcceptButton = this.btnOK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(412, 373);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmDeptDef";
            this.ShowInTaskbar = false;
            this.Text = "添加部门";
            this.Load += new System.EventHandler(this.frmDeptDef_Load);
            this.Domain.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtNodeType)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.NumericUpDown txtNodeType;
        private System.Windows.Forms.TextBox txtNodeName;
        private System.Windows.Forms.TextBox txtNodeDesc;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.TextBox txtDeptCode;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox txtNodeID;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.CheckBox cbIsAssignDept;
    }
}
