/*
 * Tests the edit dialog, opened from the list window through a ListUser. Each test queues answers
 * for the dialogs the list opens, then presses a toolbar button or key. It then checks three
 * things: Shown, which holds dialog titles and message texts in the order they appeared; the grid
 * rows; and the records kept by the server.
 */
using TORREZO.Win.Common;
using Xunit;
using static TORREZO.Client.ST.Tests.ListUser;

namespace TORREZO.Client.ST.Tests
{
	/// <summary>
	/// 编辑窗口的各项操作，从浏览窗口打开，像用户一样输入和按按钮
	/// </summary>
	public class EditJobTests
	{
		[Fact]
		public void AddSavesAndStaysOpenEmptyForTheNext()
		{
			using (ListUser sUser = new ListUser(Edit))
			{
				string sAfterSave = null;
				// Two saves in one dialog. After each save the dialog stays open in Add with empty
				// boxes, so sAfterSave is True followed by two empty strings.
				sUser.Answers.Enqueue(f =>
				{
					Fill(f, "A01", "Bolt");
					Press(f, "SaveButton");
					Fill(f, "A02", "Nut");
					Press(f, "SaveButton");
					sAfterSave = f.Visible + Input(f, "AssembleTypeCode").Text + Input(f, "AssembleTypeName").Text;
					Press(f, "CancelOperationButton");
				});
				sUser.Click("AddButton");
				Assert.Equal("True", sAfterSave);
				Assert.Equal(new string[] { "FrmAssembleTypeInput---新增", "保存完毕！", "保存完毕！" }, sUser.Shown);
				// A query with empty code and name lists every record.
				sUser.Query("", "");
				Assert.Equal("A01 Bolt|A02 Nut", sUser.Rows());
			}
		}

		[Fact]
		public void AddRefusesAnEmptyRequiredFieldAndAnExistingCodeAndCancelSavesNothing()
		{
			using (ListUser sUser = new ListUser(Edit))
			{
				Store("A01", "Bolt");
				bool bNameFocused = false;
				sUser.Answers.Enqueue(f =>
				{
					// A name of one space counts as empty, so the first save is refused and the
					// name box takes focus. The second save is refused by the server because A01
					// exists.
					Fill(f, "A02", " ");
					Press(f, "SaveButton");
					bNameFocused = Input(f, "AssembleTypeName").Focused;
					Fill(f, "A01", "Other");
					Press(f, "SaveButton");
					Fill(f, "A03", "Pin");
					// Cancel discards A03, so the server still holds only A01.
					Press(f, "CancelOperationButton");
				});
				sUser.Click("AddButton");
				Assert.Equal(new string[] { "FrmAssembleTypeInput---新增", "装配类型名称不能为空！", "编码“A01”已存在！" }, sUser.Shown);
				Assert.True(bNameFocused);
				Assert.Equal("A01 Bolt", Stored());
			}
		}

		[Fact]
		public void UpdateKeepsTheCodeSavesTheNameClosesAndRequeries()
		{
			using (ListUser sUser = Seeded(Edit))
			{
				sUser.Query("", "");
				// Select counts data rows from zero, so 1 is A02.
				sUser.Select(1);
				bool bCodeReadOnly = false;
				sUser.Answers.Enqueue(f =>
				{
					bCodeReadOnly = Input(f, "AssembleTypeCode").ReadOnly && !Input(f, "AssembleTypeName").ReadOnly;
					Fill(f, null, "Nut M8");
					// No further answer is queued: saving an update closes the dialog, and the
					// grid then shows the new name.
					Press(f, "SaveButton");
				});
				sUser.Click("UpdateButton");
				Assert.True(bCodeReadOnly);
				Assert.Equal("A01 Bolt|A02 Nut M8|B01 Beam", sUser.Rows());
			}
		}

		[Fact]
		public void BrowseShowsTheRecordReadOnlyAndRefusesADeletedOne()
		{
			using (ListUser sUser = Seeded(Edit))
			{
				sUser.Query("", "");
				sUser.Select(1);
				string sBrowse = null;
				// A double-click on the grid opens the current row in Browse, with the boxes
				// read-only and Save disabled.
				sUser.Answers.Enqueue(f => { sBrowse = Input(f, "AssembleTypeName").Text + Input(f, "AssembleTypeName").ReadOnly + f.Controls["SaveButton"].Enabled; f.Close(); });
				sUser.DoubleClick();
				Assert.Equal("NutTrueFalse", sBrowse);
				// A fresh server holding only A01 turns the selected A02 into a deleted record.
				StaticVariable.sA3WebService = new A3WebService();
				Store("A01", "Bolt");
				bool bSaveEnabled = true;
				sUser.Answers.Enqueue(f => { bSaveEnabled = f.Controls["SaveButton"].Enabled; f.Close(); });
				sUser.Click("UpdateButton");
				// The deleted-record message appears while the Update dialog loads, so it is
				// recorded before that dialog's title, and Save stays disabled.
				Assert.Equal(new string[] { "查询条件", "FrmAssembleTypeInput---浏览", "当前记录已被删除！", "FrmAssembleTypeInput---修改" }, sUser.Shown);
				Assert.False(bSaveEnabled);
			}
		}

		[Fact]
		public void CopySeedsANewRecordWithTheCurrentValues()
		{
			using (ListUser sUser = Seeded(Edit))
			{
				sUser.Query("", "");
				string sCopied = null;
				// No row is selected after the query, so A01 is current. Copy opens an Add dialog
				// filled with its values, and only the code is changed before saving.
				sUser.Answers.Enqueue(f =>
				{
					sCopied = Input(f, "AssembleTypeCode").Text + Input(f, "AssembleTypeName").Text;
					Fill(f, "A03", null);
					Press(f, "SaveButton");
					Press(f, "CancelOperationButton");
				});
				sUser.Click("CopyButton");
				Assert.Equal("A01Bolt", sCopied);
				Assert.Equal(new string[] { "查询条件", "FrmAssembleTypeInput---新增", "保存完毕！" }, sUser.Shown);
				Assert.Equal("A01 Bolt|A02 Nut|A03 Bolt|B01 Beam", Stored());
			}
		}
	}
}
