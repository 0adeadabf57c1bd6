/*
 * Starts the client: sets the shared server object, the message box title and the user's rights,
 * taken from the UserRights app setting split on commas, then runs ST_AssembleTypeList as the main
 * form.
 */
using System;
using System.Configuration;
using System.Windows.Forms;
using TORREZO.Win.Common;

namespace TORREZO.Client.ST
{
	/// <summary>
	/// 程序入口
	/// </summary>
	public class Program
	{
		[STAThread]
		static void Main()
		{
			StaticVariable.sA3WebService = new A3WebService();
			StaticVariable.MessageBoxTitle = "系统提示";
			// 登录服务不在此重建，用户的权限取自配置文件
			StaticVariable.UserRights = ConfigurationManager.AppSettings["UserRights"].Split(',');
			Application.Run(new ST_AssembleTypeList());
		}
	}
}
