/*
 * Builds a navigation tree from the Menu elements of an XML config file. When a node is picked, it
 * replaces the right-hand panel with the user control named by that element's Form attribute.
 * InitMainForm loads the document into the shared s_UfidaConfigDoc before InitMenus walks it
 * recursively, and each node keeps its XmlElement in Tag for later lookups. Selecting the default
 * node at the end goes through the same AfterSelect path, so that module opens at startup.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using AlvaVia.Windows.WinControl;
using AlvaVia.Windows.SkinsLib;
using System.IO;
using System.Xml;


namespace Ufida
{
    public partial class MainForm : EcaForm
    {
        /// <summary>
        /// Resolved against the executable's folder when the type loads, not against the working
        /// directory.
        /// </summary>
        public static string s_UfidaConfig = Path.Combine(Application.StartupPath, @"Config\model\UfidaConfig.xml");
        public static XmlDocument s_UfidaConfigDoc = null;
        private const string c_UfidaConfig = "UfidaConfig";

        private TreeNode _DefaultOpenNode = null;
        /// <summary>
        /// Holds only nodes whose DataGuid attribute is non-empty; AfterSelect checks membership to
        /// decide whether a UCViewData is given its element.
        /// </summary>
        private Dictionary<TreeNode, string> _MenuDataGuid = new Dictionary<TreeNode, string>();

        public MainForm()
        {
            InitializeComponent();

            tvModules.ForeColor = SkinsCore.CurrentSkinInfo.FormStyle.NavigationTreeForeColor.Color;
            this.tvModules.Font = SkinsCore.CurrentSkinInfo.FormStyle.NavigationTreeFont.Font;
        }

        public void InitMainForm()
        {
            string sErrorInfo = null;
            AlvaVia.ClientModel.ModelUtil.InitialModel(c_UfidaConfig, ref sErrorInfo);
            // When the file is missing, the tree stays empty and no node is selected.
            if (!System.IO.File.Exists(s_UfidaConfig))
            {
                AlvaVia.Windows.CoreRuntime.SystemInfo.ShowMessageInfo("请先在建模配置好UfidaConfig！");
                return;
            }

            try
            {
                tvModules.BeginUpdate();

                AlvaVia.Windows.SkinsLib.ImageStoreUI.UIComPublicImage.IocImageListSetting(tvModules);
                s_UfidaConfigDoc = new XmlDocument();
                s_UfidaConfigDoc.Load(s_UfidaConfig);

                string menuXPath = "/UfidaConfig/Menu";
                InitMenus(null, menuXPath);
            }
            finally
            {
                // Runs even if loading or parsing throws, so EndUpdate is always called; only the
                // top-level nodes are expanded.
                foreach (TreeNode tnode in tvModules.Nodes)
                {
                    tnode.Expand();
                }

                tvModules.EndUpdate();

                // Setting SelectedNode raises AfterSelect, which opens that node's module.
                if (_DefaultOpenNode != null)
                    tvModules.SelectedNode = _DefaultOpenNode;
            }
        }

        /// <summary>
        /// Adds one tree node per Menu element, under pnode or at the top level, and recurses into
        /// each new node before moving to its next sibling; menuXPath is used only on the first
        /// call.
        /// </summary>
        private void InitMenus(TreeNode pnode, string menuXPath)
        {
            // The top level is read by its path (/UfidaConfig/Menu); below it each recursion takes
            // only the element's own Menu children.
            XmlNodeList xMenus = pnode == null ? s_UfidaConfigDoc.SelectNodes(menuXPath) : ((XmlElement)pnode.Tag).SelectNodes("Menu");
            string mname = null;
            string mico = null;
            string defaultOpen = null;
            string dataGuid = null;
            foreach (XmlNode node in xMenus)
            {
                XmlElement mEle = node as XmlElement;
                mname = mEle.GetAttribute("Name");
                string mform = mEle.GetAttribute("Form");
                mico = mEle.GetAttribute("Icon");
                defaultOpen = mEle.GetAttribute("DefaultOpen");
                dataGuid = mEle.GetAttribute("DataGuid");

                TreeNode tn = new TreeNode(mname);
                tn.SelectedImageKey = mico;
                tn.ImageKey = mico;
                tn.Tag = mEle;

                // Because of the depth-first order, with <Menu Name="A"><Menu Name="B"
                // DefaultOpen="1"/></Menu><Menu Name="C" DefaultOpen="1"/> node B becomes the
                // default: A's children are built before C is reached.
                if (_DefaultOpenNode == null && defaultOpen == "1")
                {
                    _DefaultOpenNode = tn;
                }
                if (!string.IsNullOrEmpty(dataGuid))
                {
                    _MenuDataGuid.Add(tn, dataGuid);
                }

                if (pnode != null)
                {
                    pnode.Nodes.Add(tn);
                }
                else
                {
                    tvModules.Nodes.Add(tn);
                }

                InitMenus(tn, menuXPath);
            }
        }

        private void tvModules_AfterSelect(object sender, TreeViewEventArgs e)
        {
            if (e.Node.Tag == null)
            {
                return;
            }
            XmlElement mEle = e.Node.Tag as XmlElement;
            string mform = mEle.GetAttribute("Form");

            if (string.IsNullOrEmpty(mform))
            {
                return;
            }
            // Lower-casing makes the match case-insensitive, so Form="ViewGrid" opens UCViewData;
            // an unrecognised value leaves uc null and the current panel untouched.
            mform = mform.ToLower();

            UserControl uc = null;
            switch (mform)
            {
                case "config":
                    {
                        uc = new UCConfig();
                        break;
                    }
                case "datasynchro":
                    {
                        uc = new UCDataSynchro(mEle, e.Node.Text);
                        break;
                    }
                case "viewgrid":
                    {
                        uc = new UCViewData();
                        break;
                    }
            }

            if (uc != null)
            {
                uc.Dock = DockStyle.Fill;
                uc.Name = e.Node.Text;
                // The controls are copied out first because disposing a child removes it from
                // panelModule.Controls, which would break a loop over that same collection.
                List<Control> ctls = new List<Control>();
                foreach (Control tuc in panelModule.Controls)
                {
                    ctls.Add(tuc);
                }
                foreach (Control tuc in ctls)
                {
                    tuc.Dispose();
                }
                panelModule.Controls.Clear();
                SkinsCore.ReflashSkins(uc.Controls);
                panelModule.Controls.Add(uc);
                // The grid is initialised after the control is in the panel, and only for menu
                // nodes that carried a DataGuid.
                if (uc is UCViewData && _MenuDataGuid.ContainsKey(e.Node))
                {
                    ((UCViewData)uc).InitECAViewGrid(mEle);
                }
            }
        }
    }
}
