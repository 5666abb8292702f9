/*
 * Runs one screen's record events against rows keyed by ITEM_NO and VEN_CODE. OnInit copies the
 * view's database name, event arguments, status and logon id into the action and the model.
 * Process then opens a writeable StreamContext, gives it to the model, calls base.Process and
 * closes the context whatever happens. Each handler sends the view's entity to the model and gets
 * a fresh UID02132AE back. That result replaces the view's entity, status and stage only when it
 * passes its check: "Verified" for retrieves, no exceptions for the rest. The view's Exceptions
 * list is replaced with the result's list either way.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Dot.StreamObject;
using Ixlelin.Framework;
using Ixlelin.Framework.Util;
using Ixlelin.Framework.Business;
using Ixlelin.Framework.UI;

namespace Ixlelin.UserPanel
{
	/// <summary>
	/// Holds a model and a view for its whole life, so values set on one, such as the lookup
	/// arguments, are still there for later calls on the same instance.
	/// </summary>
	public class UID02132AUI : BaseAction
	{
		/// <summary>
		/// Tag passed to every ZZTrace call in this class, so its debug and error lines can be
		/// filtered together.
		/// </summary>
		private const string ZFILE_NAME = "UID02132AC";
		private const string IXLELIN_EDITION = "MIN";
		/// <summary>
		/// Carries UDEF_CODE, lookup data, Events, STATUS_CODE and Sender into the model's
		/// Retrieves and UserDefine. Being a field, its Data entries from an earlier call stay set.
		/// </summary>
		private XEventArgs _XEventArgs = new XEventArgs();
		private UID02132AM _UID02132AM = new UID02132AM();
		//
		// UID02132A Lookup definition
		//
		WebLookup objWebLookup = new WebLookup();
		//
		// UID02132A Option definition
		//
		WebOption objWebOption = new WebOption();
		//
		// UID02132A Panel definition
		//
		WebCellsPanel oWebWxfPanel = new WebCellsPanel();
		//
		// UID02132A View definition
		//
		ZZCaptions _Captions = new ZZCaptions();
		/// <summary>
		/// Source of the entity, lookup text, options and panel store, and the target for results
		/// and exceptions.
		/// </summary>
		private UID02132AV _UID02132AV = new UID02132AV();

		public UID02132AUI()
		{

		}

		/// <summary>
		/// The code picks how the entity is prepared: LOOKUP, PICKUP or ACTIVETAB. Any other code,
		/// such as "NEXT" from OnDelete, skips preparation and sends the current entity to
		/// Retrieves as it is.
		/// </summary>
		public override void OnRetrieve(string cDefined_Code)
		{
			//
			// Checks if it's new command or navigate command or range command
			//
			_XEventArgs.UDEF_CODE = cDefined_Code;
			UID02132AE objEntity = _UID02132AV.Entity;
			string cDatax="";
			Spliter objParent;
			if (cDefined_Code == "LOOKUP") //by lookup
			{
				#region Lookup Code
				// An empty option means no column was chosen, so the search falls back to ITEM_NO.
				if (_UID02132AV.ZZWebOption != "")
				{
					// A named column is passed through unchanged. Lookup text and column are also
					// saved in the panel store so an ACTIVETAB retrieve can restore them.
					if (_UID02132AV.ZZWebOption != "ZZLOOKUP_ANY_COLUMN")
					{
						_XEventArgs.Data["LOOKUP_DATA"] = _UID02132AV.ZZLookup;
						_XEventArgs.Data["LOOKUP_COLUMN_NAME"] = _UID02132AV.ZZWebOption;
						_UID02132AV.ZZPanels["UID02132A", "lookup"] = _UID02132AV.ZZLookup;
						_UID02132AV.ZZPanels["UID02132A", "column"] = _UID02132AV.ZZWebOption;
					}
					else
					{
						// Builds
						// ";AVLMTBM.ITEM_NO;AVLMTBM.VEN_CODE;AVLMTBM.CERT_NO;AVLMTBM.STATUS_CODE",
						// with each name led by ';'. The panel stores the marker rather than this
						// list, so a restore takes this branch again.
						cDatax = "";
						cDatax += ";AVLMTBM.ITEM_NO";
						cDatax += ";AVLMTBM.VEN_CODE";
						cDatax += ";AVLMTBM.CERT_NO";
						cDatax += ";AVLMTBM.STATUS_CODE";
						_XEventArgs.Data["LOOKUP_DATA"] = _UID02132AV.ZZLookup;
						_XEventArgs.Data["LOOKUP_COLUMN_NAME"] = cDatax;
						_UID02132AV.ZZPanels["UID02132A", "lookup"] = _UID02132AV.ZZLookup;
						_UID02132AV.ZZPanels["UID02132A", "column"] = "ZZLOOKUP_ANY_COLUMN";
					}
				}
				else
				{
					//
					// This if for ZZLookup
					//
					_XEventArgs.Data["LOOKUP_DATA"] = _UID02132AV.ZZLookup;
					_XEventArgs.Data["LOOKUP_COLUMN_NAME"] = "ITEM_NO";
					_UID02132AV.ZZPanels["UID02132A", "lookup"] = _UID02132AV.ZZLookup;
					_UID02132AV.ZZPanels["UID02132A", "column"] = "ITEM_NO";
				}
				#endregion
			}
			else if (cDefined_Code == "PICKUP") //by pickup
			{
				#region Pickup Code
				// Splits the event options at '|' into pairs and at '=' inside each pair, with
				// Base64 decoding. This is the layout PK_DATA produces from an ITEM_NO and
				// VEN_CODE pair.
				objParent = new Spliter(_UID02132AV.ZZEventOpts);
				objParent.Separator = '|';
				objParent.Separatorb = '=';
				objParent.DecodeBase64 = true;
				objParent.Split();
				//
				// Collection parent definition
				//
				objEntity.ITEM_NO = objParent["ITEM_NO"];
				objEntity.VEN_CODE = objParent["VEN_CODE"];
				#endregion
			}
			else if (cDefined_Code == "ACTIVETAB") //by Active Tab
			{
				#region Retrieve on Active Tab
				//
				// Collection child definition
				//
				_UID02132AV.ZZLookup=_UID02132AV.ZZPanels["UID02132A", "lookup"];
				_UID02132AV.ZZWebOption=_UID02132AV.ZZPanels["UID02132A", "column"];
				_UID02132AV.ZZEventStage = _UID02132AV.ZZPanels["UID02132A", "stage"];
				oWebWxfPanel.VIEW_STATUS = _UID02132AV.ZZPanels.getVContexts("UID02132A", "view_status");
				//
				objEntity.ITEM_NO = _UID02132AV.ZZPanels["UID02132A", "XITEM_NO"];
				objEntity.VEN_CODE = _UID02132AV.ZZPanels["UID02132A", "XVEN_CODE"];
				#endregion
			}
			//
			ZZTrace.Debug(ZFILE_NAME, "...123456...DATA_STATUS_CODE1 ");
			// For LOOKUP the arguments also carry LOOKUP_DATA and LOOKUP_COLUMN_NAME. Other codes
			// send only UDEF_CODE plus whatever Data an earlier call left.
			UID02132AE _UID02132AE = _UID02132AM.Retrieves(_XEventArgs, objEntity);
			ZZTrace.Debug(ZFILE_NAME, "...123456...DATA_STATUS_CODE2 " + _UID02132AE.DATA_STATUS_CODE);
			// Writes each returned exception's Name, Logistic and Refx to the debug trace.
			foreach (LogisticException objEach in _UID02132AE.Exceptions)
			{
				ZZTrace.Debug(ZFILE_NAME, "...123456...Exceptions " + objEach.Name + " - " + objEach.Logistic + " - " + objEach.Refx);
			}
			ZZTrace.Debug(ZFILE_NAME, "...123456...Count " + _UID02132AE.Exceptions.Count);
			ZZTrace.Debug(ZFILE_NAME, _UID02132AE.ITEM_NO);
			ZZTrace.Debug(ZFILE_NAME, _UID02132AE.VEN_CODE);
			//
			if (cDefined_Code == "LOOKUP") //by lookup
			{
				#region Set Entity
				//
				// Checks if data retrieved is CONFIRMED data
				//
				if (_UID02132AE.DATA_STATUS_CODE == "Verified")
				{
					// The entity starts as "Unproven", so a result the model does not mark
					// "Verified" leaves the previously shown entity, status and stage in place.
					_UID02132AV.Entity = _UID02132AE;
					_UID02132AV.ZZVIEW_STATUS_CODE = _UID02132AV.ZZEventStatus;
					_UID02132AV.ZZVIEW_STAGEU_CODE = _UID02132AV.ZZEventStage;
				}
				#endregion
			}
			else //by Retrieve
			{
				#region Set Entity
				//
				// Checks if data retrieved is CONFIRMED data
				//
				if (_UID02132AE.DATA_STATUS_CODE == "Verified")
				{
					_UID02132AV.Entity = _UID02132AE;
					_UID02132AV.ZZVIEW_STATUS_CODE = _UID02132AV.ZZEventStatus;
					_UID02132AV.ZZVIEW_STAGEU_CODE = _UID02132AV.ZZEventStage;
				}
				#endregion
			}
			//
			// Passes on the exceptions of the retrieval
			//
			_UID02132AV.Exceptions = _UID02132AE.Exceptions;
		}

		public override void OnDefault()
		{
			// Asks the model to default the current entity's fields and keeps the result only if
			// no exception was raised.
			UID02132AE _UID02132AE = _UID02132AM.Default(_UID02132AV.Entity);
			//
			// Checks if no exception occurs
			//
			if (_UID02132AE.Exceptions.Count == 0)
			{
				// Commit comes before the view is updated, so the view takes the new entity only
				// after the write succeeds. On failure nothing is committed, and Process closes
				// the context.
				Trans.Commit();
				_UID02132AV.Entity = _UID02132AE;
				_UID02132AV.ZZVIEW_STATUS_CODE = _UID02132AV.ZZEventStatus;
				_UID02132AV.ZZVIEW_STAGEU_CODE = _UID02132AV.ZZEventStage;
			}
			_UID02132AV.Exceptions = _UID02132AE.Exceptions;
		}

		public override void OnUpdate()
		{
			// Same commit-then-copy pattern as OnDefault, with traces of status and exceptions for
			// debugging.
			UID02132AE _UID02132AE = _UID02132AM.Update(_UID02132AV.Entity);
			ZZTrace.Debug(ZFILE_NAME, "...123456...DATA_STATUS_CODE2 " + _UID02132AE.DATA_STATUS_CODE);
			foreach (LogisticException objEach in _UID02132AE.Exceptions)
			{
				ZZTrace.Debug(ZFILE_NAME, "...123456...Exceptions " + objEach.Name + " - " + objEach.Logistic + " - " + objEach.Refx);
			}
			ZZTrace.Debug(ZFILE_NAME, "...123456...Count " + _UID02132AE.Exceptions.Count);
			//
			// Checks if no exception occurs
			//
			if (_UID02132AE.Exceptions.Count == 0)
			{
				Trans.Commit();
				_UID02132AV.Entity = _UID02132AE;
				_UID02132AV.ZZVIEW_STATUS_CODE = _UID02132AV.ZZEventStatus;
				_UID02132AV.ZZVIEW_STAGEU_CODE = _UID02132AV.ZZEventStage;
			}
			_UID02132AV.Exceptions = _UID02132AE.Exceptions;
		}

		public override void OnAddNew()
		{
			// Adds the view's entity as a new record and keeps the model's copy only when the
			// exception list comes back empty.
			UID02132AE _UID02132AE = _UID02132AM.AddNew(_UID02132AV.Entity);
			ZZTrace.Debug(ZFILE_NAME, "...123456...DATA_STATUS_CODE2 " + _UID02132AE.DATA_STATUS_CODE);
			foreach (LogisticException objEach in _UID02132AE.Exceptions)
			{
				ZZTrace.Debug(ZFILE_NAME, "...123456...Exceptions " + objEach.Name + " - " + objEach.Logistic + " - " + objEach.Refx);
			}
			ZZTrace.Debug(ZFILE_NAME, "...123456...Count " + _UID02132AE.Exceptions.Count);
			//
			// Checks if no exception occurs
			//
			if (_UID02132AE.Exceptions.Count == 0)
			{
				Trans.Commit();
				_UID02132AV.Entity = _UID02132AE;
				_UID02132AV.ZZVIEW_STATUS_CODE = _UID02132AV.ZZEventStatus;
				_UID02132AV.ZZVIEW_STAGEU_CODE = _UID02132AV.ZZEventStage;
			}
			_UID02132AV.Exceptions = _UID02132AE.Exceptions;
		}

		public override void OnDelete()
		{
			// Deletes the record identified by the current entity's keys.
			UID02132AE _UID02132AE = _UID02132AM.Delete(_UID02132AV.Entity);
			//
			// Checks if no exception occurs
			//
			if (_UID02132AE.Exceptions.Count == 0)
			{
				Trans.Commit();
				//
				// We'll navigate to next data after deleting
				//
				OnRetrieve("NEXT");
				_UID02132AV.ZZVIEW_STATUS_CODE = _UID02132AV.ZZEventStatus;
				_UID02132AV.ZZVIEW_STAGEU_CODE = _UID02132AV.ZZEventStage;
			}
			// Overwrites any exceptions set by the NEXT retrieve with those of the delete itself.
			_UID02132AV.Exceptions = _UID02132AE.Exceptions;
		}

		/// <summary>
		/// Passes the action code, the defined code, the current view status and the sender
		/// "UID02132A" to the model. Nothing is committed here; Process closes the context
		/// afterwards.
		/// </summary>
		public override void OnUserDef(string cAction_Code, string cDefined_Code)
		{
			//
			// Checks if it's newUDEF_CODE or navigate command or range command
			//
			_XEventArgs.UDEF_CODE = cDefined_Code;
			_XEventArgs.Events = cAction_Code;
			_XEventArgs.STATUS_CODE = _UID02132AV.ZZVIEW_STATUS_CODE;
			_XEventArgs.Sender = "UID02132A";
			UID02132AE _UID02132AE = _UID02132AM.UserDefine(_XEventArgs, _UID02132AV.Entity);
			//
			// Checks if no exception occurs
			//
			if (_UID02132AE.Exceptions.Count == 0)
			{
				_UID02132AV.Entity = _UID02132AE;
				_UID02132AV.ZZVIEW_STATUS_CODE = _UID02132AV.ZZEventStatus;
				_UID02132AV.ZZVIEW_STAGEU_CODE = _UID02132AV.ZZEventStage;
				ZZTrace.Debug(ZFILE_NAME, cAction_Code + "," + cDefined_Code);
			}
			_UID02132AV.Exceptions = _UID02132AE.Exceptions;
		}
		//
		// Fundamental Subroutine
		//
		public override void Process()
		{
			try
			{
				//
				// This is DbName database, please do not delete/modify this line of code.
				//
				Trans = new StreamContext(DbName);
				Trans.Writeable = true;
				_UID02132AM.Trans = Trans;
				_UID02132AM.ZZLiveBlock = _UID02132AV.ZZLiveBlock;
				_UID02132AM.Initialize();
				//
				// Process CRUD (Add,Change,Revert,Delete,Default,Navigate)
				//
				base.Process();
				//
				ZZTrace.Debug(ZFILE_NAME, "Process");
			}
			catch (LogisticException objLogisticException)
			{
				// Business exceptions are added to the view so the user sees them; other
				// exceptions are shown as SystemError as well.
				_UID02132AV.Exceptions.Add(objLogisticException);
				ZZTrace.Error(ZFILE_NAME, objLogisticException);
				//
				// This code for Rollback
				//
				try
				{
					// The rollback has its own try, so a rollback failure is logged without hiding
					// the business exception already recorded.
					Trans.RollBack();
				}
				catch (Exception objException)
				{
					ZZTrace.Error(ZFILE_NAME, objException);
				}
			}
			catch (Exception objException)
			{
				// Any other failure is wrapped as a LogisticException with sender "UID02132A",
				// name "SystemError" and the original message, so the view reports it the same
				// way.
				_UID02132AV.Exceptions.Add(new LogisticException("UID02132A", "SystemError", objException.Message));
				ZZTrace.Error(ZFILE_NAME, objException);
				//
				// This code for Rollback
				//
				try
				{
					Trans.RollBack();
				}
				catch (Exception)
				{
				}
			}
			finally
			{
				// Runs on success and on both failure paths, so the context is released after
				// every request.
				Trans.Close();
				ZZTrace.Debug(ZFILE_NAME, "Finally");
			}
		}

		public override void OnInit(HttpContext objHttpContext)
		{
			// The view must initialise first, because DbName, event arguments, status and logon id
			// are all read from it. setValue runs last.
			_UID02132AV.OnInit(objHttpContext);
			DbName = _UID02132AV.DbName;
			DbName = _UID02132AV.DbName;
			ZZEventArgs = _UID02132AV.ZZEventArgs;
			ZZVIEW_STATUS_CODE = _UID02132AV.ZZVIEW_STATUS_CODE;
			_UID02132AM.ZZLOGON_ID = _UID02132AV.ZZLOGON_ID;
			_UID02132AV.setValue();
		}

		public override void Render(HtmlTextWriter objTextWriter)
		{
			// Values are read back into the view before it writes its HTML.
			_UID02132AV.getValue();
			_UID02132AV.Render(objTextWriter);
		}
	}

	/// <summary>
	/// Record passed between view and model. AttributeMapping ties each key field to an AVLMTBM
	/// column.
	/// </summary>
	public class UID02132AE : EntityObject 
	{
		//
		// Master Definition
		//
		private string _ITEM_NO = "";
		/// <summary>
		/// Name fields map to table "VARIABLE" rather than AVLMTBM.
		/// </summary>
		private string _ITEM_NAME01 = "";
		private string _ITEM_NAME02 = "";
		private string _VEN_CODE = "";
		private string _VEN_NAME01 = "";
		/// <summary>
		/// Has no initializer, so an unset date holds DateTime.MinValue.
		/// </summary>
		private DateTime _CERT_DATE;
		private string _CERT_NO = "";
		private string _STATUS_CODE = "";
		/// <summary>
		/// Starts empty. The handlers treat Count == 0 as success.
		/// </summary>
		public List<LogisticException> Exceptions = new List<LogisticException>();

		[AttributeMapping(TableName = "AVLMTBM", ColumnName = "ITEM_NO")]
		public string ITEM_NO
		{
			get { return _ITEM_NO; }
			set { _ITEM_NO=value; }
		}

		[AttributeMapping(TableName = "VARIABLE", ColumnName = "ITEM_NAME01")]
		public string ITEM_NAME01
		{
			get { return _ITEM_NAME01; }
			set { _ITEM_NAME01=value; }
		}

		[AttributeMapping(TableName = "VARIABLE", ColumnName = "ITEM_NAME02")]
		public string ITEM_NAME02
		{
			get { return _ITEM_NAME02; }
			set { _ITEM_NAME02=value; }
		}

		[AttributeMapping(TableName = "AVLMTBM", ColumnName = "VEN_CODE")]
		public string VEN_CODE
		{
			get { return _VEN_CODE; }
			set { _VEN_CODE=value; }
		}

		[AttributeMapping(TableName = "VARIABLE", ColumnName = "VEN_NAME01")]
		public string VEN_NAME01
		{
			get { return _VEN_NAME01; }
			set { _VEN_NAME01=value; }
		}

		[AttributeMapping(TableName = "AVLMTBM", ColumnName = "CERT_DATE")]
		public DateTime CERT_DATE
		{
			get { return _CERT_DATE; }
			set { _CERT_DATE=value; }
		}

		[AttributeMapping(TableName = "AVLMTBM", ColumnName = "CERT_NO")]
		public string CERT_NO
		{
			get { return _CERT_NO; }
			set { _CERT_NO=value; }
		}

		[AttributeMapping(TableName = "AVLMTBM", ColumnName = "STATUS_CODE")]
		public string STATUS_CODE
		{
			get { return _STATUS_CODE; }
			set { _STATUS_CODE=value; }
		}
		private string _DATA_ATVT_CODE = "";
		public string DATA_ATVT_CODE
		{
			get { return _DATA_ATVT_CODE; }
			set { _DATA_ATVT_CODE = value; }
		}
		/// <summary>
		/// Starts "Unproven". OnRetrieve accepts a result only when the model sets "Verified".
		/// </summary>
		private string _DATA_STATUS_CODE = "Unproven";
		public string DATA_STATUS_CODE
		{
			get { return _DATA_STATUS_CODE; }
			set { _DATA_STATUS_CODE = value; }
		}
		private string _ATVT_CODE = "";
		public string ATVT_CODE
		{
			get { return _ATVT_CODE; }
			set { _ATVT_CODE = value; }
		}
		private string _P_DATA = "";
		public string P_DATA
		{
			get { return _P_DATA; }
			set { _P_DATA = value; }
		}
		private Wxf _Wxf = new Wxf();
		public Wxf Wxf
		{
			get { return _Wxf; }
			set { _Wxf = value; }
		}
		/// <summary>
		/// Encodes each key pair separately and joins them with '|'. For ITEM_NO "A1" and VEN_CODE
		/// "V9" it gives Base64("ITEM_NO=A1") + "|" + Base64("VEN_CODE=V9"), the shape the PICKUP
		/// branch splits.
		/// </summary>
		public string PK_DATA
		{
			get { return Ixlelin.Framework.Util.ZZGeneral.Base64Encoder("ITEM_NO=" + ITEM_NO) + "|" + Ixlelin.Framework.Util.ZZGeneral.Base64Encoder("VEN_CODE=" + VEN_CODE); }
		}
		//
		// Ixlelin Standard USecurity Definition
		//
		private string _USECURITY_CODE1 = "";
		public string USECURITY_CODE1
		{
			get { return _USECURITY_CODE1; }
			set { _USECURITY_CODE1 = value; }
		}
		private string _USECURITY_CODE2 = "";
		public string USECURITY_CODE2
		{
			get { return _USECURITY_CODE2; }
			set { _USECURITY_CODE2 = value; }
		}
		private string _USECURITY_CODE3 = "";
		public string USECURITY_CODE3
		{
			get { return _USECURITY_CODE3; }
			set { _USECURITY_CODE3 = value; }
		}
		private string _USECURITY_CODE4 = "";
		public string USECURITY_CODE4
		{
			get { return _USECURITY_CODE4; }
			set { _USECURITY_CODE4 = value; }
		}
		private string _USECURITY_CODE5 = "";
		public string USECURITY_CODE5
		{
			get { return _USECURITY_CODE5; }
			set { _USECURITY_CODE5 = value; }
		}
		private string _USECURITY_CODE6 = "";
		public string USECURITY_CODE6
		{
			get { return _USECURITY_CODE6; }
			set { _USECURITY_CODE6 = value; }
		}
		private int _USECURITY_RIGHT = 50;
		public int USECURITY_RIGHT
		{
			get { return _USECURITY_RIGHT; }
			set { _USECURITY_RIGHT = value; }
		}
		//
		// Ixlelin Standard Auto/Custom Definition
		//
		private string _UZADD_DATE = "";
		/// <summary>
		/// Audit dates are held as strings, not DateTime.
		/// </summary>
		public string UZADD_DATE
		{
			get { return _UZADD_DATE; }
			set { _UZADD_DATE = value; }
		}
		private string _UZADD_USER = "";
		public string UZADD_USER
		{
			get { return _UZADD_USER; }
			set { _UZADD_USER = value; }
		}
		private string _UZCHG_DATE = "";
		public string UZCHG_DATE
		{
			get { return _UZCHG_DATE; }
			set { _UZCHG_DATE = value; }
		}
		private string _UZCHG_USER = "";
		public string UZCHG_USER
		{
			get { return _UZCHG_USER; }
			set { _UZCHG_USER = value; }
		}
	}
}
