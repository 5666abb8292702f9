using System;
using System.Collections.Generic;
using Dot.StreamObject;

namespace Ixlelin.Framework
{
	/// <summary>
	/// A business error: the field or page it concerns, the error code and a reference value.
	/// </summary>
	public class LogisticException : Exception
	{
		private string _Name = "";
		private string _Logistic = "";
		private string _Refx = "";

		public LogisticException(string cName, string cLogistic, string cRefx) : base(cName + " " + cLogistic + " " + cRefx)
		{
			_Name = cName;
			_Logistic = cLogistic;
			_Refx = cRefx;
		}

		public string Name
		{
			get { return _Name; }
			set { _Name = value; }
		}
		public string Logistic
		{
			get { return _Logistic; }
			set { _Logistic = value; }
		}
		public string Refx
		{
			get { return _Refx; }
			set { _Refx = value; }
		}
	}

	/// <summary>
	/// The arguments of an event that the controller hands to the model.
	/// </summary>
	public class XEventArgs
	{
		private string _UDEF_CODE = "";
		private int _Top = 0;
		private VContexts _Data = new VContexts();
		private string _Events = "";
		private string _STATUS_CODE = "";
		private string _Sender = "";

		public string UDEF_CODE
		{
			get { return _UDEF_CODE; }
			set { _UDEF_CODE = value; }
		}
		public int Top
		{
			get { return _Top; }
			set { _Top = value; }
		}
		public VContexts Data
		{
			get { return _Data; }
			set { _Data = value; }
		}
		public string Events
		{
			get { return _Events; }
			set { _Events = value; }
		}
		public string STATUS_CODE
		{
			get { return _STATUS_CODE; }
			set { _STATUS_CODE = value; }
		}
		public string Sender
		{
			get { return _Sender; }
			set { _Sender = value; }
		}
	}

	/// <summary>
	/// The signed-in sessions of ZZLIVEBLOCK, one instance per process.
	/// </summary>
	public class XLiveManagement
	{
		private static XLiveManagement _Instance = new XLiveManagement();
		private string _DbName = "";

		private XLiveManagement()
		{
		}

		public static XLiveManagement getInstance()
		{
			return _Instance;
		}

		public string DbName
		{
			get { return _DbName; }
			set { _DbName = value; }
		}

		/// <summary>
		/// LIVE_BLOCK, LOGON_ID and LOGON_LANG of a live block; empty when unknown.
		/// </summary>
		public VContexts this[string cLiveBlock]
		{
			get { return VContexts.First(new StreamContext(_DbName), "SELECT LIVE_BLOCK, LOGON_ID, LOGON_LANG FROM ZZLIVEBLOCK WHERE LIVE_BLOCK = @p0", cLiveBlock); }
		}
	}

	/// <summary>
	/// A result grid: declared columns, then rows of values, each with its key text PK_DATA.
	/// </summary>
	public class Wxf
	{
		private List<AttributeMapping> _Columns = new List<AttributeMapping>();
		private List<VContexts> _Rows = new List<VContexts>();
		private VContexts _Row;
		private string _PK_DATA = "";

		public List<AttributeMapping> Columns
		{
			get { return _Columns; }
		}
		public List<VContexts> Rows
		{
			get { return _Rows; }
		}

		public void XDeclareStart()
		{
			_Columns = new List<AttributeMapping>();
			_Rows = new List<VContexts>();
		}

		public void XDeclare(AttributeMapping objAttributeMapping)
		{
			_Columns.Add(objAttributeMapping);
		}

		public void XDeclareFinal()
		{
		}

		public void AddNew()
		{
			_Row = new VContexts();
			_PK_DATA = "";
		}

		public object this[string cName]
		{
			get { return _Row[cName]; }
			set { _Row[cName] = Convert.ToString(value); }
		}

		public string PK_DATA
		{
			get { return _PK_DATA; }
			set { _PK_DATA = value; }
		}

		/// <summary>
		/// Adds the new row, its key text under PK_DATA.
		/// </summary>
		public void Update()
		{
			_Row["PK_DATA"] = _PK_DATA;
			_Rows.Add(_Row);
		}
	}
}
