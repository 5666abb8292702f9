using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text.RegularExpressions;
using System.Web;
using System.Web.Hosting;
using Dot.StreamObject;
using Ixlelin.UserPanel;
using Mono.Data.Sqlite;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace UID02132A.Tests
{
	/// <summary>
	/// Serves the page inside an ASP.NET application of web.config, as the host does.
	/// </summary>
	public class Host : MarshalByRefObject
	{
		public string Run(string cQuery)
		{
			StringWriter objOutput = new StringWriter();
			HttpRuntime.ProcessRequest(new SimpleWorkerRequest("UID02132A.aspx", cQuery, objOutput));
			return objOutput.ToString();
		}
	}

	/// <summary>
	/// A fresh seeded database for each test, and the page driven as the host drives it.
	/// </summary>
	public class Page
	{
		private static readonly string Folder = AppDomain.CurrentDomain.BaseDirectory;
		private static readonly string Site = Path.Combine(Folder, "site");
		private static Host _Host;

		public Page()
		{
			if (_Host == null)
			{
				Directory.CreateDirectory(Path.Combine(Site, "bin"));
				Directory.CreateDirectory(Path.Combine(Site, "App_Data"));
				foreach (string cAssembly in new string[] { "UID02132A.dll", "UID02132A.Tests.dll" })
				{
					File.Copy(Path.Combine(Folder, cAssembly), Path.Combine(Site, "bin", cAssembly), true);
				}
				AppDomain.CurrentDomain.SetData("DataDirectory", Path.Combine(Site, "App_Data"));
				_Host = (Host)ApplicationHost.CreateApplicationHost(typeof(Host), "/", Site);
			}
			File.Delete(Path.Combine(Site, "App_Data", "UID02132A.db"));
			Execute(File.ReadAllText(Path.Combine(Folder, "schema.sql")));
		}

		/// <summary>
		/// One request to UID02132A.aspx, its query as name, value pairs.
		/// </summary>
		public static string Request(params string[] cPairs)
		{
			List<string> objQuery = new List<string>();
			for (int iIndex = 0; iIndex + 1 < cPairs.Length; iIndex += 2)
			{
				objQuery.Add(cPairs[iIndex] + "=" + WebUtility.UrlEncode(cPairs[iIndex + 1]));
			}
			return _Host.Run(string.Join("&", objQuery));
		}

		/// <summary>
		/// A postback of the live block's user with the event and the fields given.
		/// </summary>
		public static string Post(string cLiveBlock, params string[] cPairs)
		{
			List<string> objPairs = new List<string> { "ZZLiveBlock", cLiveBlock, "IsPostBack", "YES" };
			objPairs.AddRange(cPairs);
			return Request(objPairs.ToArray());
		}

		/// <summary>
		/// The value of the input with that name, or null.
		/// </summary>
		public static string Field(string cHtml, string cName)
		{
			Match objMatch = Regex.Match(cHtml, "name=\"" + Regex.Escape(cName) + "\" value=\"([^\"]*)\"");
			return objMatch.Success ? WebUtility.HtmlDecode(objMatch.Groups[1].Value) : null;
		}

		/// <summary>
		/// The whole input tag with that name.
		/// </summary>
		public static string Tag(string cHtml, string cName)
		{
			return Regex.Match(cHtml, "<input[^>]*name=\"" + Regex.Escape(cName) + "\"[^>]*>").Value;
		}

		/// <summary>
		/// The panels' hidden values as name, value pairs, as the browser posts them back.
		/// </summary>
		public static List<string> Panels(string cHtml)
		{
			List<string> cPairs = new List<string>();
			foreach (Match objMatch in Regex.Matches(cHtml, "name=\"(ZZPanels\\$[^\"]*)\" value=\"([^\"]*)\""))
			{
				cPairs.Add(objMatch.Groups[1].Value);
				cPairs.Add(WebUtility.HtmlDecode(objMatch.Groups[2].Value));
			}
			return cPairs;
		}

		public static string Errors(string cHtml)
		{
			return Regex.Match(cHtml, "<ul class=\"exceptions\">(.*?)</ul>").Groups[1].Value;
		}

		/// <summary>
		/// The first column of the list's rows.
		/// </summary>
		public static List<string> ListItems(string cHtml)
		{
			List<string> cItems = new List<string>();
			foreach (Match objMatch in Regex.Matches(cHtml, "value=\"Pick\"[^>]*></td><td>([^<]*)</td><td>([^<]*)</td>"))
			{
				cItems.Add(objMatch.Groups[1].Value + "/" + objMatch.Groups[2].Value);
			}
			return cItems;
		}

		public static object Scalar(string cSql)
		{
			using (SqliteConnection objConnection = Open())
			using (SqliteCommand objCommand = new SqliteCommand(cSql, objConnection))
			{
				object objValue = objCommand.ExecuteScalar();
				return objValue == DBNull.Value ? null : objValue;
			}
		}

		public static void Execute(string cSql)
		{
			using (SqliteConnection objConnection = Open())
			using (SqliteCommand objCommand = new SqliteCommand(cSql, objConnection))
			{
				objCommand.ExecuteNonQuery();
			}
		}

		/// <summary>
		/// The model as another caller sets it up, for a user, each call on its own connection.
		/// </summary>
		public static UID02132AM Model(string cLogonId)
		{
			UID02132AM objModel = new UID02132AM();
			objModel.Trans = new StreamContext("UID02132A");
			objModel.ZZLOGON_ID = cLogonId;
			objModel.Initialize();
			return objModel;
		}

		private static SqliteConnection Open()
		{
			SqliteConnection objConnection = new SqliteConnection("Data Source=" + Path.Combine(Site, "App_Data", "UID02132A.db"));
			objConnection.Open();
			return objConnection;
		}
	}
}
