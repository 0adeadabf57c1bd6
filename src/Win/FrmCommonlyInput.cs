/*
 * Base dialog for adding, updating or browsing one record, with boxes built from an input style.
 * Setting InputControlsStylesCode builds the boxes, so it must come before OperationState.
 * OperationState clears, locks or unlocks the boxes, retitles the form and then raises
 * OperationStateChange. Saving goes through CommonlyInputDataValidity and then
 * CommonlyInputGetData, which adds the boxes to a request as a one-row table named by
 * MainTableName. CommonlyInputBrowseData fills the boxes from a result. MainTableName comes from
 * ServerQueryOperationObjectCode, so that must be set before either data method runs.
 */
using System;
using System.Data;
using System.Windows.Forms;
using TORREZO.Win.Common;

namespace TORREZO.Win.Frm
{
	/// <summary>
	/// 常用输入窗口基类：新增、修改、浏览一条记录
	/// </summary>
	public class FrmCommonlyInput : Form
	{
		protected Button SaveButton = new Button();
		protected Button CancelOperationButton = new Button();
		/// <summary>
		/// Starts empty, so OperationState and the validity check do nothing before a style is set.
		/// </summary>
		private TextBox[] InputControls = new TextBox[0];
		private string sInputControlsStylesCode;
		private int iOperationState;
		private bool bIsAllowOperation = true;
		/// <summary>
		/// 设置操作状态后触发
		/// </summary>
		public event EventHandler OperationStateChange;
		/// <summary>
		/// 复制：以当前记录的内容新增
		/// </summary>
		public bool Copy;
		/// <summary>
		/// 浏览窗口的查询结果
		/// </summary>
		public DataTable QueryData;
		/// <summary>
		/// 当前记录的查询条件
		/// </summary>
		public DataTable QueryCondition;
		public string ServerInsertOperationObjectCode;
		public string ServerQueryOperationObjectCode;
		public string ServerUpdateOperationObjectCode;
		/// <summary>
		/// 主键字段，修改时不可编辑
		/// </summary>
		public string QueryConditionObjectCode;

		public FrmCommonlyInput()
		{
			this.SaveButton.Text = "保存";
			this.CancelOperationButton.Text = "取消";
			this.Controls.AddRange(new Control[] { this.SaveButton, this.CancelOperationButton });
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = this.MinimizeBox = false;
			this.StartPosition = FormStartPosition.CenterParent;
		}

		/// <summary>
		/// 输入控件的样式编码，设置时按样式建立输入框
		/// </summary>
		public string InputControlsStylesCode
		{
			get { return this.sInputControlsStylesCode; }
			set
			{
				this.sInputControlsStylesCode = value;
				// Create adds the labels and boxes to this form, and the returned array replaces
				// InputControls.
				this.InputControls = InputControlsStyles.Create(this, value);
			}
		}

		/// <summary>
		/// 操作状态（OperationStateType）：新增清空输入，修改时主键不可编辑，浏览时全部只读
		/// </summary>
		public int OperationState
		{
			get { return this.iOperationState; }
			set
			{
				this.iOperationState = value;
				foreach (TextBox sInput in this.InputControls)
				{
					if (value == OperationStateType.Add) sInput.Text = "";
					// Read-only is recomputed for every box on each change, so leaving Browse
					// unlocks the boxes again. In Update only the box named by
					// QueryConditionObjectCode is locked; for example AssembleTypeCode is locked
					// while the name stays editable.
					sInput.ReadOnly = value == OperationStateType.Browse || (value == OperationStateType.Update && sInput.Name == this.QueryConditionObjectCode);
				}
				// Everything from the first --- onward is replaced, so repeated changes keep one
				// suffix: FrmAssembleTypeInput---新增 becomes FrmAssembleTypeInput---修改. A value
				// outside 0 to 2 throws here, after the state and the boxes have already changed.
				int i = this.Text.IndexOf("---");
				this.Text = (i < 0 ? this.Text : this.Text.Substring(0, i)) + "---" + new string[] { "新增", "修改", "浏览" }[value];
				// Raised last, so handlers see the updated boxes and title.
				if (this.OperationStateChange != null) this.OperationStateChange(this, EventArgs.Empty);
			}
		}

		/// <summary>
		/// 主表名：服务器对象编码中操作之前的部分
		/// </summary>
		public string MainTableName
		{
			// For example, ST_AssembleType_QueryOne gives ST_AssembleType. A code with no
			// underscore makes Substring throw.
			get { return this.ServerQueryOperationObjectCode.Substring(0, this.ServerQueryOperationObjectCode.LastIndexOf('_')); }
		}

		/// <summary>
		/// 是否允许继续操作，不允许时不能保存
		/// </summary>
		public bool IsAllowOperation
		{
			get { return this.bIsAllowOperation; }
			// The chained assignment keeps the flag and the Save button's Enabled equal.
			set { this.bIsAllowOperation = this.SaveButton.Enabled = value; }
		}

		/// <summary>
		/// 检查必填字段
		/// </summary>
		public bool CommonlyInputDataValidity()
		{
			foreach (TextBox sInput in this.InputControls)
			{
				string[] sStyle = (string[])sInput.Tag;
				// Whitespace counts as empty, and lines with only three fields are never required.
				// The first failing box in screen order is reported and focused, and the check
				// stops there.
				if (sStyle.Length > 3 && sStyle[3] == "必填" && sInput.Text.Trim() == "")
				{
					MessageWindow.Show(sStyle[2] + "不能为空！", StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
					sInput.Focus();
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// 把输入内容作为主表加入请求
		/// </summary>
		public void CommonlyInputGetData(DataSet InDataSet)
		{
			// The table takes the main table's name, and its columns take the box names.
			InDataSet.Tables.Add(InputControlsStyles.GetData(this.InputControls, this.MainTableName));
		}

		/// <summary>
		/// 在输入框中显示结果中主表的第一行
		/// </summary>
		public void CommonlyInputBrowseData(DataSet OutDataSet)
		{
			// A missing table or an empty result throws here. Each box also needs a column of its
			// own name.
			DataRow sRow = OutDataSet.Tables[this.MainTableName].Rows[0];
			foreach (TextBox sInput in this.InputControls) sInput.Text = sRow[sInput.Name].ToString();
		}
	}
}
