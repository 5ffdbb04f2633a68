/*
 * Hosts a pivot-analysis list: the constructor builds WinControlCommon from the business type and
 * keeps its BizModel, and only once the form is shown are that model and the parameter string
 * handed to the list to build its grid.
 */
using System;
using AlvaVia.ClientModel;
using AlvaVia.Windows.SkinsLib;
using AlvaVia.Windows.WinControl;

namespace BizPivotExec
{
    public partial class frmPovitExec : EcaForm
    {
        private string _BizType;
        private WinControlCommon _common;
        private EcaBizModel _bizModel;

        private string sParam = string.Empty;
        public frmPovitExec(string BizType, string strParam)
        {
            InitializeComponent();
            _BizType = BizType;
            _common = new WinControlCommon(_BizType);
            _bizModel = _common.BizModel;
            sParam = strParam;
        }

        private void frmPovitExec_Shown(object sender, EventArgs e)
        {
            this.ucPublicPivotList1.BizModel = _bizModel;
            this.ucPublicPivotList1.InitECAViewGrid(_BizType, sParam);
        }
    }
}
