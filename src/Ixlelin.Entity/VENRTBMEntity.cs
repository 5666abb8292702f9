/*
 * Maps one row of the VENRTBM table, a vendor code and one name column, both read and written as
 * text through StreamContext; Field holds the two column names as constants.
 */
using System;
using Dot.StreamObject;

namespace Ixlelin.Entity
{
	/// <summary>
	/// A row of VENRTBM, the vendor master.
	/// </summary>
	public class VENRTBMEntity : EntityObject
	{
		public class Field
		{
			public const string VEN_CODE = "VEN_CODE";
			public const string VEN_NAME01 = "VEN_NAME01";
		}
		private string _VEN_CODE = "";
		private string _VEN_NAME01 = "";

		[AttributeMapping(TableName = "VENRTBM", ColumnName = "VEN_CODE")]
		public string VEN_CODE
		{
			get { return _VEN_CODE; }
			set { _VEN_CODE = value; }
		}

		[AttributeMapping(TableName = "VENRTBM", ColumnName = "VEN_NAME01")]
		public string VEN_NAME01
		{
			get { return _VEN_NAME01; }
			set { _VEN_NAME01 = value; }
		}
	}
}
