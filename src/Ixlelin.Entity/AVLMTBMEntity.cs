/*
 * Maps one row of the AVLMTBM table onto a record that StreamContext can load, insert, update and
 * delete through its AttributeMapping attributes. Every mapped property names AVLMTBM, so
 * AttributeMapping.Properties keeps all sixteen of them as the record's column list.
 * StreamContext.Fill reads values back by property type: the DateTime properties are parsed with
 * the invariant culture, the one int property goes through Convert.ToInt32, and every other
 * property is read as text.
 */
using System;
using Dot.StreamObject;

namespace Ixlelin.Entity
{
	/// <summary>
	/// A row of AVLMTBM: an item's approved vendor with its certificate, audit stamps and data security.
	/// </summary>
	public class AVLMTBMEntity : EntityObject
	{
		/// <summary>
		/// Each constant equals its column name, so it can go straight to CriteriaRetrieve.OrderBy
		/// or a Condition method as the SQL column text; Condition.Expression also accepts it with
		/// an AVLMTBM. prefix.
		/// </summary>
		public class Field
		{
			public const string ITEM_NO = "ITEM_NO";
			public const string VEN_CODE = "VEN_CODE";
			public const string CERT_DATE = "CERT_DATE";
			public const string CERT_NO = "CERT_NO";
			public const string STATUS_CODE = "STATUS_CODE";
			public const string ZADD_DATE = "ZADD_DATE";
			public const string ZADD_USER = "ZADD_USER";
			public const string ZCHG_DATE = "ZCHG_DATE";
			public const string ZCHG_USER = "ZCHG_USER";
			public const string ZSECURITY_CODE1 = "ZSECURITY_CODE1";
			public const string ZSECURITY_CODE2 = "ZSECURITY_CODE2";
			public const string ZSECURITY_CODE3 = "ZSECURITY_CODE3";
			public const string ZSECURITY_CODE4 = "ZSECURITY_CODE4";
			public const string ZSECURITY_CODE5 = "ZSECURITY_CODE5";
			public const string ZSECURITY_CODE6 = "ZSECURITY_CODE6";
			public const string ZSECURITY_RIGHT = "ZSECURITY_RIGHT";
		}
		/// <summary>
		/// String fields start as "" rather than null, so a new record inserted by SaveChanges
		/// writes empty text, not NULL, for anything left unset.
		/// </summary>
		private string _ITEM_NO = "";
		private string _VEN_CODE = "";
		/// <summary>
		/// Date fields start at DateTime.MinValue, which ToDb writes as NULL; a NULL or unparseable
		/// date read back also becomes DateTime.MinValue, so an unset date survives a save and
		/// reload unchanged.
		/// </summary>
		private DateTime _CERT_DATE;
		private string _CERT_NO = "";
		private string _STATUS_CODE = "";
		private DateTime _ZADD_DATE;
		private string _ZADD_USER = "";
		private DateTime _ZCHG_DATE;
		private string _ZCHG_USER = "";
		private string _ZSECURITY_CODE1 = "";
		private string _ZSECURITY_CODE2 = "";
		private string _ZSECURITY_CODE3 = "";
		private string _ZSECURITY_CODE4 = "";
		private string _ZSECURITY_CODE5 = "";
		private string _ZSECURITY_CODE6 = "";
		/// <summary>
		/// Starts at 0, and a NULL read from the column also becomes 0 through Convert.ToInt32.
		/// </summary>
		private int _ZSECURITY_RIGHT = 0;

		[AttributeMapping(TableName = "AVLMTBM", ColumnName = "ITEM_NO")]
		public string ITEM_NO
		{
			get { return _ITEM_NO; }
			set { _ITEM_NO = value; }
		}

		[AttributeMapping(TableName = "AVLMTBM", ColumnName = "VEN_CODE")]
		public string VEN_CODE
		{
			get { return _VEN_CODE; }
			set { _VEN_CODE = value; }
		}

		[AttributeMapping(TableName = "AVLMTBM", ColumnName = "CERT_DATE")]
		public DateTime CERT_DATE
		{
			get { return _CERT_DATE; }
			set { _CERT_DATE = value; }
		}

		[AttributeMapping(TableName = "AVLMTBM", ColumnName = "CERT_NO")]
		public string CERT_NO
		{
			get { return _CERT_NO; }
			set { _CERT_NO = value; }
		}

		[AttributeMapping(TableName = "AVLMTBM", ColumnName = "STATUS_CODE")]
		public string STATUS_CODE
		{
			get { return _STATUS_CODE; }
			set { _STATUS_CODE = value; }
		}

		[AttributeMapping(TableName = "AVLMTBM", ColumnName = "ZADD_DATE")]
		public DateTime ZADD_DATE
		{
			get { return _ZADD_DATE; }
			set { _ZADD_DATE = value; }
		}

		[AttributeMapping(TableName = "AVLMTBM", ColumnName = "ZADD_USER")]
		public string ZADD_USER
		{
			get { return _ZADD_USER; }
			set { _ZADD_USER = value; }
		}

		[AttributeMapping(TableName = "AVLMTBM", ColumnName = "ZCHG_DATE")]
		public DateTime ZCHG_DATE
		{
			get { return _ZCHG_DATE; }
			set { _ZCHG_DATE = value; }
		}

		[AttributeMapping(TableName = "AVLMTBM", ColumnName = "ZCHG_USER")]
		public string ZCHG_USER
		{
			get { return _ZCHG_USER; }
			set { _ZCHG_USER = value; }
		}

		[AttributeMapping(TableName = "AVLMTBM", ColumnName = "ZSECURITY_CODE1")]
		public string ZSECURITY_CODE1
		{
			get { return _ZSECURITY_CODE1; }
			set { _ZSECURITY_CODE1 = value; }
		}

		[AttributeMapping(TableName = "AVLMTBM", ColumnName = "ZSECURITY_CODE2")]
		public string ZSECURITY_CODE2
		{
			get { return _ZSECURITY_CODE2; }
			set { _ZSECURITY_CODE2 = value; }
		}

		[AttributeMapping(TableName = "AVLMTBM", ColumnName = "ZSECURITY_CODE3")]
		public string ZSECURITY_CODE3
		{
			get { return _ZSECURITY_CODE3; }
			set { _ZSECURITY_CODE3 = value; }
		}

		[AttributeMapping(TableName = "AVLMTBM", ColumnName = "ZSECURITY_CODE4")]
		public string ZSECURITY_CODE4
		{
			get { return _ZSECURITY_CODE4; }
			set { _ZSECURITY_CODE4 = value; }
		}

		[AttributeMapping(TableName = "AVLMTBM", ColumnName = "ZSECURITY_CODE5")]
		public string ZSECURITY_CODE5
		{
			get { return _ZSECURITY_CODE5; }
			set { _ZSECURITY_CODE5 = value; }
		}

		[AttributeMapping(TableName = "AVLMTBM", ColumnName = "ZSECURITY_CODE6")]
		public string ZSECURITY_CODE6
		{
			get { return _ZSECURITY_CODE6; }
			set { _ZSECURITY_CODE6 = value; }
		}

		/// <summary>
		/// The only int property; every other non-date property is read back as text.
		/// </summary>
		[AttributeMapping(TableName = "AVLMTBM", ColumnName = "ZSECURITY_RIGHT")]
		public int ZSECURITY_RIGHT
		{
			get { return _ZSECURITY_RIGHT; }
			set { _ZSECURITY_RIGHT = value; }
		}
	}
}
