namespace AlvaVia.Windows.UserDeptManageLib
{
	/// <summary>
	/// StaffType 的摘要说明。
	/// </summary>
	public enum StaffType
	{
		/// <summary>
		/// Stored values 0, 1, 2 must stay fixed.
		/// </summary>
		Deleted = 0,
		NoDeleted = 1,
		All = 2
	}
}
