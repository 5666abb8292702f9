/*
 * Builds and renders a web screen for records keyed by item number and vendor code, with
 * certificate date, number and status, a searchable paged grid, custom fields and optional audit
 * captions. OnInit must run first: it reads request state, creates the shared StreamContext
 * (Trans), lays out every control on one form, and registers the lookup, form and grid on the
 * window. setValue copies posted control text into the entity, and getValue copies the entity back
 * into the controls and panel values. Render then builds the toolbars, writes view status and
 * stage back into the request state, applies any quick-search filter to the grid, processes the
 * grid and renders the window.
 */
using System;
using System.Web;
using System.Collections.Generic;
using System.Web.UI;

using Ixlelin.Framework;
using Ixlelin.Framework.UI;
using Ixlelin.Framework.Business;
using Ixlelin.Framework.Util;

using Dot.StreamObject;

namespace Ixlelin.UserPanel
{
	public class UID02132AV
	{
		/// <summary>
		/// Used as the source name for every ZZTrace call in this class.
		/// </summary>
		private const string ZFILE_NAME  = "UID02132AV";
		/// <summary>
		/// Passed to the grid panel as ZZMUKI_EDITION in OnInit.
		/// </summary>
		private const string IXLELIN_EDITION = "MIN";
		/// <summary>
		/// Set in OnInit to the form that holds every field control.
		/// </summary>
		private XForm oXForm;
		/// <summary>
		/// Null until OnInit creates it from DbName. The same instance is then given to the
		/// converter, permissions, tab menu, window, settings, lookup, option and dependency
		/// helpers, custom fields, toolbars and grid.
		/// </summary>
		private StreamContext Trans;
		/// <summary>
		/// OnInit replaces this default instance with the panels built by dbTab. getValue and
		/// Render write keyed values into whichever instance is current at that point.
		/// </summary>
		private WebPanels objWebPanels = new WebPanels();
		private XEventArgs objXEventArgs = new XEventArgs();
		/// <summary>
		/// Its AccessRight result decides whether OnInit places the security and audit captions on
		/// the form.
		/// </summary>
		private ZZDocsPermission _DocsPermission = new ZZDocsPermission();

		/// <summary>
		/// Keyed request state, initialised from the HttpContext in OnInit. setValue reads
		/// "IsPostBack" from it, and Render writes the view codes back into it before handing it to
		/// the window.
		/// </summary>
		private XStatus _STATUS_DATA = new XStatus();
		private String _ATVT_CODE = "";
		/// <summary>
		/// Used as the key for captions, panels, buttons and the tab menu. OnInit assigns it the
		/// same value again.
		/// </summary>
		private String UID_CODE = "UID02132A";
		private String _DbName = "";
		/// <summary>
		/// Defaults to "NONE" and is only reachable through the DATA_STATUS_CODE property. The
		/// toolbars in Render read the entity's DATA_STATUS_CODE instead.
		/// </summary>
		private String _DATA_STATUS_CODE ="NONE";	
		/// <summary>
		/// OnInit copies this field and the ZZ string fields below from _STATUS_DATA through their
		/// properties, so they stay empty until OnInit runs.
		/// </summary>
		private String _LOGON_LANG = "";
		/// <summary>
		/// Selects the XLiveManagement block that supplies LOGON_ID, and LOGON_LANG when the
		/// request state has none.
		/// </summary>
		private String _ZZLiveBlock = "";
		private String _ZZEventOpts = "";
		private String _ZZVIEW_STATUS_CODE = "";
		private String _ZZVIEW_STAGEU_CODE = "";
		private String _ZZEventStatus = "";
		private String _ZZEventStage = "";
		private String _ZZEventArgs = "";
		private String _ZZLOGON_ID = "";
		/// <summary>
		/// Receives the live block and Trans in OnInit. It handles the text and date conversions in
		/// setValue and getValue.
		/// </summary>
		private XConvert _Convert = new XConvert();
		private ZZCaptions _Captions = new ZZCaptions();
		/// <summary>
		/// The lookup text and the option text together decide whether Render adds a where clause
		/// to the grid.
		/// </summary>
		private WebLookup _WebLookup = new WebLookup();
		private WebOption _WebOption = new WebOption();
		private UID02132AE _UID02132AEntity = new UID02132AE();
		private Window oWindow = new Window();
		/// <summary>
		/// Replaced in Render with the buttons from the BASIC toolbar before they are added to the
		/// window.
		/// </summary>
		private WebBTNS objWebBTNS = new WebBTNS();
		private WebCellsPanel _WebCellsPanel = new WebCellsPanel();

		public UID02132AV() 
		{
		}
		
