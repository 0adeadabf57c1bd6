/*
 * List form for assemble-type records that routes toolbar buttons, the F5/F3 hot keys and grid
 * double-clicks to add, copy, update, browse, delete, refresh and query actions. Toolbar actions
 * and hot keys first pass SecurityOperation, which checks the edit permission for actions that
 * change data. Row actions open ST_AssembleTypeEdit modally in the matching state, and update and
 * delete are followed by a re-query. The query action collects a condition through
 * ST_AssembleTypeQc and keeps it for later refreshes.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using C1.Win.C1FlexGrid;
using TORREZO.Win.Common;
using TORREZO.Win.Frm;

namespace TORREZO.Client.ST
{
	/// <summary>
	/// 公共信息浏览的摘要说明。
	/// </summary>
	public class ST_AssembleTypeList : FrmList
	{
		private System.Windows.Forms.ToolBarButton AddButton;
		private System.Windows.Forms.ToolBarButton CopyButton;
		public System.Windows.Forms.ToolBarButton UpdateButton;
		private System.Windows.Forms.ToolBarButton DelButton;
		private System.Windows.Forms.ToolBarButton ExitButton;
		private System.Windows.Forms.ToolBarButton RefreshButton;
		private System.Windows.Forms.ToolBarButton SysHelpButton;
		private System.Windows.Forms.ToolBarButton toolBarButton5;
		private System.Windows.Forms.ToolBarButton toolBarButton4;
		private System.Windows.Forms.ToolBarButton BrowseButton;
		private System.Windows.Forms.ToolBarButton QueryButton;
		/// <summary>
		/// 必需的设计器变量。
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		public ST_AssembleTypeList()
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ST_AssembleTypeList));
			this.AddButton = new System.Windows.Forms.ToolBarButton();
			this.CopyButton = new System.Windows.Forms.ToolBarButton();
			this.UpdateButton = new System.Windows.Forms.ToolBarButton();
			this.DelButton = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton5 = new System.Windows.Forms.ToolBarButton();
			this.RefreshButton = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton4 = new System.Windows.Forms.ToolBarButton();
			this.SysHelpButton = new System.Windows.Forms.ToolBarButton();
			this.ExitButton = new System.Windows.Forms.ToolBarButton();
			this.BrowseButton = new System.Windows.Forms.ToolBarButton();
			this.QueryButton = new System.Windows.Forms.ToolBarButton();
			((System.ComponentModel.ISupportInitialize)(this.BrowseRowQueryCondition)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.gridQuery1)).BeginInit();
			// 
			// gridQuery1
			// 
			this.gridQuery1.Name = "gridQuery1";
			this.gridQuery1.Rows.Count = 2;
			this.gridQuery1.DoubleClick += new System.EventHandler(this.gridBaseSetQuery_DoubleClick);
			// 
			// toolBarBase
			// 
			this.toolBarBase.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
																						   this.BrowseButton,
																						   this.AddButton,
																						   this.CopyButton,
																						   this.UpdateButton,
																						   this.DelButton,
																						   this.toolBarButton5,
																						   this.QueryButton,
																						   this.RefreshButton,
																						   this.toolBarButton4,
																						   this.SysHelpButton,
																						   this.ExitButton});
			this.toolBarBase.Name = "toolBarBase";
			this.toolBarBase.Size = new System.Drawing.Size(1152, 43);
			this.toolBarBase.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.BaseSettoolBar_ButtonClick);
			// 
			// imageListBase
			//
		 
			this.imageListBase.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListBase.ImageStream")));
			// 
			// TitleBar
			// 
			this.TitleBar.Name = "TitleBar";
			// 
			// AddButton
			// 
			this.AddButton.ImageIndex = 12;
			this.AddButton.Tag = "AddButton";	
			this.AddButton.Text = "新增";
			this.AddButton.ToolTipText = "新增一条记录(F5)";
			// 
			// CopyButton
			// 
			this.CopyButton.Tag = "CopyButton";
			this.CopyButton.Text = "复制";
			this.CopyButton.ToolTipText = "复制当前记录新增一条记录";
			// 
			// UpdateButton
			// 
			this.UpdateButton.ImageIndex = 4;
			this.UpdateButton.Tag = "UpdateButton";
			this.UpdateButton.Text = "修改";
			this.UpdateButton.ToolTipText = "修改当前记录内容(F3)";
			// 
			// DelButton
			// 
			this.DelButton.ImageIndex = 5;
			this.DelButton.Tag = "DelButton";
			this.DelButton.Text = "删除";
			// 
			// toolBarButton5
			// 
			this.toolBarButton5.Pushed = true;
			this.toolBarButton5.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// RefreshButton
			// 
			this.RefreshButton.ImageIndex = 8;
			this.RefreshButton.Tag = "RefreshButton";
			this.RefreshButton.Text = "刷新";
			this.RefreshButton.ToolTipText = "刷新当前表格内容";
			// 
			// toolBarButton4
			// 
			this.toolBarButton4.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// SysHelpButton
			// 
			this.SysHelpButton.ImageIndex = 9;
			this.SysHelpButton.Tag = "SysHelpButton";
			this.SysHelpButton.Text = "帮助";
			this.SysHelpButton.ToolTipText = "系统帮助信息(F1)";
			// 
			// ExitButton
			// 
			this.ExitButton.ImageIndex = 10;
			this.ExitButton.Tag = "ExitButton";
			this.ExitButton.Text = "退出";
			// 
			// BrowseButton
			// 
			this.BrowseButton.ImageIndex = 6;
			this.BrowseButton.Tag = "BrowseButton";
			this.BrowseButton.Text = "浏览";
			this.BrowseButton.ToolTipText = "浏览当前记录详细内容";
			// 
			// QueryButton
			// 
			this.QueryButton.ImageIndex = 13;
			this.QueryButton.Tag = "QueryButton";
			this.QueryButton.Text = "查询";
			// 
			// ST_AssembleTypeList
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.BrowseQueryConditionColmnsCode = "AssembleTypeCode";
			this.ClientSize = new System.Drawing.Size(592, 323);
			this.InputControlsStylesCode = "ST_AssembleTypeList";
			this.Name = "ST_AssembleTypeList";
			this.ServerDelOperationObjectCode = "ST_AssembleType_Delete";
			this.ServerQueryOperationObjectCode = "ST_AssembleType_QueryAll";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ST_AssembleTypeList_KeyDown);
			this.Load += new System.EventHandler(this.ST_AssembleTypeList_Load);
			((System.ComponentModel.ISupportInitialize)(this.BrowseRowQueryCondition)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.gridQuery1)).EndInit();

		}
		#endregion
		/// <summary>
		/// 窗口常用操作"
		/// </summary>
		#region 浏览窗口增加记录
		/// <summary>
		/// 浏览窗口增加记录
		/// </summary>
		private void AddRowOperation()
		{
			// A new record needs no query condition, so only the list's returned data table is
			// passed along.
			ST_AssembleTypeEdit sST_AssembleTypeEdit = new ST_AssembleTypeEdit();
			sST_AssembleTypeEdit.QueryData = this.QueryReturnTable;
			sST_AssembleTypeEdit.OperationState=OperationStateType.Add;
			sST_AssembleTypeEdit.ShowDialog();
			sST_AssembleTypeEdit.Dispose();
		}
		#endregion

		#region 浏览窗口浏览记录
		/// <summary>
		/// 浏览窗口浏览记录
		/// </summary>
		private void BrowseRowOperation(int OperationState,bool Copy)
		{
			// Nothing opens when the grid has only fixed rows or the cursor is on the last fixed
			// row. For example, with one fixed row, a Rows.Count of 1 means there is no data, and
			// Row 0 is the header.
			if  (this.gridQuery1.Rows.Count == this.gridQuery1.Rows.Fixed || this.gridQuery1.Row == this.gridQuery1.Rows.Fixed - 1) 
				return;
			// This runs before the dialog is created because the dialog's Load handler queries
			// with BrowseRowQueryCondition as soon as ShowDialog runs.
			this.UpdateBrowseRowQueryCondition();
			ST_AssembleTypeEdit sST_AssembleTypeEdit = new ST_AssembleTypeEdit();
			sST_AssembleTypeEdit.Copy = Copy;
			sST_AssembleTypeEdit.QueryCondition = this.BrowseRowQueryCondition;
			sST_AssembleTypeEdit.OperationState=OperationState;
			sST_AssembleTypeEdit.QueryData = this.QueryReturnTable;
			sST_AssembleTypeEdit.ShowDialog();
			sST_AssembleTypeEdit.Dispose();
		}
		#endregion

		#region 浏览窗口删除记录
		/// <summary>
		/// 浏览窗口删除记录
		/// </summary>
		private void DeleteButtonOperation()
		{
			this.DeleteOperation();
		}
		#endregion

		/// <summary>
		/// 浏览窗口事件触发
		/// </summary>
		#region ST_AssembleTypeList_Load
		/// <summary>
		/// 浏览窗口装载事件
		/// </summary>
		private void ST_AssembleTypeList_Load(object sender, System.EventArgs e)
		{

		}
		#endregion

		#region gridBaseSetQuery_DoubleClick
		/// <summary>
		/// 浏览窗口网格双击事件
		/// </summary>
		private void gridBaseSetQuery_DoubleClick(object sender, System.EventArgs e)
		{
			this.BrowseRowOperation(OperationStateType.Browse,false);
		}
		#endregion

		#region BaseSettoolBar_ButtonClick
		/// <summary>
		/// 浏览窗口工具条点击事件
		/// </summary>
		private void BaseSettoolBar_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
			// Buttons without a Tag, such as the two separators, are ignored. The Tag string both
			// picks the action and names it for the permission check.
			if (e.Button.Tag == null) return;
			if (SecurityOperation(sender ,e.Button.Tag.ToString()) ==false) return;
			switch (e.Button.Tag.ToString()) 
			{
				// Copy opens the edit dialog in Add state with Copy set, so it loads the selected
				// record and then saves it as a new one.
				case "CopyButton": this.BrowseRowOperation(OperationStateType.Add,true); break; 
				case "AddButton" : this.AddRowOperation(); break;
				case "UpdateButton": this.BrowseRowOperation(OperationStateType.Update,false); this.QueryButtonOperation(false); break;
				case "BrowseButton": this.BrowseRowOperation(OperationStateType.Browse,false); break;
				case "DelButton": this.DeleteButtonOperation(); this.QueryButtonOperation(false); break;
				case "RefreshButton": this.QueryButtonOperation(false); break;
				// Help is raised by sending an F1 keystroke.
				case "SysHelpButton": SendKeys.Send("{F1}"); break;
				case "QueryButton": this.QueryButtonOperation(true); break;
				case "ExitButton": this.Close(); break;
			}
		}
		#endregion

		/// <summary>
		/// 界面热键响应处理
		/// </summary>
		#region ST_AssembleTypeList_KeyDown
		/// <summary>
		/// 窗口热键
		/// </summary>
		private void ST_AssembleTypeList_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			// Hot keys act only while their toolbar button is enabled and go through the same
			// permission check and actions as the buttons; F3 also re-queries afterwards.
			switch (e.KeyCode)
			{
				case System.Windows.Forms.Keys.F5:
					if (this.AddButton.Enabled)
					{
						if (SecurityOperation(sender ,AddButton.Tag.ToString()) ==false) return;
						this.AddRowOperation(); 
					}
					break;
				case System.Windows.Forms.Keys.F3:
					if (this.UpdateButton.Enabled)
					{
						if (SecurityOperation(sender ,this.UpdateButton.Tag.ToString())  ==false) return;
						this.BrowseRowOperation(OperationStateType.Update,false); 
						this.QueryButtonOperation(false);
					}
					break;
			}
		}
		#endregion

		#region SecurityOperation
		/// <summary>
		/// 功能菜单权限设置
		/// </summary>
		private bool SecurityOperation(object sender, string KeyString)
		{
			// An empty key skips the check, and keys not listed below, such as Browse, Refresh and
			// Query, return true.
			if (KeyString.Trim()=="") return true;
			
			string ObjectCodeInput = "ST_AssembleType_Edit"; 
			string ObjectCodeQuery = "ST_AssembleType_Query"; 

			switch (KeyString) 
			{
				case "CopyButton": return(TORREZO.Win.Common.CommonFunction.Security(ObjectCodeInput));   
				case "AddButton": return(TORREZO.Win.Common.CommonFunction.Security(ObjectCodeInput)); 
				case "UpdateButton":  
					// Update and delete are checked only when a data row is selected; otherwise
					// true is returned without consulting permissions.
					if  (gridQuery1.Rows.Count != this.gridQuery1.Rows.Fixed  && this.gridQuery1.Row != this.gridQuery1.Rows.Fixed - 1) 
						return(TORREZO.Win.Common.CommonFunction.Security(ObjectCodeInput));
					break;
				case "DelButton":  
					if  (this.gridQuery1.Rows.Count!= this.gridQuery1.Rows.Fixed  && this.gridQuery1.Row != this.gridQuery1.Rows.Fixed - 1) 
						return(TORREZO.Win.Common.CommonFunction.Security(ObjectCodeInput));
					break;
			}
			return true;
		}
		#endregion

		#region QueryButtonOperation
		/// <summary>
		/// 窗口检索操作
		/// </summary>
		private void QueryButtonOperation(bool bShowDialog)
		{
			// Update, delete and refresh are re-enabled on every query, whatever its outcome.
			this.UpdateButton.Enabled = true;
			this.DelButton.Enabled = true;
			this.RefreshButton.Enabled = true;
			if (bShowDialog)
			{
				ST_AssembleTypeQc sST_AssembleTypeQc = new ST_AssembleTypeQc();
				sST_AssembleTypeQc.ShowDialog();
				// A null condition from the dialog leaves the previous condition, title and
				// results unchanged.
				if (sST_AssembleTypeQc.QueryCondition!=null) 
				{
					this.QueryCondition = sST_AssembleTypeQc.QueryCondition;
					CommonProcess sCommonProcess = new CommonProcess();
					sCommonProcess.BrowseRowData(this.TitleBar,"QueryCondition",sST_AssembleTypeQc.TitleCondition);
					if (this.QueryCondition!=null) 
					{
						this.QueryOperation();
					}
				}
				sST_AssembleTypeQc.Dispose();
			}
			else 
			{
				// Refresh, update and delete re-run the last stored condition, so before any query
				// has been made they fetch nothing.
				if (this.QueryCondition!=null) 
				{
					this.QueryOperation();
				}
			}
		}
		#endregion
	}
}
