/*
 * Publishes CMS pages as static files. A configuration XML named by a guid supplies data-view
 * guids, column names and FTP settings. ReleaseData then loads HTML templates from the HTTP server
 * into WebBrowser controls. When a template finishes loading, its DocumentCompleted handler walks
 * the <ecaCms> tags, fills their target elements from data views, and turns the shared navigation
 * into a server-side include. It then passes the markup to saveTempFile, which writes it under
 * Config\temp and uploads it over FTP. The handlers share the rows, ids and title that ReleaseData
 * sets, and the navigation HTML captured by Navweb_DocumentCompleted.
 */
using System;
using System.Text;
using System.Web;
using System.Data;
using System.Runtime.InteropServices;
using System.IO;
using EcaPLFa.GroupPlugIn;
using AlvaVia.DataView;
using System.Windows.Forms;
using AlvaVia.Windows.WinControl;
using AlvaVia.ClientModel;

namespace AlvaVia.Windows.BizCmsExec
{
    /// <summary>
    /// Turns one channel row, and optionally one content row, into published index, list and
    /// content pages, using settings read once in the constructor.
    /// </summary>
    public class EcaCmsAnaly
    {
        #region 属性列表

        string dataViewguid = string.Empty;
        string datainstansguid = string.Empty;
        public string DataViewGuid
        {
            set
            {
                this.dataViewguid = value;
            }
        }

        public string DataInstansGuid
        {
            set
            {
                this.datainstansguid = value;
            }
        }

        #endregion

        #region cms配置xml列表

        /// <summary>
        /// Values from row 0 of CmsTreeDEF. tdataviewguid names the channel-tree data view. The
        /// other fields are column names used to index channel rows: node id, parent id, name,
        /// status, URL, and the columns holding the content and list template paths. hiddenCopy
        /// names the column whose value "1" turns off copying on content pages.
        /// </summary>
        string tdataviewguid = string.Empty;
        string tFieldToNode = string.Empty;
        string tFieldToPNode = string.Empty;
        string tFieldToNodeName = string.Empty;
        string tFieldToNodeStatus = string.Empty;
        string tFieldToNodeUrl = string.Empty;
        string tnamemethod = string.Empty;
        string tcontenttemplate = string.Empty;
        string tindextemplate = string.Empty;
        string tindexpath = string.Empty;
        string tuploaddir = string.Empty;
        string hiddenCopy = string.Empty;


        /// <summary>
        /// Values from row 0 of CmsContent: the content data view and the column names for its key,
        /// title, channel foreign key, last edit time, URL and author.
        /// </summary>
        string cdataviewguid = string.Empty;
        string ccontentkey = string.Empty;
        string ccontenttitle = string.Empty;
        string ccontentForeignKey = string.Empty;
        string clastEditTime = string.Empty;
        string cisPictureNews = string.Empty;
        string cUrl = string.Empty;
        string contentAuthor = string.Empty;

        /// <summary>
        /// Values from row 0 of Cmspages. ppageForeignKey links a page record to a content id,
        /// ppagecontent holds the page HTML, and ppageName holds the path the page is published
        /// under.
        /// </summary>
        string pdataviewguid = string.Empty;
        string ppagekey = string.Empty;
        string ppagecontent = string.Empty;
        string ppageForeignKey = string.Empty;
        string ppageName = string.Empty;

        /// <summary>
        /// Values from row 0 of Cmsimages. A content item's image is looked up by matching
        /// iimageForeignKey to the content key, and the file name is read from iimageName.
        /// </summary>
        string iimageForeignKey = string.Empty;
        string iimagekey = string.Empty;
        string idataviewguid = string.Empty;
        string iimageName = string.Empty;

        string vdataviewguid = string.Empty;
        string vPurviewkey = string.Empty;
        string vPurviewForeignKey = string.Empty;
        string vPurviewUser = string.Empty;
        string vPurviewType = string.Empty;

        /// <summary>
        /// Values from row 0 of CMSFtp. The four FTP values build cmsFtp, and httpServer is the
        /// host that template URLs are built on.
        /// </summary>
        string ftpServer = string.Empty;
        string httpServer = string.Empty;
        string ftpPort = string.Empty;
        string ftpUser = string.Empty;
        string ftpPass = string.Empty;

        /// <summary>
        /// title is copied from the content row by ReleaseData for CMSTITLE tags. StrNavHtml holds
        /// the inner HTML of the #nav element of MainNav.shtml, written by Navweb_DocumentCompleted
        /// and copied into every MAINNAV tag.
        /// </summary>
        string title = string.Empty;
        string StrNavHtml = string.Empty;
        #endregion

        #region 构造方法
        /// <summary>
        /// 初始化导出
        /// </summary>
        /// <param name="configGuid">cmsguid</param>
        /// <param name="bShowContent">页面内容是否放在数据表一条记录中</param>
        public EcaCmsAnaly(string configGuid, bool bShowContent)
        {
            // Kept for the list handler: a single published record is shown as its full page
            // content instead of a formatted list item. Also chooses .shtml over .aspx for the
            // index page.
            this.bShowContentOnOneData = bShowContent;


            // ModelUtil.InitialModel is given the Config\model directory and the guid before the
            // XML named "<guid>.xml" is read from that same directory.
            string rescontent = string.Empty;
            string distSavePath = Application.StartupPath + "\\Config\\model";
            ModelUtil.InitialModel(distSavePath, configGuid, ref rescontent);

            DataSet CmsDs = new DataSet();
            CmsDs.ReadXml(Application.StartupPath + "\\Config\\model\\" + configGuid + ".xml");

            // Only row 0 of each table is used. Each named table must exist with at least one row
            // and every listed column, or the indexer throws and no instance is built.
            this.tdataviewguid = CmsDs.Tables["CmsTreeDEF"].Rows[0]["dataviewguid"].ToString();
            this.tFieldToNode = CmsDs.Tables["CmsTreeDEF"].Rows[0]["FieldToNode"].ToString();
            this.tFieldToPNode = CmsDs.Tables["CmsTreeDEF"].Rows[0]["FieldToPNode"].ToString();
            this.tFieldToNodeName = CmsDs.Tables["CmsTreeDEF"].Rows[0]["FieldToNodeName"].ToString();
            this.tFieldToNodeStatus = CmsDs.Tables["CmsTreeDEF"].Rows[0]["FieldToNodeStatus"].ToString();
            this.tFieldToNodeUrl = CmsDs.Tables["CmsTreeDEF"].Rows[0]["FieldToNodeUrl"].ToString();
            this.tnamemethod = CmsDs.Tables["CmsTreeDEF"].Rows[0]["namemethod"].ToString();
            this.tcontenttemplate = CmsDs.Tables["CmsTreeDEF"].Rows[0]["contenttemplate"].ToString();
            this.tindextemplate = CmsDs.Tables["CmsTreeDEF"].Rows[0]["indextemplate"].ToString();
            this.tindexpath = CmsDs.Tables["CmsTreeDEF"].Rows[0]["indexpath"].ToString();
            this.tuploaddir = CmsDs.Tables["CmsTreeDEF"].Rows[0]["uploaddir"].ToString();
            this.hiddenCopy = CmsDs.Tables["CmsTreeDEF"].Rows[0]["HiddenField"].ToString();

            this.cdataviewguid = CmsDs.Tables["CmsContent"].Rows[0]["dataviewguid"].ToString();
            this.ccontentkey = CmsDs.Tables["CmsContent"].Rows[0]["contentkey"].ToString();
            this.ccontenttitle = CmsDs.Tables["CmsContent"].Rows[0]["contenttitle"].ToString();
            this.ccontentForeignKey = CmsDs.Tables["CmsContent"].Rows[0]["contentForeignKey"].ToString();
            this.clastEditTime = CmsDs.Tables["CmsContent"].Rows[0]["lastEditTime"].ToString();
            this.cisPictureNews = CmsDs.Tables["CmsContent"].Rows[0]["isPictureNews"].ToString();
            this.cUrl = CmsDs.Tables["CmsContent"].Rows[0]["Url"].ToString();
            this.contentAuthor = CmsDs.Tables["CmsContent"].Rows[0]["contentAuthor"].ToString();

            this.pdataviewguid = CmsDs.Tables["Cmspages"].Rows[0]["dataviewguid"].ToString();
            this.ppagekey = CmsDs.Tables["Cmspages"].Rows[0]["pagekey"].ToString();
            this.ppagecontent = CmsDs.Tables["Cmspages"].Rows[0]["pagecontent"].ToString();
            this.ppageForeignKey = CmsDs.Tables["Cmspages"].Rows[0]["pageForeignKey"].ToString();
            this.ppageName = CmsDs.Tables["Cmspages"].Rows[0]["pageName"].ToString();

            this.iimageForeignKey = CmsDs.Tables["Cmsimages"].Rows[0]["imageForeignKey"].ToString();
            this.iimagekey = CmsDs.Tables["Cmsimages"].Rows[0]["imagekey"].ToString();
            this.idataviewguid = CmsDs.Tables["Cmsimages"].Rows[0]["dataviewguid"].ToString();
            this.iimageName = CmsDs.Tables["Cmsimages"].Rows[0]["imageName"].ToString();

            this.vdataviewguid = CmsDs.Tables["CMSPurview"].Rows[0]["dataviewguid"].ToString();
            this.vPurviewkey = CmsDs.Tables["CMSPurview"].Rows[0]["Purviewkey"].ToString();
            this.vPurviewForeignKey = CmsDs.Tables["CMSPurview"].Rows[0]["PurviewForeignKey"].ToString();
            this.vPurviewUser = CmsDs.Tables["CMSPurview"].Rows[0]["PurviewUser"].ToString();
            this.vPurviewType = CmsDs.Tables["CMSPurview"].Rows[0]["PurviewType"].ToString();


            this.ftpServer = CmsDs.Tables["CMSFtp"].Rows[0]["FtpServer"].ToString();
            this.httpServer = CmsDs.Tables["CMSFtp"].Rows[0]["HttpServer"].ToString();
            this.ftpPort = CmsDs.Tables["CMSFtp"].Rows[0]["FtpPort"].ToString();
            this.ftpUser = CmsDs.Tables["CMSFtp"].Rows[0]["FtpUser"].ToString();
            this.ftpPass = CmsDs.Tables["CMSFtp"].Rows[0]["FtpPass"].ToString();


            // Built once here. Every saveTempFile call uploads through this same transport.
            cmsFtp = new CmsTransport(this.ftpServer, this.ftpPort, this.ftpUser, this.ftpPass);
        }
        #endregion

