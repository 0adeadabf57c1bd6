/*
 * Shared helpers for the forms: global state in StaticVariable, a rights check, creation of
 * request DataSets, and InputControlsStyles, which reads a tab-separated file beside the program.
 * Read picks the lines of one style code. Create lays out one label and one text box per line and
 * stores the whole line in the box's Tag. GetData turns the boxes back into a one-row table. A
 * style's field names therefore tie together box names, table columns and later lookups by name.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Windows.Forms;

namespace TORREZO.Win.Common
{
	/// <summary>
	/// 操作状态：新增、修改、浏览
	/// </summary>
	public class OperationStateType
	{
		/// <summary>
		/// These values also index the title suffixes in FrmCommonlyInput.OperationState, so their
		/// order must match that array.
		/// </summary>
		public const int Add = 0;
		public const int Update = 1;
		public const int Browse = 2;
	}

	/// <summary>
	/// 全局变量
	/// </summary>
	public class StaticVariable
	{
		/// <summary>
		/// 服务器
		/// </summary>
		public static A3WebService sA3WebService;
		/// <summary>
		/// 消息窗口标题
		/// </summary>
		public static string MessageBoxTitle;
		/// <summary>
		/// 登录用户的权限
		/// </summary>
		public static string[] UserRights = new string[0];
	}

	/// <summary>
	/// 消息窗口
	/// </summary>
	public class MessageWindow
	{
		public static DialogResult Show(string Text, string Caption, MessageBoxButtons Buttons, MessageBoxIcon Icon)
		{
			return MessageBox.Show(Text, Caption, Buttons, Icon);
		}
	}

	/// <summary>
	/// 公共函数
	/// </summary>
	public class CommonFunction
	{
		/// <summary>
		/// 权限检查：登录用户持有该权限时为真
		/// </summary>
		public static bool Security(string ObjectCode)
		{
			// The match is exact and case-sensitive, and with no rights the result is always
			// false. Program splits the setting without trimming, so a space after a comma stays
			// part of the right.
			return Array.IndexOf(StaticVariable.UserRights, ObjectCode) >= 0;
		}
	}

	/// <summary>
	/// 服务器请求数据集
	/// </summary>
	public class AccessDataSet
	{
		/// <summary>
		/// 建立请求数据集，对象编码作为其名称
		/// </summary>
		public DataSet CreatInDataSet(string ObjectCode)
		{
			return new DataSet(ObjectCode);
		}
	}

	/// <summary>
	/// 公共处理
	/// </summary>
	public class CommonProcess
	{
		/// <summary>
		/// 在容器中指定名称的控件上显示内容
		/// </summary>
		public void BrowseRowData(Control Parent, string ControlName, string Value)
		{
			// A name that is not found gives null from the collection, so the assignment throws.
			Parent.Controls[ControlName].Text = Value;
		}
	}

	/// <summary>
	/// 输入控件样式：程序目录下 InputControlsStyles.txt 的每行为“样式编码、字段、标题、必填”
	/// </summary>
	public class InputControlsStyles
	{
		/// <summary>
		/// 读取样式编码的各字段，按文件中的次序
		/// </summary>
		public static string[][] Read(string StylesCode)
		{
			List<string[]> sStyles = new List<string[]>();
			// The file is read again on every call, and a missing file throws. For example, a line
			// of code, AssembleTypeCode, 装配类型编码 and 必填 gives four fields. Lines whose first field
			// differs are skipped, and file order is kept.
			foreach (string sLine in File.ReadAllLines(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "InputControlsStyles.txt")))
			{
				string[] sStyle = sLine.Split('\t');
				if (sStyle[0] == StylesCode) sStyles.Add(sStyle);
			}
			return sStyles.ToArray();
		}

		/// <summary>
		/// 在容器中为每个字段建立标题和输入框，输入框以字段命名，其 Tag 为字段的样式
		/// </summary>
		public static TextBox[] Create(Control Parent, string StylesCode)
		{
			string[][] sStyles = Read(StylesCode);
			TextBox[] sInputs = new TextBox[sStyles.Length];
			for (int i = 0; i < sStyles.Length; i++)
			{
				Label sLabel = new Label();
				sLabel.Text = sStyles[i][2];
				// Rows are 32 pixels apart and each label sits 4 pixels below its box: row 2 puts
				// the box at y 84 and the label at y 88. A line with fewer than three fields
				// throws at the title lookup above.
				sLabel.SetBounds(16, 24 + i * 32, 100, 20);
				sInputs[i] = new TextBox();
				sInputs[i].Name = sStyles[i][1];
				sInputs[i].Tag = sStyles[i];
				sInputs[i].SetBounds(120, 20 + i * 32, 200, 21);
				Parent.Controls.Add(sLabel);
				Parent.Controls.Add(sInputs[i]);
			}
			return sInputs;
		}

		/// <summary>
		/// 以输入框的内容建立一行数据的表
		/// </summary>
		public static DataTable GetData(TextBox[] Inputs, string TableName)
		{
			DataTable sTable = new DataTable(TableName);
			// Box names become column names, so two boxes with the same field make Columns.Add
			// throw. Values are trimmed.
			foreach (TextBox sInput in Inputs) sTable.Columns.Add(sInput.Name);
			DataRow sRow = sTable.NewRow();
			foreach (TextBox sInput in Inputs) sRow[sInput.Name] = sInput.Text.Trim();
			sTable.Rows.Add(sRow);
			return sTable;
		}
	}
}
