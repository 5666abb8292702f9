using System;
using System.Collections.Generic;
using System.Reflection;

namespace Dot.StreamObject
{
	/// <summary>
	/// A SELECT over the table of a mapped type: its root condition, ordering and row limit.
	/// </summary>
	public class CriteriaRetrieve
	{
		private Type _EntityType;
		private string _TableName;
		private List<PropertyInfo> _Properties;
		private int _Top = 0;
		private Condition _Condition;
		private List<string> _OrderBy = new List<string>();
		private List<object> _Values = new List<object>();

		public CriteriaRetrieve(Type objType)
		{
			_EntityType = objType;
			_Properties = AttributeMapping.Properties(objType, out _TableName);
		}

		/// <summary>
		/// Most rows to read; 0 reads all.
		/// </summary>
		public int Top
		{
			get { return _Top; }
			set { _Top = value; }
		}

		public Condition NewCondition()
		{
			_Condition = new Condition(this);
			return _Condition;
		}

		public void OrderBy(string cColumn, bool lAscending)
		{
			_OrderBy.Add(cColumn + (lAscending ? " ASC" : " DESC"));
		}

		internal Type EntityType
		{
			get { return _EntityType; }
		}

		internal List<PropertyInfo> Properties
		{
			get { return _Properties; }
		}

		internal List<object> Values
		{
			get { return _Values; }
		}

		/// <summary>
		/// The mapped column named with or without its table prefix, or "" when unknown.
		/// </summary>
		internal string Column(string cColumn)
		{
			foreach (PropertyInfo objProperty in _Properties)
			{
				AttributeMapping objMapping = AttributeMapping.Of(objProperty);
				if (objMapping.Names(cColumn))
				{
					return objMapping.ColumnName;
				}
			}
			return "";
		}

		/// <summary>
		/// Adds a value to the statement's parameters and gives its name.
		/// </summary>
		internal string Parameter(object objValue)
		{
			_Values.Add(objValue);
			return "@p" + (_Values.Count - 1);
		}

		internal string ToSql()
		{
			List<string> objColumns = new List<string>();
			foreach (PropertyInfo objProperty in _Properties)
			{
				objColumns.Add(AttributeMapping.Of(objProperty).ColumnName);
			}
			string cSql = "SELECT " + string.Join(", ", objColumns) + " FROM " + _TableName;
			string cWhere = _Condition == null ? "" : _Condition.ToSql();
			if (cWhere != "")
			{
				cSql += " WHERE " + cWhere;
			}
			if (_OrderBy.Count > 0)
			{
				cSql += " ORDER BY " + string.Join(", ", _OrderBy);
			}
			if (_Top > 0)
			{
				cSql += " LIMIT " + _Top;
			}
			return cSql;
		}
	}

	/// <summary>
	/// Terms of a WHERE clause: the terms are AND-ed; the non-empty children are OR-ed together and
	/// that group is AND-ed to the terms.
	/// </summary>
	public class Condition
	{
		private CriteriaRetrieve _Criteria;
		private List<string> _Terms = new List<string>();
		private List<Condition> _Children = new List<Condition>();

		internal Condition(CriteriaRetrieve objCriteria)
		{
			_Criteria = objCriteria;
		}

		public void Equals(string cColumn, string cValue)
		{
			Compare(cColumn, "=", cValue);
		}

		public void GreaterThan(string cColumn, string cValue)
		{
			Compare(cColumn, ">", cValue);
		}

		public void LessThan(string cColumn, string cValue)
		{
			Compare(cColumn, "<", cValue);
		}

		/// <summary>
		/// column LIKE '%text%'; an empty or unknown column adds nothing.
		/// </summary>
		public void Expression(string cColumn, string cText)
		{
			string cName = _Criteria.Column(cColumn);
			if (cName != "")
			{
				Compare(cName, "LIKE", "%" + cText + "%");
			}
		}

		public Condition NewCondition()
		{
			Condition objChild = new Condition(_Criteria);
			_Children.Add(objChild);
			return objChild;
		}

		internal void Compare(string cColumn, string cOperator, object objValue)
		{
			_Terms.Add(cColumn + " " + cOperator + " " + _Criteria.Parameter(objValue));
		}

		internal string ToSql()
		{
			List<string> objParts = new List<string>(_Terms);
			List<string> objChildren = new List<string>();
			foreach (Condition objChild in _Children)
			{
				string cChild = objChild.ToSql();
				if (cChild != "")
				{
					objChildren.Add("(" + cChild + ")");
				}
			}
			if (objChildren.Count > 0)
			{
				objParts.Add("(" + string.Join(" OR ", objChildren) + ")");
			}
			return string.Join(" AND ", objParts);
		}
	}
}
