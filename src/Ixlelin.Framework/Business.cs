using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Dot.StreamObject;
using Ixlelin.Framework.Util;

namespace Ixlelin.Framework.Business
{
	/// <summary>
	/// Base of the business classes: the transaction, live block and signed-in user.
	/// </summary>
	public class BLogic
	{
		private StreamContext _Trans;
		private string _ZZLiveBlock = "";
		private string _ZZLOGON_ID = "";

		public StreamContext Trans
		{
			get { return _Trans; }
			set { _Trans = value; }
		}
		public string ZZLiveBlock
		{
			get { return _ZZLiveBlock; }
			set { _ZZLiveBlock = value; }
		}
		public string ZZLOGON_ID
		{
			get { return _ZZLOGON_ID; }
			set { _ZZLOGON_ID = value; }
		}
	}

	/// <summary>
	/// Page rights: a row of ZZDOCSAUTH per page, user and right.
	/// </summary>
	public class ZZDocsPermission : BLogic
	{
		public bool AccessRight(string cUID_CODE, string cLOGON_ID, string cRIGHT_CODE)
		{
			return VContexts.Load(Trans, "SELECT RIGHT_CODE FROM ZZDOCSAUTH WHERE UID_CODE = @p0 AND LOGON_ID = @p1 AND RIGHT_CODE = @p2", cUID_CODE, cLOGON_ID, cRIGHT_CODE).Count > 0;
		}
	}

	/// <summary>
	/// Data rights: the user's row of ZZDATAAUTH for TABLE_NAME limits the rows by their security
	/// codes (and, to change them, by their right); without a row there is no limit.
	/// </summary>
	public class ZZDataPermission : BLogic
	{
		private string _TABLE_NAME = "";
		private VContexts _ACCESS_AUTH = new VContexts();

		public string TABLE_NAME
		{
			get { return _TABLE_NAME; }
			set { _TABLE_NAME = value; }
		}
		public VContexts ACCESS_AUTH
		{
			get { return _ACCESS_AUTH; }
			set { _ACCESS_AUTH = value; }
		}

		public void DataAccessRight()
		{
			_ACCESS_AUTH = UserRow();
		}

		public void AccessCondition(Condition objCondition)
		{
			Limit(objCondition, false);
		}

		public void UpdateCondition(Condition objCondition)
		{
			Limit(objCondition, true);
		}

		public void DeleteCondition(Condition objCondition)
		{
			Limit(objCondition, true);
		}

		private VContexts UserRow()
		{
			return VContexts.First(Trans, "SELECT * FROM ZZDATAAUTH WHERE LOGON_ID = @p0 AND TABLE_NAME = @p1", ZZLOGON_ID, _TABLE_NAME);
		}

		private void Limit(Condition objCondition, bool lRight)
		{
			VContexts objRow = UserRow();
			if (objRow.Count == 0)
			{
				return;
			}
			for (int iIndex = 1; iIndex <= 6; iIndex++)
			{
				string cCode = objRow.getValue("SECURITY_CODE" + iIndex);
				if (cCode != "")
				{
					objCondition.Equals("ZSECURITY_CODE" + iIndex, cCode);
				}
			}
			if (lRight)
			{
				objCondition.Compare("ZSECURITY_RIGHT", "<=", objRow.getInteger("SECURITY_RIGHT"));
			}
		}
	}

	/// <summary>
	/// Switches of ZZSETTING; a setting without a row takes the given default.
	/// </summary>
	public class ZZSetting : BLogic
	{
		public bool getBoolean(string cSETTING_CODE, string cDefault)
		{
			VContexts objRow = VContexts.First(Trans, "SELECT SETTING_VALUE FROM ZZSETTING WHERE SETTING_CODE = @p0", cSETTING_CODE);
			string cValue = objRow.Count == 0 ? cDefault : objRow.getValue("SETTING_VALUE");
			return cValue.Trim().ToUpperInvariant() == "YES";
		}
	}

	/// <summary>
	/// Field defaults of a page from ZZDEFAULT: a blank value takes the default, if any.
	/// </summary>
	public class ZZDefault : BLogic
	{
		private string _UID_CODE = "";

		public string UID_CODE
		{
			get { return _UID_CODE; }
			set { _UID_CODE = value; }
		}

		public string getDefault(string cCOLUMN_NAME, string cValue)
		{
			if (!Util.Util.IsNullOrEmpty(cValue))
			{
				return cValue;
			}
			VContexts objRow = VContexts.First(Trans, "SELECT DEFAULT_VALUE FROM ZZDEFAULT WHERE UID_CODE = @p0 AND COLUMN_NAME = @p1", _UID_CODE, cCOLUMN_NAME);
			return objRow.Count == 0 ? cValue : objRow.getValue("DEFAULT_VALUE");
		}

		public DateTime getDefault(string cCOLUMN_NAME, DateTime dValue)
		{
			string cDefault = dValue == DateTime.MinValue ? getDefault(cCOLUMN_NAME, "") : "";
			return cDefault == "" ? dValue : new XConvert().ToDateTime(cDefault);
		}
	}