		/// <summary>
		/// FetchData/View -> Entity.
		/// </summary>
		public void setValue()
		{			
		  // Each control's text is copied into the entity. On a first request, meaning IsPostBack
		  // is empty, a non-empty lnk_ request value overrides the key field. For example,
		  // lnk_AVLMTBM_ITEM_NO=A100 sets ITEM_NO to A100 whatever the text box holds.
		  _UID02132AEntity.ITEM_NO = _Convert.ToString(objAVLMTBM_ITEM_NO.Text);
			if (_STATUS_DATA["IsPostBack"] == "")
			{
				if (ZZGeneral.XRequest("lnk_AVLMTBM_ITEM_NO") != "")
				{
					_UID02132AEntity.ITEM_NO = ZZGeneral.XRequest("lnk_AVLMTBM_ITEM_NO");
				}
			}
		  _UID02132AEntity.ITEM_NAME01 = _Convert.ToString(objVARIABLE_ITEM_NAME01.Text);
		  _UID02132AEntity.ITEM_NAME02 = _Convert.ToString(objVARIABLE_ITEM_NAME02.Text);
		  _UID02132AEntity.VEN_CODE = _Convert.ToString(objAVLMTBM_VEN_CODE.Text);
			// Same rule for VEN_CODE: the request value wins only when IsPostBack is empty and the
			// value itself is non-empty.
			if (_STATUS_DATA["IsPostBack"] == "")
			{
				if (ZZGeneral.XRequest("lnk_AVLMTBM_VEN_CODE") != "")
				{
					_UID02132AEntity.VEN_CODE = ZZGeneral.XRequest("lnk_AVLMTBM_VEN_CODE");
				}
			}
		  _UID02132AEntity.VEN_NAME01 = _Convert.ToString(objVARIABLE_VEN_NAME01.Text);
		  // The certificate date is the only field converted to DateTime; every other field stays
		  // a string.
		  _UID02132AEntity.CERT_DATE = _Convert.ToDateTime(objAVLMTBM_CERT_DATE.Text);
		  _UID02132AEntity.CERT_NO = _Convert.ToString(objAVLMTBM_CERT_NO.Text);
		  _UID02132AEntity.STATUS_CODE = _Convert.ToString(objAVLMTBM_STATUS_CODE.Text);

		}
		/// <summary>
		/// GetData/Model -> View
		/// </summary>
		public void getValue()
		{

		  // The key values are also stored as panel values XITEM_NO and XVEN_CODE under
		  // "UID02132A", along with filling the text boxes.
		  objWebPanels["UID02132A", "XITEM_NO"] = _Convert.ToString(_UID02132AEntity.ITEM_NO);
		  objWebPanels["UID02132A", "XVEN_CODE"] = _Convert.ToString(_UID02132AEntity.VEN_CODE);
		  objAVLMTBM_ITEM_NO.Text = _Convert.ToString(_UID02132AEntity.ITEM_NO);
		  objVARIABLE_ITEM_NAME01.Text = _Convert.ToString(_UID02132AEntity.ITEM_NAME01);
		  objVARIABLE_ITEM_NAME02.Text = _Convert.ToString(_UID02132AEntity.ITEM_NAME02);
		  objAVLMTBM_VEN_CODE.Text = _Convert.ToString(_UID02132AEntity.VEN_CODE);
		  objVARIABLE_VEN_NAME01.Text = _Convert.ToString(_UID02132AEntity.VEN_NAME01);
		  objAVLMTBM_CERT_DATE.Text = _Convert.ToString(_UID02132AEntity.CERT_DATE);
		  objAVLMTBM_CERT_NO.Text = _Convert.ToString(_UID02132AEntity.CERT_NO);
		  objAVLMTBM_STATUS_CODE.Text = _Convert.ToString(_UID02132AEntity.STATUS_CODE);
		  // The security and audit captions are assigned without _Convert. They get their text
		  // here even when OnInit did not place them on the form.
		  objAVLMTBM_USECURITY_CODE1.Text = _UID02132AEntity.USECURITY_CODE1;
		  objAVLMTBM_USECURITY_CODE2.Text = _UID02132AEntity.USECURITY_CODE2;
		  objAVLMTBM_USECURITY_CODE3.Text = _UID02132AEntity.USECURITY_CODE3;
		  objAVLMTBM_USECURITY_CODE4.Text = _UID02132AEntity.USECURITY_CODE4;
		  objAVLMTBM_USECURITY_CODE5.Text = _UID02132AEntity.USECURITY_CODE5;
		  objAVLMTBM_USECURITY_CODE6.Text = _UID02132AEntity.USECURITY_CODE6;
		  objAVLMTBM_USECURITY_RIGHT.Text = _UID02132AEntity.USECURITY_RIGHT.ToString();
		  objAVLMTBM_UZADD_DATE.Text = _UID02132AEntity.UZADD_DATE;
		  objAVLMTBM_UZADD_USER.Text = _UID02132AEntity.UZADD_USER;
		  objAVLMTBM_UZCHG_DATE.Text = _UID02132AEntity.UZCHG_DATE;
		  objAVLMTBM_UZCHG_USER.Text = _UID02132AEntity.UZCHG_USER;

		}

