using System;
using System.Collections.Generic;
using System.Configuration;
using System.Globalization;
using System.Text;
using System.Web;

namespace Ixlelin.Framework.Util
{
	public class Util
	{
		public static bool IsNullOrEmpty(string cValue)
		{
			return string.IsNullOrEmpty(cValue);
		}
	}

	public class ZZGeneral
	{
		public static string Base64Encoder(string cText)
		{
			return Convert.ToBase64String(Encoding.UTF8.GetBytes(cText));
		}

		/// <summary>
		/// The current request's value of a name (query string, then form), or "".
		/// </summary>
		public static string XRequest(string cName)
		{
			HttpContext objHttpContext = HttpContext.Current;
			return objHttpContext == null ? "" : Request(objHttpContext.Request, cName) ?? "";
		}

		/// <summary>
		/// The database name of the appSettings key DbName.
		/// </summary>
		public static string DbName()
		{
			return ConfigurationManager.AppSettings["DbName"] ?? "";
		}

		/// <summary>
		/// A posted or query-string value, or null when the request has none.
		/// </summary>
		internal static string Request(HttpRequest objRequest, string cName)
		{
			return objRequest.QueryString[cName] ?? objRequest.Form[cName];
		}
	}

	/// <summary>
	/// Logging to standard error; Debug lines only while IXLELIN_DEBUG_LOG is set.
	/// </summary>
	public class ZZTrace
	{
		public static bool IXLELIN_DEBUG_LOG = false;

		public static void Debug(string cFile, string cText)
		{
			if (IXLELIN_DEBUG_LOG)
			{
				Console.Error.WriteLine("DEBUG " + cFile + ": " + cText);
			}
		}

		public static void Error(string cFile, string cText)
		{
			Console.Error.WriteLine("ERROR " + cFile + ": " + cText);
		}

		public static void Error(string cFile, Exception objException)
		{
			Error(cFile, objException.ToString());
		}
	}

	/// <summary>
	/// Text and date conversions; DateTime.MinValue is the blank date both ways.
	/// </summary>
	public class XConvert : Business.BLogic
	{
		public string ToString(string cValue)
		{
			return cValue ?? "";
		}

		public string ToString(DateTime dValue)
		{
			return dValue == DateTime.MinValue ? "" : dValue.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
		}

		public string ToDateTimeString(DateTime dValue)
		{
			return dValue == DateTime.MinValue ? "" : dValue.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
		}

		/// <summary>
		/// Blank or malformed text gives DateTime.MinValue.
		/// </summary>
		public DateTime ToDateTime(string cText)
		{
			DateTime dValue;
			return DateTime.TryParse(cText, CultureInfo.InvariantCulture, DateTimeStyles.None, out dValue) ? dValue : DateTime.MinValue;
		}
	}

	/// <summary>
	/// Splits key text such as UID02132AE.PK_DATA into named values: pairs joined by Separator,
	/// each optionally Base64 encoded and holding name, Separatorb, value.
	/// </summary>
	public class Spliter
	{
		private string _Text = "";
		private char _Separator = '|';
		private char _Separatorb = '=';
		private bool _DecodeBase64 = false;
		private Dictionary<string, string> _Values = new Dictionary<string, string>();

		public Spliter(string cText)
		{
			_Text = cText ?? "";
		}

		public char Separator
		{
			get { return _Separator; }
			set { _Separator = value; }
		}
		public char Separatorb
		{
			get { return _Separatorb; }
			set { _Separatorb = value; }
		}
		public bool DecodeBase64
		{
			get { return _DecodeBase64; }
			set { _DecodeBase64 = value; }
		}

		public string this[string cName]
		{
			get { return _Values.ContainsKey(cName) ? _Values[cName] : ""; }
		}

		public void Split()
		{
			_Values.Clear();
			foreach (string cPart in _Text.Split(_Separator))
			{
				string cPair = cPart;
				if (_DecodeBase64)
				{
					try
					{
						cPair = Encoding.UTF8.GetString(Convert.FromBase64String(cPart));
					}
					catch (FormatException)
					{
						continue;
					}
				}
				int iAt = cPair.IndexOf(_Separatorb);
				if (iAt > 0)
				{
					_Values[cPair.Substring(0, iAt)] = cPair.Substring(iAt + 1);
				}
			}
		}
	}
}
