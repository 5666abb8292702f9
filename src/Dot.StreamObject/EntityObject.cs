using System;
using System.Collections.Generic;
using System.Reflection;

namespace Dot.StreamObject
{
	/// <summary>
	/// Base of every mapped record; Verified is true once the record is loaded from or saved to
	/// the database.
	/// </summary>
	public class EntityObject
	{
		private bool _Verified = false;
		public bool Verified
		{
			get { return _Verified; }
			set { _Verified = value; }
		}
	}

	/// <summary>
	/// Maps a property to a table column; also used as a plain object for the columns of a query.
	/// </summary>
	[AttributeUsage(AttributeTargets.Property)]
	public class AttributeMapping : Attribute
	{
		private string _TableName = "";
		private string _ColumnName = "";
		private string _Name = "";
		public string TableName
		{
			get { return _TableName; }
			set { _TableName = value; }
		}
		public string ColumnName
		{
			get { return _ColumnName; }
			set { _ColumnName = value; }
		}
		public string Name
		{
			get { return _Name; }
			set { _Name = value; }
		}

		/// <summary>
		/// The mapped properties of a type that belong to its table (the table of the first one).
		/// </summary>
		internal static List<PropertyInfo> Properties(Type objType, out string cTableName)
		{
			List<PropertyInfo> objProperties = new List<PropertyInfo>();
			cTableName = "";
			foreach (PropertyInfo objProperty in objType.GetProperties())
			{
				AttributeMapping objMapping = Of(objProperty);
				if (objMapping == null)
				{
					continue;
				}
				if (cTableName == "")
				{
					cTableName = objMapping.TableName;
				}
				if (objMapping.TableName == cTableName)
				{
					objProperties.Add(objProperty);
				}
			}
			return objProperties;
		}

		/// <summary>
		/// Whether a name stands for this column, with or without its table prefix.
		/// </summary>
		internal bool Names(string cName)
		{
			cName = cName.Trim();
			return cName != "" && (string.Equals(_TableName + "." + _ColumnName, cName, StringComparison.OrdinalIgnoreCase) || string.Equals(_ColumnName, cName, StringComparison.OrdinalIgnoreCase));
		}

		internal static AttributeMapping Of(PropertyInfo objProperty)
		{
			return (AttributeMapping)Attribute.GetCustomAttribute(objProperty, typeof(AttributeMapping));
		}
	}
}
