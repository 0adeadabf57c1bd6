/*
 * Base list window with a toolbar, a title bar holding a label named QueryCondition, and a grid of
 * query results. Subclasses set InputControlsStylesCode, the server object codes and
 * BrowseQueryConditionColmnsCode, add toolbar buttons, and call QueryOperation and
 * DeleteOperation. Both go through Execute, which sends a DataSet named by the object code holding
 * a copy of a condition table, and shows the server's message on failure. GridBind rebinds the
 * grid and takes header texts from the style, so every style field must be a column of the bound
 * table.
 */
using System;
using System.Data;
using System.Reflection;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using TORREZO.Win.Common;

namespace TORREZO.Win.Frm
{
	/// <summary>
	/// 浏览窗口基类：工具条、查询条件标题栏和查询结果网格
	/// </summary>
	public class FrmList : Form
	{
		protected ToolBar toolBarBase = new ToolBar();
		protected ImageList imageListBase = new ImageList();
		protected Panel TitleBar = new Panel();
		protected C1FlexGrid gridQuery1 = new C1FlexGrid();
		/// <summary>
		/// 当前行的查询条件
		/// </summary>
		public DataTable BrowseRowQueryCondition = new DataTable("QueryCondition");
		/// <summary>
		/// 查询结果
		/// </summary>
		public DataTable QueryReturnTable;
		/// <summary>
		/// 查询条件，未查询时为 null
		/// </summary>
		public DataTable QueryCondition;
		/// <summary>
		/// 当前行查询条件的列，以逗号分隔
		/// </summary>
		public string BrowseQueryConditionColmnsCode;
		/// <summary>
		/// Read by OnLoad and GridBind, so it must be set before the form loads.
		/// </summary>
		public string InputControlsStylesCode;
		public string ServerDelOperationObjectCode;
		public string ServerQueryOperationObjectCode;

		static FrmList()
		{
			// Mono 的 SendKeys 查不到 F1 的 X 键码而发出字母 P：补上 F1（XK_F1），帮助按钮重发的 F1 才能送达
			Type sKeyboard = typeof(Form).Assembly.GetType("System.Windows.Forms.X11Keyboard");
			// Runs once per process. Where the type is not found, nothing is changed.
			if (sKeyboard != null) ((int[])sKeyboard.GetField("nonchar_vkey_key", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null))[(int)Keys.F1] = 0xFFBE;
		}

		public FrmList()
		{
			Label sQueryCondition = new Label();
			sQueryCondition.Name = "QueryCondition";
			sQueryCondition.Dock = DockStyle.Fill;
			// Named so that it can be found through TitleBar.Controls["QueryCondition"].
			this.TitleBar.Controls.Add(sQueryCondition);
			this.TitleBar.Dock = DockStyle.Top;
			this.TitleBar.Height = 24;
			this.toolBarBase.ImageList = this.imageListBase;
			this.gridQuery1.Dock = DockStyle.Fill;
			// Docking is laid out from the last control in the collection backwards. The toolbar
			// therefore takes the top, the title bar goes under it and the grid fills the rest.
			this.Controls.AddRange(new Control[] { this.gridQuery1, this.TitleBar, this.toolBarBase });
			// Lets OnKeyDown see keys pressed while the grid has focus.
			this.KeyPreview = true;
		}

		/// <summary>
		/// 装载时网格显示空的查询结果
		/// </summary>
		protected override void OnLoad(EventArgs e)
		{
			DataTable sTable = new DataTable();
			// Binds an empty table with the style's fields, so the headers show before any query.
			foreach (string[] sStyle in InputControlsStyles.Read(this.InputControlsStylesCode)) sTable.Columns.Add(sStyle[1]);
			this.GridBind(sTable);
			base.OnLoad(e);
		}

