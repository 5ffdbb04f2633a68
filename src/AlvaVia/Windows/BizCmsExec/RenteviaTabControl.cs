/*
 * Hosts a toolbar above a tab strip in which each tab holds one HTML editor as its first control,
 * and most data-backed tabs keep their DataRow from the first table of pageSource in Tag. Tabs
 * come from existing rows through the view constructor, or from new rows through the parameterless
 * AddTabPage, which each import path calls once per page it produces. The shown import paths write
 * temporary files under Config\temp, upload each image through Trans to a GUID name under
 * serverPath, and point the editor at baseUrl plus that name. SavePageSource then copies file
 * names and editor HTML back into the tagged rows and sends only the changed rows to the data
 * view.
 */
namespace AlvaVia.Windows.BizCmsExec
{
    using AlvaVia.ClientSdk;
    using AlvaVia.DataView;
    using AlvaVia.RENTEVIAService;
    using Microsoft.Office.Core;
    using Microsoft.Office.Interop.PowerPoint;
    using Microsoft.Office.Interop.Word;
    using PdfSharp.Pdf;
    using PdfSharp.Pdf.IO;
    using System;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.IO;
    using System.Reflection;
    using System.Runtime.InteropServices;
    using System.Text;
    using System.Windows.Forms;
    using iTextSharp.text;
    using iTextSharp.text.pdf;
    using Microsoft.Office.Interop.Excel;
    using System.Diagnostics;

    public partial class RenteviaTabControl : UserControl
    {
        /// <summary>
        /// Prefix for every uploaded image URL and the BaseUrl given to each editor when it is
        /// created; setting BaseUrl later leaves existing editors unchanged.
        /// </summary>
        private string baseUrl = string.Empty;
        private bool bPreEnable = true;
        /// <summary>
        /// Column that holds a page's HTML; it is read when a tab is built from a row and written
        /// back by SavePageSource.
        /// </summary>
        public string ContentField = "content";
        private IContainer components;
        /// <summary>
        /// Renders PDF pages to JPEG files; ConvertSingleImage sets its options before each
        /// conversion.
        /// </summary>
        private RenteviaPdfConvertClass.PDFConvert converter = new RenteviaPdfConvertClass.PDFConvert();
        private ToolStripButton btnCreatePage;
        private ToolStripButton btnDeletePage;
        private ToolStripButton btnExport;
        private ToolStripButton btnPre;
        private OpenFileDialog openFileDialog1;
        private TabControl tabControl1;
        private TabPage tabPage1;
        private TabPage tabPage2;
        private ToolStripProgressBar toolStripProgressBar1;
        private ToolStrip toolStrip1;
        /// <summary>
        /// Data view whose first table holds one row per page; the parameterless AddTabPage and
        /// SavePageSource both work on this table.
        /// </summary>
        public AlvaViaDataView pageSource;
        public string PRelationField = "contentid";
        /// <summary>
        /// Copied into PRelationField of every row created by the parameterless AddTabPage, tying
        /// new pages to their owner.
        /// </summary>
        public object PRelationValue;
        /// <summary>
        /// Upload folder on the server; the ServerPath setter keeps a trailing slash so a GUID file
        /// name can be appended directly.
        /// </summary>
        private string serverPath = string.Empty;
        /// <summary>
        /// Uploads local files to the server; the import paths and the preview button call it, so
        /// it must be set before they run.
        /// </summary>
        public CmsTransport Trans;
        /// <summary>
        /// Column that receives each page's file name in SavePageSource.
        /// </summary>
        public string UrlField = "filename";

        public RenteviaTabControl()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// b shows or hides the toolbar; with a non-null view, one tab is built per row of its
        /// first table in row order, and with a null view the control starts with no tabs and no
        /// pageSource.
        /// </summary>
        public RenteviaTabControl(bool b, AlvaViaDataView view, string baseUrl)
        {
            this.InitializeComponent();
            this.toolStrip1.Visible = b;
            this.baseUrl = baseUrl;
            // Removes the two designer placeholder tabs so only data tabs remain and the page
            // numbering starts at 1.
            this.tabControl1.TabPages.Clear();
            if (view != null)
            {
                this.pageSource = view;
                for (int i = 0; i < view.Tables[0].Rows.Count; i++)
                {
                    this.AddTabPage(view.Tables[0].Rows[i]);
                }
            }
        }

        /// <summary>
        /// The tab gets a caption but no DataRow in Tag, unlike tabs from the data-backed
        /// overloads; SavePageSource and the delete button read Tag as a row.
        /// </summary>
        public void AddTabPage(string text)
        {
            TabPage page = new TabPage();
            page.Text = text;
            this.tabControl1.TabPages.Add(page);
            XXXX.Windows.Forms.HtmlEditor.HtmlEditorControl control = new XXXX.Windows.Forms.HtmlEditor.HtmlEditorControl();
            control.BaseUrl = this.baseUrl;
            control.Dock = DockStyle.Fill;
            page.Controls.Add(control);
        }

