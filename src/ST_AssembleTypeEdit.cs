/*
 * Edit dialog for one assemble-type record, driven by the OperationState and Copy flags that the
 * list form sets before ShowDialog. On load, Update, Browse and Copy modes fetch the record
 * through QueryOperation with the caller's QueryCondition table and fill the inputs; a failed or
 * empty fetch sets IsAllowOperation to false. Saving validates the inputs, builds an insert or
 * update request for the current mode, and sends it to the web service.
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
	/// FrmAssembleTypeInput 的摘要说明。
	/// </summary>
	public class ST_AssembleTypeEdit : FrmCommonlyInput
	{
		/// <summary> 
		/// 必需的设计器变量。
		/// </summary>
		private System.ComponentModel.Container components = null;

		public ST_AssembleTypeEdit()
		{
			//
			// Windows 窗体设计器支持所必需的
			//
			InitializeComponent();
		}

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

		#region Windows 窗体设计器生成的代码

		/// <summary> 
		/// 设计器支持所需的方法 - 不要使用代码编辑器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
			this.CancelOperationButton.Location = new System.Drawing.Point(304, 224);
			this.CancelOperationButton.Name = "CancelOperationButton";
			this.CancelOperationButton.Click += new System.EventHandler(this.CancelOperationButton_Click);
			this.SaveButton.Location = new System.Drawing.Point(224, 224);
			this.SaveButton.Name = "SaveButton";
			this.SaveButton.Click += new System.EventHandler(this.SaveButton_Click);
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 14);
			this.ClientSize = new System.Drawing.Size(410, 271);
			this.InputControlsStylesCode = "ST_AssembleTypeEdit";
			this.Name = "ST_AssembleTypeEdit";
			this.QueryConditionObjectCode = "AssembleTypeCode";
			this.ServerInsertOperationObjectCode = "ST_AssembleType_Insert";
			this.ServerQueryOperationObjectCode = "ST_AssembleType_QueryOne";
			this.ServerUpdateOperationObjectCode = "ST_AssembleType_Update";
			this.Text = "FrmAssembleTypeInput---新增";
			this.OperationStateChange += new System.EventHandler(this.ST_AssembleTypeEdit_OperationStateChange);
			this.Load += new System.EventHandler(this.ST_AssembleTypeEdit_Load);

		}
		#endregion

		/// <summary>
		/// Returns true only when the service call succeeds; failed validation returns false before
		/// any request is built. The request DataSet's layout comes from the object code for the
		/// current mode, and then the inputs are copied into it.
		/// </summary>
		private bool SaveOperation()
		{
			bool OperationFlag = false;
			if (this.CommonlyInputDataValidity()==false)
			{return false;}

			System.Data.DataSet SaveDataSet = null;

			AccessDataSet sAccessDataSet = new AccessDataSet();
			System.Data.DataSet OutDataSet;

			if (this.OperationState==OperationStateType.Add)
			{
				SaveDataSet = sAccessDataSet.CreatInDataSet(this.ServerInsertOperationObjectCode);
				this.CommonlyInputGetData(SaveDataSet);
			}
			if (this.OperationState==OperationStateType.Update)
			{
				SaveDataSet = sAccessDataSet.CreatInDataSet(this.ServerUpdateOperationObjectCode);
				this.CommonlyInputGetData(SaveDataSet);
			}

			if (StaticVariable.sA3WebService.Execute(SaveDataSet, out OutDataSet))
			{
				if (this.QueryData!=null)
				{
					;
				}
				OperationFlag = true;
				TORREZO.Win.Common.MessageWindow.Show("保存完毕！", StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
			}
			else
			{
				// On failure, the message shown is read from the first row of the Exception table
				// in OutDataSet.
				TORREZO.Win.Common.MessageWindow.Show(OutDataSet.Tables["Exception"].Rows[0]["Message"].ToString().Trim(), StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			return OperationFlag;
		}

		//浏览操作
		private bool BrowseOperation()
		{
			System.Data.DataSet OutDataSet;
			if (this.QueryOperation(this.ServerQueryOperationObjectCode, out OutDataSet))
			{
				// A successful query with no rows in the main table is treated as a deleted
				// record, so the form is not filled and false is returned.
				if (OutDataSet.Tables[this.MainTableName].Rows.Count==0)
				{
					TORREZO.Win.Common.MessageWindow.Show("当前记录已被删除！", StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
					return false;
				}
				this.CommonlyInputBrowseData(OutDataSet);

				return true;
			}
			return false;
		}

		private bool QueryOperation(string ObjectCode, out System.Data.DataSet OutDataSet)
		{
			AccessDataSet sAccessDataSet = new AccessDataSet();
			System.Data.DataSet InDataSet = sAccessDataSet.CreatInDataSet(ObjectCode);

			// The caller's condition table is attached only for this call and removed by name in
			// both branches, because a DataTable can belong to only one DataSet at a time and the
			// list form reuses the same table.
			InDataSet.Tables.Add(this.QueryCondition);
			if (StaticVariable.sA3WebService.Execute(InDataSet, out OutDataSet))
			{
				InDataSet.Tables.Remove("QueryCondition");
				InDataSet.Dispose();
				return true;
			}
			else
			{
				InDataSet.Tables.Remove("QueryCondition");
				InDataSet.Dispose();
				TORREZO.Win.Common.MessageWindow.Show(OutDataSet.Tables["Exception"].Rows[0]["Message"].ToString().Trim(), StaticVariable.MessageBoxTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
				return false;
			}
		}

		private void ST_AssembleTypeEdit_Load(object sender, System.EventArgs e)
		{
			if(this.OperationState == OperationStateType.Update||this.OperationState == OperationStateType.Browse||this.Copy) //如果是修改、浏览或复制操作
			{
				if (!this.BrowseOperation()) //数据浏览
				{
					base.IsAllowOperation = false; //不允许继续操作
				}
			}
		}

		private void SaveButton_Click(object sender, System.EventArgs e)
		{
			if(this.SaveOperation())
			{
				// Saves made in Add state, copies included, keep the dialog open for another
				// entry, while updates close it.
				if (this.OperationState ==OperationStateType.Add)
				{
					this.OperationState = OperationStateType.Add;
				}
				else
				{
					this.Close();
				}
			}
		}

		private void CancelOperationButton_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		private void ST_AssembleTypeEdit_OperationStateChange(object sender, System.EventArgs e)
		{
			// Browse mode is read-only, so saving is disabled whenever the state becomes Browse.
			if (this.OperationState == OperationStateType.Browse)
				this.SaveButton.Enabled = false;
		}
	}
}
