/*
 * Tests the list window's toolbar buttons and hot keys through ListUser, on a server seeded with
 * A01 Bolt, A02 Nut and B01 Beam. Conditions match as parts of the fields, an empty condition
 * lists all records, and the title bar shows the condition text. Further tests cover the query
 * dialog's Default button, Refresh, Delete, help, Exit, and what a user without the Edit right can
 * still do.
 */
using System.Windows.Forms;
using Xunit;
using static TORREZO.Client.ST.Tests.ListUser;

namespace TORREZO.Client.ST.Tests
{
	/// <summary>
	/// 浏览窗口的各项操作，经由真实的窗口，对话框由测试像用户一样回答
	/// </summary>
	public class ListJobTests
	{
		[Fact]
		public void QueryShowsMatchingRowsAndTheCondition()
		{
			using (ListUser sUser = Seeded(Edit))
			{
				// Nothing is listed before the first query.
				Assert.Equal("", sUser.Rows());
				// A0 matches the codes A01 and A02; later, ea in the name matches only Beam.
				sUser.Query("A0", "");
				Assert.Equal("A01 Bolt|A02 Nut", sUser.Rows());
				Assert.Equal("装配类型编码：A0", sUser.List.Controls["TitleBar"].Controls["QueryCondition"].Text.Trim());
				sUser.Query("", "ea");
				Assert.Equal("B01 Beam", sUser.Rows());
				sUser.Query("", "");
				Assert.Equal("A01 Bolt|A02 Nut|B01 Beam", sUser.Rows());
				Assert.Equal("全部记录", sUser.List.Controls["TitleBar"].Controls["QueryCondition"].Text);
			}
		}

		[Fact]
		public void QueryDialogDefaultClearsAndClosingWithoutOkKeepsTheQuery()
		{
			using (ListUser sUser = Seeded(Edit))
			{
				sUser.Query("B", "");
				string sTyped = null;
				// Default blanks both boxes but leaves the dialog open. Closing it without OK
				// keeps the earlier query and its title.
				sUser.Answers.Enqueue(f => { Fill(f, "A", "x"); Press(f, "DefaultButton"); sTyped = Input(f, "AssembleTypeCode").Text + Input(f, "AssembleTypeName").Text + f.Visible; f.Close(); });
				sUser.Click("QueryButton");
				Assert.Equal("True", sTyped);
				Assert.Equal("B01 Beam", sUser.Rows());
				Assert.Equal("装配类型编码：B", sUser.List.Controls["TitleBar"].Controls["QueryCondition"].Text.Trim());
			}
		}

		[Fact]
		public void RefreshRerunsTheLastQueryOnlyAfterOne()
		{
			using (ListUser sUser = Seeded(Edit))
			{
				// Refresh before any query leaves the grid empty.
				sUser.Click("RefreshButton");
				Assert.Equal("", sUser.Rows());
				sUser.Query("A", "");
				// Stored straight into the server, so only a rerun of the last query, code
				// containing A, can show it.
				Store("A03", "Pin");
				sUser.Click("RefreshButton");
				Assert.Equal("A01 Bolt|A02 Nut|A03 Pin", sUser.Rows());
			}
		}

		[Fact]
		public void DeleteRemovesTheCurrentRowAndNothingWithoutOne()
		{
			using (ListUser sUser = Seeded(Edit))
			{
				// With no rows shown, Delete does nothing.
				sUser.Click("DelButton");
				Assert.Equal("A01 Bolt|A02 Nut|B01 Beam", Stored());
				sUser.Query("", "");
				sUser.Select(1);
				sUser.Click("DelButton");
				Assert.Equal("A01 Bolt|B01 Beam", sUser.Rows());
				Assert.Equal("A01 Bolt|B01 Beam", Stored());
				// Delete asks for no confirmation and shows no message, so Shown holds only the
				// query dialog.
				Assert.Equal(new string[] { "查询条件" }, sUser.Shown);
			}
		}

		[Fact]
		public void HelpButtonAndF1ShowTheCommands()
		{
			using (ListUser sUser = Seeded(Edit))
			{
				sUser.Click("SysHelpButton");
				sUser.Key(Keys.F1);
				Assert.Equal(2, sUser.Shown.Count);
				// The help text lists each tagged button with its tooltip.
				Assert.All(sUser.Shown, s => Assert.Contains("复制\t复制当前记录新增一条记录\n修改\t修改当前记录内容(F3)", s));
			}
		}

		[Fact]
		public void ExitClosesTheWindow()
		{
			using (ListUser sUser = Seeded(Edit))
			{
				sUser.Click("ExitButton");
				Assert.True(sUser.List.IsDisposed);
			}
		}

		[Theory]
		[InlineData("")]
		[InlineData("ST_FreightCompany_Edit")]
		public void WithoutTheEditRightOnlyBrowseQueryAndRefreshWork(string sRight)
		{
			using (ListUser sUser = Seeded(sRight))
			{
				sUser.Query("", "");
				// An empty right and another object's right both lack the Edit right. The edit
				// buttons, F5 and F3 therefore open nothing and change nothing.
				foreach (string sTag in new string[] { "AddButton", "CopyButton", "UpdateButton", "DelButton" }) sUser.Click(sTag);
				sUser.Key(Keys.F5);
				sUser.Key(Keys.F3);
				Assert.Equal(new string[] { "查询条件" }, sUser.Shown);
				Assert.Equal("A01 Bolt|A02 Nut|B01 Beam", Stored());
				// Browse still opens the dialog, read-only, and Refresh picks up B02.
				sUser.Click("BrowseButton");
				Store("B02", "Pipe");
				sUser.Click("RefreshButton");
				Assert.Equal(new string[] { "查询条件", "FrmAssembleTypeInput---浏览" }, sUser.Shown);
				Assert.Equal("A01 Bolt|A02 Nut|B01 Beam|B02 Pipe", sUser.Rows());
			}
		}

		[Fact]
		public void F5OpensAddAndF3UpdatesTheCurrentRow()
		{
			using (ListUser sUser = Seeded(Edit))
			{
				sUser.Query("", "");
				// Row 2 is B01. F5 opens an Add dialog, which is closed unanswered, and then F3
				// opens Update on B01.
				sUser.Select(2);
				string sUpdate = null;
				sUser.Answers.Enqueue(f => f.Close());
				sUser.Answers.Enqueue(f => { sUpdate = Input(f, "AssembleTypeCode").Text + Input(f, "AssembleTypeName").Text; f.Close(); });
				sUser.Key(Keys.F5);
				sUser.Key(Keys.F3);
				Assert.Equal(new string[] { "查询条件", "FrmAssembleTypeInput---新增", "FrmAssembleTypeInput---修改" }, sUser.Shown);
				Assert.Equal("B01Beam", sUpdate);
			}
		}
	}
}
