namespace AlvaVia.Windows.WorkingDayLib
{
	/// <summary>
	/// 人员信息，人员树节点的Tag。
	/// </summary>
	public class UserInfo
	{
		/// <summary>
		/// 人员ID,与SYS_STAFFDEF表的ST_ID列对应。
		/// </summary>
		public string ST_ID = string.Empty;

		/// <summary>
		/// 人员名字。
		/// </summary>
		public string ST_Name = string.Empty;
	}
}
