using System;
using Mono.Data.Sqlite;

namespace Dot.StreamObject
{
	/// <summary>
	/// Reads the rows of a statement one at a time, binding the parameters that ZZQLite left on
	/// the context; Top is the most rows to read (0 reads all).
	/// </summary>
	public class QueryRows
	{
		private StreamContext _Trans;
		private string _CommandText = "";
		private int _Top = 0;
		private int _Count = 0;
		private bool _EOF = true;
		private object[] _Row = new object[0];
		private SqliteCommand _Command;
		private SqliteDataReader _Reader;

		public QueryRows(StreamContext objTrans)
		{
			_Trans = objTrans;
		}

		public string CommandText
		{
			get { return _CommandText; }
			set { _CommandText = value; }
		}

		public int Top
		{
			get { return _Top; }
			set { _Top = value; }
		}

		public bool EOF
		{
			get { return _EOF; }
		}

		/// <summary>
		/// A value of the current row; NULL reads as "".
		/// </summary>
		public object this[int iIndex]
		{
			get { return _Row[iIndex] == DBNull.Value ? "" : _Row[iIndex]; }
		}

		public void Open()
		{
			_Count = 0;
			_Command = _Trans.Command(_CommandText, _Trans.Parameters);
			_Reader = _Command.ExecuteReader();
			MoveNext();
		}

		public void MoveNext()
		{
			_EOF = (_Top > 0 && _Count >= _Top) || !_Reader.Read();
			if (!_EOF)
			{
				_Row = new object[_Reader.FieldCount];
				_Reader.GetValues(_Row);
				_Count++;
			}
		}

		public void Close()
		{
			_Reader.Close();
			_Trans.Done(_Command);
			_EOF = true;
		}
	}
}
