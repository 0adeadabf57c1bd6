/*
 * Query-condition dialog for the assemble-type list. OK builds the condition through
 * CreateQueryConditionString and closes only when that returns true, and the default button
 * restores the inputs through InputControlResume. The list reads QueryCondition and TitleCondition
 * after the dialog closes and runs no query when QueryCondition is null.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using TORREZO.Win.Common;
using TORREZO.Win.Frm;

namespace TORREZO.Client.ST
{
	/// <summary>
	/// 公共信息浏览的摘要说明。
	/// </summary> 
	public class ST_AssembleTypeQc : FrmQueryConditionInput
	{
		/// <summary>
		/// 必需的设计器变量。
		/// </summary>
		private System.ComponentModel.Container components = null;

		public ST_AssembleTypeQc()
		{
			//
			// Windows 窗体设计器支持所必需的
			//
			InitializeComponent();
		}
		#region Windows 窗体设计器生成的代码

		/// <summary> 
		/// 清理所有正在使用的资源。
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion
		/// <summary>
		/// 浏览窗口初始化
		/// </summary>
		#region FormList Code

		/// <summary> 
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
			this.DefaultButton.Name = "DefaultButton";
			this.DefaultButton.Click += new System.EventHandler(this.DefaultButton_Click);
			this.OkButton.Name = "OkButton";
			this.OkButton.Click += new System.EventHandler(this.OkButton_Click);
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(346, 229);
			this.InputControlsStylesCode = "ST_AssembleTypeQc";
			this.Name = "ST_AssembleTypeQc";
			this.StateExplain = false;
			this.Load += new System.EventHandler(this.ST_AssembleTypeQc_Load);

		}
		#endregion

		/// <summary>
		/// 窗口常用操作"
		/// </summary>
		#region DefaultButton
		/// <summary>
		/// 初始化
		/// </summary>
		private void DefaultButton_Click(object sender, System.EventArgs e)
		{
			this.InputControlResume();
		}

		#endregion

		#region OkButton_Click
		/// <summary>
		/// 选定按钮
		/// </summary>
		private void OkButton_Click(object sender, System.EventArgs e)
		{
			// A false result keeps the dialog open with its current inputs.
			if (this.CreateQueryConditionString())
				this.Close();
		}
		#endregion
		
		/// <summary>
		/// 窗口触发事件
		/// </summary>
		#region ST_AssembleTypeQc_Load

		private void ST_AssembleTypeQc_Load(object sender, System.EventArgs e)
		{
			
		}
		#endregion

	}
}
