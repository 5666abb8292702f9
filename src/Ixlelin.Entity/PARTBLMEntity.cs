/*
 * Maps one row of the PARTBLM table, an item number and two name columns, onto a record for
 * StreamContext; all three are text, so Fill reads each column as a string and a NULL comes back
 * as "". Field repeats the column names as constants for criteria and orderings.
 */
using System;
using Dot.StreamObject;

namespace Ixlelin.Entity
{
	/// <summary>
	/// A row of PARTBLM, the item master.
	/// </summary>
	public class PARTBLMEntity : EntityObject
	{
		public class Field
		{
			public const string ITEM_NO = "ITEM_NO";
			public const string ITEM_NAME01 = "ITEM_NAME01";
			public const string ITEM_NAME02 = "ITEM_NAME02";
		}
		private string _ITEM_NO = "";
		private string _ITEM_NAME01 = "";
		private string _ITEM_NAME02 = "";

		[AttributeMapping(TableName = "PARTBLM", ColumnName = "ITEM_NO")]
		public string ITEM_NO
		{
			get { return _ITEM_NO; }
			set { _ITEM_NO = value; }
		}

		[AttributeMapping(TableName = "PARTBLM", ColumnName = "ITEM_NAME01")]
		public string ITEM_NAME01
		{
			get { return _ITEM_NAME01; }
			set { _ITEM_NAME01 = value; }
		}

		[AttributeMapping(TableName = "PARTBLM", ColumnName = "ITEM_NAME02")]
		public string ITEM_NAME02
		{
			get { return _ITEM_NAME02; }
			set { _ITEM_NAME02 = value; }
		}
	}
}