        /// <summary>
        /// Creates a blank page row, appends a copy of it to pageSource, adds a tab bound to that
        /// copy and returns its editor so callers can fill it; pageSource must already be set.
        /// </summary>
        public XXXX.Windows.Forms.HtmlEditor.HtmlEditorControl AddTabPage()
        {
            AlvaViaDataView dataView = new AlvaViaDataView(pageSource.DataViewGuid);
            dataView.NewDataView();
            // Rows[0] is read right after NewDataView, so that call must leave at least one row in
            // the new view.
            DataRow row = dataView.Tables[0].Rows[0];
            row[PRelationField] = PRelationValue;
            // ImportRow copies the row together with its row state, so a newly added row stays
            // pending and GetChanges later includes it.
            pageSource.Tables[0].ImportRow(row);
           TabPage page = new TabPage();
            // The caption uses the count before the new tab is added, e.g. 2 existing tabs gives
            // page 3; RenamePages then renumbers every tab anyway.
            page.Text = string.Format("第{0}页", (tabControl1.TabPages.Count + 1).ToString());
            // Tag takes the appended copy at the end of pageSource, not the row in the temporary
            // view, so edits land in the table that is saved.
            page.Tag = pageSource.Tables[0].Rows[pageSource.Tables[0].Rows.Count - 1];
            tabControl1.TabPages.Add(page);
            XXXX.Windows.Forms.HtmlEditor.HtmlEditorControl control = new XXXX.Windows.Forms.HtmlEditor.HtmlEditorControl();
            control.BaseUrl = this.baseUrl;
            control.Dock = DockStyle.Fill;
            page.Controls.Add(control);
            this.RenamePages();
            return control;
        }

        /// <summary>
        /// Like the single-caption overload, but the tab also gets a Name; no DataRow is attached.
        /// </summary>
        public void AddTabPage(string name, string text)
        {
            System.Windows.Forms.TabPage page = new System.Windows.Forms.TabPage(text);
            page.Name = name;
            this.tabControl1.TabPages.Add(page);
            XXXX.Windows.Forms.HtmlEditor.HtmlEditorControl control = new XXXX.Windows.Forms.HtmlEditor.HtmlEditorControl();
            control.BaseUrl = this.baseUrl;
            control.Dock = DockStyle.Fill;
            page.Controls.Add(control);
        }

        /// <summary>
        /// Loads the row's HTML into a new editor, then writes the editor's InnerHtml back and
        /// calls AcceptChanges, so any rewriting of the markup by the editor does not count as a
        /// pending change at the next save.
        /// </summary>
        private void AddTabPage(DataRow dr)
        {
            System.Windows.Forms.TabPage page = new System.Windows.Forms.TabPage();
            page.Text = string.Format("第{0}页", (this.tabControl1.TabPages.Count + 1).ToString());
            page.Tag = dr;
            XXXX.Windows.Forms.HtmlEditor.HtmlEditorControl control = new XXXX.Windows.Forms.HtmlEditor.HtmlEditorControl();
            control.BaseUrl = this.baseUrl;
            control.InnerHtml = dr[this.ContentField].ToString();
            control.Dock = System.Windows.Forms.DockStyle.Fill;
            page.Controls.Add(control);
            dr[this.ContentField] = control.InnerHtml;
            dr.AcceptChanges();
            // The page joins the tab control only after the row is settled, so the caption count
            // above excludes it; with two tabs already present it becomes page 3.
            this.tabControl1.TabPages.Add(page);
        }

        public void AddToolItem(System.Windows.Forms.ToolStripItem item)
        {
            this.toolStrip1.Items.Add(item);
        }

        public void ClearAllTabPages()
        {
            this.tabControl1.TabPages.Clear();
        }

        /// <summary>
        /// Removes only the tab; its row stays in pageSource untouched, unlike the delete button,
        /// which also marks the row deleted.
        /// </summary>
        public void RemoveTabPage(int index)
        {
            this.tabControl1.TabPages.RemoveAt(index);
        }

