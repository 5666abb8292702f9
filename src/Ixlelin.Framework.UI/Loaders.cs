using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using Dot.StreamObject;
using Ixlelin.Framework.Business;
using Ixlelin.Framework.Util;

namespace Ixlelin.Framework.UI
{
	/// <summary>
	/// The request's status keys; a missing key reads as "".
	/// </summary>
	public class XStatus
	{
		private static readonly string[] _Keys = { "ZZLiveBlock", "ZZEventArgs", "ZZEventStatus", "ZZEventStage", "ZZEventOpts", "ZZVIEW_STATUS_CODE", "ZZVIEW_STAGEU_CODE", "LOGON_LANG", "IsPostBack" };
		private VContexts _Values = new VContexts();

		public void OnInit(HttpContext objHttpContext)
		{
			foreach (string cKey in _Keys)
			{
				_Values[cKey] = ZZGeneral.Request(objHttpContext.Request, cKey);
			}
		}

		public string this[string cKey]
		{
			get { return _Values[cKey]; }
			set { _Values[cKey] = value; }
		}

		internal VContexts Values
		{
			get { return _Values; }
		}
	}

	/// <summary>
	/// Values of a page's panels: strings, which the window carries from request to request, and
	/// VContexts, kept for the request.
	/// </summary>
	public class WebPanels
	{
		private VContexts _Values = new VContexts();
		private Dictionary<string, VContexts> _Contexts = new Dictionary<string, VContexts>();

		public string this[string cUID_CODE, string cKey]
		{
			get { return _Values[cUID_CODE + "$" + cKey]; }
			set { _Values[cUID_CODE + "$" + cKey] = value; }
		}

		public void setValue(string cUID_CODE, string cKey, VContexts objValue)
		{
			_Contexts[cUID_CODE + "$" + cKey] = objValue;
		}

		public VContexts getVContexts(string cUID_CODE, string cKey)
		{
			VContexts objValue;
			return _Contexts.TryGetValue(cUID_CODE + "$" + cKey, out objValue) ? objValue : new VContexts();
		}

		internal VContexts Values
		{
			get { return _Values; }
		}
	}

	/// <summary>
	/// Base of the loaders bound to one page.
	/// </summary>
	public class XOption : BLogic
	{
		private string _UID_CODE = "";

		public string UID_CODE
		{
			get { return _UID_CODE; }
			set { _UID_CODE = value; }
		}
	}

	public class dbTab : XOption
	{
		private WebPanels _Panels;

		public WebPanels Panels
		{
			get { return _Panels; }
		}

		public void Create()
		{
			_Panels = new WebPanels();
		}
	}

	/// <summary>
	/// The page's field dependencies of ZZDEPEND.
	/// </summary>
	public class XDepend : XOption
	{
		private List<VContexts> _Depends = new List<VContexts>();

		public List<VContexts> Depends
		{
			get { return _Depends; }
		}

		public void Process()
		{
			_Depends = VContexts.Load(Trans, "SELECT * FROM ZZDEPEND WHERE UID_CODE = @p0", UID_CODE);
		}
	}

	/// <summary>
	/// The page's custom fields of ZZCDF, in ORDINAL order.
	/// </summary>
	public class ZZCDF : XOption
	{
		private List<VContexts> _ZZCDFS = new List<VContexts>();

		public List<VContexts> ZZCDFS
		{
			get { return _ZZCDFS; }
		}

		public void Process()
		{
			_ZZCDFS = VContexts.Load(Trans, "SELECT * FROM ZZCDF WHERE UID_CODE = @p0 ORDER BY ORDINAL", UID_CODE);
		}
	}

	/// <summary>
	/// Buttons: rows of ZZBTNS with their caption, EVENT_ARGS, EVENT_STATUS and VIEW_STATUS_CODE.
	/// </summary>
	public class WebBTNS : List<VContexts>
	{
	}

	/// <summary>
	/// The buttons of the ';'-separated sets in BTNS_CODE and of class BTN_CLASS_CODE whose
	/// DATA_STATUS_CODE is blank or the data's.
	/// </summary>
	public class ZZBTNS : XOption
	{
		private string _BTNS_CODE = "";
		private string _BTN_CLASS_CODE = "";
		private string _VIEW_STAGEU_CODE = "";
		private string _DATA_STATUS_CODE = "";
		private WebBTNS _BTNS;

		public string BTNS_CODE
		{
			get { return _BTNS_CODE; }
			set { _BTNS_CODE = value; }
		}
		public string BTN_CLASS_CODE
		{
			get { return _BTN_CLASS_CODE; }
			set { _BTN_CLASS_CODE = value; }
		}
		public string VIEW_STAGEU_CODE
		{
			get { return _VIEW_STAGEU_CODE; }
			set { _VIEW_STAGEU_CODE = value; }
		}
		public string DATA_STATUS_CODE
		{
			get { return _DATA_STATUS_CODE; }
			set { _DATA_STATUS_CODE = value; }
		}
		public WebBTNS BTNS
		{
			get { return _BTNS; }
		}

		public void Process()
		{
			string[] cSets = _BTNS_CODE.Split(';');
			_BTNS = new WebBTNS();
			foreach (VContexts objRow in VContexts.Load(Trans, "SELECT * FROM ZZBTNS WHERE BTN_CLASS_CODE = @p0 ORDER BY ORDINAL", _BTN_CLASS_CODE))
			{
				if (cSets.Contains(objRow["BTNS_CODE"]) && (objRow["DATA_STATUS_CODE"] == "" || objRow["DATA_STATUS_CODE"] == _DATA_STATUS_CODE))
				{
					_BTNS.Add(objRow);
				}
			}
		}
	}

	/// <summary>
	/// The toolbar: the buttons of class TOOLBAR.
	/// </summary>
	public class dbToolbar : ZZBTNS
	{
		public dbToolbar()
		{
			BTN_CLASS_CODE = "TOOLBAR";
		}

		public WebBTNS XWebBTNS
		{
			get { return BTNS; }
		}
	}

	/// <summary>
	/// Captions of ZZCAPTION: the page's own, else the shared one (UID_CODE ''), else the label.
	/// </summary>
	public class ZZCaptions
	{
		private string _DbName = "";
		private VContexts _Captions = new VContexts();

		public string DbName
		{
			get { return _DbName; }
			set { _DbName = value; }
		}

		public void LoadCaption()
		{
			_Captions = new VContexts();
			foreach (VContexts objRow in VContexts.Load(new StreamContext(_DbName), "SELECT UID_CODE, LABEL_ID, CAPTION FROM ZZCAPTION"))
			{
				_Captions[objRow["UID_CODE"] + "|" + objRow["LABEL_ID"]] = objRow["CAPTION"];
			}
		}

		public string Caption(string cUID_CODE, string cLABEL_ID)
		{
			string cCaption = _Captions[cUID_CODE + "|" + cLABEL_ID];
			return cCaption != "" ? cCaption : Caption(cLABEL_ID);
		}

		public string Caption(string cLABEL_ID)
		{
			string cCaption = _Captions["|" + cLABEL_ID];
			return cCaption != "" ? cCaption : cLABEL_ID;
		}
	}
}