		/// <summary>
		/// F1 显示帮助：工具条各按钮及其说明
		/// </summary>
		protected override void OnKeyDown(KeyEventArgs e)
		{
			if (e.KeyCode == Keys.F1)
			{
				string sHelp = "";
				foreach (ToolBarButton sButton in this.toolBarBase.Buttons)
				{
					// Only tagged buttons are listed, one line each as text, tab, tooltip.
					if (sButton.Tag != null) sHelp += sButton.Text + "\t" + sButton.ToolTipText + "\n";
				}
				MessageWindow.Show(sHelp, StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
			// Runs for every key, F1 included, so KeyDown handlers still receive it.
			base.OnKeyDown(e);
		}

		/// <summary>
		/// 按查询条件检索并在网格中显示
		/// </summary>
		public void QueryOperation()
		{
			DataSet OutDataSet;
			// QueryCondition must not be null here, since Execute copies it. On failure the grid
			// and QueryReturnTable keep their earlier content.
			if (this.Execute(this.ServerQueryOperationObjectCode, this.QueryCondition, out OutDataSet))
			{
				this.QueryReturnTable = OutDataSet.Tables[0];
				this.GridBind(this.QueryReturnTable);
			}
		}

		/// <summary>
		/// 删除当前行的记录
		/// </summary>
		public void DeleteOperation()
		{
			// Nothing happens when the grid has no data rows or no current row.
			if (this.gridQuery1.Rows.Count == this.gridQuery1.Rows.Fixed || this.gridQuery1.Row == this.gridQuery1.Rows.Fixed - 1)
				return;
			this.UpdateBrowseRowQueryCondition();
			DataSet OutDataSet;
			// The outcome is not returned and the grid is not rebound here; a failure only shows
			// the server's message.
			this.Execute(this.ServerDelOperationObjectCode, this.BrowseRowQueryCondition, out OutDataSet);
		}

		/// <summary>
		/// 以当前行的值更新当前行的查询条件
		/// </summary>
		public void UpdateBrowseRowQueryCondition()
		{
			// Clear drops rows only. Columns stay from earlier calls and are added only when
			// missing, so the table ends with one row of current values, e.g. the current row's
			// AssembleTypeCode.
			this.BrowseRowQueryCondition.Clear();
			foreach (string sColumnCode in this.BrowseQueryConditionColmnsCode.Split(','))
			{
				if (!this.BrowseRowQueryCondition.Columns.Contains(sColumnCode)) this.BrowseRowQueryCondition.Columns.Add(sColumnCode);
			}
			DataRow sRow = this.BrowseRowQueryCondition.NewRow();
			foreach (DataColumn sColumn in this.BrowseRowQueryCondition.Columns)
			{
				// Row counts the fixed header row, so subtracting Rows.Fixed gives the data row
				// index: Row 2 reads data row 1.
				sRow[sColumn] = this.gridQuery1[sColumn.ColumnName, this.gridQuery1.Row - this.gridQuery1.Rows.Fixed].Value;
			}
			this.BrowseRowQueryCondition.Rows.Add(sRow);
		}

		/// <summary>
		/// 向服务器发送请求，失败时显示服务器的消息
		/// </summary>
		private bool Execute(string ObjectCode, DataTable Condition, out DataSet OutDataSet)
		{
			DataSet InDataSet = new AccessDataSet().CreatInDataSet(ObjectCode);
			// A copy is added because a DataTable can belong to only one DataSet, and the
			// condition tables are reused across requests.
			InDataSet.Tables.Add(Condition.Copy());
			if (StaticVariable.sA3WebService.Execute(InDataSet, out OutDataSet)) return true;
			// A failed request must return an Exception table with a Message column and at least
			// one row.
			MessageWindow.Show(OutDataSet.Tables["Exception"].Rows[0]["Message"].ToString().Trim(), StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
			return false;
		}

		/// <summary>
		/// 网格显示表，列标题取自样式
		/// </summary>
		private void GridBind(DataTable Table)
		{
			// Clearing the columns first lets the grid build new columns from the new table.
			this.gridQuery1.Columns.Clear();
			this.gridQuery1.DataSource = Table;
			foreach (string[] sStyle in InputControlsStyles.Read(this.InputControlsStylesCode)) this.gridQuery1.Columns[sStyle[1]].HeaderText = sStyle[2];
		}
	}
}