        /// <summary>
        /// Win32 call that returns the id of the process owning a window; shutExcel uses it to find
        /// the Excel process from its window handle.
        /// </summary>
        [DllImport("User32.dll", CharSet=System.Runtime.InteropServices.CharSet.Auto)]
        public static extern int GetWindowThreadProcessId(IntPtr hwnd, out int ID);

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.btnExport = new System.Windows.Forms.ToolStripButton();
            this.btnCreatePage = new System.Windows.Forms.ToolStripButton();
            this.btnDeletePage = new System.Windows.Forms.ToolStripButton();
            this.btnPre = new System.Windows.Forms.ToolStripButton();
            this.toolStripProgressBar1 = new System.Windows.Forms.ToolStripProgressBar();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.toolStrip1.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStrip1
            // 
            this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnExport,
            this.btnCreatePage,
            this.btnDeletePage,
            this.btnPre,
            this.toolStripProgressBar1});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.toolStrip1.Size = new System.Drawing.Size(567, 25);
            this.toolStrip1.TabIndex = 2;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // btnExport
            // 
            this.btnExport.Image = ((System.Drawing.Image)(AlvaVia.Win.Normal.Properties.Resources.修改));
            this.btnExport.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnExport.Name = "btnExport";
            this.btnExport.Size = new System.Drawing.Size(49, 22);
            this.btnExport.Text = "导入";
            this.btnExport.Click += new System.EventHandler(this.btnExport_Click);
            // 
            // btnCreatePage
            // 
            this.btnCreatePage.Image = ((System.Drawing.Image)(AlvaVia.Win.Normal.Properties.Resources.添加));
            this.btnCreatePage.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnCreatePage.Name = "btnCreatePage";
            this.btnCreatePage.Size = new System.Drawing.Size(49, 22);
            this.btnCreatePage.Text = "新建";
            this.btnCreatePage.Click += new System.EventHandler(this.btnCreatePage_Click);
            // 
            // btnDeletePage
            // 
            this.btnDeletePage.Image = ((System.Drawing.Image)(AlvaVia.Win.Normal.Properties.Resources.删除));
            this.btnDeletePage.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnDeletePage.Name = "btnDeletePage";
            this.btnDeletePage.Size = new System.Drawing.Size(49, 22);
            this.btnDeletePage.Text = "删除";
            this.btnDeletePage.Click += new System.EventHandler(this.btnDeletePage_Click);
            // 
            // btnPre
            // 
            this.btnPre.Image = ((System.Drawing.Image)(AlvaVia.Win.Normal.Properties.Resources.查看));
            this.btnPre.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnPre.Name = "btnPre";
            this.btnPre.Size = new System.Drawing.Size(49, 22);
            this.btnPre.Text = "预览";
            this.btnPre.Click += new System.EventHandler(this.btnPre_Click);
            // 
            // toolStripProgressBar1
            // 
            this.toolStripProgressBar1.Margin = new System.Windows.Forms.Padding(0, 3, 0, 3);
            this.toolStripProgressBar1.Name = "toolStripProgressBar1";
            this.toolStripProgressBar1.Size = new System.Drawing.Size(150, 22);
            this.toolStripProgressBar1.Visible = false;
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.Location = new System.Drawing.Point(0, 25);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(567, 374);
            this.tabControl1.TabIndex = 3;
            // 
            // tabPage1
            // 
            this.tabPage1.Location = new System.Drawing.Point(4, 21);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(559, 349);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "tabPage1";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // tabPage2
            // 
            this.tabPage2.Location = new System.Drawing.Point(4, 21);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage2.Size = new System.Drawing.Size(559, 349);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "tabPage2";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // openFileDialog1
            // 
            this.openFileDialog1.FileName = "openFileDialog1";
            this.openFileDialog1.Filter = "Office文件(*.doc;*.xls;*.ppt,*.pdf)|*.doc;*.xls;*.ppt;*.pdf";
            // 
            // RenteviaTabControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.toolStrip1);
            this.Name = "RenteviaTabControl";
            this.Size = new System.Drawing.Size(567, 399);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.tabControl1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
        /// Assumes a tab is selected and its first control is the editor; with no selected tab the
        /// property access throws.
        /// </summary>
        public XXXX.Windows.Forms.HtmlEditor.HtmlEditorControl GetFocusEditor()
        {
            return (this.tabControl1.SelectedTab.Controls[0] as XXXX.Windows.Forms.HtmlEditor.HtmlEditorControl);
        }

        public XXXX.Windows.Forms.HtmlEditor.HtmlEditorControl GetPageHtmlControl(int index)
        {
            return (this.tabControl1.TabPages[index].Controls[0] as XXXX.Windows.Forms.HtmlEditor.HtmlEditorControl);
        }

        /// <summary>
        /// The index is a tab position; an out-of-range index throws, as in the other index
        /// accessors except GetTabPageHtmlInnerHtml.
        /// </summary>
        public string GetTabPageHtmlBodyHtml(int index)
        {
            return (this.tabControl1.TabPages[index].Controls[0] as XXXX.Windows.Forms.HtmlEditor.HtmlEditorControl).BodyHtml;
        }

        public string GetTabPageHtmlDocumentHtml(int index)
        {
            return (this.tabControl1.TabPages[index].Controls[0] as XXXX.Windows.Forms.HtmlEditor.HtmlEditorControl).DocumentHtml;
        }

        /// <summary>
        /// Unlike the sibling getters, any failure is shown in a message box and null is returned
        /// instead of an exception.
        /// </summary>
        public string GetTabPageHtmlInnerHtml(int index)
        {
            try
            {
                return (this.tabControl1.TabPages[index].Controls[0] as XXXX.Windows.Forms.HtmlEditor.HtmlEditorControl).InnerHtml;
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.Message);
                return null;
            }
        }

        public string GetTabPageHtmlInnerText(int index)
        {
            return (this.tabControl1.TabPages[index].Controls[0] as XXXX.Windows.Forms.HtmlEditor.HtmlEditorControl).InnerText;
        }

        /// <summary>
        /// Captions follow tab positions, so deleting the second of three tabs leaves pages 1 and
        /// 2.
        /// </summary>
        private void RenamePages()
        {
            for (int i = 0; i < this.tabControl1.TabPages.Count; i++)
            {
                this.tabControl1.TabPages[i].Text = "第" + (i + 1) + "页";
            }
            tabControl1.Refresh();
        }

        /// <summary>
        /// Stamps a file name on every page and stores any changed editor HTML in its row, then
        /// sends pending changes; returns the first page's name, an empty string when there are no
        /// tabs, or null when the update fails.
        /// </summary>
        public string SavePageSource(string filename,string ID)
        {
            string firstFileName = string.Empty;
            AlvaViaService service = new AlvaViaService();
            // The date comes from the service, so all pages share the server's year and month;
            // months are not zero-padded, so March becomes 3.
            DateTime dateTime = service.GetSystemDate();
            for (int i = 0; i < this.tabControl1.TabPages.Count; i++)
            {
                string pageFileName = filename;
                pageFileName = pageFileName.Replace("{@year}", dateTime.Year.ToString());
                pageFileName = pageFileName.Replace("{@month}", dateTime.Month.ToString());
                DataRow tag = this.tabControl1.TabPages[i].Tag as DataRow;
                // With filename "news/{@UID}.shtml" and ID "42", page 1 becomes "news/42.shtml"
                // and page 3 becomes "news/42_3.shtml".
                if (i == 0)
                {
                    pageFileName = pageFileName.Replace("{@UID}", ID);
                    firstFileName = pageFileName;
                }
                else
                {
                    pageFileName = pageFileName.Replace("{@UID}", ID + "_" + (i + 1).ToString());
                }
                // Fields are assigned only when they differ, so an unchanged page keeps its row
                // state and is left out of GetChanges.
                if (!tag[this.UrlField].ToString().Equals(pageFileName))
                {
                    tag[this.UrlField] = pageFileName;
                }
                if ((this.tabControl1.TabPages[i].Controls[0] as XXXX.Windows.Forms.HtmlEditor.HtmlEditorControl).InnerHtml != tag[this.ContentField].ToString())
                {
                    tag[this.ContentField] = (this.tabControl1.TabPages[i].Controls[0] as XXXX.Windows.Forms.HtmlEditor.HtmlEditorControl).InnerHtml;
                }
            }
            // The update runs only when there are rows and pending changes, which include
            // additions from new pages and deletions from the delete button.
            if (((this.pageSource != null) && (this.pageSource.Tables.Count > 0)) && ((this.pageSource.Tables[0].Rows.Count > 0) && (this.pageSource.GetChanges() != null)))
            {
                this.pageSource.DataSetName = "ECAFORMDATASET_UPDATE";
                try
                {
                    // Only the changed rows are sent, and AcceptChanges runs only if the update
                    // returns without throwing; on an exception the rows stay marked as changed,
                    // the error is shown and no file name is returned.
                    this.pageSource.UpdateViewData(this.pageSource.GetChanges());
                    this.pageSource.AcceptChanges();
                }
                catch (Exception exception)
                {
                    MessageBox.Show(exception.Message);
                    return null;
                }
            }
            return firstFileName;
        }

        public void SetTabPageHtmlBodyHtml(int index, string Content)
        {
            (this.tabControl1.TabPages[index].Controls[0] as XXXX.Windows.Forms.HtmlEditor.HtmlEditorControl).BodyHtml = Content;
        }

        public void SetTabPageHtmlInnerHtml(int index, string Content)
        {
            (this.tabControl1.TabPages[index].Controls[0] as XXXX.Windows.Forms.HtmlEditor.HtmlEditorControl).InnerHtml = Content;
        }

        /// <summary>
        /// The text is HTML-encoded before it is stored as BodyHtml, so markup characters show
        /// literally: "a&lt;b" is displayed as the text a&lt;b instead of being parsed as a tag.
        /// </summary>
        public void SetTabPageHtmlInnerText(int index, string Content)
        {
            (this.tabControl1.TabPages[index].Controls[0] as XXXX.Windows.Forms.HtmlEditor.HtmlEditorControl).BodyHtml = System.Web.HttpUtility.HtmlEncode(Content);
        }

        public int TabPageCount
        {
            get
            {
                return this.tabControl1.TabPages.Count;
            }
        }

        public string BaseUrl
        {
            get
            {
                return this.baseUrl;
            }
            set
            {
                this.baseUrl = value;
            }
        }

        public bool BPreEnable
        {
            get
            {
                return this.bPreEnable;
            }
            set
            {
                this.bPreEnable = value;
            }
        }

        /// <summary>
        /// Null when the tab control has no selected tab.
        /// </summary>
        public TabPage FocusTabPage
        {
            get
            {
                return this.tabControl1.SelectedTab;
            }
        }

        public ToolStripItemCollection ToolItemCollection
        {
            get
            {
                return this.toolStrip1.Items;
            }
        }

        public string ServerPath
        {
            get
            {
                return this.serverPath;
            }
            // "img" is stored as "img/", and a value already ending in a slash is kept; a null
            // value throws at EndsWith.
            set
            {
                this.serverPath = value;
                if (!this.serverPath.EndsWith("/"))
                {
                    this.serverPath = this.serverPath + "/";
                }
            }
        }

        /// <summary>
        /// Adds a blank, data-backed page; this needs pageSource to be set.
        /// </summary>
        private void btnCreatePage_Click(object sender, EventArgs e)
        {
            AddTabPage();
        }

        private void btnDeletePage_Click(object sender, EventArgs e)
        {
            // With no selected tab nothing happens.
            System.Windows.Forms.TabPage selectedTab = this.tabControl1.SelectedTab;
            if (selectedTab == null)
            {
                return;
            }
            (selectedTab.Tag as DataRow).Delete();
            this.tabControl1.TabPages.Remove(selectedTab);
            this.RenamePages();
        }

        /// <summary>
        /// Clears the temporary folder, asks for a file and dispatches on its extension
        /// case-insensitively; cancelling or choosing any other extension adds nothing.
        /// </summary>
        private void btnExport_Click(object sender, EventArgs e)
        {
            // The folder is emptied before the dialog opens, so the previous import's files are
            // gone even if the user cancels; the folder must exist or the call throws.
            this.DelTempDic(System.Windows.Forms.Application.StartupPath + @"\" + @"\Config\temp");
            string fileName = string.Empty;
            string tempPath = System.Windows.Forms.Application.StartupPath + @"\Config\temp";
            if (this.openFileDialog1.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                fileName = this.openFileDialog1.FileName;
            }
            if (!string.IsNullOrEmpty(fileName))
            {
                string extension = Path.GetExtension(fileName);
                if (extension.ToUpper() == ".DOC")
                {
                    // For .doc files the user picks between the paged import and a single-page
                    // import.
                    if (System.Windows.Forms.MessageBox.Show("是否对Word进行分页？", "系统选项", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.OK)
                    {
                        this.WordExplore(fileName, tempPath);
                    }
                    else
                    {
                        this.WordExploreByNoPaging(fileName, tempPath);
                    }
                }
                else
                {
                    if (extension.ToUpper() == ".XLS")
                    {
                        this.ExcelExplore(fileName, tempPath);
                    }
                    else
                    {
                        if (extension.ToUpper() == ".PPT")
                        {
                            this.PptExplore(fileName, tempPath);
                        }
                        else
                        {
                            if (extension.ToUpper() == ".PDF")
                            {
                                this.PdfExplore(fileName, tempPath);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Saves the Word file as filtered HTML in the temp folder, adds one new page and loads the
        /// HTML in a hidden WebBrowser; the editor is filled later, when
        /// webBrowser1_DocumentCompleted runs.
        /// </summary>
        private void WordExploreByNoPaging(string FileName, string SavePath)
        {
            XXXX.Windows.Forms.HtmlEditor.HtmlEditorControl control = null;
            Microsoft.Office.Interop.Word.Application app = new Microsoft.Office.Interop.Word.ApplicationClass();
            object sourceFile = FileName;
            object htmlFile = SavePath + @"\NoPagingDoc.html";
            object saveFormat = WdSaveFormat.wdFormatFilteredHTML;
            object missing = System.Reflection.Missing.Value;
            object noEncodingDialog = true;
            object readOnly = true;
            // The document is opened read-only and noEncodingDialog is passed, so Word opens it
            // without asking which encoding to use.
            Microsoft.Office.Interop.Word.Document document = app.Documents.Open(ref sourceFile, ref missing, ref readOnly, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref noEncodingDialog, ref missing);
            ((Microsoft.Office.Interop.Word._Document)document).Activate();
            // The tab is created before the browser starts, so the editor already exists when the
            // completion handler receives it through Tag.
            control = AddTabPage();
            ((Microsoft.Office.Interop.Word._Document)document).SaveAs(ref htmlFile, ref saveFormat, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing, ref missing);
            System.Windows.Forms.WebBrowser browser = new System.Windows.Forms.WebBrowser();
            // Tag carries the target editor to the completion handler, since the handler gets only
            // the browser as sender.
            browser.Tag = control;
            browser.DocumentCompleted += new System.Windows.Forms.WebBrowserDocumentCompletedEventHandler(webBrowser1_DocumentCompleted);
            browser.Navigate(htmlFile.ToString());
            ((Microsoft.Office.Interop.Word._Document)document).Close(ref missing, ref missing, ref missing);
            ((Microsoft.Office.Interop.Word._Application)app).Quit(ref missing, ref missing, ref missing);
            toolStripProgressBar1.Visible = false;
        }

        /// <summary>
        /// Exports every slide as a JPEG into a ppt subfolder, then uploads them in slide order and
        /// adds one page per slide showing its image.
        /// </summary>
        private void PptExplore(string FileName, string SavePath)
        {
            SavePath +=@"\ppt";
            XXXX.Windows.Forms.HtmlEditor.HtmlEditorControl control = null;
            Microsoft.Office.Interop.PowerPoint.Application app = new Microsoft.Office.Interop.PowerPoint.ApplicationClass();
            Presentation presentation = app.Presentations.Open(FileName, MsoTriState.msoCTrue, MsoTriState.msoFalse, MsoTriState.msoFalse);
            // Saving as JPG writes one image per slide into a folder at SavePath, named as the
            // loop below expects.
            presentation.SaveAs(SavePath, PpSaveAsFileType.ppSaveAsJPG, MsoTriState.msoCTrue);
                toolStripProgressBar1.Visible = true;
                toolStripProgressBar1.Value = 0;
                toolStripProgressBar1.Maximum = presentation.Slides.Count;
                // Slides and the exported images are numbered from 1, so the loop runs 1 through
                // Count and the bar's Value reaches Maximum on the last slide.
                for (int i = 1; i <= presentation.Slides.Count; i++)
                {
                    string sourceFile = SavePath + @"\幻灯片" + i.ToString() + ".jpg";
                    // A fresh GUID name keeps uploads from overwriting each other or earlier
                    // imports.
                    string serverFileName = this.serverPath + System.Guid.NewGuid().ToString() + ".jpg";
                    Trans.upLoad(sourceFile, serverFileName );
                    control = AddTabPage();
                    control.InsertImage(baseUrl + serverFileName);
                    toolStripProgressBar1.Value = i;
                }
                
                presentation.Close();
                app.Quit();
                toolStripProgressBar1.Value = toolStripProgressBar1.Maximum;
                toolStripProgressBar1.Visible = false;
        }

        /// <summary>
        /// Goes on only when gsdll32.dll is in the startup folder; otherwise it shows a warning and
        /// imports nothing.
        /// </summary>
        private void PdfExplore(string FileName, string SavePath)
        {
            if (!File.Exists(System.Windows.Forms.Application.StartupPath + "\\gsdll32.dll"))
            {
                System.Windows.Forms.MessageBox.Show("系统缺少gsdll32.dll，请检查系统！", "系统提示", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Exclamation);
            }
            else
            {
                this.converter.GetRevision();
                this.ConvertSingleImage(FileName, SavePath);
            }
        }

        /// <summary>
        /// Finds the process that owns Excel's main window and kills it, ending that whole Excel
        /// instance at once.
        /// </summary>
        public static void shutExcel(Microsoft.Office.Interop.Excel.Application app)
        {
            System.IntPtr t = new System.IntPtr(app.Hwnd);

            int k = 0;
            GetWindowThreadProcessId(t, out k);
            System.Diagnostics.Process p = System.Diagnostics.Process.GetProcessById(k);
            p.Kill();
        }

        /// <summary>
        /// Rewrites every page into a new PDF 1.4 file of the same page sizes and returns its path;
        /// ConvertSingleImage uses it when PdfSharp cannot read the original.
        /// </summary>
        private string WriteCompatiblePdf(string sFilename, string sNewPdf)
        {
            iTextSharp.text.pdf.PdfReader reader = new iTextSharp.text.pdf.PdfReader(sFilename);
            int numberOfPages = reader.NumberOfPages;
            iTextSharp.text.Document document = new iTextSharp.text.Document(reader.GetPageSizeWithRotation(1));
            iTextSharp.text.pdf.PdfWriter writer = iTextSharp.text.pdf.PdfWriter.GetInstance(document, new FileStream(sNewPdf, System.IO.FileMode.Create));
            writer.SetPdfVersion(iTextSharp.text.pdf.PdfWriter.PdfVersion14);
            document.Open();
            iTextSharp.text.pdf.PdfContentByte directContent = writer.DirectContent;
            // The counter is raised before use, so pages 1 through N are imported, matching the
            // 1-based page numbers of PdfReader.
            int pageNumber = 0;
            while (pageNumber < numberOfPages)
            {
                pageNumber++;
                document.SetPageSize(reader.GetPageSizeWithRotation(pageNumber));
                document.NewPage();
                iTextSharp.text.pdf.PdfImportedPage imp = writer.GetImportedPage(reader, pageNumber);
                switch (reader.GetPageRotation(pageNumber))
                {
                    // For a 90 or 270 degree page the matrix maps (x, y) to (y, h − x); with a 595
                    // by 842 page rotated 90, h is 595 and the point (595, 0) lands at (0, 0).
                    case 90:
                    case 270:
                        directContent.AddTemplate(imp, 0f, -1f, 1f, 0f, 0f, reader.GetPageSizeWithRotation(pageNumber).Height);
                        break;
                    default:
                        directContent.AddTemplate(imp, 1f, 0f, 0f, 1f, 0f, 0f);
                        break;
                }
            }
            document.Close();
            reader.Close();
            return sNewPdf;
        }

        /// <summary>
        /// Saves the selected page's document HTML to a temp file, uploads it to a fixed server
        /// path and opens it in a modal browser form.
        /// </summary>
        private void btnPre_Click(object sender, EventArgs e)
        {
            // The guard passes whenever there is at least one tab.
            if (!(this.tabControl1.TabCount <= 0 && tabControl1.SelectedTab == null))
            {
                DelTempDic(System.Windows.Forms.Application.StartupPath + @"\Config\temp");
                string Content = string.Empty;
                Content = GetTabPageHtmlDocumentHtml(this.tabControl1.SelectedIndex);
                string filePath = System.Windows.Forms.Application.StartupPath + @"\Config\temp\Pref.shtml";
                // Dropping " contentEditable=true" makes the preview read-only; only that exact
                // spelling, with its leading space, is removed.
                saveTempFile(filePath, Content.Replace(" contentEditable=true", string.Empty));
                Trans.upLoad(filePath, "/Pref.shtml");
                // The timestamp query changes every second, so the browser fetches the newly
                // uploaded file instead of a cached copy.
                string StrUrl = baseUrl + string.Format("/Pref.shtml?temp={0}", DateTime.Now.ToString("yyyyMMddHHmmss"));
                frmBrowser frm = new frmBrowser(StrUrl);
                frm.ShowDialog();
            }
        }

        /// <summary>
        /// Deletes every file and subfolder in path but keeps the folder itself; Directory.GetFiles
        /// throws if path does not exist.
        /// </summary>
        private void DelTempDic(string path)
        {
            string[] files= Directory.GetFiles(path);
            foreach(string f in files)
            {
                File.Delete(f);
            }
            string[] dirs = Directory.GetDirectories(path);
            foreach(string dir in dirs)
            {
                Directory.Delete(dir,true);
            }
        }

        /// <summary>
        /// Counts pages with PdfSharp, renders each page to a JPEG with the converter, then uploads
        /// each image and adds one page per image.
        /// </summary>
        private void ConvertSingleImage(string filename, string SavePath)
        {
            bool bConv = false;
            string jpgfile = SavePath ;
            this.converter.RenderingThreads = 2;
            // With multiple output files, the loop below expects pages as pdf1.jpg, pdf2.jpg and
            // so on next to the given pdf.jpg name.
            this.converter.OutputToMultipleFile = true;
            this.converter.FitPage = false;
            this.converter.JPEGQuality = 100;
            this.converter.OutputFormat = "jpeg";
            FileInfo info = new FileInfo(filename);
            string outputFilename = SavePath + @"\pdf.jpg";
            PdfSharp.Pdf.PdfDocument document;
            int pageCount = 0;
            try
            {
                document = PdfSharp.Pdf.IO.PdfReader.Open(filename);

            }
            catch (PdfReaderException)
            {
                // On a read failure the page count comes from the rewritten copy, while the
                // converter still receives info.FullName, the path captured before this fallback.
                filename = this.WriteCompatiblePdf(filename, SavePath + @"\newPdf.pdf");
                document = PdfSharp.Pdf.IO.PdfReader.Open(filename);
            }
            pageCount = document.PageCount;
            toolStripProgressBar1.Visible = true;
            bConv = this.converter.Convert(info.FullName, outputFilename);
            if (bConv)
            {
                toolStripProgressBar1.Maximum = pageCount;
                toolStripProgressBar1.Value = 0;
                for (int i = 0; i < pageCount; i++)
                {
                    // The check keeps Value from being set above Maximum before the final
                    // assignment.
                    if (toolStripProgressBar1.Value < pageCount)
                    {
                        toolStripProgressBar1.Value = i;
                    }
                    jpgfile = SavePath + "\\pdf" + (i + 1).ToString() + ".jpg";
                    string serverFileName = this.serverPath + System.Guid.NewGuid().ToString() + ".jpg";
                    Trans.upLoad(jpgfile, serverFileName);
                    XXXX.Windows.Forms.HtmlEditor.HtmlEditorControl control = AddTabPage();
                    control.InsertImage(baseUrl + serverFileName);
                    toolStripProgressBar1.Value = i + 1;
                }
                toolStripProgressBar1.Value = pageCount;
                toolStripProgressBar1.Visible = false;
            }
        }

        /// <summary>
        /// Overwrites path with the text in GB2312, the encoding the preview page is written in.
        /// </summary>
        private void saveTempFile(string path, string value)
        {
            StreamWriter writer = new StreamWriter(path, false, Encoding.GetEncoding("gb2312"));
            writer.Write(value);
            writer.Close();
            writer.Dispose();
        }

        private void toolStripButton1_Click(object sender, EventArgs e)
        {
            (this.tabControl1.SelectedTab.Controls[0] as XXXX.Windows.Forms.HtmlEditor.HtmlEditorControl).NavigateToUrl(@"G:\VSS\AlvaVia.Windows\Assemblies\Debug\Config\temp\1.html", false);
        }

        private void toolStripButton2_Click(object sender, EventArgs e)
        {
            (this.tabControl1.SelectedTab.Controls[0] as XXXX.Windows.Forms.HtmlEditor.HtmlEditorControl).NavigateToUrl(@"G:\VSS\AlvaVia.Windows\Assemblies\Debug\Config\temp\2.html", false);
        }

        /// <summary>
        /// Uploads every image the loaded Word HTML refers to, points each img at the uploaded copy
        /// and puts the body HTML into the editor from Tag.
        /// </summary>
        private void webBrowser1_DocumentCompleted(object sender, System.Windows.Forms.WebBrowserDocumentCompletedEventArgs e)
        {
            string filename = (sender as System.Windows.Forms.WebBrowser).Url.ToString();
            XXXX.Windows.Forms.HtmlEditor.HtmlEditorControl HtmlControl = (sender as System.Windows.Forms.WebBrowser).Tag as XXXX.Windows.Forms.HtmlEditor.HtmlEditorControl;
            System.Windows.Forms.HtmlElementCollection imgCollection = (sender as System.Windows.Forms.WebBrowser).Document.GetElementsByTagName("img");
            for (int i = 0; i < imgCollection.Count; i++)
            {
                string tempfilename = imgCollection[i].GetAttribute("src").Substring(8);
                string serverFileName = this.serverPath + System.Guid.NewGuid().ToString() + ".jpg";
                Trans.upLoad(tempfilename, serverFileName);
                imgCollection[i].SetAttribute("src", baseUrl + serverFileName);
            }
            // Body HTML is read after the src rewrites, so the editor receives server URLs and not
            // local paths.
            HtmlControl.BodyHtml = (sender as System.Windows.Forms.WebBrowser).Document.Body.InnerHtml;
        }

        /// <summary>
        /// Same image upload as webBrowser1_DocumentCompleted, but it joins baseUrl and the name
        /// with a backslash and gives every table a 1-pixel black border.
        /// </summary>
        private void webBrowser3_DocumentCompleted(object sender, System.Windows.Forms.WebBrowserDocumentCompletedEventArgs e)
        {
            string filename = (sender as System.Windows.Forms.WebBrowser).Url.ToString();
            XXXX.Windows.Forms.HtmlEditor.HtmlEditorControl HtmlControl = (sender as System.Windows.Forms.WebBrowser).Tag as XXXX.Windows.Forms.HtmlEditor.HtmlEditorControl;
            System.Windows.Forms.HtmlElementCollection imgCollection = (sender as System.Windows.Forms.WebBrowser).Document.GetElementsByTagName("img");
            for (int i = 0; i < imgCollection.Count; i++)
            {
                string tempfilename = imgCollection[i].GetAttribute("src").Substring(8);
                string serverFileName = this.serverPath + System.Guid.NewGuid().ToString() + ".jpg";
                Trans.upLoad(tempfilename, serverFileName);
                imgCollection[i].SetAttribute("src", this.baseUrl + "\\" + serverFileName);
            }

            System.Windows.Forms.HtmlElementCollection tableColle = (sender as System.Windows.Forms.WebBrowser).Document.Body.GetElementsByTagName("table");
            foreach (System.Windows.Forms.HtmlElement e1 in tableColle)
            {
                e1.SetAttribute("border", "1");
                e1.SetAttribute("borderColor", "black");
            }

            (sender as System.Windows.Forms.WebBrowser).Document.CreateElement("style");
            System.Windows.Forms.HtmlElement style = (sender as System.Windows.Forms.WebBrowser).Document.GetElementsByTagName("style")[0];
            // Any exception while assigning InnerHtml is discarded, and the editor keeps its
            // previous content.
            try
            {
                HtmlControl.InnerHtml = (sender as System.Windows.Forms.WebBrowser).Document.Body.InnerHtml;

            }
            catch (Exception)
            {
            }
        }
    }
}
