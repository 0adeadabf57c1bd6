// 替代品：A3 Web 服务及其数据库在此无处可得。本类在进程内做同样的工作，数据存于内存中的表，随程序结束而消失。
using System;
using System.Data;

namespace TORREZO.Win.Common
{
	/// <summary>
	/// 服务器（替代品）：请求的 DataSetName 是对象编码“表名_操作”。
	/// </summary>
	public class A3WebService
	{
		private DataSet Database = new DataSet("A3");

		public A3WebService()
		{
			DataTable sTable = this.Database.Tables.Add("ST_AssembleType");
			sTable.PrimaryKey = new DataColumn[] { sTable.Columns.Add("AssembleTypeCode") };
			sTable.Columns.Add("AssembleTypeName");
		}

		/// <summary>
		/// 执行请求：成功时返回以表名命名的结果表；失败时返回 false 和 Exception 表
		/// </summary>
		public bool Execute(DataSet InDataSet, out DataSet OutDataSet)
		{
			OutDataSet = new DataSet();
			string sObjectCode = InDataSet.DataSetName;
			DataTable sCondition = InDataSet.Tables["QueryCondition"];
			try
			{
				string sTableName = sObjectCode.Substring(0, sObjectCode.LastIndexOf('_'));
				string sOperation = sObjectCode.Substring(sTableName.Length + 1);
				DataTable sTable = this.Database.Tables[sTableName];
				if (sTable == null) throw new Exception("未知的对象编码：" + sObjectCode);
				DataTable sResult = sTable.Clone();
				OutDataSet.Tables.Add(sResult);
				switch (sOperation)
				{
					case "QueryAll":
					case "QueryOne":
					case "Delete":
						foreach (DataRow sRow in sTable.Select())
						{
							if (!this.IsMatch(sRow, sCondition, sOperation == "QueryAll")) continue;
							sResult.ImportRow(sRow);
							if (sOperation == "Delete") sTable.Rows.Remove(sRow);
						}
						break;
					case "Insert":
					case "Update":
						foreach (DataRow sRow in InDataSet.Tables[sTableName].Rows)
						{
							object sKey = sRow[sTable.PrimaryKey[0].ColumnName];
							DataRow sSaveRow = sTable.Rows.Find(sKey);
							if (sOperation == "Insert" && sSaveRow != null) throw new Exception("编码“" + sKey + "”已存在！");
							if (sOperation == "Update" && sSaveRow == null) throw new Exception("编码“" + sKey + "”的记录不存在！");
							bool bNew = sSaveRow == null;
							if (bNew) sSaveRow = sTable.NewRow();
							foreach (DataColumn sColumn in sRow.Table.Columns) sSaveRow[sColumn.ColumnName] = sRow[sColumn];
							if (bNew) sTable.Rows.Add(sSaveRow);
							sResult.ImportRow(sSaveRow);
						}
						break;
					default: throw new Exception("未知的操作：" + sObjectCode);
				}
				return true;
			}
			catch (Exception ex)
			{
				OutDataSet = new DataSet();
				DataTable sException = OutDataSet.Tables.Add("Exception");
				sException.Columns.Add("Message");
				sException.Rows.Add(ex.Message);
				return false;
			}
		}

		/// <summary>
		/// 条件匹配：QueryAll 要求包含每个非空的条件值，其他操作要求等于每个条件值
		/// </summary>
		private bool IsMatch(DataRow sRow, DataTable sCondition, bool bContains)
		{
			if (sCondition == null) return true;
			foreach (DataRow sConditionRow in sCondition.Rows)
			{
				foreach (DataColumn sColumn in sCondition.Columns)
				{
					string sValue = sConditionRow[sColumn].ToString().Trim();
					string sField = sRow[sColumn.ColumnName].ToString();
					if (bContains ? sField.IndexOf(sValue) < 0 : sField != sValue) return false;
				}
			}
			return true;
		}
	}
}
