using System;
using System.Collections.Generic;
using System.Configuration;
using System.Globalization;
using System.Reflection;
using Mono.Data.Sqlite;

namespace Dot.StreamObject
{
	/// <summary>
	/// The database of a connection string. A writeable context keeps one connection and
	/// transaction until Commit (which begins the next), RollBack or Close; otherwise each call
	/// opens and closes its own connection. Values always go as parameters.
	/// </summary>
	public class StreamContext
	{
		private static Dictionary<string, List<string>> _KeyColumns = new Dictionary<string, List<string>>();
		private string _DbName = "";
		private bool _Writeable = false;
		private SqliteConnection _Connection;
		private SqliteTransaction _Transaction;
		private List<object> _Parameters = new List<object>();

		public StreamContext(string cDbName)
		{
			_DbName = cDbName;
		}

		public bool Writeable
		{
			get { return _Writeable; }
			set { _Writeable = value; }
		}

		/// <summary>
		/// The values of the last statement that ZZQLite made, bound by QueryRows as @p0, @p1...
		/// </summary>
		internal List<object> Parameters
		{
			get { return _Parameters; }
			set { _Parameters = value; }
		}

		public void Commit()
		{
			if (_Transaction != null)
			{
				_Transaction.Commit();
				_Transaction = _Connection.BeginTransaction();
			}
		}

		public void RollBack()
		{
			if (_Transaction != null)
			{
				_Transaction.Rollback();
				_Transaction = _Connection.BeginTransaction();
			}
		}

		/// <summary>
		/// Ends the connection; what was not committed is rolled back.
		/// </summary>
		public void Close()
		{
			if (_Transaction != null)
			{
				_Transaction.Dispose();
				_Transaction = null;
			}
			if (_Connection != null)
			{
				_Connection.Close();
				_Connection = null;
			}
		}

		/// <summary>
		/// Loads the row with the entity's primary key into it; Verified tells whether it was found.
		/// </summary>
		public void RetrieveEntity(EntityObject objEntity)
		{
			string cTableName;
			List<PropertyInfo> objProperties = AttributeMapping.Properties(objEntity.GetType(), out cTableName);
			List<object> objValues = new List<object>();
			string cSql = "SELECT " + Columns(objProperties, "") + " FROM " + cTableName + " WHERE " + KeyWhere(objEntity, objProperties, cTableName, objValues);
			SqliteCommand objCommand = Command(cSql, objValues);
			try
			{
				using (SqliteDataReader objReader = objCommand.ExecuteReader())
				{
					objEntity.Verified = objReader.Read();
					if (objEntity.Verified)
					{
						Fill(objEntity, objProperties, objReader);
					}
				}
			}
			finally
			{
				Done(objCommand);
			}
		}

		/// <summary>
		/// The first entity that meets the criteria, or null.
		/// </summary>
		public EntityObject RetrieveEntity(CriteriaRetrieve objCriteria)
		{
			List<EntityObject> objEntitys = RetrieveEntitys(objCriteria);
			return objEntitys.Count == 0 ? null : objEntitys[0];
		}

		public List<T> RetrieveEntitys<T>(CriteriaRetrieve objCriteria) where T : EntityObject
		{
			return RetrieveEntitys(objCriteria).ConvertAll(objEach => (T)objEach);
		}

		public List<EntityObject> RetrieveEntitys(CriteriaRetrieve objCriteria)
		{
			List<EntityObject> objEntitys = new List<EntityObject>();
			SqliteCommand objCommand = Command(objCriteria.ToSql(), objCriteria.Values);
			try
			{
				using (SqliteDataReader objReader = objCommand.ExecuteReader())
				{
					while (objReader.Read())
					{
						EntityObject objEntity = (EntityObject)Activator.CreateInstance(objCriteria.EntityType);
						Fill(objEntity, objCriteria.Properties, objReader);
						objEntity.Verified = true;
						objEntitys.Add(objEntity);
					}
				}
			}
			finally
			{
				Done(objCommand);
			}
			return objEntitys;
		}

		/// <summary>
		/// Inserts a new entity, or updates a Verified one by its primary key.
		/// </summary>
		public void SaveChanges(EntityObject objEntity)
		{
			string cTableName;
			List<PropertyInfo> objProperties = AttributeMapping.Properties(objEntity.GetType(), out cTableName);
			List<object> objValues = new List<object>();
			List<string> objNames = new List<string>();
			foreach (PropertyInfo objProperty in objProperties)
			{
				objValues.Add(objProperty.GetValue(objEntity, null));
				objNames.Add("@p" + (objValues.Count - 1));
			}
			string cSql;
			if (objEntity.Verified)
			{
				cSql = "UPDATE " + cTableName + " SET " + Columns(objProperties, " = @p") + " WHERE " + KeyWhere(objEntity, objProperties, cTableName, objValues);
			}
			else
			{
				cSql = "INSERT INTO " + cTableName + " (" + Columns(objProperties, "") + ") VALUES (" + string.Join(", ", objNames) + ")";
			}
			Execute(cSql, objValues);
			objEntity.Verified = true;
		}