		/// <summary>
		/// OnInit
		/// </summary>
		public void OnInit(HttpContext objHttpContext)
		{
			UID_CODE = "UID02132A";
			// DbName has to be set before Trans is created from it below.
			DbName = ZZGeneral.DbName();
		
			// _STATUS_DATA must be initialised from the context before any of the reads below. It
			// also records this screen's UID and query codes.
			_STATUS_DATA.OnInit(objHttpContext);
			_STATUS_DATA["ZZXUID_CODE"] = UID_CODE;
			_STATUS_DATA["ZZUSQL_CODE"] = "QID02132A";
			this.ZZEventOpts = _STATUS_DATA["ZZEventOpts"];
			this.ZZLiveBlock = _STATUS_DATA["ZZLiveBlock"];

			this.LOGON_LANG = _STATUS_DATA["LOGON_LANG"];
			this.ZZEventStatus = _STATUS_DATA["ZZEventStatus"];
			this.ZZEventStage = _STATUS_DATA["ZZEventStage"];
			this.ZZEventArgs = _STATUS_DATA["ZZEventArgs"];
			this.ZZVIEW_STATUS_CODE = _STATUS_DATA["ZZVIEW_STATUS_CODE"];
			this.ZZVIEW_STAGEU_CODE = _STATUS_DATA["ZZVIEW_STAGEU_CODE"];
			// Every later helper in OnInit and Render receives this same Trans.
			Trans = new StreamContext(DbName);
			
			ZZTrace.Debug(ZFILE_NAME, "...123456...---" + ZZLiveBlock);
			XLiveManagement objLiveManagement = XLiveManagement.getInstance();
			objLiveManagement.DbName = DbName;
			// LOGON_ID always comes from the live block. LOGON_LANG falls back to the live block
			// only when the request state gave an empty value.
			this.ZZLOGON_ID = objLiveManagement[ZZLiveBlock].getValue("LOGON_ID");
			if (LOGON_LANG == "")
			{
				this.LOGON_LANG = objLiveManagement[ZZLiveBlock].getValue("LOGON_LANG");
			}
			_Convert.ZZLiveBlock = ZZLiveBlock;
			_Convert.Trans = Trans;
			_Captions = new ZZCaptions();
			_Captions.DbName = DbName;
			_DocsPermission.Trans = Trans;
			
			// The tab menu is created for this UID, and its panels replace objWebPanels before
			// being added to the window.
			dbTab objXTabMenu = new dbTab();
			objXTabMenu.UID_CODE = UID_CODE;
			objXTabMenu.Trans = Trans;
			objXTabMenu.Create();
			objWebPanels = objXTabMenu.Panels;

			oWindow.AddPanels(objWebPanels);
			// Set Context
			oWindow.Trans = Trans;
			oWindow.ZZLiveBlock = ZZLiveBlock;
			oWindow.LOGON_LANG = LOGON_LANG;

			// set Caption
			ZZSetting objSetting = new ZZSetting();
			objSetting.Trans = Trans;
			_Captions.LoadCaption();

			// Builds the quick-search column choices. When the setting is true, an "any column"
			// entry is added first and the option's STATUS_CODE and VIEW_STAGEU_CODE become
			// HIDDEN. The four table.column entries after it are the names Render places in the
			// grid filter.
			_WebOption.Name = "Txt_Quick_Field";
			_WebOption.STATUS_CODE = "VIEW";
			_WebOption.VIEW_STATUS_CODE = "VIEW";
			Boolean isAnyColumn = objSetting.getBoolean("ZZLOOKUP_ANY_COLUMN", "YES");
			if (isAnyColumn == true)
			{
				_WebOption.Add("ZZLOOKUP_ANY_COLUMN", _Captions.Caption(UID_CODE, "lbl_ZZLOOKUP_ANY_COLUMN"));
				_WebOption.STATUS_CODE = "HIDDEN";
				_WebOption.VIEW_STAGEU_CODE = "HIDDEN";

			}
			_WebOption.Add("AVLMTBM.ITEM_NO", _Captions.Caption(UID_CODE, "lbl_ITEM_NO"));
			_WebOption.Add("AVLMTBM.VEN_CODE", _Captions.Caption(UID_CODE, "lbl_VEN_CODE"));
			_WebOption.Add("AVLMTBM.CERT_NO", _Captions.Caption(UID_CODE, "lbl_CERT_NO"));
			_WebOption.Add("AVLMTBM.STATUS_CODE", _Captions.Caption(UID_CODE, "lbl_STATUS_CODE"));
			


			// The lookup carries the option list with it, so registering the lookup on the window
			// brings both.
			_WebLookup.UGET_CODE = "QDD02132A";
			_WebLookup.Trans = Trans;
			_WebLookup.DbName = DbName;
			_WebLookup.XWebOption = _WebOption;
			oWindow.AddLookUp(_WebLookup);

			#region "XOption Wxfform"
			XOption objOption = new XOption();
			objOption.UID_CODE = UID_CODE;
			objOption.Trans = Trans;
			#endregion
			
			#region "Depend val."
			// Configured here but processed only after every field is on the form, near the end of
			// OnInit.
			XDepend objXDepend = new XDepend();
			objXDepend.UID_CODE = UID_CODE;
			objXDepend.Trans = Trans;
			#endregion
			
			#region "CDF "
			ZZCDF objCDF = new ZZCDF();
			objCDF.UID_CODE = UID_CODE;
			objCDF.Trans = Trans;
			#endregion						

			// Each fixed field is configured and then added with AddObject. Index values rise in
			// steps of 1000 from 102000 to 109000.
			Ixlelin.Framework.UI.XForm _XC00010 = new Ixlelin.Framework.UI.XForm();
			this.oXForm = _XC00010;
			_XC00010.UID_CODE = UID_CODE;
			_XC00010.DbName = DbName;
			objAVLMTBM_ITEM_NO.Name = "Txt_AVLMTBM_ITEM_NO";
			objAVLMTBM_ITEM_NO.OnBlurEvents = "";
			// The item number is compulsory, 18 characters long, and lists only "ADDNEW" as its
			// STATUS_CODE, while the certificate and status fields list "ADDNEW,UPDATE".
			objAVLMTBM_ITEM_NO.Length = 18;
			objAVLMTBM_ITEM_NO.Height = Convert.ToInt32("0");
			objAVLMTBM_ITEM_NO.Decimal_Point = Convert.ToInt32("0");
			objAVLMTBM_ITEM_NO.STATUS_CODE = "ADDNEW";
			objAVLMTBM_ITEM_NO.Compulsory = true;
			
			objAVLMTBM_ITEM_NO.Caption = _Captions.Caption(UID_CODE, "lbl_ITEM_NO");
			objAVLMTBM_ITEM_NO.COLSPAN = Convert.ToInt32("1");
			objAVLMTBM_ITEM_NO.ROWSPAN = Convert.ToInt32("1");
			objAVLMTBM_ITEM_NO.Index = Convert.ToInt32("102000");
			objAVLMTBM_ITEM_NO.NEW_LINE = true;
			objAVLMTBM_ITEM_NO.NEW_CELL = true;
			objAVLMTBM_ITEM_NO.LINE_REVEAL = false;
			_XC00010.AddObject(objAVLMTBM_ITEM_NO);
			// The browser searches with UGET_CODE "ITEM_NO" over PARTBLM.ITEM_NO.
			objAVLMTBM_ITEM_NO.Browser = objAVLMTBM_ITEM_NOBrw;
			objAVLMTBM_ITEM_NOBrw.UGET_CODE = "ITEM_NO";
			objAVLMTBM_ITEM_NOBrw.Data_Viewer = "";
			objAVLMTBM_ITEM_NOBrw.ACTIVE_FIELD = "PARTBLM.ITEM_NO";
			// Two blur handlers are assigned in a row, and the second assignment replaces the
			// first, so the BXD20043A refresh is the one kept.
			objAVLMTBM_ITEM_NO.OnBlurEvents = "RefreshData('ITEM_NO','XREF','Txt_AVLMTBM_ITEM_NO');";
			objAVLMTBM_ITEM_NO.OnBlurEvents = "RefreshData('BXD20043A','VIEW','Txt_AVLMTBM_ITEM_NO');";
			objAVLMTBM_ITEM_NO.UGET_CODE = "ITEM_NO";			
			// The name fields have an empty STATUS_CODE, are optional and are 40 characters long.
			objVARIABLE_ITEM_NAME01.Name = "Txt_VARIABLE_ITEM_NAME01";
			objVARIABLE_ITEM_NAME01.OnBlurEvents = "";
			objVARIABLE_ITEM_NAME01.Length = 40;
			objVARIABLE_ITEM_NAME01.Height = Convert.ToInt32("0");
			objVARIABLE_ITEM_NAME01.Decimal_Point = Convert.ToInt32("0");
			objVARIABLE_ITEM_NAME01.STATUS_CODE = "";
			objVARIABLE_ITEM_NAME01.Compulsory = false;
			
			objVARIABLE_ITEM_NAME01.Caption = _Captions.Caption(UID_CODE, "lbl_ITEM_NAME01");
			objVARIABLE_ITEM_NAME01.COLSPAN = Convert.ToInt32("1");
			objVARIABLE_ITEM_NAME01.ROWSPAN = Convert.ToInt32("1");
			objVARIABLE_ITEM_NAME01.Index = Convert.ToInt32("103000");
			objVARIABLE_ITEM_NAME01.NEW_LINE = true;
			objVARIABLE_ITEM_NAME01.NEW_CELL = true;
			objVARIABLE_ITEM_NAME01.LINE_REVEAL = false;
			_XC00010.AddObject(objVARIABLE_ITEM_NAME01);
			objVARIABLE_ITEM_NAME02.Name = "Txt_VARIABLE_ITEM_NAME02";
			objVARIABLE_ITEM_NAME02.OnBlurEvents = "";
			objVARIABLE_ITEM_NAME02.Length = 40;
			objVARIABLE_ITEM_NAME02.Height = Convert.ToInt32("0");
			objVARIABLE_ITEM_NAME02.Decimal_Point = Convert.ToInt32("0");
			objVARIABLE_ITEM_NAME02.STATUS_CODE = "";
			objVARIABLE_ITEM_NAME02.Compulsory = false;
			
			objVARIABLE_ITEM_NAME02.Caption = _Captions.Caption(UID_CODE, "lbl_ITEM_NAME02");
			objVARIABLE_ITEM_NAME02.COLSPAN = Convert.ToInt32("1");
			objVARIABLE_ITEM_NAME02.ROWSPAN = Convert.ToInt32("1");
			objVARIABLE_ITEM_NAME02.Index = Convert.ToInt32("104000");
			objVARIABLE_ITEM_NAME02.NEW_LINE = true;
			objVARIABLE_ITEM_NAME02.NEW_CELL = true;
			objVARIABLE_ITEM_NAME02.LINE_REVEAL = false;
			_XC00010.AddObject(objVARIABLE_ITEM_NAME02);
			// Vendor code follows the item number pattern: compulsory, 8 characters, a browser
			// over VENRTBM.VEN_CODE, and again the later blur assignment is the one kept.
			objAVLMTBM_VEN_CODE.Name = "Txt_AVLMTBM_VEN_CODE";
			objAVLMTBM_VEN_CODE.OnBlurEvents = "";
			objAVLMTBM_VEN_CODE.Length = 8;
			objAVLMTBM_VEN_CODE.Height = Convert.ToInt32("0");
			objAVLMTBM_VEN_CODE.Decimal_Point = Convert.ToInt32("0");
			objAVLMTBM_VEN_CODE.STATUS_CODE = "ADDNEW";
			objAVLMTBM_VEN_CODE.Compulsory = true;
			
			objAVLMTBM_VEN_CODE.Caption = _Captions.Caption(UID_CODE, "lbl_VEN_CODE");
			objAVLMTBM_VEN_CODE.COLSPAN = Convert.ToInt32("1");
			objAVLMTBM_VEN_CODE.ROWSPAN = Convert.ToInt32("1");
			objAVLMTBM_VEN_CODE.Index = Convert.ToInt32("105000");
			objAVLMTBM_VEN_CODE.NEW_LINE = true;
			objAVLMTBM_VEN_CODE.NEW_CELL = true;
			objAVLMTBM_VEN_CODE.LINE_REVEAL = false;
			_XC00010.AddObject(objAVLMTBM_VEN_CODE);
			objAVLMTBM_VEN_CODE.Browser = objAVLMTBM_VEN_CODEBrw;
			objAVLMTBM_VEN_CODEBrw.UGET_CODE = "VEN_CODE";
			objAVLMTBM_VEN_CODEBrw.Data_Viewer = "";
			objAVLMTBM_VEN_CODEBrw.ACTIVE_FIELD = "VENRTBM.VEN_CODE";
			objAVLMTBM_VEN_CODE.OnBlurEvents = "RefreshData('VEN_CODE','XREF','Txt_AVLMTBM_VEN_CODE');";
			objAVLMTBM_VEN_CODE.OnBlurEvents = "RefreshData('BXD20040A','VIEW','Txt_AVLMTBM_VEN_CODE');";
			objAVLMTBM_VEN_CODE.UGET_CODE = "VEN_CODE";			
			objVARIABLE_VEN_NAME01.Name = "Txt_VARIABLE_VEN_NAME01";
			objVARIABLE_VEN_NAME01.OnBlurEvents = "";
			objVARIABLE_VEN_NAME01.Length = 40;
			objVARIABLE_VEN_NAME01.Height = Convert.ToInt32("0");
			objVARIABLE_VEN_NAME01.Decimal_Point = Convert.ToInt32("0");
			objVARIABLE_VEN_NAME01.STATUS_CODE = "";
			objVARIABLE_VEN_NAME01.Compulsory = false;
			
			objVARIABLE_VEN_NAME01.Caption = _Captions.Caption(UID_CODE, "lbl_VEN_NAME01");
			objVARIABLE_VEN_NAME01.COLSPAN = Convert.ToInt32("1");
			objVARIABLE_VEN_NAME01.ROWSPAN = Convert.ToInt32("1");
			objVARIABLE_VEN_NAME01.Index = Convert.ToInt32("106000");
			objVARIABLE_VEN_NAME01.NEW_LINE = true;
			objVARIABLE_VEN_NAME01.NEW_CELL = true;
			objVARIABLE_VEN_NAME01.LINE_REVEAL = false;
			_XC00010.AddObject(objVARIABLE_VEN_NAME01);
			// The date box has Length 0 and takes its Title from the one-argument Caption
			// overload, not the UID-scoped one.
			objAVLMTBM_CERT_DATE.Name = "Txt_AVLMTBM_CERT_DATE";
			objAVLMTBM_CERT_DATE.OnBlurEvents = "";
			objAVLMTBM_CERT_DATE.Length = 0;
			objAVLMTBM_CERT_DATE.Height = Convert.ToInt32("0");
			objAVLMTBM_CERT_DATE.Decimal_Point = Convert.ToInt32("0");
			objAVLMTBM_CERT_DATE.STATUS_CODE = "ADDNEW,UPDATE";
			objAVLMTBM_CERT_DATE.Compulsory = false;
			
			objAVLMTBM_CERT_DATE.Caption = _Captions.Caption(UID_CODE, "lbl_CERT_DATE");
			objAVLMTBM_CERT_DATE.COLSPAN = Convert.ToInt32("1");
			objAVLMTBM_CERT_DATE.ROWSPAN = Convert.ToInt32("1");
			objAVLMTBM_CERT_DATE.Index = Convert.ToInt32("107000");
			objAVLMTBM_CERT_DATE.NEW_LINE = true;
			objAVLMTBM_CERT_DATE.NEW_CELL = true;
			objAVLMTBM_CERT_DATE.LINE_REVEAL = false;
			objAVLMTBM_CERT_DATE.Title = _Captions.Caption("lbl_Date_Column_Title");
			_XC00010.AddObject(objAVLMTBM_CERT_DATE);
			objAVLMTBM_CERT_NO.Name = "Txt_AVLMTBM_CERT_NO";
			objAVLMTBM_CERT_NO.OnBlurEvents = "";
			objAVLMTBM_CERT_NO.Length = 15;
			objAVLMTBM_CERT_NO.Height = Convert.ToInt32("0");
			objAVLMTBM_CERT_NO.Decimal_Point = Convert.ToInt32("0");
			objAVLMTBM_CERT_NO.STATUS_CODE = "ADDNEW,UPDATE";
			objAVLMTBM_CERT_NO.Compulsory = false;
			
			objAVLMTBM_CERT_NO.Caption = _Captions.Caption(UID_CODE, "lbl_CERT_NO");
			objAVLMTBM_CERT_NO.COLSPAN = Convert.ToInt32("1");
			objAVLMTBM_CERT_NO.ROWSPAN = Convert.ToInt32("1");
			objAVLMTBM_CERT_NO.Index = Convert.ToInt32("108000");
			objAVLMTBM_CERT_NO.NEW_LINE = true;
			objAVLMTBM_CERT_NO.NEW_CELL = true;
			objAVLMTBM_CERT_NO.LINE_REVEAL = false;
			_XC00010.AddObject(objAVLMTBM_CERT_NO);
			// Status code is compulsory, 10 characters long, and editable in both ADDNEW and
			// UPDATE.
			objAVLMTBM_STATUS_CODE.Name = "Txt_AVLMTBM_STATUS_CODE";
			objAVLMTBM_STATUS_CODE.OnBlurEvents = "";
			objAVLMTBM_STATUS_CODE.Length = 10;
			objAVLMTBM_STATUS_CODE.Height = Convert.ToInt32("0");
			objAVLMTBM_STATUS_CODE.Decimal_Point = Convert.ToInt32("0");
			objAVLMTBM_STATUS_CODE.STATUS_CODE = "ADDNEW,UPDATE";
			objAVLMTBM_STATUS_CODE.Compulsory = true;
			
			objAVLMTBM_STATUS_CODE.Caption = _Captions.Caption(UID_CODE, "lbl_STATUS_CODE");
			objAVLMTBM_STATUS_CODE.COLSPAN = Convert.ToInt32("1");
			objAVLMTBM_STATUS_CODE.ROWSPAN = Convert.ToInt32("1");
			objAVLMTBM_STATUS_CODE.Index = Convert.ToInt32("109000");
			objAVLMTBM_STATUS_CODE.NEW_LINE = true;
			objAVLMTBM_STATUS_CODE.NEW_CELL = true;
			objAVLMTBM_STATUS_CODE.LINE_REVEAL = false;
			_XC00010.AddObject(objAVLMTBM_STATUS_CODE);

			// The custom field definitions must be processed before the loop reads ZZCDFS.
			objCDF.Process();
			AComponent objCDFCaption;

			foreach (VContexts oItem in objCDF.ZZCDFS)
			{
				// The control type is picked per definition. "D" in CDF_TP_CODE gives a date box,
				// and "L" or "N" in CDF_TP_CODE give a checkbox or float box. Anything else becomes a
				// plain text box.
				if (oItem.getValue("CDF_TP_CODE") == "D")
				{
					objCDFCaption = new WebDateBox();
				}
				else if (oItem.getValue("CDF_TP_CODE") == "L") // set to logic and checkbox
				{
					objCDFCaption = new WebCheckBox();
				}
				else if (oItem.getValue("CDF_TP_CODE") == "N")
				{
					objCDFCaption = new WebFloatBox();
				}
				else
				{
					objCDFCaption = new WebTextBox();
				}
				
				// The control name is "Txt_CDF_" plus the definition's code, so code X1 gives
				// Txt_CDF_X1. Height is 1, where the fixed fields use 0.
				objCDFCaption.Name = ("Txt_CDF_" + oItem.getValue("CDF_CODE"));
				objCDFCaption.Length = oItem.getInteger("CDF_LENGTH");
				objCDFCaption.Height = Convert.ToInt32("1");
				objCDFCaption.Decimal_Point = oItem.getInteger("DECIMAL_POINT");
				objCDFCaption.STATUS_CODE = oItem.getValue("STATUS_CODE");
				// A field is compulsory exactly when its column is not nullable.
				objCDFCaption.Compulsory = !oItem.getBoolean("COLUMN_NULLABLE");
				// A non-empty LABEL_ID is looked up as a caption. Otherwise the definition's
				// CDF_NAME01 text is shown as is.
				if (oItem.getValue("LABEL_ID") != "")
				{
					objCDFCaption.Caption = _Captions.Caption(UID_CODE, oItem.getValue("LABEL_ID"));
				}
				else
				{
					objCDFCaption.Caption = oItem.getValue("CDF_NAME01");
				}
				objCDFCaption.COLSPAN = Convert.ToInt32("1");
				objCDFCaption.ROWSPAN = Convert.ToInt32("1");
				// The placement index comes from the definition's ORDINAL rather than the fixed
				// 1000-step scheme.
				objCDFCaption.Index = oItem.getInteger("ORDINAL");
				objCDFCaption.NEW_LINE = true;
				objCDFCaption.NEW_CELL = true;
                objCDFCaption.LINE_REVEAL = false;
				// Each custom control is kept in _ZZCDFElect and also added to the form.
				_ZZCDFElect.Add(objCDFCaption);
				_XC00010.AddObject(objCDFCaption);
			}
				// Only when the logon has the "SECURITY_CODE" right for this UID are the security
				// and audit captions attached, through AuthObject rather than AddObject. NEW_LINE
				// is set on CODE1, CODE3, CODE5, RIGHT, UZADD_DATE and UZCHG_DATE, so those start
				// new lines.
				if (_DocsPermission.AccessRight(UID_CODE, ZZLOGON_ID, "SECURITY_CODE"))
				{
			objAVLMTBM_USECURITY_CODE1.NEW_LINE = true;
			objAVLMTBM_USECURITY_CODE1.Name = "Txt_AVLMTBM_USECURITY_CODE1";
			objAVLMTBM_USECURITY_CODE1.Caption = _Captions.Caption(UID_CODE, "lbl_USECURITY_CODE1");
			_XC00010.AuthObject(objAVLMTBM_USECURITY_CODE1);
			objAVLMTBM_USECURITY_CODE2.Name = "Txt_AVLMTBM_USECURITY_CODE2";
			objAVLMTBM_USECURITY_CODE2.Caption = _Captions.Caption(UID_CODE, "lbl_USECURITY_CODE2");
			_XC00010.AuthObject(objAVLMTBM_USECURITY_CODE2);
			objAVLMTBM_USECURITY_CODE3.NEW_LINE = true;
			objAVLMTBM_USECURITY_CODE3.Name = "Txt_AVLMTBM_USECURITY_CODE3";
			objAVLMTBM_USECURITY_CODE3.Caption = _Captions.Caption(UID_CODE, "lbl_USECURITY_CODE3");
			_XC00010.AuthObject(objAVLMTBM_USECURITY_CODE3);
			objAVLMTBM_USECURITY_CODE4.Name = "Txt_AVLMTBM_USECURITY_CODE4";
			objAVLMTBM_USECURITY_CODE4.Caption = _Captions.Caption(UID_CODE, "lbl_USECURITY_CODE4");
			_XC00010.AuthObject(objAVLMTBM_USECURITY_CODE4);
			objAVLMTBM_USECURITY_CODE5.NEW_LINE = true;
			objAVLMTBM_USECURITY_CODE5.Name = "Txt_AVLMTBM_USECURITY_CODE5";
			objAVLMTBM_USECURITY_CODE5.Caption = _Captions.Caption(UID_CODE, "lbl_USECURITY_CODE5");
			_XC00010.AuthObject(objAVLMTBM_USECURITY_CODE5);
			objAVLMTBM_USECURITY_CODE6.Name = "Txt_AVLMTBM_USECURITY_CODE6";
			objAVLMTBM_USECURITY_CODE6.Caption = _Captions.Caption(UID_CODE, "lbl_USECURITY_CODE6");
			_XC00010.AuthObject(objAVLMTBM_USECURITY_CODE6);
			objAVLMTBM_USECURITY_RIGHT.NEW_LINE = true;
			objAVLMTBM_USECURITY_RIGHT.Name = "Txt_AVLMTBM_USECURITY_RIGHT";
			objAVLMTBM_USECURITY_RIGHT.Caption = _Captions.Caption(UID_CODE, "lbl_USECURITY_RIGHT");
			_XC00010.AuthObject(objAVLMTBM_USECURITY_RIGHT);
			objAVLMTBM_USTAGE_CODE.NEW_LINE = false;
			objAVLMTBM_USTAGE_CODE.Name = "Txt_AVLMTBM_USTAGE_CODE";
			objAVLMTBM_USTAGE_CODE.Caption = _Captions.Caption(UID_CODE, "lbl_USTAGE_CODE");
			_XC00010.AuthObject(objAVLMTBM_USTAGE_CODE);
			objAVLMTBM_UZADD_DATE.NEW_LINE = true;
			objAVLMTBM_UZADD_DATE.Name = "Txt_AVLMTBM_UZADD_DATE";
			objAVLMTBM_UZADD_DATE.Caption = _Captions.Caption(UID_CODE, "lbl_UZADD_DATE");
			_XC00010.AuthObject(objAVLMTBM_UZADD_DATE);
			objAVLMTBM_UZADD_USER.Name = "Txt_AVLMTBM_UZADD_USER";
			objAVLMTBM_UZADD_USER.Caption = _Captions.Caption(UID_CODE, "lbl_UZADD_USER");
			_XC00010.AuthObject(objAVLMTBM_UZADD_USER);
			objAVLMTBM_UZCHG_DATE.NEW_LINE = true;
			objAVLMTBM_UZCHG_DATE.Name = "Txt_AVLMTBM_UZCHG_DATE";
			objAVLMTBM_UZCHG_DATE.Caption = _Captions.Caption(UID_CODE, "lbl_UZCHG_DATE");
			_XC00010.AuthObject(objAVLMTBM_UZCHG_DATE);
			objAVLMTBM_UZCHG_USER.Name = "Txt_AVLMTBM_UZCHG_USER";
			objAVLMTBM_UZCHG_USER.Caption = _Captions.Caption(UID_CODE, "lbl_UZCHG_USER");
			_XC00010.AuthObject(objAVLMTBM_UZCHG_USER);
				}
			// Added whatever the permission result, as a HIDDEN box. Its index 102002 falls
			// between the item number (102000) and the first name field (103000).
			objDATA_VFS_UXDIR_CODE.Name = "Txt_DATA_VFS_UXDIR_CODE";
			objDATA_VFS_UXDIR_CODE.Caption = _Captions.Caption(UID_CODE, "lbl_UXDIR_CODE");
			objDATA_VFS_UXDIR_CODE.NEW_CELL = true;
			objDATA_VFS_UXDIR_CODE.NEW_LINE = true;
			objDATA_VFS_UXDIR_CODE.Index = Convert.ToInt32("102002");
			objDATA_VFS_UXDIR_CODE.STATUS_CODE = "HIDDEN";
			_XC00010.AddObject(objDATA_VFS_UXDIR_CODE);
			// The XUID caption is always attached with the fixed text of this screen's UID.
			objAVLMTBM_XUID_CODE.NEW_LINE = true;
			objAVLMTBM_XUID_CODE.Name = "Txt_AVLMTBM_XUID_CODE";
			objAVLMTBM_XUID_CODE.Caption = _Captions.Caption(UID_CODE, "lbl_XUID_CODE");
			objAVLMTBM_XUID_CODE.Text = "UID02132A";
			_XC00010.AuthObject(objAVLMTBM_XUID_CODE);
			_Captions.Caption(UID_CODE, "lbl_XUID_CODE");
			// Dependencies are processed after all fields exist and then attached to the form.
			objXDepend.Process();
			_XC00010.AddXDepend(objXDepend.Depends);
			// The form is registered on the window before the grid.
			oWindow.AddWebForm(_XC00010);
			// The grid shows 15 rows per page in VIEW status. WxfLook_Up is set after its OnInit
			// call.
			_WebCellsPanel.ZZMUKI_EDITION = IXLELIN_EDITION;
			_WebCellsPanel.Name = "Wxf";
			_WebCellsPanel.UID_CODE = UID_CODE;
			_WebCellsPanel.USQL_CODE = "QID02132A";
			_WebCellsPanel.STATUS_CODE = "VIEW";
			this._WebCellsPanel.IsRender = true;
			_WebCellsPanel.DbName = DbName;
			_WebCellsPanel.PageSize = 15;
			_WebCellsPanel.OnInit(objHttpContext);
			this._WebCellsPanel.WxfLook_Up = true;
			// USQL_CODE was set to a non-empty value just above, so the grid is added here.
			if (_WebCellsPanel.USQL_CODE != "")
			{
			oWindow.AddWxfPanel(_WebCellsPanel);
			}
			// The window's own OnInit runs last, after its panels, lookup, form and grid are all
			// registered.
			oWindow.DbName = DbName;
			oWindow.OnInit(objHttpContext);
		}//End Initialize
		/// <summary>
		/// Render Template Form
		/// </summary>
		public void Render(HtmlTextWriter objTextWriter)
		{
			// The grid's view status and the current stage are stored as panel values before the
			// toolbars are built.
			objWebPanels.setValue("UID02132A", "view_status", this._WebCellsPanel.VIEW_STATUS);
			objWebPanels["UID02132A", "stage"] = ZZVIEW_STAGEU_CODE;
			// The BASIC toolbar uses the entity's data status, and its buttons become the toolbar
			// added to the window.
			dbToolbar obdbToolbar = new dbToolbar();
			obdbToolbar.BTNS_CODE = "BASIC;";
			obdbToolbar.UID_CODE = UID_CODE;
			obdbToolbar.Trans = Trans;
			obdbToolbar.DATA_STATUS_CODE = this._UID02132AEntity.DATA_STATUS_CODE;
			obdbToolbar.Process();
			this.objWebBTNS = obdbToolbar.XWebBTNS;
			// Function buttons use class FUNS and print buttons use class PRINT plus the current
			// stage. Both take the entity's data status.
			ZZBTNS objBTNS = new ZZBTNS();
			objBTNS.BTNS_CODE = "UID02132A_FUNS;Basic_VFS";
			objBTNS.UID_CODE = UID_CODE;
			objBTNS.BTN_CLASS_CODE = "FUNS";
			objBTNS.Trans = Trans;
			objBTNS.DATA_STATUS_CODE = this._UID02132AEntity.DATA_STATUS_CODE;
			objBTNS.Process();
			if (objBTNS.BTNS != null)
			{
			}
			ZZBTNS oZZBTNS = new ZZBTNS();
			oZZBTNS.BTNS_CODE = "ADVANCE;UID02132A";
			oZZBTNS.UID_CODE = UID_CODE;
			oZZBTNS.BTN_CLASS_CODE = "PRINT";
			oZZBTNS.VIEW_STAGEU_CODE = ZZVIEW_STAGEU_CODE;
			oZZBTNS.Trans = Trans;
			oZZBTNS.DATA_STATUS_CODE = this._UID02132AEntity.DATA_STATUS_CODE;
			oZZBTNS.Process();
			if (oZZBTNS.BTNS != null)
			{
			}
			oWindow.AddToolBar(this.objWebBTNS);
			// The stage is shown in its caption, and both view codes are written back into the
			// request state that the window receives below.
			objAVLMTBM_USTAGE_CODE.Text = ZZVIEW_STAGEU_CODE;
			_STATUS_DATA["ZZVIEW_STATUS_CODE"] = ZZVIEW_STATUS_CODE;
			_STATUS_DATA["ZZVIEW_STAGEU_CODE"] = ZZVIEW_STAGEU_CODE;
			oWindow.VIEW_STATUS_CODE = ZZVIEW_STATUS_CODE;
			oWindow.VIEW_STAGEU_CODE = ZZVIEW_STAGEU_CODE;
			
			
				// The grid gets Trans, the view codes, the event arguments and the entity's
				// PK_DATA as its pointer value.
				this._WebCellsPanel.Trans = Trans;
				this._WebCellsPanel.VIEW_STATUS_CODE = this.ZZVIEW_STATUS_CODE;
				this._WebCellsPanel.VIEW_STAGEU_CODE = this.ZZVIEW_STAGEU_CODE;
				this._WebCellsPanel.ZZEventArgs = this.ZZEventArgs;
				this._WebCellsPanel.Pointer_Value = this._UID02132AEntity.PK_DATA;
				if (_WebCellsPanel.USQL_CODE != "")
				{
					// A filter is added only when both the option text and the lookup text are
					// non-empty. For option "AVLMTBM.CERT_NO" with lookup "A1", the else branch
					// calls AddXWhereClause("", "AVLMTBM.CERT_NO", "A1").
					if(_WebOption.Text != "" && _WebLookup.Text != "")
					{
						// Builds
						// ";AVLMTBM.ITEM_NO;AVLMTBM.VEN_CODE;AVLMTBM.CERT_NO;AVLMTBM.STATUS_CODE",
						// with a leading semicolon. It is used only when the option is exactly
						// ZZLOOKUP_ANY_COLUMN.
						string _anyColumn = "";
						_anyColumn = _anyColumn + ";" + "AVLMTBM.ITEM_NO";
						_anyColumn = _anyColumn + ";" + "AVLMTBM.VEN_CODE";
						_anyColumn = _anyColumn + ";" + "AVLMTBM.CERT_NO";
						_anyColumn = _anyColumn + ";" + "AVLMTBM.STATUS_CODE";
						// Logged at error level on every filtered render.
						ZZTrace.Error(ZFILE_NAME, "lookup_xxxxxx" + _WebOption.Text);
						// Option text that already holds a semicolon is passed as a column list
						// under ZZLOOKUP_ANY_COLUMN.
						if (_WebOption.Text.IndexOf(";") >= 0)
						{
							this._WebCellsPanel.AddXWhereClause("ZZLOOKUP_ANY_COLUMN", _WebOption.Text, _WebLookup.Text);
						}
						else if (_WebOption.Text == "ZZLOOKUP_ANY_COLUMN")
						{
							this._WebCellsPanel.AddXWhereClause("ZZLOOKUP_ANY_COLUMN", _anyColumn, _WebLookup.Text);
						}
						else
						{
							this._WebCellsPanel.AddXWhereClause("", _WebOption.Text, _WebLookup.Text);
						}
					}
				}
				// Processing comes after the filter so that the where clause takes effect.
				_WebCellsPanel.Process();
			
			
			// The window receives the updated request state, an empty template and the shared
			// Exceptions list, then writes the page.
			oWindow.WindowsStatus = _STATUS_DATA;
			oWindow.UID_CODE = "UID02132A";
			oWindow.Template = "";
			oWindow.Trans = Trans;
			oWindow.Exceptions = Exceptions;
			oWindow.Render(objTextWriter);
		}

