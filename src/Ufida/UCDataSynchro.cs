/*
 * Builds a data-synchronisation panel driven by the shared config document
 * MainForm.s_UfidaConfigDoc and by the config element handed to the constructor. Setup creates one
 * tab per matching Data node, each holding a UCViewData that initialises its grid from the tab's
 * Tag when its Load event fires, then adds custom toolbar buttons listed under CustomToolBar.
 * Toolbar buttons run stored procedures, optionally with the user ID and the checked row keys, and
 * afterwards refresh every tab's grid. ReportXml posts each chosen XML file to the configured Url,
 * parses and logs the reply, runs an optional status procedure on the file's row ids and can
 * delete the file.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using DevExpress.Utils;
using DevExpress.XtraTab;
using AlvaVia.DataView;
using AlvaVia.Windows.CoreRuntime;
using AlvaVia.Windows.Reports;
using AlvaVia.Windows.SkinsLib;

namespace Ufida
{
    /// <summary>
    /// The click handlers depend on _MdiTabControl and _ConfigNode, which CreateECAViewGrid fills
    /// in; the constructor calls it, so every handler finds both set.
    /// </summary>
    public class UCDataSynchro : UserControl
    {
        #region 组件设计器生成的代码

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.Panel panelDataViews;
        private System.Windows.Forms.ToolStripButton itemExportData;
        private System.Windows.Forms.ToolStripButton itemUserSynchro;
        private System.Windows.Forms.ToolStripButton itemAutoSynchro;
        private System.Windows.Forms.ToolStripButton itemExeProc;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// panelDataViews (Fill) is added before toolStrip1, so the toolbar is docked first and the
        /// panel takes the area below it. itemExeProc starts hidden; CreateECAViewGrid decides
        /// whether to show it.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UCDataSynchro));
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.itemExeProc = new System.Windows.Forms.ToolStripButton();
            this.itemAutoSynchro = new System.Windows.Forms.ToolStripButton();
            this.itemExportData = new System.Windows.Forms.ToolStripButton();
            this.itemUserSynchro = new System.Windows.Forms.ToolStripButton();
            this.panelDataViews = new System.Windows.Forms.Panel();
            this.toolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.itemExeProc,
            this.itemAutoSynchro,
            this.itemExportData,
            this.itemUserSynchro});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(440, 25);
            this.toolStrip1.TabIndex = 0;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // itemExeProc
            // 
            this.itemExeProc.Image = ((System.Drawing.Image)(resources.GetObject("itemExeProc.Image")));
            this.itemExeProc.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.itemExeProc.Name = "itemExeProc";
            this.itemExeProc.Size = new System.Drawing.Size(76, 22);
            this.itemExeProc.Text = "生成数据";
            this.itemExeProc.Visible = false;
            this.itemExeProc.Click += new System.EventHandler(this.itemExeProc_Click);
            // 
            // itemAutoSynchro
            // 
            this.itemAutoSynchro.Image = global::AlvaVia.Win.Normal.Properties.Resources.修改;
            this.itemAutoSynchro.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.itemAutoSynchro.Name = "itemAutoSynchro";
            this.itemAutoSynchro.Size = new System.Drawing.Size(76, 22);
            this.itemAutoSynchro.Text = "自动上报";
            this.itemAutoSynchro.Click += new System.EventHandler(this.itemAutoSynchro_Click);
            // 
            // itemExportData
            // 
            this.itemExportData.Image = global::AlvaVia.Win.Normal.Properties.Resources.事务;
            this.itemExportData.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.itemExportData.Name = "itemExportData";
            this.itemExportData.Size = new System.Drawing.Size(76, 22);
            this.itemExportData.Text = "数据导出";
            this.itemExportData.Click += new System.EventHandler(this.itemExportData_Click);
            // 
            // itemUserSynchro
            // 
            this.itemUserSynchro.Image = global::AlvaVia.Win.Normal.Properties.Resources.添加;
            this.itemUserSynchro.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.itemUserSynchro.Name = "itemUserSynchro";
            this.itemUserSynchro.Size = new System.Drawing.Size(76, 22);
            this.itemUserSynchro.Text = "手工上报";
            this.itemUserSynchro.Click += new System.EventHandler(this.itemUserSynchro_Click);
            // 
            // panelDataViews
            // 
            this.panelDataViews.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelDataViews.Location = new System.Drawing.Point(0, 25);
            this.panelDataViews.Name = "panelDataViews";
            this.panelDataViews.Size = new System.Drawing.Size(440, 376);
            this.panelDataViews.TabIndex = 1;
            // 
            // UCDataSynchro
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panelDataViews);
            this.Controls.Add(this.toolStrip1);
            this.Name = "UCDataSynchro";
            this.Size = new System.Drawing.Size(440, 401);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        /// <summary>
        /// InitializeComponent has to run first because CreateECAViewGrid writes to panelDataViews,
        /// itemExeProc and toolStrip1, which it creates.
        /// </summary>
        public UCDataSynchro(XmlElement configNode, string name)
        {
            InitializeComponent();
            CreateECAViewGrid(configNode, name);
        }

        /// <summary>
        /// Created once, on the first CreateECAViewGrid call. Each page is given a UCViewData as
        /// its only control, and later loops read it back as Controls[0].
        /// </summary>
        private XtraTabControl _MdiTabControl;
        /// <summary>
        /// Its ProcBtn, ProcCmd, HideSysBtn and UpdateProc attributes control the toolbar and the
        /// reporting status update.
        /// </summary>
        private XmlElement _ConfigNode;

        /// <summary>
        /// The tab control is kept on repeated calls and only its pages are cleared. The tabs come
        /// from the global config looked up by name, while the button attributes come from the
        /// configNode argument.
        /// </summary>
        private void CreateECAViewGrid(XmlElement configNode, string name)
        {
            // XtraTabControl
            if (_MdiTabControl == null)
            {
                _MdiTabControl = new XtraTabControl();
                _MdiTabControl.Dock = DockStyle.Fill;
                this.panelDataViews.Controls.Add(_MdiTabControl);
            }
            _ConfigNode = configNode;

            // Create Data View Pages
            _MdiTabControl.TabPages.Clear();

            // Example: name Sales selects /UfidaConfig/UCDataSynchro[@Name='Sales']/Data. With no
            // match the list is empty and no tabs are added.
            string strPath = string.Format("/UfidaConfig/UCDataSynchro[@Name='{0}']/Data", name);
            XmlNodeList dataNodeList = MainForm.s_UfidaConfigDoc.SelectNodes(strPath);

            string dataGuid = null;
            string text = null;
            XmlElement dataNode;
            XtraTabPage gridTabPage;
            UCViewData ucViewData;
            foreach (XmlNode node in dataNodeList)
            {
                dataNode = node as XmlElement;
                dataGuid = dataNode.GetAttribute("DataGuid");
                text = dataNode.GetAttribute("Text");

                gridTabPage = new XtraTabPage();
                // The page and its grid control both take the DataGuid as their name; Text is the
                // caption shown on the tab.
                gridTabPage.Name = dataGuid;
                gridTabPage.Text = text;
                // The Data element is kept on the page so ucViewData_Load can find it through the
                // grid control's Parent.
                gridTabPage.Tag = dataNode;

                ucViewData = new UCViewData();
                ucViewData.Dock = DockStyle.Fill;
                // Grid setup is deferred until the control's Load event fires, when it already
                // sits on its page.
                ucViewData.Load += new EventHandler(ucViewData_Load);
                ucViewData.Name = dataGuid;
                ucViewData.PanelBottom.Visible = true;

                gridTabPage.Controls.Add(ucViewData);

                _MdiTabControl.TabPages.Add(gridTabPage);
            }

            // 工具栏按钮
            string toolBarText = _ConfigNode.GetAttribute("ProcBtn");
            string procCmd = _ConfigNode.GetAttribute("ProcCmd");
            // ProcCmd alone decides visibility. ProcBtn only replaces the caption, so a caption
            // without a command leaves the button hidden.
            this.itemExeProc.Visible = !string.IsNullOrEmpty(procCmd);
            if (!string.IsNullOrEmpty(toolBarText))
            {
                this.itemExeProc.Text = toolBarText;
            }

            string hideBtn = _ConfigNode.GetAttribute("HideSysBtn");
            // Only the exact value 1 hides all four built-in buttons, overriding the ProcCmd check
            // above. Custom buttons added next are not affected.
            if (hideBtn == "1")
            {
                this.itemExeProc.Visible = false;
                this.itemAutoSynchro.Visible = false;
                this.itemExportData.Visible = false;
                this.itemUserSynchro.Visible = false;
            }

            CreateCustomToolBtn(name);
        }

        private void CreateCustomToolBtn(string menuName)
        {
            // Custom buttons are matched by MenuName, using the same name that selected the Data
            // tabs, and are appended after the built-in buttons.
            string strPath = string.Format("/UfidaConfig/CustomToolBar[@MenuName='{0}']/Item", menuName);
            XmlNodeList itemNodeList = MainForm.s_UfidaConfigDoc.SelectNodes(strPath);
            XmlElement item;
            string btnText, strIcon;
            ToolStripButton btn;
            foreach (XmlNode node in itemNodeList)
            {
                item = node as XmlElement;
                btnText = item.GetAttribute("Text");
                strIcon = item.GetAttribute("Icon");
                btn = new ToolStripButton(btnText);
                // The Item element is kept so CustomBtn_Click can read QuestionMsg, ProcCmd and
                // GetCheckedValue at click time.
                btn.Tag = item;
                // The Icon value must be a key already in SkinsCore.IcoImageList; otherwise the
                // button shows its text only.
                if (SkinsCore.IcoImageList.Images.ContainsKey(strIcon))
                {
                    btn.Image = SkinsCore.IcoImageList.Images[strIcon];
                }
                btn.Click += new EventHandler(CustomBtn_Click);
                this.toolStrip1.Items.Add(btn);
            }
        }

        /// <summary>
        /// Steps run in this order: optional confirmation, then optional collection of checked
        /// keys, then the procedure call, then a refresh of the grids. An empty ProcCmd makes the
        /// click do nothing beyond the question.
        /// </summary>
        private void CustomBtn_Click(object sender, EventArgs e)
        {
            ToolStripItem btn = sender as ToolStripItem;
            XmlElement item = btn.Tag as XmlElement;
            string questionMsg = item.GetAttribute("QuestionMsg");
            string procCmd = item.GetAttribute("ProcCmd");
            string getValue = item.GetAttribute("GetCheckedValue");

            if (!string.IsNullOrEmpty(questionMsg))
            {
                // Any answer other than Yes stops here, before any keys are gathered or procedure
                // is run.
                DialogResult result = SystemInfo.ShowQuestionBox(questionMsg, false);
                if (result != DialogResult.Yes)
                {
                    // 不允许运行
                    return;
                }
            }

            string userID = CurrentUserInfo.UserID.ToString();
            string checkedValue = null;
            // Keys are collected only when GetCheckedValue is exactly 1; otherwise checkedValue
            // stays null and the command omits it.
            if (getValue == "1")
            {
                checkedValue = GetCheckedDataKeyValues();
            }
            if (!string.IsNullOrEmpty(procCmd))
            {
                string errorMessage = null;
                // Example: procCmd P, user 7 and checked value |1,2| give exec P 7,'|1,2|'.
                // Without GetCheckedValue the command is exec P 7. Single quotes in the keys are
                // doubled so they stay inside the quoted literal.
                string strCmd = getValue == "1" ? string.Format("exec {0} {1},'{2}'", procCmd, userID, checkedValue.Replace("'", "''")) : string.Format("exec {0} {1}", procCmd, userID);
                // Failure is reported through the return value and errorMessage, which is shown
                // below together with the procedure name.
                bool result = AlvaViaDataView.ExecuteNonQuery(strCmd, null, ref errorMessage);
                if (result)
                {
                    // 更新数据
                    UCViewData ucViewData;
                    // After success, every tab whose grid has a ViewDataGuid reloads its data;
                    // tabs whose grid has an empty ViewDataGuid are skipped.
                    foreach (XtraTabPage page in _MdiTabControl.TabPages)
                    {
                        ucViewData = page.Controls[0] as UCViewData;
                        if (ucViewData != null && !string.IsNullOrEmpty(ucViewData.HeaderGrid.ViewDataGuid))
                        {
                            ucViewData.HeaderGrid.ReflashData();
                        }
                    }
                }
                else
                {
                    SystemInfo.ShowMessageInfo(string.Format("存储过程<{0}>执行失败。{1}", procCmd, errorMessage));
                }
            }
        }

        /// <summary>
        /// Builds one segment per tab, in tab order, each starting with | and holding that tab's
        /// checked key values joined by commas. Example: two tabs, the first with keys 5 and 9
        /// checked and the second with none, give |5,9|. A tab without a grid or table still adds
        /// its |, so segments line up with tab positions.
        /// </summary>
        private string GetCheckedDataKeyValues()
        {
            StringBuilder resultSB = new StringBuilder();
            UCViewData ucViewData;
            string keyFieldName;
            DataRow[] checkedRows;
            StringBuilder rowKeyValues;
            foreach (XtraTabPage page in _MdiTabControl.TabPages)
            {
                resultSB.Append("|");
                ucViewData = page.Controls[0] as UCViewData;
                if (ucViewData != null && ucViewData.HeaderGrid != null && ucViewData.HeaderGrid.GridViewDataTable != null)
                {
                    keyFieldName = ucViewData.HeaderGrid.KeyFieldName;
                    // Checked rows are found with a DataTable filter on a Checked column equal to
                    // 1, so the table needs that column. KeyFieldName names the column whose
                    // values are collected.
                    checkedRows = ucViewData.HeaderGrid.GridViewDataTable.Select("Checked=1");
                    rowKeyValues = new StringBuilder();
                    foreach (DataRow row in checkedRows)
                    {
                        if (rowKeyValues.Length > 0)
                        {
                            rowKeyValues.Append(",");
                        }
                        rowKeyValues.Append(row[keyFieldName].ToString());
                    }
                    resultSB.Append(rowKeyValues.ToString());
                }
            }
            return resultSB.ToString();
        }

        #region UI事件

        void ucViewData_Load(object sender, EventArgs e)
        {
            UCViewData viewData = sender as UCViewData;
            // Parent is the XtraTabPage built in CreateECAViewGrid, and its Tag holds the Data
            // element describing this grid.
            viewData.InitECAViewGrid(viewData.Parent.Tag as XmlElement);
        }

        /// <summary>
        /// ProcCmd is read again from _ConfigNode and run with no arguments, unlike custom buttons,
        /// which pass the user ID. Success refreshes the grids the same way CustomBtn_Click does.
        /// </summary>
        private void itemExeProc_Click(object sender, EventArgs e)
        {
            string procCmd = _ConfigNode.GetAttribute("ProcCmd");
            if (string.IsNullOrEmpty(procCmd))
            {
                return;
            }

            // The progress object is disposed when the block ends, including when an exception
            // leaves it.
            using (new EcaProgress())
            {
                string errorMessage = null;
                bool result = AlvaViaDataView.ExecuteNonQuery(string.Format("exec {0}", procCmd), null, ref errorMessage);
                if (result)
                {
                    // 更新数据
                    UCViewData ucViewData;
                    foreach (XtraTabPage page in _MdiTabControl.TabPages)
                    {
                        ucViewData = page.Controls[0] as UCViewData;
                        if (ucViewData != null && !string.IsNullOrEmpty(ucViewData.HeaderGrid.ViewDataGuid))
                        {
                            ucViewData.HeaderGrid.ReflashData();
                        }
                    }
                }
                else
                {
                    SystemInfo.ShowMessageInfo(string.Format("存储过程<{0}>执行失败。{1}", procCmd, errorMessage));
                }
            }
        }

        private void itemExportData_Click(object sender, EventArgs e)
        {
            // Export and auto-report open the same FrmDataSynchro dialog with the same config and
            // tab control; only the button text passed differs.
            using (FrmDataSynchro frmDataSync = new FrmDataSynchro(this.itemExportData.Text, _ConfigNode, _MdiTabControl))
            {
                frmDataSync.ShowDialog();
            }
        }

        private void itemUserSynchro_Click(object sender, EventArgs e)
        {
            using (OpenFileDialog openFd = new OpenFileDialog())
            {
                // The starting folder comes from the Ufida_Location user setting. Only the files
                // picked in the dialog are reported.
                openFd.InitialDirectory = SystemConfigInfo.GetUserConfig("Ufida_Location");
                openFd.Title = "手动上报";
                openFd.Multiselect = true;
                openFd.Filter = "*.xml|*.xml";
                if (openFd.ShowDialog() == DialogResult.OK)
                {
                    string strMessage = null;
                    // Any value other than 0 for Ufida_DeleteXml makes ReportXml delete each file
                    // the server accepts.
                    bool deleteXml = SystemConfigInfo.GetUserConfig("Ufida_DeleteXml") != "0";
                    string updateProc = _ConfigNode.GetAttribute("UpdateProc");
                    UCDataSynchro.ReportXml(openFd.FileNames, deleteXml, updateProc, ref strMessage);
                    SystemInfo.ShowMessageInfo(strMessage);
                }
            }
        }

        private void itemAutoSynchro_Click(object sender, EventArgs e)
        {
            using (FrmDataSynchro frmDataSync = new FrmDataSynchro(this.itemAutoSynchro.Text, _ConfigNode, _MdiTabControl))
            {
                frmDataSync.ShowDialog();
            }
        }

        #endregion

        /// <summary>
        /// 上报 XML
        /// </summary>
        /// <param name="xmlFiles"></param>
        /// <param name="deleteXml"></param>
        /// <param name="updateProc"></param>
        /// <param name="strMessage"></param>
        public static void ReportXml(string[] xmlFiles, bool deleteXml, string updateProc, ref string strMessage)
        {
            // Copies the array into a list and delegates to the list overload, keeping the order
            // and any duplicates.
            List<string> xmlFileList = new List<string>();
            foreach (string xmlFile in xmlFiles)
            {
                xmlFileList.Add(xmlFile);
            }
            ReportXml(xmlFileList, deleteXml, updateProc, ref strMessage);
        }

        /// <summary>
        /// 上报 XML
        /// </summary>
        /// <param name="xmlFiles"></param>
        /// <param name="deleteXml"></param>
        /// <param name="updateProc"></param>
        /// <param name="strMessage"></param>
        public static void ReportXml(List<string> xmlFiles, bool deleteXml, string updateProc, ref string strMessage)
        {
            // With no files it returns before assigning strMessage, so the caller's value stays
            // unchanged.
            if (xmlFiles.Count == 0)
            {
                return;
            }

            using (new EcaProgress("正在上报..."))
            {
                string errorMessage = null;
                // Every file is posted to the single Url attribute on the config document's root
                // element.
                string strUrl = MainForm.s_UfidaConfigDoc.DocumentElement.GetAttribute("Url");

                StringBuilder messageSB = new StringBuilder();
                // Each file is handled on its own: failures become lines in messageSB and the loop
                // moves on to the next file.
                foreach (string xmlFile in xmlFiles)
                {
                    try
                    {
                        errorMessage = null;

                        byte[] requestData = null;
                        byte[] resultData = null;

                        System.IO.FileInfo fileInfo = new System.IO.FileInfo(xmlFile);
                        using (System.IO.FileStream fs = fileInfo.OpenRead())
                        {
                            // The buffer is sized from FileInfo.Length, and its bytes are sent
                            // unchanged as the POST body.
                            requestData = new byte[fileInfo.Length];
                            fs.Read(requestData, 0, requestData.Length);
                        }
                        using (System.Net.WebClient client = new System.Net.WebClient())
                        {
                            // UploadData blocks until the reply arrives. The reply bytes go to
                            // SetReportResult, which decides success and writes a log row.
                            resultData = client.UploadData(strUrl, "POST", requestData);
                        }

                        bool result = UCDataSynchro.SetReportResult(resultData, out errorMessage);
                        if (!result)
                        {
                            // 上报失败
                            messageSB.AppendLine(string.Format("<{0}>上报失败！{1}", System.IO.Path.GetFileNameWithoutExtension(xmlFile), errorMessage));
                        }
                        else
                        {
                            // 上报成功，修改业务单据状态
                            result = UpdateCFMTableBizData(updateProc, xmlFile, out errorMessage);
                            // The status update runs only after the server accepts the file. Its
                            // failure is recorded, but the file is still deleted below.
                            if (!result)
                            {
                                messageSB.AppendLine(string.Format("<{0}>上报成功，修改单据状态失败！{1}", System.IO.Path.GetFileNameWithoutExtension(xmlFile), errorMessage));
                            }

                            // 删除上报成功的 XML 文件
                            if (deleteXml)
                            {
                                // Only files the server accepted are deleted, even when the status
                                // update failed.
                                System.IO.File.Delete(xmlFile);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // This assignment is replaced after the loop; only the line added to
                        // messageSB reaches the caller.
                        strMessage = "上报失败！" + ex.Message;
                        messageSB.AppendLine(strMessage);
                    }
                }

                // Example: three files with one failure give a single message line; when all
                // succeed, the fixed success text is returned instead.
                if (messageSB.Length == 0)
                {
                    strMessage = "上报成功！";
                }
                else
                {
                    strMessage = messageSB.ToString();
                }
            }
        }

        /// <summary>
        /// An empty updateProc counts as success, so reporting also works without a status
        /// procedure. Otherwise the procedure gets one quoted argument, the comma-joined ids, for
        /// example exec P 'a,b'. Any exception, such as an unreadable file, becomes false with its
        /// message.
        /// </summary>
        private static bool UpdateCFMTableBizData(string updateProc, string xmlFile, out string errorMessage)
        {
            errorMessage = null;
            if (string.IsNullOrEmpty(updateProc))
            {
                return true;
            }

            try
            {
                const string cExeCmd = "exec {0} '{1}'";
                string rowGuid = GetReportRowGuid(xmlFile);
                string exeCmd = string.Format(cExeCmd, updateProc, rowGuid.Replace("'", "''"));
                return AlvaViaDataView.ExecuteNonQuery(exeCmd, null, ref errorMessage);
            }
            catch (Exception ex)
            {
                errorMessage = ex.Message;
                return false;
            }
        }

        private static string GetReportRowGuid(string xmlFile)
        {
            StringBuilder sb = new StringBuilder();
            XmlDocument xmldoc = new XmlDocument();
            // With no resolver, external DTDs and entities are not fetched while the report file
            // loads.
            xmldoc.XmlResolver = null;
            xmldoc.Load(xmlFile);
            // The root's roottag attribute names which children of ufinterface to read, and each
            // one adds its id attribute. Example: roottag voucher with two voucher children whose
            // ids are a and b yields a,b; with no such children it yields an empty string.
            string rootTag = xmldoc.DocumentElement.GetAttribute("roottag");
            string strPath = string.Format("/ufinterface/{0}", rootTag);
            XmlNodeList dataNodeList = xmldoc.SelectNodes(strPath);

            string rowGuid = null;
            foreach (XmlNode node in dataNodeList)
            {
                XmlElement dataNode = node as XmlElement;
                rowGuid = dataNode.GetAttribute("id");
                if (sb.Length > 0)
                {
                    sb.Append(",");
                }
                sb.Append(rowGuid);
            }
            return sb.ToString();
        }

        /// <summary>
        /// Decodes the reply as UTF-8 XML, reads the sendresult children, writes one log row into
        /// the data view named by LogDataGuid, and returns true only when resultcode is 1. The log
        /// row is written for rejected reports too. A malformed reply or a missing resultcode node
        /// ends in the catch, which returns false with the exception message and writes no log row.
        /// </summary>
        private static bool SetReportResult(byte[] resultData, out string errorMessage)
        {
            try
            {
                errorMessage = null;

                // RessultXml 数据转化为 XML
                string resultXML = Encoding.UTF8.GetString(resultData);

                XmlDocument xmldoc = new XmlDocument();
                xmldoc.XmlResolver = null;
                xmldoc.LoadXml(resultXML);

                XmlNode billpkNode = xmldoc.SelectSingleNode("/ufinterface/sendresult/billpk");
                XmlNode bdocidNode = xmldoc.SelectSingleNode("/ufinterface/sendresult/bdocid");
                XmlNode filenameNode = xmldoc.SelectSingleNode("/ufinterface/sendresult/filename");
                XmlNode resultcodeNode = xmldoc.SelectSingleNode("/ufinterface/sendresult/resultcode");
                XmlNode resultdescriptionNode = xmldoc.SelectSingleNode("/ufinterface/sendresult/resultdescription");
                XmlNode contentNode = xmldoc.SelectSingleNode("/ufinterface/sendresult/content");

                if (resultcodeNode.InnerText != "1")
                {
                    // On any code other than 1, the server's description becomes errorMessage,
                    // which ReportXml puts into its failure line.
                    errorMessage = resultdescriptionNode.InnerText;
                }

                string dataGuidLog = MainForm.s_UfidaConfigDoc.DocumentElement.GetAttribute("LogDataGuid");
                AlvaViaDataView dataViewLog = new AlvaViaDataView(dataGuidLog);
                DataRow row = dataViewLog.NewDataViewRow();
                // billpk and bdocid are set only when they have text, while the other columns take
                // the node text whenever the node exists, even if it is empty.
                if (billpkNode != null && !string.IsNullOrEmpty(billpkNode.InnerText))
                {
                    row["billpk"] = billpkNode.InnerText;
                }
                if (bdocidNode != null && !string.IsNullOrEmpty(bdocidNode.InnerText))
                {
                    row["bdocid"] = bdocidNode.InnerText;
                }
                if (filenameNode != null)
                {
                    row["filename"] = filenameNode.InnerText;
                }
                if (resultcodeNode != null)
                {
                    row["resultcode"] = resultcodeNode.InnerText;
                }
                if (resultdescriptionNode != null)
                {
                    row["resultdescription"] = resultdescriptionNode.InnerText;
                }
                if (contentNode != null)
                {
                    row["content"] = contentNode.InnerText;
                }
                // The log row is inserted before the result is returned, so every parsed reply
                // leaves a record whatever its code.
                dataViewLog.InsertViewDataRow(row);

                return resultcodeNode.InnerText == "1";
            }
            catch (Exception ex)
            {
                errorMessage = ex.Message;
                return false;
            }
        }
    }
}