		public void DeleteEntity(EntityObject objEntity)
		{
			string cTableName;
			List<PropertyInfo> objProperties = AttributeMapping.Properties(objEntity.GetType(), out cTableName);
			List<object> objValues = new List<object>();
			Execute("DELETE FROM " + cTableName + " WHERE " + KeyWhere(objEntity, objProperties, cTableName, objValues), objValues);
			objEntity.Verified = false;
		}

		/// <summary>
		/// The primary key columns of a table, in key order (PRAGMA table_info).
		/// </summary>
		internal List<string> KeyColumns(string cTableName)
		{
			string cKey = _DbName + "|" + cTableName;
			lock (_KeyColumns)
			{
				if (!_KeyColumns.ContainsKey(cKey))
				{
					SortedList<long, string> objKeys = new SortedList<long, string>();
					SqliteCommand objCommand = Command("PRAGMA table_info(" + cTableName + ")", new List<object>());
					try
					{
						using (SqliteDataReader objReader = objCommand.ExecuteReader())
						{
							while (objReader.Read())
							{
								long iKey = Convert.ToInt64(objReader["pk"]);
								if (iKey > 0)
								{
									objKeys.Add(iKey, Convert.ToString(objReader["name"]));
								}
							}
						}
					}
					finally
					{
						Done(objCommand);
					}
					_KeyColumns[cKey] = new List<string>(objKeys.Values);
				}
				return _KeyColumns[cKey];
			}
		}

		/// <summary>
		/// A command on this context's connection (a new one when not writeable), its values bound
		/// as @p0, @p1...; hand it to Done afterwards.
		/// </summary>
		internal SqliteCommand Command(string cSql, List<object> objValues)
		{
			SqliteConnection objConnection = _Connection;
			if (objConnection == null)
			{
				objConnection = new SqliteConnection(ConfigurationManager.ConnectionStrings[_DbName].ConnectionString);
				objConnection.Open();
				if (_Writeable)
				{
					_Connection = objConnection;
					_Transaction = objConnection.BeginTransaction();
				}
			}
			SqliteCommand objCommand = objConnection.CreateCommand();
			objCommand.CommandText = cSql;
			objCommand.Transaction = _Transaction;
			for (int iIndex = 0; iIndex < objValues.Count; iIndex++)
			{
				objCommand.Parameters.AddWithValue("@p" + iIndex, ToDb(objValues[iIndex]));
			}
			return objCommand;
		}

		internal void Done(SqliteCommand objCommand)
		{
			if (objCommand.Connection != _Connection)
			{
				objCommand.Connection.Close();
			}
			objCommand.Dispose();
		}

		private void Execute(string cSql, List<object> objValues)
		{
			SqliteCommand objCommand = Command(cSql, objValues);
			try
			{
				objCommand.ExecuteNonQuery();
			}
			finally
			{
				Done(objCommand);
			}
		}

		private string KeyWhere(EntityObject objEntity, List<PropertyInfo> objProperties, string cTableName, List<object> objValues)
		{
			List<string> objTerms = new List<string>();
			foreach (string cColumn in KeyColumns(cTableName))
			{
				PropertyInfo objProperty = objProperties.Find(objEach => AttributeMapping.Of(objEach).ColumnName == cColumn);
				objValues.Add(objProperty.GetValue(objEntity, null));
				objTerms.Add(cColumn + " = @p" + (objValues.Count - 1));
			}
			return string.Join(" AND ", objTerms);
		}

		/// <summary>
		/// The column list; with a suffix such as " = @p" each column is followed by it and its
		/// position.
		/// </summary>
		private static string Columns(List<PropertyInfo> objProperties, string cSuffix)
		{
			List<string> objColumns = new List<string>();
			foreach (PropertyInfo objProperty in objProperties)
			{
				objColumns.Add(AttributeMapping.Of(objProperty).ColumnName + (cSuffix == "" ? "" : cSuffix + objColumns.Count));
			}
			return string.Join(", ", objColumns);
		}

		private static void Fill(EntityObject objEntity, List<PropertyInfo> objProperties, SqliteDataReader objReader)
		{
			for (int iIndex = 0; iIndex < objProperties.Count; iIndex++)
			{
				object objValue = objReader.GetValue(iIndex);
				if (objValue == DBNull.Value)
				{
					objValue = null;
				}
				Type objType = objProperties[iIndex].PropertyType;
				if (objType == typeof(DateTime))
				{
					DateTime dValue;
					if (!(objValue is DateTime))
					{
						objValue = DateTime.TryParse(Convert.ToString(objValue), CultureInfo.InvariantCulture, DateTimeStyles.None, out dValue) ? dValue : DateTime.MinValue;
					}
				}
				else if (objType == typeof(int))
				{
					objValue = Convert.ToInt32(objValue);
				}
				else
				{
					objValue = Convert.ToString(objValue, CultureInfo.InvariantCulture);
				}
				objProperties[iIndex].SetValue(objEntity, objValue, null);
			}
		}

		/// <summary>
		/// DateTime.MinValue is the blank date: NULL; other dates as yyyy-MM-dd HH:mm:ss text.
		/// </summary>
		private static object ToDb(object objValue)
		{
			if (objValue is DateTime)
			{
				DateTime dValue = (DateTime)objValue;
				return dValue == DateTime.MinValue ? (object)DBNull.Value : dValue.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
			}
			return objValue ?? DBNull.Value;
		}
	}
}
