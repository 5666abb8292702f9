/*
 * Builds the whole page as one HTML form that posts back to <UID_CODE>.aspx. The caller attaches
 * the panels, look-up, form, result list and toolbar with the Add methods. OnInit then copies the
 * posted values into them, and Render writes them out, echoing status and panel values as hidden
 * inputs so they return with the next post. The Add calls must come before OnInit, because OnInit
 * only fills the parts already attached.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using Dot.StreamObject;
using Ixlelin.Framework.Util;

namespace Ixlelin.Framework.UI
{
	/// <summary>
	/// The page: one HTML form that posts back to itself with the status keys, the panels'
	/// values, the toolbar, the look-up, the errors, the form and the result list.
	/// </summary>
	public class Window
	{
		/// <summary>
		/// Marks panel values among the posted keys. OnInit strips it and Render adds it back, so a
		/// panel key P1$MODE travels as ZZPanels$P1$MODE.
		/// </summary>
		private const string PANEL_PREFIX = "ZZPanels$";
		private StreamContext _Trans;
		private string _DbName = "";
		private string _ZZLiveBlock = "";
		private string _LOGON_LANG = "";
		private string _UID_CODE = "";
		private string _Template = "";
		private string _VIEW_STATUS_CODE = "";
		private string _VIEW_STAGEU_CODE = "";
		private XStatus _WindowsStatus = new XStatus();
		private List<LogisticException> _Exceptions = new List<LogisticException>();
		private WebPanels _Panels = new WebPanels();
		private WebLookup _Lookup;
		private XForm _WebForm;
		private WebCellsPanel _WxfPanel;
		private WebBTNS _ToolBar = new WebBTNS();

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
		public string ZZLiveBlock
		{
			get { return _ZZLiveBlock; }
			set { _ZZLiveBlock = value; }
		}
		public string LOGON_LANG
		{
			get { return _LOGON_LANG; }
			set { _LOGON_LANG = value; }
		}
		public string UID_CODE
		{
			get { return _UID_CODE; }
			set { _UID_CODE = value; }
		}
		public string Template
		{
			get { return _Template; }
			set { _Template = value; }
		}
		public string VIEW_STATUS_CODE
		{
			get { return _VIEW_STATUS_CODE; }
			set { _VIEW_STATUS_CODE = value; }
		}
		public string VIEW_STAGEU_CODE
		{
			get { return _VIEW_STAGEU_CODE; }
			set { _VIEW_STAGEU_CODE = value; }
		}
		public XStatus WindowsStatus
		{
			get { return _WindowsStatus; }
			set { _WindowsStatus = value; }
		}
		public List<LogisticException> Exceptions
		{
			get { return _Exceptions; }
			set { _Exceptions = value; }
		}

		public void AddPanels(WebPanels objPanels)
		{
			_Panels = objPanels;
		}

		public void AddLookUp(WebLookup objLookup)
		{
			_Lookup = objLookup;
		}

		public void AddWebForm(XForm objWebForm)
		{
			_WebForm = objWebForm;
		}

		public void AddWxfPanel(WebCellsPanel objWxfPanel)
		{
			_WxfPanel = objWxfPanel;
		}

		public void AddToolBar(WebBTNS objToolBar)
		{
			_ToolBar = objToolBar;
		}

		/// <summary>
		/// Puts the posted values into the form's fields, the look-up, its option and the panels.
		/// </summary>
		public void OnInit(HttpContext objHttpContext)
		{
			HttpRequest objRequest = objHttpContext.Request;
			if (_WebForm != null)
			{
				foreach (AComponent objEach in _WebForm.Components)
				{
					// When the request yields null for a name, the ?? keeps the current text, such
					// as a value set before OnInit.
					objEach.Text = ZZGeneral.Request(objRequest, objEach.Name) ?? objEach.Text;
				}
			}
			if (_Lookup != null)
			{
				_Lookup.Text = ZZGeneral.Request(objRequest, _Lookup.Name) ?? _Lookup.Text;
				_Lookup.XWebOption.Text = ZZGeneral.Request(objRequest, _Lookup.XWebOption.Name) ?? _Lookup.XWebOption.Text;
			}
			// AllKeys can hold a null key for nameless entries, hence the null check before
			// StartsWith.
			foreach (string cKey in objRequest.QueryString.AllKeys.Concat(objRequest.Form.AllKeys))
			{
				if (cKey != null && cKey.StartsWith(PANEL_PREFIX))
				{
					_Panels.Values[cKey.Substring(PANEL_PREFIX.Length)] = ZZGeneral.Request(objRequest, cKey);
				}
			}
		}

		public void Render(HtmlTextWriter objTextWriter)
		{
			// A blank view status counts as VIEW for the toolbar only; the form gets the raw
			// value.
			string cStatus = _VIEW_STATUS_CODE == "" ? "VIEW" : _VIEW_STATUS_CODE;
			ZZCaptions objCaptions = new ZZCaptions();
			objCaptions.DbName = _DbName;
			// Captions are loaded once here and shared by the look-up and the result list.
			objCaptions.LoadCaption();
			objTextWriter.Write("<!DOCTYPE html><html><head><meta charset=\"utf-8\"><title>" + AComponent.Encode(_UID_CODE) + "</title></head><body>");
			objTextWriter.Write("<form method=\"post\" action=\"" + AComponent.Encode(_UID_CODE) + ".aspx\">");
			foreach (string cKey in _WindowsStatus.Values.Names)
			{
				// Event keys are sent blank, so an event does not repeat on the next post unless a
				// button sets it again. IsPostBack is sent as YES, so the next request reads as a
				// post-back. All other keys are echoed unchanged.
				string cValue = cKey.StartsWith("ZZEvent") ? "" : cKey == "IsPostBack" ? "YES" : _WindowsStatus[cKey];
				objTextWriter.Write(AComponent.Input("hidden", cKey, cValue, ""));
			}
			foreach (string cKey in _Panels.Values.Names)
			{
				objTextWriter.Write(AComponent.Input("hidden", PANEL_PREFIX + cKey, _Panels.Values[cKey], ""));
			}
			objTextWriter.Write("<div class=\"toolbar\">");
			foreach (VContexts objButton in _ToolBar)
			{
				// A button with a blank VIEW_STATUS_CODE shows in every status; otherwise it shows
				// only in the matching one.
				if (objButton["VIEW_STATUS_CODE"] == "" || objButton["VIEW_STATUS_CODE"] == cStatus)
				{
					// New blanks the form's fields before it posts.
					string cScript = objButton["BTN_CODE"] == "NEW" ? "document.querySelectorAll('table.xform [name^=Txt_]').forEach(function(e){e.value='';});" : "";
					objTextWriter.Write(AComponent.Button(objButton["BTN_NAME01"], cScript, "ZZEventArgs", objButton["EVENT_ARGS"], "ZZEventStatus", objButton["EVENT_STATUS"]));
				}
			}
			objTextWriter.Write("</div>");
			if (_Lookup != null)
			{
				_Lookup.Render(objTextWriter, objCaptions);
			}
			objTextWriter.Write("<ul class=\"exceptions\">");
			foreach (LogisticException objEach in _Exceptions)
			{
				objTextWriter.Write("<li>" + AComponent.Encode(objEach.Name + " " + objEach.Logistic + " " + objEach.Refx) + "</li>");
			}
			objTextWriter.Write("</ul>");
			if (_WebForm != null)
			{
				_WebForm.Render(objTextWriter, _VIEW_STATUS_CODE);
			}
			// The list is drawn only when IsRender is set, even if it is attached.
			if (_WxfPanel != null && _WxfPanel.IsRender)
			{
				_WxfPanel.Render(objTextWriter, objCaptions);
			}
			objTextWriter.Write("</form></body></html>");
		}
	}
}