		#region property behavior
		/// <summary>
		/// Replacing the entity changes the object that setValue, getValue and Render all read and
		/// write.
		/// </summary>
		public UID02132AE Entity
		{
			get
			{
				return _UID02132AEntity;
			}
			set
			{
				_UID02132AEntity = value;
			}
		}
		/// <summary>
		/// Passes straight through to the lookup text that Render uses as the search value.
		/// </summary>
		public String ZZLookup
		{
			get
			{
				return _WebLookup.Text;
			}
			set
			{
				_WebLookup.Text = value;
			}
		}
		/// <summary>
		/// Passes straight through to the option text that picks the search column or columns.
		/// </summary>
		public String ZZWebOption
		{
			get
			{
				return _WebOption.Text;
			}
			set
			{
				_WebOption.Text = value;
			}
		}
		/// <summary>
		/// OnInit replaces this with the tab menu panels, so a value set before OnInit is lost.
		/// </summary>
		public WebPanels ZZPanels
		{
			get
			{
				return objWebPanels;
			}
			set
			{
				objWebPanels = value;
			}
		}
		/// <summary>
		/// OnInit overwrites this with ZZGeneral.DbName().
		/// </summary>
		public String DbName
		{
			get { return _DbName; }
			set { _DbName = value; }
		}
		/// <summary>
		/// OnInit overwrites this from the request state.
		/// </summary>
		public String ZZLiveBlock
		{
			get { return _ZZLiveBlock; }
			set { _ZZLiveBlock = value; }
		}

