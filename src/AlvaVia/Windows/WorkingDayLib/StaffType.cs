namespace AlvaVia.Windows.WorkingDayLib
{
	/// <summary>
	/// StaffType 的摘要说明。
	/// </summary>
	public enum StaffType
	{
		/// <summary>
		/// 已经被删除的员工。
		/// </summary>
		Deleted = 0,

		/// <summary>
		/// 未被删除的员工。
		/// </summary>
		NoDeleted = 1,

		/// <summary>
		/// 全部员工。
		/// </summary>
		All = 2
	}
}
