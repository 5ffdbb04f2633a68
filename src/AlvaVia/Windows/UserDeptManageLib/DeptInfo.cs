namespace AlvaVia.Windows.UserDeptManageLib
{
	/// <summary>
	/// 部门信息。
	/// </summary>
	public class DeptInfo
	{
		/// <summary>
		/// 系统唯一标识,与数据库表的uid列对应。
		/// </summary>
		public string DeptID = string.Empty;

		/// <summary>
		/// 部门名字。
		/// </summary>
		public string Dept_Name = string.Empty;

		/// <summary>
		/// 关联id.与数据库表的Relation_id列对应。
		/// </summary>
		public string RelationId = string.Empty;
	}
}