        #region 删除临时目录中所有文件
        /// <summary>
        /// FTP transport shared by all three publish handlers through saveTempFile.
        /// </summary>
        CmsTransport cmsFtp;

        /// <summary>
        /// 删除临时目录中所有文件
        /// </summary>
        /// <param name="path">路径</param>
        private void DelTempDic(string path)
        {
            // Deletes the files directly in path, then each subdirectory with its whole contents.
            // The path directory itself is kept.
            string[] FileList = Directory.GetFiles(path);
            foreach (var file in FileList)
            {
                File.Delete(file);
            }

            string[] DirectoryList = Directory.GetDirectories(path);
            foreach (var dic in DirectoryList)
            {
                Directory.Delete(dic,true);
            }
        }
        #endregion


        /// <summary>
        /// 页面内容是否放在数据表的一条记录里面
        /// </summary>
        bool bShowContentOnOneData = false;

        /// <summary>
        /// columnid is the current channel's node id, used by MAPPATH to start the breadcrumb walk.
        /// contentid is the content row's id, used to look up its page records. The two rows are
        /// the ones passed to ReleaseData.
        /// </summary>
        int columnid;
        int contentid;
        DataRow contentRow;
        DataRow channelRow;

        /// <param name="content">数据表记录</param>
        /// <param name="channel">栏目表记录</param>
        public void ReleaseData(DataRow content, DataRow channel, bool bIndex, bool bList, bool bContent)
        {
            // The rows are kept in fields because the DocumentCompleted handlers run later and
            // read them from there.
            contentRow = content;
            channelRow = channel;

            string httpBaseurl = string.Format("http://{0}", httpServer);
            string httpMainNavURL = string.Format("{0}/templates/MainNav.shtml", httpBaseurl);
            // This browser only captures the #nav markup into StrNavHtml. The other handlers copy
            // whatever that field holds when they run.
            WebBrowser Navweb = new WebBrowser();
            Navweb.ScriptErrorsSuppressed = false;
            Navweb.DocumentCompleted += new WebBrowserDocumentCompletedEventHandler(Navweb_DocumentCompleted);
            Navweb.Navigate(httpMainNavURL);

            if (bContent)
            {
                // The content template path is read from the channel row's column named by
                // tcontenttemplate and appended to the base URL.
                string httpContentURL = string.Format("{0}{1}", httpBaseurl, channelRow[tcontenttemplate].ToString());
                WebBrowser webBrowser1 = new WebBrowser();
                webBrowser1.ScriptErrorsSuppressed = false;
                webBrowser1.DocumentCompleted += new WebBrowserDocumentCompletedEventHandler(webBrowser1_DocumentCompleted);
                webBrowser1.Navigate(httpContentURL);

                // The content row must have "id" and "title" columns. Convert.ToInt32 throws if id
                // is not an integer string.
                contentid = Convert.ToInt32(contentRow["id"].ToString());
                this.title = contentRow["title"].ToString();
            }
            // Set whether or not bContent is true, since both the list and content handlers use it
            // for MAPPATH. The channel row's node column must hold an integer.
            columnid = Convert.ToInt32(channelRow[tFieldToNode].ToString());

            if (bList)
            {
                WebBrowser webBrowser2 = new WebBrowser();
                webBrowser2.ScriptErrorsSuppressed = false;
                string httpListURL = string.Format("{0}{1}", httpBaseurl, channelRow[tindextemplate].ToString());
                webBrowser2.DocumentCompleted += new WebBrowserDocumentCompletedEventHandler(webBrowser2_DocumentCompleted);
                webBrowser2.Navigate(httpListURL);
            }
            if (bIndex)
            {
                string httpIndexUrl = string.Format("{0}/templates/index.html", httpBaseurl);
                WebBrowser webBrowser3 = new WebBrowser();
                webBrowser3.ScriptErrorsSuppressed = false;
                webBrowser3.DocumentCompleted += new WebBrowserDocumentCompletedEventHandler(webBrowser3_DocumentCompleted);
                webBrowser3.Navigate(httpIndexUrl);
            }
        }  
        #region 导航栏 支持<ecaCms>解析

        void Navweb_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            // Requires an element with id "nav" in MainNav.shtml.
            this.StrNavHtml = (sender as WebBrowser).Document.GetElementById("nav").InnerHtml;
        }
        #endregion