	/// <summary>
	/// Column facts: PK_COLUMN_BIT tells whether the column is in its table's primary key.
	/// </summary>
	public class ZZCOLUMN : BLogic
	{
		private bool _PK_COLUMN_BIT = false;

		public bool PK_COLUMN_BIT
		{
			get { return _PK_COLUMN_BIT; }
			set { _PK_COLUMN_BIT = value; }
		}

		public void getDefault(string cTableName, string cColumnName)
		{
			_PK_COLUMN_BIT = Trans.KeyColumns(cTableName).Contains(cColumnName);
		}
	}

	public class ZZHDKeyLib : BLogic
	{
	}

	/// <summary>
	/// A stored query of ZZUSQL, made ready in oZZQLite; Restrict is its row limit (0 none).
	/// </summary>
	public class ZZSQLStatement : BLogic
	{
		private string _UID_CODE = "";
		private int _Restrict = 0;
		private ZZQLite _oZZQLite;

		public string UID_CODE
		{
			get { return _UID_CODE; }
			set { _UID_CODE = value; }
		}
		public int Restrict
		{
			get { return _Restrict; }
			set { _Restrict = value; }
		}
		public ZZQLite oZZQLite
		{
			get { return _oZZQLite; }
			set { _oZZQLite = value; }
		}

		public void Process(string cUSQL_CODE)
		{
			VContexts objRow = VContexts.First(Trans, "SELECT SQL_TEXT FROM ZZUSQL WHERE USQL_CODE = @p0", cUSQL_CODE);
			_oZZQLite = new ZZQLite(objRow.getValue("SQL_TEXT"), Trans, _Restrict);
		}
	}

	/// <summary>
	/// A SELECT with its TABLE.COLUMN items as AttributeMappings; AddXWhereClause adds LIKE filters
	/// (AND-ed), whose values Make leaves on the context for QueryRows.
	/// </summary>
	public class ZZQLite
	{
		private string _SQLText;
		private StreamContext _Trans;
		private int _Restrict;
		private string _SQLStatement = "";
		private List<AttributeMapping> _AttributeMappings = new List<AttributeMapping>();
		private List<string> _Clauses = new List<string>();
		private List<object> _Values = new List<object>();

		internal ZZQLite(string cSQLText, StreamContext objTrans, int iRestrict)
		{
			_SQLText = cSQLText;
			_Trans = objTrans;
			_Restrict = iRestrict;
			Match objMatch = Regex.Match(cSQLText, @"^\s*SELECT\s+(.*?)\s+FROM\s", RegexOptions.IgnoreCase | RegexOptions.Singleline);
			foreach (string cItem in objMatch.Groups[1].Value.Split(','))
			{
				string[] cParts = cItem.Trim().Split('.');
				if (cParts.Length == 2)
				{
					AttributeMapping objMapping = new AttributeMapping();
					objMapping.TableName = cParts[0];
					objMapping.ColumnName = cParts[1];
					objMapping.Name = cParts[1];
					_AttributeMappings.Add(objMapping);
				}
			}
		}

		public List<AttributeMapping> AttributeMappings
		{
			get { return _AttributeMappings; }
		}

		public string SQLStatement
		{
			get { return _SQLStatement; }
		}

		/// <summary>
		/// column LIKE '%data%' for a column of the query (TABLE.COLUMN or COLUMN); with
		/// ZZLOOKUP_ANY_COLUMN the column is a ';' list whose terms are OR-ed. Blank adds nothing.
		/// </summary>
		public void AddXWhereClause(string cMode, string cColumn, string cData)
		{
			if (Util.Util.IsNullOrEmpty(cColumn) || Util.Util.IsNullOrEmpty(cData))
			{
				return;
			}
			List<string> objTerms = new List<string>();
			foreach (string cEach in cMode == "ZZLOOKUP_ANY_COLUMN" ? cColumn.Split(';') : new string[] { cColumn })
			{
				AttributeMapping objMapping = _AttributeMappings.Find(objEach => objEach.Names(cEach));
				if (objMapping != null)
				{
					_Values.Add("%" + cData + "%");
					objTerms.Add(objMapping.TableName + "." + objMapping.ColumnName + " LIKE @p" + (_Values.Count - 1));
				}
			}
			if (objTerms.Count > 0)
			{
				_Clauses.Add("(" + string.Join(" OR ", objTerms) + ")");
			}
		}

		public void Make()
		{
			string cHead = _SQLText.Trim();
			string cTail = "";
			int iOrder = cHead.IndexOf(" ORDER BY ", StringComparison.OrdinalIgnoreCase);
			if (iOrder >= 0)
			{
				cTail = cHead.Substring(iOrder);
				cHead = cHead.Substring(0, iOrder);
			}
			if (_Clauses.Count > 0)
			{
				cHead += (cHead.IndexOf(" WHERE ", StringComparison.OrdinalIgnoreCase) >= 0 ? " AND " : " WHERE ") + string.Join(" AND ", _Clauses);
			}
			_SQLStatement = cHead + cTail + (_Restrict > 0 ? " LIMIT " + _Restrict : "");
			_Trans.Parameters = _Values;
		}
	}
}
