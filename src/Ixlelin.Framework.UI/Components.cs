/*
 * Builds the HTML of a page's form from field objects: each component writes a label and an input
 * whose read-only or disabled state depends on the view status passed in at render time. XForm
 * orders its components by Index, writes the hidden ones as bare hidden inputs, and lays the rest
 * out in two tables, the second for fields added with AuthObject. WebOption and WebLookup write
 * the quick look-up, whose button sets ZZEventArgs to LOOKUP before submitting so that
 * BaseAction.Process sends the request to OnRetrieve. Names and values are HTML-encoded; extra
 * attribute text passed to Input is written as given.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;

namespace Ixlelin.Framework.UI
{
	/// <summary>
	/// A form field: its caption (* when compulsory) and its input, editable when the window's
	/// view status (blank counts as VIEW) is in the comma-separated STATUS_CODE; HIDDEN renders a
	/// hidden input.
	/// </summary>
	public class AComponent
	{
		private string _Name = "";
		private string _Text = "";
		private string _Caption = "";
		private int _Length = 0;
		private int _Height = 0;
		private int _Decimal_Point = 0;
		/// <summary>
		/// Comma-separated view statuses in which the field is editable, or exactly HIDDEN; when
		/// blank the field is never editable, since splitting "" gives one empty entry and Editable
		/// never looks for an empty status.
		/// </summary>
		private string _STATUS_CODE = "";
		private bool _Compulsory = false;
		/// <summary>
		/// Spans of 1, the defaults, write no colspan or rowspan attribute; only values above 1 do.
		/// </summary>
		private int _COLSPAN = 1;
		private int _ROWSPAN = 1;
		private int _Index = 0;
		private bool _NEW_LINE = false;
		private bool _NEW_CELL = false;
		private bool _LINE_REVEAL = false;

		public string Name
		{
			get { return _Name; }
			set { _Name = value; }
		}
		public string Text
		{
			get { return _Text; }
			set { _Text = value; }
		}
		public string Caption
		{
			get { return _Caption; }
			set { _Caption = value; }
		}
		public int Length
		{
			get { return _Length; }
			set { _Length = value; }
		}
		public int Height
		{
			get { return _Height; }
			set { _Height = value; }
		}
		public int Decimal_Point
		{
			get { return _Decimal_Point; }
			set { _Decimal_Point = value; }
		}
		public string STATUS_CODE
		{
			get { return _STATUS_CODE; }
			set { _STATUS_CODE = value; }
		}
		public bool Compulsory
		{
			get { return _Compulsory; }
			set { _Compulsory = value; }
		}
		public int COLSPAN
		{
			get { return _COLSPAN; }
			set { _COLSPAN = value; }
		}
		public int ROWSPAN
		{
			get { return _ROWSPAN; }
			set { _ROWSPAN = value; }
		}
		public int Index
		{
			get { return _Index; }
			set { _Index = value; }
		}
		public bool NEW_LINE
		{
			get { return _NEW_LINE; }
			set { _NEW_LINE = value; }
		}
		public bool NEW_CELL
		{
			get { return _NEW_CELL; }
			set { _NEW_CELL = value; }
		}
		public bool LINE_REVEAL
		{
			get { return _LINE_REVEAL; }
			set { _LINE_REVEAL = value; }
		}

		internal virtual bool Hidden
		{
			get { return _STATUS_CODE == "HIDDEN"; }
		}

		internal virtual bool Editable(string cVIEW_STATUS_CODE)
		{
			// Entries are compared exactly as written, with no trimming: with STATUS_CODE
			// "ADDNEW,UPDATE", view "UPDATE" is editable, while a blank view looks for VIEW and is
			// not.
			return _STATUS_CODE.Split(',').Contains(cVIEW_STATUS_CODE == "" ? "VIEW" : cVIEW_STATUS_CODE);
		}

		internal void Render(HtmlTextWriter objTextWriter, string cVIEW_STATUS_CODE)
		{
			// A compulsory field gets * after its caption; the for attribute matches the id that
			// RenderInput gives the input.
			objTextWriter.Write("<label for=\"" + Encode(_Name) + "\">" + Encode(_Caption) + (_Compulsory ? "*" : "") + "</label> ");
			RenderInput(objTextWriter, Editable(cVIEW_STATUS_CODE));
		}

		protected virtual void RenderInput(HtmlTextWriter objTextWriter, bool lEditable)
		{
			// A readonly text input is still posted with the form, unlike a disabled one; size is
			// written only for a positive Length.
			objTextWriter.Write(Input("text", _Name, _Text, " id=\"" + Encode(_Name) + "\"" + (_Length > 0 ? " size=\"" + _Length + "\"" : "") + (lEditable ? "" : " readonly") + Extra()));
		}

		protected virtual string Extra()
		{
			return "";
		}

		internal static string Encode(string cText)
		{
			// A null text encodes as "", so callers can pass unset values.
			return HttpUtility.HtmlEncode(cText ?? "");
		}

		internal static string Input(string cType, string cName, string cValue, string cExtra)
		{
			// Type and extra text are written unencoded, so callers encode anything they put into
			// cExtra.
			return "<input type=\"" + cType + "\" name=\"" + Encode(cName) + "\" value=\"" + Encode(cValue) + "\"" + cExtra + ">";
		}

		/// <summary>
		/// A submit button whose script first sets the form's hidden fields, e.g. ZZEventArgs.
		/// </summary>
		internal static string Button(string cCaption, string cScript, params string[] cFields)
		{
			// cFields holds name, value pairs and a trailing name without a value is ignored; for
			// ("ZZEventArgs", "LOOKUP") the script gains this.form.ZZEventArgs.value='LOOKUP';
			// before the whole script is HTML-encoded into onclick.
			for (int iIndex = 0; iIndex + 1 < cFields.Length; iIndex += 2)
			{
				cScript += "this.form." + cFields[iIndex] + ".value='" + HttpUtility.JavaScriptStringEncode(cFields[iIndex + 1]) + "';";
			}
			return Input("submit", "", cCaption, " onclick=\"" + Encode(cScript) + "\"");
		}
	}

	public class WebTextBox : AComponent
	{
		private string _OnBlurEvents = "";
		private WebBrowser _Browser;
		private string _UGET_CODE = "";

		public string OnBlurEvents
		{
			get { return _OnBlurEvents; }
			set { _OnBlurEvents = value; }
		}
		public WebBrowser Browser
		{
			get { return _Browser; }
			set { _Browser = value; }
		}
		public string UGET_CODE
		{
			get { return _UGET_CODE; }
			set { _UGET_CODE = value; }
		}

		protected override string Extra()
		{
			// The blur script is added only when one is set.
			return _OnBlurEvents == "" ? "" : " onblur=\"" + Encode(_OnBlurEvents) + "\"";
		}
	}

	public class WebDateBox : WebTextBox
	{
		private string _Title = "";

		public string Title
		{
			get { return _Title; }
			set { _Title = value; }
		}

		protected override string Extra()
		{
			// The title attribute is written even when Title is blank.
			return base.Extra() + " title=\"" + Encode(_Title) + "\"";
		}
	}

	public class WebFloatBox : WebTextBox
	{
	}

	public class WebCheckBox : AComponent
	{
		protected override void RenderInput(HtmlTextWriter objTextWriter, bool lEditable)
		{
			// Checked when Text is exactly YES, and YES is the value posted; a non-editable box is
			// disabled, so the browser leaves it out of the posted form.
			objTextWriter.Write(Input("checkbox", Name, "YES", " id=\"" + Encode(Name) + "\"" + (Text == "YES" ? " checked" : "") + (lEditable ? "" : " disabled")));
		}
	}

	public class WebHideBox : AComponent
	{
		internal override bool Hidden
		{
			// XForm writes this field as a hidden input whatever its STATUS_CODE holds.
			get { return true; }
		}
	}

	/// <summary>
	/// A field that is always read-only.
	/// </summary>
	public class WebCaption : AComponent
	{
		internal override bool Editable(string cVIEW_STATUS_CODE)
		{
			return false;
		}
	}

	/// <summary>
	/// The look-up a field offers: its query, viewer and the column it fills.
	/// </summary>
	public class WebBrowser
	{
		private string _UGET_CODE = "";
		private string _Data_Viewer = "";
		private string _ACTIVE_FIELD = "";

		public string UGET_CODE
		{
			get { return _UGET_CODE; }
			set { _UGET_CODE = value; }
		}
		public string Data_Viewer
		{
			get { return _Data_Viewer; }
			set { _Data_Viewer = value; }
		}
		public string ACTIVE_FIELD
		{
			get { return _ACTIVE_FIELD; }
			set { _ACTIVE_FIELD = value; }
		}
	}

	/// <summary>
	/// The page's form: fields in Index order, NEW_LINE starting a table row, then the read-only
	/// security and audit block.
	/// </summary>
	public class XForm
	{
		private string _UID_CODE = "";
		private string _DbName = "";
		private List<AComponent> _Objects = new List<AComponent>();
		private List<AComponent> _AuthObjects = new List<AComponent>();
		private List<VContexts> _Depends = new List<VContexts>();

		public string UID_CODE
		{
			get { return _UID_CODE; }
			set { _UID_CODE = value; }
		}
		public string DbName
		{
			get { return _DbName; }
			set { _DbName = value; }
		}

		public void AddObject(AComponent objComponent)
		{
			_Objects.Add(objComponent);
		}

		public void AuthObject(AComponent objComponent)
		{
			_AuthObjects.Add(objComponent);
		}

		public void AddXDepend(List<VContexts> objDepends)
		{
			// Replaces the whole list rather than adding to it.
			_Depends = objDepends;
		}

		internal IEnumerable<AComponent> Components
		{
			// Fields added with AddObject, then those added with AuthObject, each in the order
			// added.
			get { return _Objects.Concat(_AuthObjects); }
		}

		internal void Render(HtmlTextWriter objTextWriter, string cVIEW_STATUS_CODE)
		{
			// OrderBy is stable, so fields with the same Index keep the order they were added in.
			List<AComponent> objOrdered = _Objects.OrderBy(objEach => objEach.Index).ToList();
			// Hidden fields are written before both tables and outside any cell, so they take no
			// place in the layout.
			foreach (AComponent objEach in objOrdered.Where(objEach => objEach.Hidden))
			{
				objTextWriter.Write(AComponent.Input("hidden", objEach.Name, objEach.Text, ""));
			}
			Table(objTextWriter, "xform", objOrdered.Where(objEach => !objEach.Hidden), cVIEW_STATUS_CODE);
			// Auth fields keep the order added, unsorted and with no hidden filtering, so a HIDDEN
			// one here still gets a cell with its label.
			Table(objTextWriter, "xauth", _AuthObjects, cVIEW_STATUS_CODE);
		}

		private static void Table(HtmlTextWriter objTextWriter, string cClass, IEnumerable<AComponent> objComponents, string cVIEW_STATUS_CODE)
		{
			objTextWriter.Write("<table class=\"" + cClass + "\"><tr>");
			// NEW_LINE on the first component is ignored because a row is already open, which
			// keeps the table from starting with an empty row.
			bool lFirst = true;
			foreach (AComponent objEach in objComponents)
			{
				if (objEach.NEW_LINE && !lFirst)
				{
					objTextWriter.Write("</tr><tr>");
				}
				lFirst = false;
				objTextWriter.Write("<td" + (objEach.COLSPAN > 1 ? " colspan=\"" + objEach.COLSPAN + "\"" : "") + (objEach.ROWSPAN > 1 ? " rowspan=\"" + objEach.ROWSPAN + "\"" : "") + ">");
				objEach.Render(objTextWriter, cVIEW_STATUS_CODE);
				objTextWriter.Write("</td>");
			}
			// An empty component list still yields one empty row.
			objTextWriter.Write("</tr></table>");
		}
	}

	/// <summary>
	/// The look-up's column choice: a select, or a hidden input when HIDDEN; blank Text means the
	/// first option.
	/// </summary>
	public class WebOption
	{
		private string _Name = "";
		private string _Text = "";
		private string _STATUS_CODE = "";
		private string _VIEW_STATUS_CODE = "";
		private string _VIEW_STAGEU_CODE = "";
		private List<string[]> _Options = new List<string[]>();

		public string Name
		{
			get { return _Name; }
			set { _Name = value; }
		}
		public string Text
		{
			get { return _Text; }
			set { _Text = value; }
		}
		public string STATUS_CODE
		{
			get { return _STATUS_CODE; }
			set { _STATUS_CODE = value; }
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

		public void Add(string cKey, string cCaption)
		{
			_Options.Add(new string[] { cKey, cCaption });
		}

		internal void Render(HtmlTextWriter objTextWriter)
		{
			// A blank Text selects the first option's key: with options A and B and Text "", A is
			// marked selected; with no options the blank Text stands.
			string cSelected = _Text != "" || _Options.Count == 0 ? _Text : _Options[0][0];
			// A HIDDEN option posts the chosen key without showing a list.
			if (_STATUS_CODE == "HIDDEN")
			{
				objTextWriter.Write(AComponent.Input("hidden", _Name, cSelected, ""));
				return;
			}
			objTextWriter.Write("<select name=\"" + AComponent.Encode(_Name) + "\">");
			foreach (string[] cOption in _Options)
			{
				// Only the option whose key equals the chosen value exactly is marked selected;
				// when none matches, the browser shows the first.
				objTextWriter.Write("<option value=\"" + AComponent.Encode(cOption[0]) + "\"" + (cOption[0] == cSelected ? " selected" : "") + ">" + AComponent.Encode(cOption[1]) + "</option>");
			}
			objTextWriter.Write("</select>");
		}
	}

	/// <summary>
	/// The quick look-up: its option, a text box and a LOOKUP button.
	/// </summary>
	public class WebLookup
	{
		/// <summary>
		/// Default name of the quick look-up text box, under which its typed text is posted.
		/// </summary>
		private string _Name = "Txt_Quick_Lookup";
		private string _Text = "";
		private string _UGET_CODE = "";
		private Dot.StreamObject.StreamContext _Trans;
		private string _DbName = "";
		private WebOption _XWebOption = new WebOption();

		public string Name
		{
			get { return _Name; }
			set { _Name = value; }
		}
		public string Text
		{
			get { return _Text; }
			set { _Text = value; }
		}
		public string UGET_CODE
		{
			get { return _UGET_CODE; }
			set { _UGET_CODE = value; }
		}
		public Dot.StreamObject.StreamContext Trans
		{
			get { return _Trans; }
			set { _Trans = value; }
		}
		public string DbName
		{
			get { return _DbName; }
			set { _DbName = value; }
		}
		public WebOption XWebOption
		{
			get { return _XWebOption; }
			set { _XWebOption = value; }
		}

		internal void Render(HtmlTextWriter objTextWriter, ZZCaptions objCaptions)
		{
			objTextWriter.Write("<div class=\"lookup\">");
			_XWebOption.Render(objTextWriter);
			objTextWriter.Write(AComponent.Input("text", _Name, _Text, ""));
			// The button sets ZZEventArgs to LOOKUP and clears ZZEventStatus before submitting, so
			// the form must hold fields with those names for the script to set them.
			objTextWriter.Write(AComponent.Button(objCaptions.Caption("lbl_Lookup"), "", "ZZEventArgs", "LOOKUP", "ZZEventStatus", ""));
			objTextWriter.Write("</div>");
		}
	}
}