        #region 发布主页 Html那个
        void webBrowser3_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            using (frmProcessPrompt prompt = new frmProcessPrompt())
            {
                string temp = string.Empty;
                if (bShowContentOnOneData)
                {
                    // Local work file for the index page. The extension follows
                    // bShowContentOnOneData and must match the upload path passed to saveTempFile
                    // below.
                    temp = Application.StartupPath + "\\config\\temp\\index.shtml";
                }
                else
                {
                    temp = Application.StartupPath + "\\config\\temp\\index.aspx";
                }
                // The tag count is taken once, so the loop runs that many times even if rewriting
                // the page removes <ecaCms> tags.
                int count = (sender as WebBrowser).Document.GetElementsByTagName("ecaCms").Count;
                prompt.EcaShowProcessPrompt("正在发布主页", count);

                for (int i = 0; i < count; i++)
                {
                    int j = 0;
                    if ((sender as WebBrowser).Document.GetElementsByTagName("ecaCms")[j].GetAttribute("type").ToString().ToUpper() == "MAINNAV")
                    {
                        (sender as WebBrowser).Document.GetElementById("nav").InnerHtml = StrNavHtml;
                    }
                    else if ((sender as WebBrowser).Document.GetElementsByTagName("ecaCms")[j].GetAttribute("type").ToString().ToUpper() == "TOPIMAGENEW")
                    {
                        // Each <ecaCms> tag carries its settings as attributes. datasourceguid and
                        // filter select the rows, parentelement is the id of the element to fill,
                        // and tempString is the item template.
                        string parentelement = (sender as WebBrowser).Document.GetElementsByTagName("ecaCms")[j].GetAttribute("parentelement");
                        string filter = (sender as WebBrowser).Document.GetElementsByTagName("ecaCms")[j].GetAttribute("filter");
                        string dsguid = (sender as WebBrowser).Document.GetElementsByTagName("ecaCms")[j].GetAttribute("datasourceguid");
                        string itemcode = (sender as WebBrowser).Document.GetElementsByTagName("ecaCms")[j].GetAttribute("tempString");
                        DataSet cds = AlvaViaDataView.GetAnyDataSet(dsguid, filter);
                        // With no rows the tag is skipped entirely, and the progress value for
                        // this step is not advanced.
                        if (cds.Tables[0].Rows.Count == 0)
                        {
                            continue;
                        }
                        AlvaViaDataView EcaImagedv = new AlvaViaDataView(this.idataviewguid);
                        // Looks up the first image whose foreign key equals the first row's
                        // content key. The key is placed unquoted into the filter.
                        EcaImagedv.Filter = string.Format("{0}={1}", this.iimageForeignKey, cds.Tables[0].Rows[0][this.ccontentkey].ToString());
                        EcaImagedv.OpenDataView(0, 1);
                        // Template slots are {0} title, {1} image file name, {2} URL. If no image
                        // is found, the template goes in unformatted with its placeholders intact.
                        if (EcaImagedv.Tables[0].Rows.Count >= 1)
                        {
                            itemcode = string.Format(itemcode, cds.Tables[0].Rows[0][this.ccontenttitle].ToString()
                                                                , EcaImagedv.Tables[0].Rows[0][this.iimageName].ToString(),
                                                                cds.Tables[0].Rows[0][this.cUrl].ToString()
                                                                );
                        }
                        (sender as WebBrowser).Document.GetElementById(parentelement).InnerHtml = itemcode;
                    }
                    else if ((sender as WebBrowser).Document.GetElementsByTagName("ecaCms")[j].GetAttribute("type").ToString().ToUpper() == "FLASH")
                    {
                        string width = (sender as WebBrowser).Document.GetElementsByTagName("ecaCms")[j].GetAttribute("width");
                        string height = (sender as WebBrowser).Document.GetElementsByTagName("ecaCms")[j].GetAttribute("height");
                        string parentelement = (sender as WebBrowser).Document.GetElementsByTagName("ecaCms")[j].GetAttribute("parentelement");
                        string liststart = (sender as WebBrowser).Document.GetElementsByTagName("ecaCms")[j].GetAttribute("ListStart");
                        string listnum = (sender as WebBrowser).Document.GetElementsByTagName("ecaCms")[j].GetAttribute("ListNum");
                        string filter = (sender as WebBrowser).Document.GetElementsByTagName("ecaCms")[j].GetAttribute("filter");
                        string code = (sender as WebBrowser).Document.GetElementsByTagName("ecaCms")[j].GetAttribute("tempString");
                        string dsguid = (sender as WebBrowser).Document.GetElementsByTagName("ecaCms")[j].GetAttribute("datasourceguid");
                        DataSet ds = AlvaViaDataView.GetAnyDataSet(dsguid, filter);
                        string tempcode = "PImgPlayer.addItem( \"{0}\", \"{1}\", \"{2}\");";
                        string tempex = string.Empty;
                        // Rows without an image are left out. Each remaining row adds one
                        // PImgPlayer.addItem call with title, URL and image name, in that order.
                        for (int t = 0; t < ds.Tables[0].Rows.Count; t++)
                        {
                            AlvaViaDataView EcaImagedv = new AlvaViaDataView(this.idataviewguid);
                            EcaImagedv.Filter = string.Format("{0}={1}", this.iimageForeignKey, ds.Tables[0].Rows[t][this.ccontentkey].ToString());
                            EcaImagedv.OpenDataView(0, 1);
                            if (EcaImagedv.Tables[0].Rows.Count == 0) { continue; }
                            else
                            {
                                tempex += string.Format(tempcode
                                                  , ds.Tables[0].Rows[t][this.ccontenttitle].ToString(), ds.Tables[0].Rows[t][this.cUrl].ToString(), EcaImagedv.Tables[0].Rows[0][this.iimageName].ToString());
                            }
                        }
                        // The calls are wrapped in a script that ends with PImgPlayer.init, using
                        // the tag's width and height. The script then replaces the parent
                        // element's current markup text inside the whole body, so that markup must
                        // be non-empty; String.Replace rejects an empty search string.
                        tempex = "<script type=\"text/javascript\"> " + tempex + string.Format(
                                                         "PImgPlayer.init( \"imgADPlayer\",{0},{1} );</script>", width, height);

                        (sender as WebBrowser).Document.Body.InnerHtml = (sender as WebBrowser).Document.Body.InnerHtml.Replace(
                          (sender as WebBrowser).Document.GetElementById(parentelement).InnerHtml, tempex);
                    }
                    else if ((sender as WebBrowser).Document.GetElementsByTagName("ecaCms")[j].GetAttribute("type").ToString().ToUpper() == "ECALINK")
                    {
                        string parentelement = (sender as WebBrowser).Document.GetElementsByTagName("ecaCms")[j].GetAttribute("parentelement");
                        string dsguid = (sender as WebBrowser).Document.GetElementsByTagName("ecaCms")[j].GetAttribute("datasourceguid");
                        string filter = (sender as WebBrowser).Document.GetElementsByTagName("ecaCms")[j].GetAttribute("filter");
                        string itemcode = (sender as WebBrowser).Document.GetElementsByTagName("ecaCms")[j].GetAttribute("tempString");
                        string LinkName = (sender as WebBrowser).Document.GetElementsByTagName("ecaCms")[j].GetAttribute("linkname");
                        string code = (sender as WebBrowser).Document.GetElementById(parentelement).InnerHtml;
                        // The list starts with a caption option holding linkname. Each row then
                        // adds tempString formatted with {0} URL and {1} title.
                        string codetext = string.Format("<option>{0}</option>", LinkName);

                        DataSet ds = AlvaViaDataView.GetAnyDataSet(dsguid, filter);
                        // With no rows the parent's markup is left as it was. Otherwise that
                        // markup text is replaced in the body by the option list.
                        if (ds != null && ds.Tables[0].Rows.Count > 0)
                        {
                            for (int t = 0; t < ds.Tables[0].Rows.Count; t++)
                            {
                                codetext += string.Format(itemcode, ds.Tables[0].Rows[t][this.cUrl].ToString(), ds.Tables[0].Rows[t][this.ccontenttitle].ToString());
                            }
                            (sender as WebBrowser).Document.Body.InnerHtml = (sender as WebBrowser).Document.Body.InnerHtml.Replace(code, codetext);
                        }
                    }
                    else if ((sender as WebBrowser).Document.GetElementsByTagName("ecaCms")[j].GetAttribute("type").ToString().ToUpper() == "ZTTOPDATALIST")
                    {
                        string parentelement = (sender as WebBrowser).Document.GetElementsByTagName("ecaCms")[j].GetAttribute("parentelement");
                        string dsguid = (sender as WebBrowser).Document.GetElementsByTagName("ecaCms")[j].GetAttribute("datasourceguid");
                        string filter = (sender as WebBrowser).Document.GetElementsByTagName("ecaCms")[j].GetAttribute("filter");
                        string itemcode = (sender as WebBrowser).Document.GetElementsByTagName("ecaCms")[j].GetAttribute("tempString");
                        string codetext = string.Empty;
                        DataSet ds = AlvaViaDataView.GetAnyDataSet(dsguid, filter);
                        if (ds != null && ds.Tables[0].Rows.Count > 0)
                        {
                            for (int t = 0; t < ds.Tables[0].Rows.Count; t++)
                            {
                                // Slots are {0} the row's value in the tFieldToNodeUrl column and
                                // {1} its "nameImage" column. An empty result clears the parent
                                // element.
                                codetext += string.Format(itemcode, ds.Tables[0].Rows[t][this.tFieldToNodeUrl].ToString(), ds.Tables[0].Rows[t]["nameImage"].ToString());
                            }
                            (sender as WebBrowser).Document.GetElementById(parentelement).InnerHtml = codetext;
                        }
                        else
                        {
                            (sender as WebBrowser).Document.GetElementById(parentelement).InnerHtml = string.Empty;
                        }
                    }
                    else if ((sender as WebBrowser).Document.GetElementsByTagName("ecaCms")[j].GetAttribute("type").ToUpper() == "FIELDDATALIST")
                    {
                        string parentelement = (sender as WebBrowser).Document.GetElementsByTagName("ecaCms")[j].GetAttribute("parentelement");
                        string filter = (sender as WebBrowser).Document.GetElementsByTagName("ecaCms")[j].GetAttribute("filter");
                        string itemcode = (sender as WebBrowser).Document.GetElementsByTagName("ecaCms")[j].GetAttribute("tempString");
                        string dsguid = (sender as WebBrowser).Document.GetElementsByTagName("ecaCms")[j].GetAttribute("datasourceguid");
                        string listLength = (sender as WebBrowser).Document.GetElementsByTagName("ecaCms")[j].GetAttribute("listLength");
                        string fieldInfo = (sender as WebBrowser).Document.GetElementsByTagName("ecaCms")[j].GetAttribute("FieldInfo");
                        // FieldInfo is a comma-separated list of column names. Placeholder {n}
                        // takes the value of the n-th name. For example, FieldInfo "title,url"
                        // with template "<a href='{1}'>{0}</a>" yields one link per row.
                        string[] fields=fieldInfo.Split(',');
                        DataSet ds = AlvaViaDataView.GetAnyDataSet(dsguid, filter);
                        string code = string.Empty;
                        string itemcode2= string.Empty;
                        for (int t = 0; t < ds.Tables[0].Rows.Count; t++)
                        {
                            itemcode2 = itemcode;
                            for (int n = 0; n < fields.Length; n++)
                            {
                                // Plain text replacement is used instead of string.Format, so
                                // other braces in the template, such as script blocks, pass
                                // through unchanged.
                                itemcode2 = itemcode2.Replace("{" + n.ToString() + "}", ds.Tables[0].Rows[t][fields[n]].ToString());
                            }
                            code += itemcode2;
                            itemcode2 = string.Empty;
                        }
                        (sender as WebBrowser).Document.GetElementById(parentelement).InnerHtml = code;

                  
                    }
                    else if ((sender as WebBrowser).Document.GetElementsByTagName("ecaCms")[j].GetAttribute("type").ToUpper() ==
                        "TOPDATALIST")
                    {
                        string parentelement = (sender as WebBrowser).Document.GetElementsByTagName("ecaCms")[j].GetAttribute("parentelement");
                        string liststart = (sender as WebBrowser).Document.GetElementsByTagName("ecaCms")[j].GetAttribute("ListStart");
                        string listnum = (sender as WebBrowser).Document.GetElementsByTagName("ecaCms")[j].GetAttribute("ListNum");
                        string filter = (sender as WebBrowser).Document.GetElementsByTagName("ecaCms")[j].GetAttribute("filter");
                        string itemcode = (sender as WebBrowser).Document.GetElementsByTagName("ecaCms")[j].GetAttribute("tempString");
                        string itenNum = (sender as WebBrowser).Document.GetElementsByTagName("ecaCms")[j].GetAttribute("itenNum");
                        string dsguid = (sender as WebBrowser).Document.GetElementsByTagName("ecaCms")[j].GetAttribute("datasourceguid");
                        string listLength = (sender as WebBrowser).Document.GetElementsByTagName("ecaCms")[j].GetAttribute("listLength");
                        int itemlength = 0;
                        // listLength limits the title length through getSubstring. When it is
                        // absent the length stays 0, which means no truncation.
                        if (!string.IsNullOrEmpty(listLength))
                        {
                            itemlength = Convert.ToInt32(listLength);
                        }
                        DataSet ds = AlvaViaDataView.GetAnyDataSet(dsguid, filter);
                        string codetext = string.Empty;
                        // An empty result clears the target element and skips the progress update
                        // for this tag.
                        if (ds == null || ds.Tables[0] == null || ds.Tables[0].Rows.Count == 0)
                        {
                            (sender as WebBrowser).Document.GetElementById(parentelement).InnerHtml = string.Empty;
                            continue;
                        }
                        //新格式
                        for (int t = 0; t < ds.Tables[0].Rows.Count; t++)
                        {
                            // itenNum picks the template shape. Any value other than "1" or "2"
                            // adds nothing for that row.
                            switch (itenNum)
                            {
                            case "1":
                                 // Slots are {0} URL, {1} title shortened to itemlength, and {2}
                                 // last edit date as yyyy-MM-dd. The edit time must parse as a
                                 // DateTime.
                                 codetext += string.Format(itemcode, 
                                 ds.Tables[0].Rows[t][this.cUrl].ToString(),
                                 getSubstring(itemlength, ds.Tables[0].Rows[t][this.ccontenttitle].ToString()),
                                  Convert.ToDateTime( ds.Tables[0].Rows[t][this.clastEditTime].ToString()).ToString("yyyy-MM-dd")
                                  );
                                    break;
                            case  "2":
                                    try
                                    {
                                        // Two rows fill one template: slots {0}–{2} take row t and
                                        // {3}–{5} take row t+1. The second date uses "yyyy-MM-dd
                                        // hh:mm:ss", where hh is a 12-hour clock.
                                        codetext += string.Format(itemcode,
                                        ds.Tables[0].Rows[t][this.cUrl].ToString(),
                                        getSubstring(itemlength, ds.Tables[0].Rows[t][this.ccontenttitle].ToString()),
                                        Convert.ToDateTime(ds.Tables[0].Rows[t][this.clastEditTime].ToString()).ToString("yyyy-MM-dd"),
                                        ds.Tables[0].Rows[t+1][this.cUrl].ToString(),
                                        getSubstring(itemlength, ds.Tables[0].Rows[t + 1][this.ccontenttitle].ToString()),
                                        Convert.ToDateTime(ds.Tables[0].Rows[t + 1][this.clastEditTime].ToString()).ToString("yyyy-MM-dd hh:mm:ss")
                                        );
                                        // Skips the row already used as the second item of the
                                        // pair.
                                        t++;
                                    }
                                    catch (Exception)
                                    {
                                        // A trailing odd row has no partner, so Rows[t+1] throws.
                                        // It lands here and adds nothing to codetext.
                                        string myCodeFault = "<div style='width:100%'><a style='width:50%' href='{0}' target='_self'>{1}</a><a style='width:50%' href='{2}' target='_self'>{3}</a><font color=red><script type='text/javascript'>if(dateDiff('D','{2}')>=1){{}}";
                                        myCodeFault = string.Format(myCodeFault, "1", "2", "3", "4", "5", "6");
                                    }
                                    break;
                            }
                        }

                        (sender as WebBrowser).Document.GetElementById(parentelement).InnerHtml = codetext;
                    }

                    prompt.EcaSetProcessValue(i + 1);
                }
                // Takes the whole page markup and replaces the MainNav element's current content
                // with an SSI include, so the published page pulls navigation from the server.
                // MainNav must exist and have non-empty content for Replace to accept it.
                string pagehtml = (((sender as WebBrowser).Document.DomDocument as mshtml.IHTMLDocument3).documentElement.outerHTML).Replace((sender as WebBrowser).Document.GetElementById("MainNav").InnerHtml,
                          "<!--#include virtual=\"/templates/mainNav.shtml\" -->");
                pagehtml = pagehtml.Replace("http://" + (sender as WebBrowser).Document.Url.Authority + "/templates/", string.Empty).Replace(
                    "http://" + (sender as WebBrowser).Document.Url.Authority, string.Empty);

                //写入SHtml
                if (!bShowContentOnOneData)
                {
                    // For the .aspx variant, an ASP.NET Page directive is prepended so the server
                    // compiles the page against its code-behind class.
                    pagehtml = "<%@ Page Language=\"C#\" AutoEventWireup=\"true\"  CodeBehind=\"index.aspx.cs\" Inherits=\"WelvavioPortal.index\" %>" + pagehtml;
                }
                saveTempFile(temp, pagehtml, bShowContentOnOneData ? "/index.shtml" : "/index.aspx");
                // Set only after the file has been written and uploaded.
                this.bIndex = true;
                prompt.EcaHideProcessPrompt();
            }
        }
        #endregion

        #region 发布列表标记为
        /// <summary>
        /// 发布主页标记为True
        /// </summary>
        bool bIndex = false;

        /// <summary>
        /// True once webBrowser2_DocumentCompleted has written every list page.
        /// </summary>
        bool blist = false;
        /// <summary>
        /// 发布列表
        /// </summary>
        void webBrowser2_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            int count = (sender as WebBrowser).Document.GetElementsByTagName("ecaCms").Count;
            AlvaViaDataView ecadv = new AlvaViaDataView(cdataviewguid);
            // The list covers records of this channel with status=1. The channel id is placed
            // unquoted, for example "channelid=12 and status=1".
            ecadv.Filter = string.Format("{0}={1} and status=1", ccontentForeignKey, channelRow[tFieldToNode].ToString());
            int vcount = ecadv.GetViewRecordCount(null);

            HtmlDocument doct = (sender as WebBrowser).Document;
            int j = 0;

            // j advances only for tag types not handled here. The collection is queried afresh on
            // each access, so after a handled tag is processed, index j shows whatever tag the
            // rewritten page now has in that position.
            for (int i = 0; i < count; i++)
            {
                if (doct.GetElementsByTagName("ecaCms")[j].GetAttribute("type").ToString().ToUpper() == "MAINNAV")
                {
                    doct.GetElementById("nav").InnerHtml = StrNavHtml;
                }
                else if (doct.GetElementsByTagName("ecaCms")[j].GetAttribute("type").ToString().ToUpper() == "SUBNAV")
                {
                    // The target element's id is the tag's own type attribute text, so the page
                    // must have an element whose id is that exact text.
                    string elementId = doct.GetElementsByTagName("ecaCms")[j].GetAttribute("type");
                    string keyField = doct.GetElementsByTagName("ecaCms")[j].GetAttribute("KeyField");
                    string urlField = doct.GetElementsByTagName("ecaCms")[j].GetAttribute("UrlField");
                    string textField = doct.GetElementsByTagName("ecaCms")[j].GetAttribute("TextField");
                    string stringTemp = doct.GetElementsByTagName("ecaCms")[j].GetAttribute("tempString");

                    //第一步查出节点ID
                    AlvaViaDataView ecatmpdv = new AlvaViaDataView(tdataviewguid);
                    // Step one reads the channel's parent node. If it cannot be found, the target
                    // is cleared and the tag is passed over.
                    ecatmpdv.Filter = string.Format("{0}={1}", tFieldToNode, channelRow[tFieldToPNode].ToString());
                    ecatmpdv.OpenDataView();
                    if (ecatmpdv == null || ecatmpdv.Tables.Count != 1
                        || ecatmpdv.Tables[0].Rows.Count < 1)
                    {
                        doct.GetElementById(elementId).InnerHtml = "";
                        continue;
                    }

                    //第二步查出所有的节点的前一个节点
                    string str=string.Empty;
                    AlvaViaDataView ecatmpdv1 = new AlvaViaDataView(tdataviewguid);
                    // Step two lists every node under that parent, that is the current channel and
                    // its siblings. Each node fills tempString with {0} URL and {1} text.
                    ecatmpdv1.Filter = string.Format("{0}={1}", tFieldToPNode, ecatmpdv.Tables[0].Rows[0][tFieldToNode].ToString());
                    ecatmpdv1.OpenDataView();
                    for (int k = 0; k < ecatmpdv1.Tables[0].Rows.Count; k++)
                    {
                        str += string.Format(stringTemp, ecatmpdv1.Tables[0].Rows[k][urlField].ToString(), ecatmpdv1.Tables[0].Rows[k][textField].ToString());
                    }

                    doct.GetElementById(elementId).InnerHtml = str;
                }
                else if (doct.GetElementsByTagName("ecaCms")[j].GetAttribute("type").ToString().ToUpper() == "MAPPATH")
                {
                    int eachnode = 0;
                    string elementId = doct.GetElementsByTagName("ecaCms")[j].GetAttribute("type");
                    string keyField = doct.GetElementsByTagName("ecaCms")[j].GetAttribute("KeyField");
                    string urlField = doct.GetElementsByTagName("ecaCms")[j].GetAttribute("UrlField");
                    string textField = doct.GetElementsByTagName("ecaCms")[j].GetAttribute("TextField");
                    string path = string.Empty;

                    //第一步取得PNode
                    AlvaViaDataView ecatmpdv = new AlvaViaDataView(tdataviewguid);
                    // Starts at the current channel row. Parent ids 0 and -1 end the walk.
                    ecatmpdv.Filter = string.Format("{0}={1}", tFieldToNode, this.columnid);
                    ecatmpdv.OpenDataView();
                    eachnode = Convert.ToInt32(ecatmpdv.Tables[0].Rows[0][tFieldToPNode]);
                    //第二步取当前节点
                    while (eachnode != 0 && eachnode != -1)
                    {
                        // Each pass prepends the current row's link, then loads its parent. For
                        // example, node 5 with parent 3, and node 3 with parent 0, gives "link3 >
                        // link5 >".
                        path = string.Format("<a href='{0}'>{1}</a> >", ecatmpdv.Tables[0].Rows[0][urlField].ToString(),
                            ecatmpdv.Tables[0].Rows[0][textField].ToString()) + path;

                        ecatmpdv.Filter = string.Format("{0}={1}", tFieldToNode, eachnode.ToString());
                        ecatmpdv.OpenDataView();

                        eachnode = Convert.ToInt32(ecatmpdv.Tables[0].Rows[0][tFieldToPNode]);
                    }

                    // The loop exits before adding the topmost node, so that node is prepended
                    // here, and the home label goes in front of it.
                    path = string.Format("<a href='{0}'>{1}</a> >", ecatmpdv.Tables[0].Rows[0][urlField].ToString(),
                       ecatmpdv.Tables[0].Rows[0][textField].ToString()) + path;
                    path = "<a>首页</a> > " + path;

                    doct.GetElementById(elementId).InnerHtml = path;

                }
                else//发布数据列表 支持<ecaCms>解析
                    if (doct.GetElementsByTagName("ecaCms")[j].GetAttribute("type").ToString().ToUpper()
                        == "FIELDVALUE")
                    {
                        string elementid = doct.GetElementsByTagName("ecaCms")[j].GetAttribute("parentelement");
                        string fieldname = doct.GetElementsByTagName("ecaCms")[j].GetAttribute("FieldName");
                        string dsguid = doct.GetElementsByTagName("ecaCms")[j].GetAttribute("datasourceguid");
                        // The filter attribute is a format string whose {0} receives the channel
                        // id. For example "columnid={0}" becomes "columnid=12".
                        string filter = string.Format(doct.GetElementsByTagName("ecaCms")[j].GetAttribute("filter"), channelRow[tFieldToNode].ToString());
                        string temp = doct.GetElementsByTagName("ecaCms")[j].GetAttribute("tempString");

                        // Only the first row's FieldName value is used, formatted into tempString
                        // at {0}. With no rows the element is cleared.
                        DataSet ds = AlvaViaDataView.GetAnyDataSet(dsguid, filter);
                        if (ds == null || ds.Tables[0].Rows.Count < 1)
                        {
                            doct.GetElementById(elementid).InnerHtml = "";
                            continue;
                        }
                        doct.GetElementById(elementid).InnerHtml
                            = string.Format(temp, ds.Tables[0].Rows[0][fieldname].ToString());
                    }
                    else
                    {
                        j++;
                    }
            }
            // A negative count skips list publishing entirely.
            if (vcount >= 0)
            {
                int pagelength = 0;

                // The list uses 20 records per page, rounded up, with at least one page. For
                // example 45 records give 3 pages, 40 give 2, and 0 gives 1.
                pagelength = vcount / 20;
                if (vcount % 20 != 0)
                {
                    pagelength++;
                }
                if (vcount == 0)
                {
                    pagelength = 1;
                }

                // Snapshot of the body after the tag pass, restored before each page so every page
                // starts from the same markup.
                string html = doct.Body.InnerHtml;
                string fileinfo = this.channelRow[tFieldToNodeUrl].ToString();
                string fileinfoorg = this.channelRow[tFieldToNodeUrl].ToString();
                string fileinfonopath = this.channelRow[tFieldToNodeUrl].ToString();

                // filename is the channel URL after its last '/'. The two dot positions are
                // measured in filename and in the full URL respectively. For example
                // "/news/list.shtml" gives "list.shtml", with dots at 4 and 10.
                string filename = fileinfoorg.Substring(fileinfonopath.LastIndexOfAny(new char[] {
                    '/' }) + 1);
                int fileinfopointpos = filename.LastIndexOfAny(new Char[] {
                    '.' });
                int fileinfopointpos1 = this.channelRow[tFieldToNodeUrl].ToString().LastIndexOfAny(new Char[] {
                    '.' });
                using (frmProcessPrompt myfrm = new frmProcessPrompt())
                {
                    for (int k = 0; k < pagelength; k++)
                    {
                        #region 分页生成html


                        myfrm.EcaShowProcessPrompt("正在发布频道列表…………", pagelength);
                        // doc1 is the same document as doct. Resetting the body restores the
                        // snapshot before this page is built.
                        HtmlDocument doc1 = doct;
                        doc1.Body.InnerHtml = html;
                        for (int i = 0; i < doc1.GetElementsByTagName("ecaCms").Count; i++)
                        {
                            if (doc1.GetElementsByTagName("ecaCms")[i].GetAttribute("type").ToString().ToUpper()
                            == "DATALIST")
                            {
                                string temp = Application.StartupPath + "\\Config\\temp\\";
                                string addressurl = string.Empty;
                                string addressurlex = string.Empty;
                                // addressurlex is the last page's URL: the base URL for a single
                                // page, otherwise "_<pagelength-1>" inserted before the extension.
                                // For example, 3 pages give "/news/list_2.shtml".
                                if (pagelength == 1)
                                {
                                    addressurlex = fileinfoorg;
                                }
                                else
                                {
                                    string filenameex = fileinfoorg.Insert(fileinfopointpos1, string.Format("_{0}", pagelength - 1));
                                    addressurlex = filenameex;
                                }
                                string nextaddress = string.Empty;
                                string oldaddress = string.Empty;
                                string firstaddress = fileinfoorg;


                                //开始分页
                                ecadv.OpenDataView(k * 20, 20);
                                // Page 0 keeps the plain name, and its previous link points at
                                // itself. Later pages insert "_k". For example, 3 pages of
                                // "/news/list.shtml" give list.shtml (prev list, next list_1),
                                // list_1 (prev list, next list_2) and list_2 (prev list_1, next
                                // list_2).
                                if (k == 0)
                                {
                                    temp += filename;
                                    addressurl = fileinfonopath;
                                    oldaddress = firstaddress;
                                    if (k + 1 == pagelength)
                                    {
                                        nextaddress = firstaddress;
                                    }
                                    else
                                    {
                                        nextaddress = string.Format(fileinfonopath.Substring(0, fileinfonopath.LastIndexOf('.')) + "_{0}" + fileinfonopath.Substring(fileinfonopath.LastIndexOf('.')), k + 1);
                                    }
                                }
                                else
                                {
                                    string htmlcode2 = string.Format(fileinfonopath.Substring(0, fileinfonopath.LastIndexOf('.')) + "_{0}" + fileinfonopath.Substring(fileinfonopath.LastIndexOf('.')), k);
                                    // The local file and the upload path both get "_k" inserted
                                    // before the extension, so they name the same page.
                                    temp += filename.Insert(fileinfopointpos, string.Format("_{0}", k));
                                    addressurl = fileinfonopath.Insert(fileinfopointpos1, string.Format("_{0}", k));
                                    if (k == 1)
                                    {
                                        oldaddress = fileinfonopath;
                                        if (k == pagelength - 1)
                                        {
                                            nextaddress = addressurlex;
                                        }
                                        else
                                        {
                                            nextaddress = string.Format(fileinfonopath.Substring(0, fileinfonopath.LastIndexOf('.')) + "_{0}" + fileinfonopath.Substring(fileinfonopath.LastIndexOf('.')), k + 1);
                                        }
                                    }
                                    else if (k == pagelength - 1)
                                    {
                                        oldaddress = fileinfonopath.Insert(fileinfopointpos1, string.Format("_{0}", k - 1));
                                        nextaddress = addressurlex;
                                    }
                                    else
                                    {
                                        oldaddress = fileinfonopath.Insert(fileinfopointpos1, string.Format("_{0}", k - 1));
                                        nextaddress = string.Format(fileinfonopath.Substring(0, fileinfonopath.LastIndexOf('.')) + "_{0}" + fileinfonopath.Substring(fileinfonopath.LastIndexOf('.')), k + 1);
                                    }
                                }

                                string htmlcode = doc1.GetElementsByTagName("ecaCms")[i].GetAttribute("tempString");
                                //选出所有栏目记录字段值
                                string[] FieldInfo = doc1.GetElementsByTagName("ecaCms")[i].GetAttribute("FieldInfo").Split(',');
                                string ajaxhtmlcode = string.Empty;
                                string alltextinfo = string.Empty;
                                #region 处理单模式创作显示在一条记录中

                                if (vcount >= 0)
                                {
                                    // When the whole channel has a single record and content is
                                    // kept on one record, the list area shows that record's page
                                    // HTML instead of formatted list items.
                                    if (vcount == 1 && bShowContentOnOneData)
                                    {
                                        AlvaViaDataView ecadvcontent = new AlvaViaDataView(this.pdataviewguid);
                                        ecadvcontent.Filter = string.Format("{0}={1}", this.ppageForeignKey, ecadv.Tables[0].Rows[0][this.ccontentkey].ToString());
                                        ecadvcontent.OpenDataView();
                                        if (ecadvcontent.Tables[0].Rows.Count > 0)
                                        {
                                            ajaxhtmlcode = ecadvcontent.Tables[0].Rows[0][this.ppagecontent].ToString();
                                        }
                                        alltextinfo += ajaxhtmlcode;
                                    }
                                    else
                                    {
                                        for (int j1 = 0; j1 < ecadv.Tables[0].Rows.Count; j1++)
                                        {
                                            ajaxhtmlcode = htmlcode;
                                            // Placeholder {k1} takes the value of the k1-th
                                            // FieldInfo column. Values that Convert.ToDateTime
                                            // accepts appear as yyyy-MM-dd; anything else is
                                            // inserted as text.
                                            for (int k1 = 0; k1 < FieldInfo.Length; k1++)
                                            {
                                                DateTime timetest = DateTime.MinValue;
                                                try
                                                {
                                                    timetest = Convert.ToDateTime(ecadv.Tables[0].Rows[j1][FieldInfo[k1]].ToString());
                                                }
                                                catch
                                                {
                                                    ajaxhtmlcode = ajaxhtmlcode.Replace("{" + k1.ToString() + "}",
                                                        ecadv.Tables[0].Rows[j1][FieldInfo[k1]].ToString()
                                                        );
                                                    continue;
                                                }
                                                ajaxhtmlcode = ajaxhtmlcode.Replace("{" + k1.ToString() + "}",
                                                    timetest.ToString("yyyy-MM-dd"));
                                            }
                                            alltextinfo += ajaxhtmlcode;

                                        }
                                    }
                                    // A page with no rows gets an empty list area.
                                    if (ecadv.Tables[0].Rows.Count == 0)
                                    {
                                        alltextinfo = "";
                                    }
                                }
                                #endregion

                                // The page must contain elements with ids "DataList" and
                                // "CmsListNav".
                                doc1.GetElementById("DataList").InnerHtml = alltextinfo;
                                #region 分页导航

                                HtmlElement codenav = doct.GetElementById("CmsListNav");

                                // Slots are {0} total pages, {1} current page (1-based), {2}
                                // first, {3} previous, {4} next, {5} last. The jump box calls
                                // GoPaging with the total and the first URL.
                                codenav.InnerHtml = string.Format(
                                    "<a>共 {0} 页，第 {1} 页</a>&nbsp;<a href=\"{2}\"" +
                                       ">首页</a>&nbsp;<a href=\"{3}\">上一页</a>&nbsp;<a href=\"{4}\">下一页</a>&nbsp;" +
                                       "<a href=\"{5}\">末页</a>&nbsp;&nbsp;<input id=\"GoPage\" type=\"text\" style=\"width" +
                                       ": 30px; height: 18px\" /><a style=\"cursor:pointer;\" onclick=\"GoPaging({0},'" +
                                       "{2}')\">&nbsp;跳转</a>",
                                    pagelength.ToString(), k + 1, firstaddress, oldaddress, nextaddress, addressurlex);
                                // MainNav is swapped for the SSI include, and absolute host
                                // prefixes are stripped as on the index page.
                                string pagehtml = ((doct.DomDocument as mshtml.IHTMLDocument3).documentElement.innerHTML).Replace(doct.GetElementById("MainNav").InnerHtml,
                         "<!--#include virtual=\"/templates/mainNav.shtml\" -->");

                                pagehtml = pagehtml.Replace("http://" + doc1.Url.Authority + "/templates/", string.Empty).Replace(
                     "http://" + doc1.Url.Authority, string.Empty);
                                // Saved locally under the page-specific name and uploaded to
                                // addressurl.
                                saveTempFile(temp, pagehtml, addressurl);

                                #endregion
                            }
                            myfrm.EcaSetProcessValue(k + 1);
                        }
                        #endregion
                    }

                    blist = true;
                    myfrm.EcaHideProcessPrompt();
                }
            }
        }
        #endregion

        #region 发布内容创作

        bool bcontent = false;
        void webBrowser1_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            using (frmProcessPrompt prompt = new frmProcessPrompt())
            {
                int j = 0;
                int count = (sender as WebBrowser).Document.GetElementsByTagName("ecaCms").Count;
                AlvaViaDataView ecadv = new AlvaViaDataView(pdataviewguid);
                // Loads every page record of the content item. Each record becomes one published
                // page.
                ecadv.Filter = string.Format("{0}={1}", ppageForeignKey, contentid.ToString());
                ecadv.OpenDataView();
                HtmlDocument doct = (sender as WebBrowser).Document;

                #region 去除右键功能
                // The channel row's column named by hiddenCopy holding "1" adds body handlers that
                // block copy, selection, cut and the context menu.
                if (channelRow[hiddenCopy].ToString() == "1")
                {
                    doct.Body.SetAttribute("oncopy", "return false;");
                    doct.Body.SetAttribute("onselectstart", "return false;");
                    doct.Body.SetAttribute("oncut", "return false;");
                    doct.Body.SetAttribute("oncontextmenu", "return false;");
                }
                #endregion
                // As in the list handler, j advances only for tag types not handled here.
                for (int i = 0; i < count; i++)
                {
                    if (doct.GetElementsByTagName("ecaCms")[j].GetAttribute("type").ToString().ToUpper() == "MAINNAV")
                    {
                        doct.GetElementById("nav").InnerHtml = StrNavHtml;
                    }
                    else if (doct.GetElementsByTagName("ecaCms")[j].GetAttribute("type").ToString().ToUpper() == "SUBNAV")
                    {
                        string elementId = doct.GetElementsByTagName("ecaCms")[j].GetAttribute("type");
                        string keyField = doct.GetElementsByTagName("ecaCms")[j].GetAttribute("KeyField");
                        string urlField = doct.GetElementsByTagName("ecaCms")[j].GetAttribute("UrlField");
                        string textField = doct.GetElementsByTagName("ecaCms")[j].GetAttribute("TextField");
                        string stringTemp = doct.GetElementsByTagName("ecaCms")[j].GetAttribute("tempString");

                        //第一步查出节点父节点
                        AlvaViaDataView ecatmpdv = new AlvaViaDataView(tdataviewguid);
                        ecatmpdv.Filter = string.Format("{0}={1}", tFieldToNode, channelRow[tFieldToPNode].ToString());
                        ecatmpdv.OpenDataView();
                       
                        // Compared with the list version, this also clears the sub-navigation when
                        // the parent node's own parent id is 0 or less.
                        if (ecatmpdv == null || ecatmpdv.Tables.Count <= 0
                            || ecatmpdv.Tables[0].Rows.Count < 1 ||
                            Convert.ToInt32(ecatmpdv.Tables[0].Rows[0][tFieldToPNode].ToString())<=0)
                        {
                            doct.GetElementById(elementId).InnerHtml = "";
                            continue;
                        }

                        //第二步查出所有的节点的前一个节点
                        string str = string.Empty;
                        AlvaViaDataView ecatmpdv1 = new AlvaViaDataView(tdataviewguid);
                        ecatmpdv1.Filter = string.Format("{0}={1}", tFieldToPNode, ecatmpdv.Tables[0].Rows[0][tFieldToNode].ToString());
                        ecatmpdv1.OpenDataView();
                        for (int k1 = 0; k1 < ecatmpdv1.Tables[0].Rows.Count; k1++)
                        {
                            str += string.Format(stringTemp, ecatmpdv1.Tables[0].Rows[k1][urlField].ToString(), ecatmpdv1.Tables[0].Rows[k1][textField].ToString());
                        }

                        doct.GetElementById(elementId).InnerHtml = str;
                    }
                    else if (doct.GetElementsByTagName("ecaCms")[j].GetAttribute("type").ToString().ToUpper() == "CMSTITLE")
                    {
                        // The element id comes from the type attribute, and InnerText is used, so
                        // the title is shown as plain text even if it contains markup.
                        string elementId = doct.GetElementsByTagName("ecaCms")[j].GetAttribute("TextField");
                        string textField = doct.GetElementsByTagName("ecaCms")[j].GetAttribute("type");
                        doct.GetElementById(textField).InnerText = title;
                    }
                    else if (doct.GetElementsByTagName("ecaCms")[j].GetAttribute("type").ToString().ToUpper() == "MAPPATH")
                    {
                        int eachnode = 0;
                        string elementId = doct.GetElementsByTagName("ecaCms")[j].GetAttribute("type");
                        string keyField = doct.GetElementsByTagName("ecaCms")[j].GetAttribute("KeyField");
                        string urlField = doct.GetElementsByTagName("ecaCms")[j].GetAttribute("UrlField");
                        string textField = doct.GetElementsByTagName("ecaCms")[j].GetAttribute("TextField");
                        string path = string.Empty;

                        //第一步取得PNode
                        AlvaViaDataView ecatmpdv = new AlvaViaDataView(tdataviewguid);
                        ecatmpdv.Filter = string.Format("{0}={1}", tFieldToNode, this.columnid);
                        ecatmpdv.OpenDataView();
                        eachnode = Convert.ToInt32(ecatmpdv.Tables[0].Rows[0][tFieldToPNode]);
                        //第二步取当前节点
                        while (eachnode != 0 && eachnode != -1)
                        {
                            path = string.Format("<a href='{0}'>{1}</a> >", ecatmpdv.Tables[0].Rows[0][urlField].ToString(),
                                ecatmpdv.Tables[0].Rows[0][textField].ToString()) + path;

                            ecatmpdv.Filter = string.Format("{0}={1}", tFieldToNode, eachnode.ToString());
                            ecatmpdv.OpenDataView();

                            eachnode = Convert.ToInt32(ecatmpdv.Tables[0].Rows[0][tFieldToPNode]);
                        }

                        path = string.Format("<a href='{0}'>{1}</a> >", ecatmpdv.Tables[0].Rows[0][urlField].ToString(),
                           ecatmpdv.Tables[0].Rows[0][textField].ToString()) + path;
                        path = "<a>首页</a> > " + path;

                        doct.GetElementById(elementId).InnerHtml = path;
                    }
                    else if (doct.GetElementsByTagName("ecaCms")[j].GetAttribute("type").ToString().ToUpper()
                        == "CMSCONTENTFIELD")
                    {
                        string elementid = doct.GetElementsByTagName("ecaCms")[j].GetAttribute("parentelement");
                        string textField = doct.GetElementsByTagName("ecaCms")[j].GetAttribute("TextField");
                        // Copies a column of the content row, named by TextField, into the element
                        // named by parentelement.
                        doct.GetElementById(elementid).InnerHtml = contentRow[textField].ToString();
                    }
                    else if (doct.GetElementsByTagName("ecaCms")[j].GetAttribute("type").ToString().ToUpper()
                        == "FIELDVALUE")
                    {
                        string elementid = doct.GetElementsByTagName("ecaCms")[j].GetAttribute("parentelement");
                        string fieldname = doct.GetElementsByTagName("ecaCms")[j].GetAttribute("FieldName");
                        string dsguid = doct.GetElementsByTagName("ecaCms")[j].GetAttribute("datasourceguid");
                        string filter = string.Format(doct.GetElementsByTagName("ecaCms")[j].GetAttribute("filter"),channelRow[tFieldToNode].ToString());
                        string temp = doct.GetElementsByTagName("ecaCms")[j].GetAttribute("tempString");
                    
                        DataSet ds = AlvaViaDataView.GetAnyDataSet(dsguid, filter);
                        if (ds == null || ds.Tables[0].Rows.Count < 1)
                        {
                            doct.GetElementById(elementid).InnerHtml = "";
                            continue;
                        }
                        doct.GetElementById(elementid).InnerHtml
                            = string.Format(temp, ds.Tables[0].Rows[0][fieldname].ToString());
                    }
                    else
                    {
                        j++;
                    }
                }
                #region 发布每个页面

                // Snapshot of the body after shared tags are filled. It is restored before each
                // page so that only the page-specific parts differ.
                string html = doct.Body.InnerHtml;

                prompt.EcaShowProcessPrompt("正在发布内容", ecadv.Tables[0].Rows.Count);
                for (int k = 0; k < ecadv.Tables[0].Rows.Count; k++)
                {
                    prompt.EcaSetProcessValue(k + 1);
                    // The local file takes the last path segment of the page name, while the full
                    // page name is the upload path. With no page records, nothing is written.
                    string temp = ecadv.Tables[0].Rows[k][ppageName].ToString();
                    temp = Application.StartupPath + "\\Config\\temp\\"
                    + temp.Substring(temp.LastIndexOf('/') + 1);

                    doct.Body.InnerHtml = html;

                    for (int i = 0; i < doct.GetElementsByTagName("ecaCms").Count; i++)
                    {
                        if (doct.GetElementsByTagName("ecaCms")[i].GetAttribute("type").ToString().ToUpper()
                        == "CMSCONTENT")
                        {
                            // The target element's id is the type attribute text.
                            string elementid = doct.GetElementsByTagName("ecaCms")[i].GetAttribute("type");
                            string textField = doct.GetElementsByTagName("ecaCms")[i].GetAttribute("TextField");

                            doct.GetElementById(elementid).InnerHtml = ecadv.Tables[0].Rows[k][ppagecontent].ToString();
                            //公共头尾
                            string head = string.Empty;//第一页
                            string preview = string.Empty;//上页
                            string next = string.Empty;//下页
                            string foot = string.Empty;//最后一页
                            string fnameorder = string.Empty;//当前页序号
                            int fcurorder = k + 1;
                            // First and last always point at pages 0 and n-1. Previous stays on
                            // page 0 for the first page, and next stays on the last page for the
                            // last. For example, 3 pages give, at k=0: first p0, prev p0, next p1,
                            // last p2.
                            if (k == 0)
                            {
                                head = ecadv.Tables[0].Rows[0][ppageName].ToString();
                                preview = ecadv.Tables[0].Rows[0][ppageName].ToString();
                            }
                            else
                            {
                                head = ecadv.Tables[0].Rows[0][ppageName].ToString();
                                preview = ecadv.Tables[0].Rows[k - 1][ppageName].ToString();
                            }
                            if (k + 1 == ecadv.Tables[0].Rows.Count)
                            {
                                foot = ecadv.Tables[0].Rows[ecadv.Tables[0].Rows.Count - 1][ppageName].ToString();
                                next = ecadv.Tables[0].Rows[ecadv.Tables[0].Rows.Count - 1][ppageName].ToString();
                            }
                            else
                            {
                                next = ecadv.Tables[0].Rows[k + 1][ppageName].ToString();
                                foot = ecadv.Tables[0].Rows[ecadv.Tables[0].Rows.Count - 1][ppageName].ToString();
                            }

                            // The page must contain an element with id "CmsDataNav". The slot
                            // order matches the list navigation.
                            HtmlElement codenav = doct.GetElementById("CmsDataNav");
                            codenav.InnerHtml = string.Format(
                                "<a>共 {0} 页，第 {1} 页</a>&nbsp;<a href=\"{2}\">首页</a>&nbsp;<a href=\"{3}\">上一页</a>&nbsp;<a href=\"{4}\">下一页</a>&nbsp;<a" +
                                " href=\"{5}\">末页</a>&nbsp;&nbsp;<input id=\"GoPage\" type=\"text\" style=\"width: 30px;" +
                                " height: 18px\" /><a style=\"cursor:pointer;\" onclick=\"GoPaging({0},'{2}')\">&nbsp;" +
                                "跳转</a>", ecadv.Tables[0].Rows.Count.ToString(), fcurorder.ToString(), head, preview, next, foot);


                            //保存

                            string pagehtml = ((doct.DomDocument as mshtml.IHTMLDocument3).documentElement.innerHTML).Replace(doct.GetElementById("MainNav").InnerHtml,
                         "<!--#include virtual=\"/templates/mainNav.shtml\" -->");


                            saveTempFile(temp, pagehtml, ecadv.Tables[0].Rows[k][ppageName].ToString());
                        }
                    }
                }

                prompt.EcaHideProcessPrompt();
                #endregion
                // Set after every page record has been processed.
                bcontent = true;
            }
        }
        #endregion

        #region 单页显示内容时 那个前面有。。

        /// <summary>
        /// Returns an empty string for null or empty input. An iLength of 0 means no limit. Longer
        /// text is cut and "…" appended; for example "Annual report" with 6 gives "Annual…".
        /// </summary>
        private string getSubstring(int iLength, string content)
        {
            if (String.IsNullOrEmpty(content))
            {
                return System.String.Empty;
            }
            if (iLength != 0 && content.Length > iLength)
            {
                return content.Substring(0, iLength)+"…";
            }
            return content;
        }
        #endregion

        /// <summary>
        /// Writes value to path, overwriting any existing file, in GB2312 encoding. The file is
        /// closed before upload, so the transport sends the complete file to url.
        /// </summary>
        private void saveTempFile(string path, string value, string url)
        {
            StreamWriter sw = new System.IO.StreamWriter(path, false, Encoding.GetEncoding("gb2312"));
            sw.Write(value);
            sw.Close();
            sw.Dispose();
            cmsFtp.upLoad(path, url);
        }
    }
}
