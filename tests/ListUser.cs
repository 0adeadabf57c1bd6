/*
 * Drives the list window in tests the way a user would. The constructor gives StaticVariable a
 * fresh server and the given rights, shows ST_AssembleTypeList, and starts a 50 ms timer that
 * answers modal dialogs. Because the server and the rights are global, the assembly attribute
 * turns off parallel tests. Click and Key call protected methods of the toolbar and the grid by
 * reflection. A dialog they open blocks the call until a queued answer or the timer closes it.
 * Static helpers store and read records directly through the server and fill and press controls in
 * a dialog.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using TORREZO.Win.Common;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace TORREZO.Client.ST.Tests
{
	/// <summary>
	/// 像用户一样使用浏览窗口：按工具条按钮和热键，回答弹出的窗口
	/// </summary>
	public class ListUser : IDisposable
	{
		/// <summary>
		/// 新增、复制、修改和删除所需的权限
		/// </summary>
		public const string Edit = "ST_AssembleType_Edit";
		public ST_AssembleTypeList List;
		public DataGridView Grid;
		/// <summary>
		/// 弹出过的窗口：消息窗口记其内容，其他窗口记其标题
		/// </summary>
		public List<string> Shown = new List<string>();
		/// <summary>
		/// 依次回答弹出的输入窗口；没有回答的窗口被关闭
		/// </summary>
		public Queue<Action<Form>> Answers = new Queue<Action<Form>>();
		/// <summary>
		/// Each dialog is answered once, even though it stays active across many ticks.
		/// </summary>
		private HashSet<Form> Answered = new HashSet<Form>();
		/// <summary>
		/// A Windows Forms timer ticks on the UI thread, also inside a modal dialog's message loop.
		/// This lets dialogs be answered while Click is blocked.
		/// </summary>
		private System.Windows.Forms.Timer Watcher = new System.Windows.Forms.Timer();

		public ListUser(params string[] UserRights)
		{
			StaticVariable.sA3WebService = new A3WebService();
			StaticVariable.UserRights = UserRights;
			this.Watcher.Interval = 50;
			this.Watcher.Tick += this.Watcher_Tick;
			this.Watcher.Start();
			// Created only after the server and the rights are set.
			this.List = new ST_AssembleTypeList();
			this.Grid = (DataGridView)this.List.Controls["gridQuery1"];
			this.List.Show();
			// Lets the window finish loading before the test acts.
			this.Pump();
		}

		/// <summary>
		/// 服务器中先存有三条记录
		/// </summary>
		public static ListUser Seeded(params string[] UserRights)
		{
			ListUser sUser = new ListUser(UserRights);
			// Stored after construction, because the constructor replaces the server.
			Store("A01", "Bolt");
			Store("A02", "Nut");
			Store("B01", "Beam");
			return sUser;
		}

		private void Watcher_Tick(object sender, EventArgs e)
		{
			// 只回答已激活的窗口：Mono 不理会对尚未激活的窗口的关闭；输入窗口装载时弹出的消息窗口先得到回答
			Form sForm = Form.ActiveForm;
			// Skips when no form is active, when the active form is not modal (such as the list
			// window), or when it has been answered already.
			if (sForm == null || !sForm.Modal || !this.Answered.Add(sForm)) return;
			// A form with a private msgbox_text field is taken as a message box and its text is
			// recorded. Other forms are recorded by title.
			FieldInfo sText = sForm.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
			this.Shown.Add(sText == null ? sForm.Text : (string)sText.GetValue(sForm));
			// Message boxes are always closed. An input dialog takes the next queued answer, or is
			// closed if none is left.
			Action<Form> sAnswer = sText == null && this.Answers.Count > 0 ? this.Answers.Dequeue() : f => f.Close();
			// BeginInvoke runs the answer after this tick returns. Message boxes that the answer
			// opens, such as after a save, are caught by later ticks.
			sForm.BeginInvoke(sAnswer, sForm);
		}

		public void Pump()
		{
			// Ten rounds of DoEvents with 20 ms sleeps give about 200 ms, several timer ticks, for
			// queued work to finish.
			for (int i = 0; i < 10; i++)
			{
				Application.DoEvents();
				Thread.Sleep(20);
			}
		}

		public void Click(string Tag)
		{
			ToolBar sToolBar = (ToolBar)this.List.Controls["toolBarBase"];
			// First throws when no button carries this Tag. Calling Equals on Tag copes with
			// untagged buttons.
			ToolBarButton sButton = sToolBar.Buttons.Cast<ToolBarButton>().First(b => Tag.Equals(b.Tag));
			// Raises the toolbar's ButtonClick as a real click would.
			typeof(ToolBar).GetMethod("OnButtonClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(sToolBar, new object[] { new ToolBarButtonClickEventArgs(sButton) });
			this.Pump();
		}

		/// <summary>
		/// 在网格上按键
		/// </summary>
		public void Key(Keys Key)
		{
			// The key goes straight into the grid's window procedure, so the form's key preview
			// and handlers see it without real keyboard input.
			Message sMessage = Message.Create(this.Grid.Handle, 0x100, (IntPtr)Key, IntPtr.Zero);
			typeof(Control).GetMethod("WndProc", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(this.Grid, new object[] { sMessage });
			this.Pump();
		}

		/// <summary>
		/// 在查询窗口中输入编码和名称后确定
		/// </summary>
		public void Query(string Code, string Name)
		{
			this.Answers.Enqueue(f => { Fill(f, Code, Name); Press(f, "OkButton"); });
			this.Click("QueryButton");
		}

		public void DoubleClick()
		{
			typeof(Control).GetMethod("OnDoubleClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(this.Grid, new object[] { EventArgs.Empty });
			this.Pump();
		}

		public void Select(int Row)
		{
			// Row is a data row index counted from zero.
			this.Grid.CurrentCell = this.Grid[0, Row];
		}

		/// <summary>
		/// 网格内容，每行为“编码 名称”
		/// </summary>
		public string Rows()
		{
			return string.Join("|", this.Grid.Rows.Cast<DataGridViewRow>().Select(r => r.Cells["AssembleTypeCode"].Value + " " + r.Cells["AssembleTypeName"].Value));
		}

		/// <summary>
		/// 服务器中的记录，以编码排序，每行为“编码 名称”
		/// </summary>
		public static string Stored()
		{
			DataSet OutDataSet;
			// A request with no condition table. Rows are sorted by code, and r[0] and r[1] are
			// the code and name columns.
			StaticVariable.sA3WebService.Execute(new DataSet("ST_AssembleType_QueryAll"), out OutDataSet);
			return string.Join("|", OutDataSet.Tables[0].Select("", "AssembleTypeCode").Select(r => r[0] + " " + r[1]));
		}

		public static void Store(string Code, string Name)
		{
			DataSet InDataSet = new DataSet("ST_AssembleType_Insert"), OutDataSet;
			DataTable sTable = InDataSet.Tables.Add("ST_AssembleType");
			sTable.Columns.Add("AssembleTypeCode");
			sTable.Columns.Add("AssembleTypeName");
			sTable.Rows.Add(Code, Name);
			// The result is ignored, so a refused insert, such as one with an existing code, goes
			// unnoticed.
			StaticVariable.sA3WebService.Execute(InDataSet, out OutDataSet);
		}

		public static TextBox Input(Form Dialog, string Name)
		{
			return (TextBox)Dialog.Controls[Name];
		}

		public static void Fill(Form Dialog, string Code, string Name)
		{
			// Null leaves a box as it is; an empty string clears it.
			if (Code != null) Input(Dialog, "AssembleTypeCode").Text = Code;
			if (Name != null) Input(Dialog, "AssembleTypeName").Text = Name;
		}

		public static void Press(Form Dialog, string Button)
		{
			((Button)Dialog.Controls[Button]).PerformClick();
		}

		public void Dispose()
		{
			// The timer stops first, so no tick answers a form during disposal.
			this.Watcher.Dispose();
			this.List.Dispose();
		}
	}
}