		public String ZZLOGON_ID
		{
			get { return _ZZLOGON_ID; }
			set { _ZZLOGON_ID = value; }
		}

		public String ZZEventOpts
		{
			get { return _ZZEventOpts; }
			set { _ZZEventOpts = value; }
		}
		public String ZZVIEW_STATUS_CODE
		{
			get { return _ZZVIEW_STATUS_CODE; }
			set { _ZZVIEW_STATUS_CODE = value; }
		}
		public String ZZVIEW_STAGEU_CODE
		{
			get { return _ZZVIEW_STAGEU_CODE; }
			set { _ZZVIEW_STAGEU_CODE = value; }
		}
		public String ZZEventStatus
		{
			get { return _ZZEventStatus; }
			set { _ZZEventStatus = value; }
		}
		public String ZZEventStage
		{
			get { return _ZZEventStage; }
			set { _ZZEventStage = value; }
		}
		public String ZZEventArgs
		{
			get { return _ZZEventArgs; }
			set { _ZZEventArgs = value; }
		}
		/// <summary>
		/// Taken from the request state first, then from the live block if empty.
		/// </summary>
		public String LOGON_LANG
		{
			get { return _LOGON_LANG; }
			set { _LOGON_LANG = value; }
		}
        public string ATVT_CODE
        {
            get { return _ATVT_CODE; }
            set { _ATVT_CODE = value; }
        }
        /// <summary>
        /// Returns the screen's own "NONE"-defaulted value, not the entity's status that the
        /// toolbars read.
        /// </summary>
        public string DATA_STATUS_CODE
        { 
            get {return _DATA_STATUS_CODE;}
            set { _DATA_STATUS_CODE = value;}
        }	

