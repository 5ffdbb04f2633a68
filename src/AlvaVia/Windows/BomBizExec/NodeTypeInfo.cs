/*
 * Node-type data for the BOM tree's add-menu items, built either from the BOMNodeTypeDef table of
 * a loaded BOM data set or from given values, plus a holder for the data views of the current
 * node.
 */
using System;
using System.Data;

namespace AlvaVia.Windows.BomBizExec
{
    /// <summary>
    /// 节点类型信息：添加菜单项的Tag。AddLevel 0 = 同级, 1 = 下级, 2 = 顶级。
    /// </summary>
    public class NodeTypeInfo
    {
        public string NodeName = string.Empty;
        public int NodeStandeCode;
        public int AddLevel;

        /// <summary>The type with that Row_GUID in the BOM's BOMNodeTypeDef.</summary>
        public NodeTypeInfo(DataSet bomDetailInfo, string nodeTypeRowGuid, int addLevel)
        {
            // Doubling single quotes keeps a guid that contains a quote inside the filter's string
            // literal.
            DataRow[] rows = bomDetailInfo.Tables["BOMNodeTypeDef"].Select(string.Format("Row_GUID='{0}'", nodeTypeRowGuid.Replace("'", "''")));
            // With no matching row, the name stays empty and the code stays 0; only the first
            // match is used.
            if (rows.Length > 0)
            {
                NodeName = Convert.ToString(rows[0]["NodeName"]);
                NodeStandeCode = Convert.ToInt32(rows[0]["StandeCode"]);
            }
            AddLevel = addLevel;
        }

        public NodeTypeInfo(int standeCode, string nodeName, int addLevel)
        {
            NodeStandeCode = standeCode;
            NodeName = nodeName;
            AddLevel = addLevel;
        }
    }

    /// <summary>
    /// 当前节点信息：当前节点类型要显示的数据视图。
    /// </summary>
    public class CurNodeInfo
    {
        public string[] DataViewGuids { get; set; }
    }
}
