/*
 * Pages through the rows of a stored query and renders them as an HTML table, with a pick button
 * per row and previous and next buttons. OnInit takes the page number from the request,
 * AddXWhereClause collects filters, Process builds the query, reads just enough rows and fills the
 * grid, and Render writes it out. Render draws whatever the last Process left, so Process must run
 * first. The page number makes a round trip through the hidden <Name>_PAGE input and the page
 * buttons.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using Dot.StreamObject;
using Ixlelin.Framework.Business;
using Ixlelin.Framework.Util;

namespace Ixlelin.Framework.UI
{
	/// <summary>
	/// The result list: one page of the rows of the stored query USQL_CODE, each with its key
	/// text PK_DATA and a pick button; the row of Pointer_Value is marked current.
	/// </summary>
	public class WebCellsPanel
	{
		private string _Name = "";
		private string _UID_CODE = "";
		private string _USQL_CODE = "";
		private string _STATUS_CODE = "";
		private string _DbName = "";
		private StreamContext _Trans;
		private int _PageSize = 15;
		private int _Page = 1;
		private bool _More = false;
		private string _Pointer_Value = "";
		private VContexts _VIEW_STATUS = new VContexts();
		private bool _IsRender = false;
		private bool _WxfLook_Up = false;
		private string _ZZMUKI_EDITION = "";
		private string _VIEW_STATUS_CODE = "";
		private string _VIEW_STAGEU_CODE = "";
		private string _ZZEventArgs = "";
		/// <summary>
		/// Filters as (mode, column, data) triples, held until Process hands them to the query in
		/// the order they were added.
		/// </summary>
		private List<string[]> _Clauses = new List<string[]>();
		/// <summary>
		/// Grid of the current page, replaced on each Process; before the first Process, Render
		/// draws a table with only the blank header cell.
		/// </summary>
		private Wxf _Wxf = new Wxf();

		public string Name
		{
			get { return _Name; }
			set { _Name = value; }
		}
		public string UID_CODE
		{
			get { return _UID_CODE; }
			set { _UID_CODE = value; }
		}
		public string USQL_CODE
		{
			get { return _USQL_CODE; }
			set { _USQL_CODE = value; }
		}
		public string STATUS_CODE
		{
			get { return _STATUS_CODE; }
			set { _STATUS_CODE = value; }
		}
		public string DbName
		{
			get { return _DbName; }
			set { _DbName = value; }
		}
		public StreamContext Trans
		{
			get { return _Trans; }
			set { _Trans = value; }
		}
		public int PageSize
		{
			get { return _PageSize; }
			set { _PageSize = value; }
		}
		public string Pointer_Value
		{
			get { return _Pointer_Value; }
			set { _Pointer_Value = value; }
		}
		public VContexts VIEW_STATUS
		{
			get { return _VIEW_STATUS; }
			set { _VIEW_STATUS = value; }
		}
		public bool IsRender
		{
			get { return _IsRender; }
			set { _IsRender = value; }
		}
		public bool WxfLook_Up
		{
			get { return _WxfLook_Up; }
			set { _WxfLook_Up = value; }
		}
		public string ZZMUKI_EDITION
		{
			get { return _ZZMUKI_EDITION; }
			set { _ZZMUKI_EDITION = value; }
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
		public string ZZEventArgs
		{
			get { return _ZZEventArgs; }
			set { _ZZEventArgs = value; }
		}

		/// <summary>
		/// Reads the page to show from the request's &lt;Name&gt;_PAGE.
		/// </summary>
		public void OnInit(HttpContext objHttpContext)
		{
			// A missing or non-numeric value leaves _Page at 0, and a negative one stays negative;
			// the next line lifts both to 1.
			int.TryParse(ZZGeneral.Request(objHttpContext.Request, _Name + "_PAGE"), out _Page);
			_Page = Math.Max(1, _Page);
		}

		public void AddXWhereClause(string cMode, string cColumn, string cData)
		{
			_Clauses.Add(new string[] { cMode, cColumn, cData });
		}

		/// <summary>
		/// Reads the rows of the page (a look-up starts again at the first page) and whether more
		/// follow.
		/// </summary>
		public void Process()
		{
			// A new look-up changes the filter, so an old page number could point past its
			// results.
			if (_ZZEventArgs == "LOOKUP")
			{
				_Page = 1;
			}
			ZZSQLStatement oStmt = new ZZSQLStatement();
			oStmt.Trans = _Trans;
			oStmt.UID_CODE = _UID_CODE;
			// Asks for one row past the end of the shown page, and that extra row tells whether a
			// next page exists. For page 2 of 15 this gives LIMIT 31: rows 0–29 cover pages 1–2
			// and row 30 sets _More.
			oStmt.Restrict = _Page * _PageSize + 1;
			oStmt.Process(_USQL_CODE);
			ZZQLite objZZQLite = oStmt.oZZQLite;
			foreach (string[] cClause in _Clauses)
			{
				objZZQLite.AddXWhereClause(cClause[0], cClause[1], cClause[2]);
			}
			// Make also puts the filter values on _Trans as parameters, so it has to run before
			// QueryRows opens on the same context.
			objZZQLite.Make();
			QueryRows drRow = new QueryRows(_Trans);
			drRow.CommandText = objZZQLite.SQLStatement;
			drRow.Open();
			_Wxf = new Wxf();
			_Wxf.XDeclareStart();
			foreach (AttributeMapping objAttributeMapping in objZZQLite.AttributeMappings)
			{
				_Wxf.XDeclare(objAttributeMapping);
			}
			_Wxf.XDeclareFinal();
			ZZCOLUMN oZZColumn = new ZZCOLUMN();
			oZZColumn.Trans = _Trans;
			int iRow = 0;
			_More = false;
			// The query only limits the end, so the rows before the page are read and skipped.
			// _More turns true on the first row past the page, and that row ends the loop.
			for (; !drRow.EOF && !_More; iRow++, drRow.MoveNext())
			{
				_More = iRow >= _Page * _PageSize;
				if (iRow < (_Page - 1) * _PageSize || _More)
				{
					continue;
				}
				List<string> objKeys = new List<string>();
				_Wxf.AddNew();
				for (int iIndex = 0; iIndex < objZZQLite.AttributeMappings.Count; iIndex++)
				{
					AttributeMapping objAttributeMapping = objZZQLite.AttributeMappings[iIndex];
					// Values are read by position: mapping i takes column i of the result.
					_Wxf[objAttributeMapping.Name] = drRow[iIndex];
					oZZColumn.getDefault(objAttributeMapping.TableName, objAttributeMapping.ColumnName);
					// Each primary-key column adds its Base64 of COLUMN=value. Joined with '|',
					// they form PK_DATA, which Render compares with Pointer_Value and posts with a
					// pick.
					if (oZZColumn.PK_COLUMN_BIT)
					{
						objKeys.Add(ZZGeneral.Base64Encoder(objAttributeMapping.ColumnName + "=" + drRow[iIndex]));
					}
				}
				_Wxf.PK_DATA = string.Join("|", objKeys);
				_Wxf.Update();
			}
			drRow.Close();
		}

		internal void Render(HtmlTextWriter objTextWriter, ZZCaptions objCaptions)
		{
			// Carries the current page into the next post, where OnInit reads it.
			objTextWriter.Write(AComponent.Input("hidden", _Name + "_PAGE", _Page.ToString(), ""));
			// The blank first header sits over the pick buttons.
			objTextWriter.Write("<table class=\"wxf\"><tr><th></th>");
			foreach (AttributeMapping objColumn in _Wxf.Columns)
			{
				objTextWriter.Write("<th>" + AComponent.Encode(objCaptions.Caption(_UID_CODE, "lbl_" + objColumn.ColumnName)) + "</th>");
			}
			objTextWriter.Write("</tr>");
			foreach (VContexts objRow in _Wxf.Rows)
			{
				objTextWriter.Write("<tr" + (objRow["PK_DATA"] == _Pointer_Value ? " class=\"current\"" : "") + "><td>");
				// The pick button posts PICKUP with the row's PK_DATA as ZZEventOpts.
				objTextWriter.Write(AComponent.Button(objCaptions.Caption("lbl_Pick"), "", "ZZEventArgs", "PICKUP", "ZZEventStatus", "", "ZZEventOpts", objRow["PK_DATA"]));
				objTextWriter.Write("</td>");
				foreach (AttributeMapping objColumn in _Wxf.Columns)
				{
					objTextWriter.Write("<td>" + AComponent.Encode(objRow[objColumn.Name]) + "</td>");
				}
				objTextWriter.Write("</tr>");
			}
			objTextWriter.Write("</table>");
			if (_Page > 1)
			{
				objTextWriter.Write(PageButton(objCaptions.Caption("lbl_PrevPage"), _Page - 1));
			}
			// Next appears only when Process found a row past this page.
			if (_More)
			{
				objTextWriter.Write(PageButton(objCaptions.Caption("lbl_NextPage"), _Page + 1));
			}
		}

		/// <summary>
		/// Shows another page of the list; ACTIVETAB keeps the record, look-up and status.
		/// </summary>
		private string PageButton(string cCaption, int iPage)
		{
			// The target page travels as <Name>_PAGE, which OnInit reads on the next request.
			return AComponent.Button(cCaption, "", _Name + "_PAGE", iPage.ToString(), "ZZEventArgs", "ACTIVETAB", "ZZEventStatus", _VIEW_STATUS_CODE);
		}
	}
}
