// 替代品：ComponentOne 的 C1FlexGrid 网格控件在此无处可得。本类派生自 Windows Forms 的 DataGridView，
// 把显示交给它，只含本程序调用的成员。
using System.Windows.Forms;

namespace C1.Win.C1FlexGrid
{
	/// <summary>
	/// 网格控件（替代品）：第一行是固定的表头行。
	/// </summary>
	public class C1FlexGrid : DataGridView
	{
		public C1FlexGrid()
		{
			this.Rows = new RowCollection(this);
			this.AllowUserToAddRows = false;
			this.ReadOnly = true;
			this.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
		}

		/// <summary>
		/// 行集合，行数含固定行
		/// </summary>
		public new RowCollection Rows { get; }

		/// <summary>
		/// 当前行：第一个数据行为 Rows.Fixed，无当前数据行时为 Rows.Fixed - 1
		/// </summary>
		public int Row
		{
			get { return this.CurrentCell == null ? this.Rows.Fixed - 1 : this.CurrentCell.RowIndex + this.Rows.Fixed; }
		}
	}

	/// <summary>
	/// 网格的行集合（替代品）
	/// </summary>
	public class RowCollection
	{
		private DataGridView Grid;
		/// <summary>
		/// 固定行数：一行表头
		/// </summary>
		public readonly int Fixed = 1;

		public RowCollection(DataGridView Grid)
		{
			this.Grid = Grid;
		}

		public int Count
		{
			get { return this.Grid.RowCount + this.Fixed; }
			set { this.Grid.RowCount = value - this.Fixed; }
		}
	}
}
