using System;
using System.Collections.Generic;
using Dot.StreamObject;
using Mono.Data.Sqlite;

namespace Ixlelin.Framework
{
	/// <summary>
	/// Named string values; a missing name reads as "".
	/// </summary>
	public class VContexts
	{
		private Dictionary<string, string> _Values = new Dictionary<string, string>();

		public string this[string cName]
		{
			get { return getValue(cName); }
			set { _Values[cName] = value ?? ""; }
		}

		public int Count
		{
			get { return _Values.Count; }
		}

		internal IEnumerable<string> Names
		{
			get { return _Values.Keys; }
		}

		public string getValue(string cName)
		{
			string cValue;
			return _Values.TryGetValue(cName, out cValue) ? cValue : "";
		}

		public int getInteger(string cName)
		{
			int iValue;
			return int.TryParse(getValue(cName), out iValue) ? iValue : 0;
		}

		/// <summary>
		/// YES, Y, 1 and true (any case) are true.
		/// </summary>
		public bool getBoolean(string cName)
		{
			string cValue = getValue(cName).Trim().ToUpperInvariant();
			return cValue == "YES" || cValue == "Y" || cValue == "1" || cValue == "TRUE";
		}

		/// <summary>
		/// The rows of a statement, each as VContexts by column name; values bind as @p0, @p1...
		/// </summary>
		internal static List<VContexts> Load(StreamContext objTrans, string cSql, params object[] objValues)
		{
			List<VContexts> objRows = new List<VContexts>();
			SqliteCommand objCommand = objTrans.Command(cSql, new List<object>(objValues));
			try
			{
				using (SqliteDataReader objReader = objCommand.ExecuteReader())
				{
					while (objReader.Read())
					{
						VContexts objRow = new VContexts();
						for (int iIndex = 0; iIndex < objReader.FieldCount; iIndex++)
						{
							objRow[objReader.GetName(iIndex)] = Convert.ToString(objReader.GetValue(iIndex));
						}
						objRows.Add(objRow);
					}
				}
			}
			finally
			{
				objTrans.Done(objCommand);
			}
			return objRows;
		}

		/// <summary>
		/// The first row of a statement, or empty VContexts.
		/// </summary>
		internal static VContexts First(StreamContext objTrans, string cSql, params object[] objValues)
		{
			List<VContexts> objRows = Load(objTrans, cSql, objValues);
			return objRows.Count == 0 ? new VContexts() : objRows[0];
		}
	}
}
