/*
 * Shows a dialog that copies the checked rows from each tab of a given tab control into grids of
 * its own. On confirmation it writes one "ufinterface" XML file per tab. Each checked row becomes
 * a head element, plus body entries fetched through a configured relation. Per-tab settings come
 * from the XmlElement kept in each tab's Tag, and account, receiver and sender come from the root
 * of MainForm.s_UfidaConfigDoc. The action text decides the target folder: a configured or chosen
 * folder for "数据导出", the temp folder for "自动上报", which also passes the written files to
 * UCDataSynchro.ReportXml.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using DevExpress.XtraTab;
using AlvaVia.ClientModel;
using AlvaVia.Common;
using AlvaVia.DataView;
using AlvaVia.Windows.CoreRuntime;
using AlvaVia.Windows.SkinsLib;
using AlvaVia.Windows.WinControl;

namespace Ufida
{
    public class FrmDataSynchro : EcaForm
    {
        /// <summary>
        /// Built in CreateEcaViewGrid and read by ExportXml; each page holds the copied Tag and a
        /// grid as its first control.
        /// </summary>
        XtraTabControl _XtraTabControl;
        /// <summary>
        /// Action text used for the captions, the confirmation text and the choice of export
        /// target.
        /// </summary>
        string _Action;
        /// <summary>
        /// Supplies the UpdateProc attribute passed to ReportXml.
        /// </summary>
        XmlElement _ConfigNode;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Panel panelGrids;
        private System.Windows.Forms.Panel panelBottom;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOK;

        /// <summary>
        /// InitializeComponent has to run first, because labelText and panelGrids are used right
        /// after it.
        /// </summary>
        public FrmDataSynchro(string action, XmlElement configNode, XtraTabControl tabSynchro)
        {
            InitializeComponent();
            _Action = action;
            this.Text = action;
            labelText.Text = action;
            _ConfigNode = configNode;
            CreateEcaViewGrid(tabSynchro);
        }
        /// <summary>
        /// 动态创建EcaViewGrid
        /// </summary>
        /// <param name="tabSynchro"></param>
        public void CreateEcaViewGrid(XtraTabControl tabSynchro)
        {
            // Each call adds a new tab control to panelGrids and replaces the reference kept in
            // the field.
            _XtraTabControl = new XtraTabControl();
            _XtraTabControl.Dock = DockStyle.Fill;
            panelGrids.Controls.Add(_XtraTabControl);

            foreach (XtraTabPage page in tabSynchro.TabPages)
            {
                XtraTabPage xtraTabPage = new XtraTabPage();
                xtraTabPage.Text = page.Text;
                // The Tag holds the mapping XmlElement that ExportXml reads, so it has to be
                // carried over.
                xtraTabPage.Tag = page.Tag;
                _XtraTabControl.TabPages.Add(xtraTabPage);

                //创建
                ucECAViewGrid ecaViewGrid = new ucECAViewGrid();
                ecaViewGrid.ucEcaFilter1.Visible = false;
                ecaViewGrid.DevGridView.OptionsView.ShowGroupPanel = false;
                ecaViewGrid.Dock = DockStyle.Fill;
                xtraTabPage.Controls.Add(ecaViewGrid);
                // The new grid is set up from the source page's Name.
                ecaViewGrid.InitECAViewGridControl(page.Name);

                //获取原始数据版
                UCViewData ucViewData = page.Controls[0] as UCViewData;
                // The source page's first control is taken to be a UCViewData; Clone copies only
                // the schema, and ImportRow then copies in the rows whose Checked column equals 1.
                if (ucViewData.HeaderGrid.GridViewDataTable != null)
                {
                    DataTable dt = ucViewData.HeaderGrid.GridViewDataTable.Clone();
                    DataRow[] rows = ucViewData.HeaderGrid.GridViewDataTable.Select("Checked=1");
                    foreach (DataRow row in rows)
                    {
                        dt.ImportRow(row);
                    }
                    ecaViewGrid.DoReflashGridViewData(dt, true);
                }
            }
        }

        /// <summary>
        /// OK
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnOK_Click(object sender, EventArgs e)
        {
            // Nothing happens unless the user answers Yes.
            DialogResult result = SystemInfo.ShowQuestionBox(string.Format("确定要{0}吗？", _Action), false);
            if (result != System.Windows.Forms.DialogResult.Yes)
            {
                return;
            }
            string directory = null;
            // For any other action text, directory stays null, ExportXml returns at once, and the
            // dialog still closes with OK.
            if (_Action == "数据导出")
            {
                directory = SystemConfigInfo.GetUserConfig("Ufida_Location");
                // A configured export folder skips the folder picker; cancelling the picker exports
                // nothing.
                if (string.IsNullOrEmpty(directory))
                {
                    using (FolderBrowserDialog dialog = new FolderBrowserDialog())
                    {
                        dialog.Description = "选择上报数据导出路径";
                        if (dialog.ShowDialog() == DialogResult.OK)
                        {
                            directory = dialog.SelectedPath;
                        }
                        else
                        {
                            return;
                        }
                    }
                }
            }
            else if (_Action == "自动上报")
            {
                // Reported files are written to the user's temp folder.
                directory = Path.GetTempPath();
            }
            List<string> xmlFiles = new List<string>();
            // ExportXml adds the path of each file it writes, and ReportXml reads that list below.
            ExportXml(directory, ref xmlFiles);

            if (_Action == "数据导出")
            {
                SystemInfo.ShowMessageInfo("导出成功！");
            }
            else if (_Action == "自动上报")
            {
                string errorInfo = null;
                string updateProc = _ConfigNode.GetAttribute("UpdateProc");
                // The text that ReportXml leaves in errorInfo is what the user sees next.
                UCDataSynchro.ReportXml(xmlFiles, true, updateProc, ref errorInfo);
                SystemInfo.ShowMessageInfo(errorInfo);
            }
            this.DialogResult = DialogResult.OK;
            this.Close();
        }
        /// <summary>
        /// Cancel
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnCancel_Click(object sender, EventArgs e)
        {
            // Closing with Cancel writes nothing.
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        #region 私有方法
        /// <summary>
        /// 导出XML数据
        /// </summary>
        /// <param name="directory"></param>
        /// <param name="xmlFiles"></param>
        void ExportXml(string directory, ref List<string> xmlFiles)
        {
            // With no directory, the method returns without writing any files.
            if (string.IsNullOrEmpty(directory))
            {
                return;
            }
            if (xmlFiles == null)
            {
                xmlFiles = new List<string>();
            }

            string idField, ignoreFields, xmlFile;
            // Account, receiver and sender are the same for every tab; the other settings are read
            // per tab from the page's Tag.
            string account = MainForm.s_UfidaConfigDoc.DocumentElement.GetAttribute("Account");
            string billType = null;
            string receiver = MainForm.s_UfidaConfigDoc.DocumentElement.GetAttribute("Receiver");
            string sender = MainForm.s_UfidaConfigDoc.DocumentElement.GetAttribute("Sender");
            string rootTag = null;

            string bodyDataGuid, bodyRelation, bodyIgnoreFields;
            bodyDataGuid = bodyRelation = bodyIgnoreFields = null;
            foreach (XtraTabPage page in _XtraTabControl.TabPages)
            {
                // The Tag was copied from the source page in CreateEcaViewGrid and is taken to be
                // an XmlElement.
                XmlElement bodyMap = page.Tag as XmlElement;
                billType = bodyMap.GetAttribute("BillType");
                idField = bodyMap.GetAttribute("IDField");
                ignoreFields = bodyMap.GetAttribute("IgnoreFields");
                //交换文件用 ecadoc
                rootTag = bodyMap.GetAttribute("RootTag");
                bodyIgnoreFields = bodyMap.GetAttribute("BodyIgnoreFields");
                // An empty RootTag falls back to "ecadoc", so the elements become ecadoc,
                // ecadoc_head and ecadoc_body.
                rootTag = string.IsNullOrEmpty(rootTag) ? "ecadoc" : rootTag;
                //表体获取自动
                bodyDataGuid = bodyMap.GetAttribute("BodyDataGuid");
                bodyRelation = bodyMap.GetAttribute("BodyRelation");
                // The grid is the first control of the page, as added in CreateEcaViewGrid.
                ucECAViewGrid gridView = page.Controls[0] as ucECAViewGrid;
                if (gridView.GridViewDataTable != null)
                {
                    string[] fields = GetXmlFields(gridView.GridViewDataTable, ignoreFields);
                    // Only checked rows are written, so a tab with no checked rows still produces
                    // a file holding an empty ufinterface element.
                    DataRow[] rows = gridView.GridViewDataTable.Select("Checked=1");
                    StringBuilder xml = new StringBuilder();
                    xml.AppendLine("<?xml version=\"1.0\" encoding=\"UTF-8\"?>");
                    // Attribute values are escaped; filename and the file on disk both come from
                    // the tab text.
                    xml.AppendLine(string.Format("<ufinterface account=\"{0}\" billtype=\"{1}\" filename=\"{2}\" isexchange=\"Y\" proc=\"add\" receiver=\"{3}\" replace=\"Y\" roottag=\"{4}\" sender=\"{5}\">", System.Security.SecurityElement.Escape(account), System.Security.SecurityElement.Escape(billType),
                        System.Security.SecurityElement.Escape(string.Format("{0}.xml", page.Text)), System.Security.SecurityElement.Escape(receiver), System.Security.SecurityElement.Escape(rootTag), System.Security.SecurityElement.Escape(sender)));
                    foreach (DataRow row in rows)
                    {
                        SetDataRowToXml(gridView, ref xml, row, idField, fields, rootTag, bodyDataGuid, bodyRelation, bodyIgnoreFields);
                    }
                    xml.AppendLine("</ufinterface>");

                    // The file is named after the tab text, so two tabs with the same text write
                    // to the same path, the later one replacing the earlier. StreamWriter also
                    // replaces any existing file and writes UTF-8, as the declaration states.
                    xmlFile = Path.Combine(directory, string.Format("{0}.xml", page.Text));
                    xmlFiles.Add(xmlFile);
                    using (StreamWriter writer = new StreamWriter(xmlFile))
                    {
                        writer.Write(xml);
                    }
                }
            }
        }

        /// <summary>
        /// 获取日期字段显示格式
        /// </summary>
        /// <param name="dataGuid"></param>
        /// <param name="fieldName"></param>
        /// <returns></returns>
        string GetDateTimeDisplayFormat(string dataGuid, string fieldName)
        {
            // Opens the view model for dataGuid and looks up the row whose Alias_Name equals
            // fieldName. It returns that row's DisplayFormat, or null when the column or the row
            // is missing. This runs once for every date value written.
            using (EcaDataViewModel model = new EcaDataViewModel(dataGuid))
            {
                using (DataTable fieldTable = model.GetDataViewFieds())
                {
                    if (fieldTable.Columns.Contains("DisplayFormat"))
                    {
                        DataRow[] rows = fieldTable.Select(string.Format("Alias_Name='{0}'", fieldName));
                        if (rows.Length == 0)
                        {
                            return null;
                        }
                        return rows[0]["DisplayFormat"].ToString();
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// 设置Xml行
        /// </summary>
        /// <param name="xml"></param>
        void SetDataRowToXml(ucECAViewGrid ecaViewGrid, ref StringBuilder xml, DataRow dr, string idField, string[] fields, string rootTag, string bodyDataGuid, string bodyRelation, string bodyIgnoreFields)
        {
            // Writes one record in the form <root id="..."><root_head>fields</root_head>, then an
            // optional <root_body> with one <entry> per body row, then </root>. Values are
            // escaped, while element names come from rootTag and the field names.
            xml.AppendLine(string.Format("  <{0} id=\"{1}\">", rootTag, System.Security.SecurityElement.Escape(Convert.ToString(dr[idField]))));
            string value = null;
            xml.AppendLine(string.Format("        <{0}_head>", rootTag));
            foreach (string field in fields)
            {
                value = null;
                // Looking up a column by its lowercased name still finds it, because
                // DataColumnCollection falls back to a case-insensitive match.
                if (dr.Table.Columns[field].DataType == typeof(DateTime))
                {
                    // A DBNull date leaves value null; Escape then returns null and the element is
                    // written empty.
                    if (dr[field] != System.DBNull.Value)
                    {
                        // The value is parsed from its text and formatted with the view's
                        // DisplayFormat, for example "yyyy/MM/dd"; when no format is found it
                        // falls back to "yyyy-MM-dd".
                        DateTime dt = DateTime.Parse(dr[field].ToString());
                        string format = GetDateTimeDisplayFormat(ecaViewGrid.ViewDataGuid, field);
                        if (!string.IsNullOrEmpty(format))
                        {
                            value = dt.ToString(format);
                        }
                        else
                        {
                            value = dt.ToString("yyyy-MM-dd");
                        }
                    }
                }
                else
                {
                    // Non-date values use ToString, so DBNull becomes an empty string.
                    value = dr[field].ToString();
                }
                xml.AppendLine(string.Format("          <{0}>{1}</{0}>", field, System.Security.SecurityElement.Escape(value)));
            }
            xml.AppendLine(string.Format("        </{0}_head>", rootTag));
            //表体
            DataSet bodyData = GetBodyDataSet(dr, bodyDataGuid, bodyRelation);
            // Body entries are written only when a relation is configured and the first table of
            // the returned data has rows.
            if (bodyData != null && bodyData.Tables[0].Rows.Count > 0)
            {
                // The body field list is worked out again for every head row, with
                // BodyIgnoreFields applied.
                string[] bodyFields = GetXmlFields(bodyData.Tables[0], bodyIgnoreFields);
                xml.AppendLine(string.Format("        <{0}_body>", rootTag));
                foreach (DataRow bodyDataRow in bodyData.Tables[0].Rows)
                {
                    value = null;
                    xml.AppendLine("            <entry>");
                    foreach (string field in bodyFields)
                    {
                        value = null;
                        if (bodyDataRow.Table.Columns[field].DataType == typeof(DateTime))
                        {
                            if (bodyDataRow[field] != System.DBNull.Value)
                            {
                                DateTime dt = DateTime.Parse(bodyDataRow[field].ToString());
                                // Body dates look up their format in the body view (bodyDataGuid),
                                // not in the grid's view.
                                string format = GetDateTimeDisplayFormat(bodyDataGuid, field);
                                if (!string.IsNullOrEmpty(format))
                                {
                                    value = dt.ToString(format);
                                }
                                else
                                {
                                    value = dt.ToString("yyyy-MM-dd");
                                }
                            }
                        }
                        else
                        {
                            value = bodyDataRow[field].ToString();
                        }
                        xml.AppendLine(string.Format("              <{0}>{1}</{0}>", field, System.Security.SecurityElement.Escape(value)));
                    }
                    xml.AppendLine("            </entry>");
                }
                xml.AppendLine(string.Format("        </{0}_body>", rootTag));
            }
            xml.AppendLine(string.Format("    </{0}>", rootTag));
        }
        /// <summary>
        /// 获取表体数据
        /// </summary>
        /// <returns></returns>
        DataSet GetBodyDataSet(DataRow headerRow, string bodyDataGuid, string bodyRelation)
        {
            // The body view guid and the relation are both required; without them the record has
            // no body.
            if (string.IsNullOrEmpty(bodyDataGuid) || string.IsNullOrEmpty(bodyRelation))
            {
                return null;
            }
            EcaDataViewModel model = new EcaDataViewModel(bodyDataGuid);
            // The relation reads "bodyField=headerField". For example, "HeadID=id" with a header
            // id of 42 gives the filter "<resolved HeadID>='42'", and single quotes in the value
            // are doubled, so O'Neil becomes 'O''Neil'.
            string[] relationFields = bodyRelation.Split('=');
            object headerValue = headerRow[relationFields[1]];
            // The body field name is resolved through the model to its table-qualified form before
            // the model is disposed.
            string fieldName = model.getFieldNameWithTableName(relationFields[0]);
            model.Dispose();
            string filter = string.Format("{0}='{1}'", fieldName, Convert.ToString(headerValue).Replace("'", "''"));

            // The body view is opened with the relation as its foreign-key filter and returned as
            // the DataSet.
            AlvaViaDataView dataView = new AlvaViaDataView(bodyDataGuid);
            dataView.FKFilter = filter;
            dataView.OpenDataView();
            return dataView;
        }

        /// <summary>
        /// 获取XML字段
        /// </summary>
        /// <param name="gridViewDataTable"></param>
        /// <param name="ignoreFields"></param>
        /// <returns></returns>
        string[] GetXmlFields(DataTable gridViewDataTable, string ignoreFields)
        {
            // Returns the table's column names in order, lowercased and without the ignored ones.
            // For example, columns ID, Checked and Name with "Checked,Memo" give ["id","name"].
            var ignoreList = GetIgnoreFieldList(ignoreFields);
            List<string> fieldList = new List<string>();
            foreach (DataColumn dc in gridViewDataTable.Columns)
            {
                if (!ignoreList.Contains(dc.ColumnName.ToLower()))
                {
                    fieldList.Add(dc.ColumnName.ToLower());
                }
            }
            return fieldList.ToArray();
        }
        /// <summary>
        /// Splits on commas, drops empty pieces and lowercases the rest; pieces are not trimmed, so
        /// " Memo" never matches a column.
        /// </summary>
        List<string> GetIgnoreFieldList(string ignoreFields)
        {
            List<string> ignoreList = new List<string>();
            if (string.IsNullOrEmpty(ignoreFields))
            {
                return ignoreList;
            }
            foreach (string s in ignoreFields.Split(','))
            {
                if (!string.IsNullOrEmpty(s))
                {
                    ignoreList.Add(s.ToLower());
                }
            }
            return ignoreList;
        }
        #endregion

        /// <summary>
        /// Disposes the designer components before the base form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: the grids panel fills the content area above a bottom panel holding the
        /// OK and Cancel buttons. The "数据验证" captions set here are replaced by the action text in
        /// the constructor.
        /// </summary>
        private void InitializeComponent()
        {
            this.panelGrids = new System.Windows.Forms.Panel();
            this.panelBottom = new System.Windows.Forms.Panel();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOK = new System.Windows.Forms.Button();
            this.Domain.SuspendLayout();
            this.PanelTitileICO.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.FormIco)).BeginInit();
            this.panelBottom.SuspendLayout();
            this.SuspendLayout();
            // 
            // PanelFooter
            // 
            this.PanelFooter.Size = new System.Drawing.Size(597, 0);
            // 
            // Domain
            // 
            this.Domain.Controls.Add(this.panelGrids);
            this.Domain.Controls.Add(this.panelBottom);
            this.Domain.Size = new System.Drawing.Size(677, 495);
            // 
            // labelText
            // 
            this.labelText.Size = new System.Drawing.Size(639, 24);
            this.labelText.Text = "数据验证";
            // 
            // panelGrids
            // 
            this.panelGrids.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelGrids.Location = new System.Drawing.Point(0, 0);
            this.panelGrids.Name = "panelGrids";
            this.panelGrids.Size = new System.Drawing.Size(677, 439);
            this.panelGrids.TabIndex = 0;
            // 
            // panelBottom
            // 
            this.panelBottom.Controls.Add(this.btnCancel);
            this.panelBottom.Controls.Add(this.btnOK);
            this.panelBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelBottom.Location = new System.Drawing.Point(0, 439);
            this.panelBottom.Name = "panelBottom";
            this.panelBottom.Size = new System.Drawing.Size(677, 56);
            this.panelBottom.TabIndex = 1;
            // 
            // btnCancel
            // 
            this.btnCancel.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.btnCancel.Location = new System.Drawing.Point(367, 16);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 23);
            this.btnCancel.TabIndex = 0;
            this.btnCancel.Text = "取消";
            this.btnCancel.UseVisualStyleBackColor = true;
            this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
            // 
            // btnOK
            // 
            this.btnOK.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.btnOK.Location = new System.Drawing.Point(260, 16);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 23);
            this.btnOK.TabIndex = 0;
            this.btnOK.Text = "确定";
            this.btnOK.UseVisualStyleBackColor = true;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // FrmDataSynchro
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(687, 524);
            this.Name = "FrmDataSynchro";
            this.Text = "数据验证";
            this.Domain.ResumeLayout(false);
            this.PanelTitileICO.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.FormIco)).EndInit();
            this.panelBottom.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
