using System;
using System.Web;
using System.Web.UI;
using Dot.StreamObject;

namespace Ixlelin.Framework.UI
{
	/// <summary>
	/// A page's handler: each request runs OnInit, Process (which dispatches the event in
	/// ZZEventArgs to its handler) and Render.
	/// </summary>
	public class BaseAction : IHttpHandler
	{
		private StreamContext _Trans;
		private string _DbName = "";
		private string _ZZEventArgs = "";
		private string _ZZVIEW_STATUS_CODE = "";

		public StreamContext Trans
		{
			get { return _Trans; }
			set { _Trans = value; }
		}
		public string DbName
		{
			get { return _DbName; }
			set { _DbName = value; }
		}
		public string ZZEventArgs
		{
			get { return _ZZEventArgs; }
			set { _ZZEventArgs = value; }
		}
		public string ZZVIEW_STATUS_CODE
		{
			get { return _ZZVIEW_STATUS_CODE; }
			set { _ZZVIEW_STATUS_CODE = value; }
		}

		public bool IsReusable
		{
			get { return false; }
		}

		public void ProcessRequest(HttpContext objHttpContext)
		{
			OnInit(objHttpContext);
			Process();
			HtmlTextWriter objTextWriter = new HtmlTextWriter(objHttpContext.Response.Output);
			Render(objTextWriter);
			objTextWriter.Flush();
		}

		public virtual void OnInit(HttpContext objHttpContext)
		{
		}

		public virtual void Render(HtmlTextWriter objTextWriter)
		{
		}

		/// <summary>
		/// ADDNEW, UPDATE, DELETE and DEFAULT go to their handlers; "" and the navigation, lookup,
		/// pickup and tab events to OnRetrieve; any other "ACTION;CODE" to OnUserDef.
		/// </summary>
		public virtual void Process()
		{
			switch (_ZZEventArgs)
			{
				case "ADDNEW":
					OnAddNew();
					break;
				case "UPDATE":
					OnUpdate();
					break;
				case "DELETE":
					OnDelete();
					break;
				case "DEFAULT":
					OnDefault();
					break;
				case "":
				case "FIRST":
				case "LAST":
				case "NEXT":
				case "PREV":
				case "CANCEL":
				case "LOOKUP":
				case "PICKUP":
				case "ACTIVETAB":
					OnRetrieve(_ZZEventArgs);
					break;
				default:
					int iAt = _ZZEventArgs.IndexOf(';');
					OnUserDef(iAt < 0 ? _ZZEventArgs : _ZZEventArgs.Substring(0, iAt), iAt < 0 ? "" : _ZZEventArgs.Substring(iAt + 1));
					break;
			}
		}

		public virtual void OnRetrieve(string cDefined_Code)
		{
		}

		public virtual void OnDefault()
		{
		}

		public virtual void OnUpdate()
		{
		}

		public virtual void OnAddNew()
		{
		}

		public virtual void OnDelete()
		{
		}

		public virtual void OnUserDef(string cAction_Code, string cDefined_Code)
		{
		}
	}
}