		#endregion

		#region TextBox
        /// <summary>
        /// The controls are created with the instance, so setValue and getValue can reach them
        /// before OnInit names and places them.
        /// </summary>
        private WebTextBox objAVLMTBM_ITEM_NO = new WebTextBox();
        private WebBrowser objAVLMTBM_ITEM_NOBrw = new WebBrowser();
        /// <summary>
        /// These captions are placed on the form only when the permission check passes, but
        /// getValue fills them every time.
        /// </summary>
        private WebCaption objAVLMTBM_USECURITY_CODE1 = new WebCaption();
        private WebCaption objAVLMTBM_USECURITY_CODE2 = new WebCaption();
        private WebCaption objAVLMTBM_USECURITY_CODE3 = new WebCaption();
        private WebCaption objAVLMTBM_USECURITY_CODE4 = new WebCaption();
        private WebCaption objAVLMTBM_USECURITY_CODE5 = new WebCaption();
        private WebCaption objAVLMTBM_USECURITY_CODE6 = new WebCaption();
        private WebCaption objAVLMTBM_UZADD_DATE = new WebCaption();
        private WebCaption objAVLMTBM_UZADD_USER = new WebCaption();
        private WebCaption objAVLMTBM_UZCHG_DATE = new WebCaption();
        private WebCaption objAVLMTBM_UZCHG_USER = new WebCaption();
        private WebCaption objAVLMTBM_USECURITY_RIGHT = new WebCaption();
        private WebCaption objAVLMTBM_USTAGE_CODE = new WebCaption();
        private WebTextBox objVARIABLE_ITEM_NAME01 = new WebTextBox();
        private WebTextBox objVARIABLE_ITEM_NAME02 = new WebTextBox();
        private WebTextBox objAVLMTBM_VEN_CODE = new WebTextBox();
        private WebBrowser objAVLMTBM_VEN_CODEBrw = new WebBrowser();
        private WebTextBox objVARIABLE_VEN_NAME01 = new WebTextBox();
        private WebDateBox objAVLMTBM_CERT_DATE = new WebDateBox();
        private WebTextBox objAVLMTBM_CERT_NO = new WebTextBox();
        private WebTextBox objAVLMTBM_STATUS_CODE = new WebTextBox();
        private WebHideBox objDATA_VFS_UXDIR_CODE = new WebHideBox();
        private WebCaption objAVLMTBM_XUID_CODE = new WebCaption();
        /// <summary>
        /// Collects every custom field control that OnInit creates.
        /// </summary>
        private List<AComponent> _ZZCDFElect = new List<AComponent>();

		#endregion

		#region  Exception
		/// <summary>
		/// Public and handed to the window on each Render.
		/// </summary>
		public List<LogisticException> Exceptions = new List<LogisticException>();
		#endregion
         
	}
}
