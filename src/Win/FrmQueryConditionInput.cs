/*
 * Base dialog for entering a query condition, with boxes built from an input style, OK and Default
 * buttons, and an explanation label near the bottom. CreateQueryConditionString turns the boxes
 * into a one-row table named QueryCondition and builds TitleCondition from the filled boxes.
 * InputControlResume blanks the boxes. The buttons have no click handlers here.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using TORREZO.Win.Common;

namespace TORREZO.Win.Frm
{
	/// <summary>
	/// 查询条件输入窗口基类
	/// </summary>
	public class FrmQueryConditionInput : Form
	{
		protected Button OkButton = new Button();
		protected Button DefaultButton = new Button();
		private Label StateExplainLabel = new Label();
		private TextBox[] InputControls = new TextBox[0];
		private string sInputControlsStylesCode;
		private bool bStateExplain = true;
		/// <summary>
		/// 查询条件，确定之前为 null
		/// </summary>
		public DataTable QueryCondition;
		/// <summary>
		/// 查询条件的说明，显示于浏览窗口的标题栏
		/// </summary>
		public string TitleCondition;

		public FrmQueryConditionInput()
		{
			this.ClientSize = new Size(346, 229);
			this.OkButton.Text = "确定";
			this.OkButton.Location = new Point(176, 189);
			this.DefaultButton.Text = "默认";
			this.DefaultButton.Location = new Point(256, 189);
			// Anchored to the bottom corner, so they keep their place if the dialog's size
			// changes.
			this.OkButton.Anchor = this.DefaultButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
			this.StateExplainLabel.Text = "输入部分内容即可查询，都不输入则查询全部记录";
			this.StateExplainLabel.SetBounds(16, 150, 320, 20);
			this.StateExplainLabel.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
			this.Controls.AddRange(new Control[] { this.OkButton, this.DefaultButton, this.StateExplainLabel });
			// Enter presses OK.
			this.AcceptButton = this.OkButton;
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = this.MinimizeBox = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "查询条件";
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
				this.InputControls = InputControlsStyles.Create(this, value);
			}
		}

		/// <summary>
		/// 是否显示输入说明
		/// </summary>
		public bool StateExplain
		{
			get { return this.bStateExplain; }
			set { this.bStateExplain = this.StateExplainLabel.Visible = value; }
		}

		/// <summary>
		/// 以输入内容建立查询条件及其说明
		/// </summary>
		public bool CreateQueryConditionString()
		{
			// Every box becomes a column, and empty boxes are included with an empty value.
			this.QueryCondition = InputControlsStyles.GetData(this.InputControls, "QueryCondition");
			this.TitleCondition = "";
			foreach (TextBox sInput in this.InputControls)
			{
				// For example, code A0 with an empty name gives 装配类型编码：A0 followed by two spaces.
				if (sInput.Text.Trim() != "") this.TitleCondition += ((string[])sInput.Tag)[2] + "：" + sInput.Text.Trim() + "  ";
			}
			// With nothing typed the text is 全部记录. The method always returns true.
			if (this.TitleCondition == "") this.TitleCondition = "全部记录";
			return true;
		}

		/// <summary>
		/// 输入框恢复为打开窗口时的内容
		/// </summary>
		public void InputControlResume()
		{
			// Only the boxes are blanked. QueryCondition and TitleCondition keep their last values
			// until CreateQueryConditionString runs again.
			foreach (TextBox sInput in this.InputControls) sInput.Text = "";
		}
	}
}
