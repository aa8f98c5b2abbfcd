// Stand-in for the maker's general library (Library), written for this project from what its callers
// need: conversions, the Packet of named values, table records and text templates.
using System;
using System.Collections;
using System.Data;
using System.Globalization;
using System.Text.RegularExpressions;
using System.Xml;

namespace Library
{
	/// <summary>
	/// Culture-invariant conversions to and from the text of markup attributes.
	/// </summary>
	public class MyConvert
	{
		public static int ToInt32(string s)
		{	return System.Int32.Parse(s,CultureInfo.InvariantCulture);
		}
		public static bool ToBoolean(string s)
		{	return System.Boolean.Parse(s);
		}
		public static System.DateTime ToDateTime(string s)
		{	return System.DateTime.Parse(s,CultureInfo.InvariantCulture,DateTimeStyles.RoundtripKind);
		}
		public static string ToString(int n)
		{	return n.ToString(CultureInfo.InvariantCulture);
		}
		public static string ToString(bool q)
		{	return q.ToString();
		}
		public static string ToString(System.DateTime d)
		{	return d.ToString("o",CultureInfo.InvariantCulture);
		}
	}

	//
	public class TextForm
	{
		/// <summary>
		/// Dollars with thousands separators, e.g. "$250,000" for (250000, 0).
		/// </summary>
		public static string SetDollar(decimal amount, int decimals)
		{	return "$" + amount.ToString("N" + decimals.ToString(),CultureInfo.InvariantCulture);
		}
	}

	/// <summary>
	/// A named bag of values. A missing name reads as empty, 0 or a date of 0 ticks.
	/// </summary>
	public class Packet
	{
		private System.Collections.Hashtable Values = new System.Collections.Hashtable();

		//
		public object this[string name]
		{	get
			{	return Values[name];
			}
			set
			{	Values[name] = value;
			}
		}
		//
		public string GetString(string name)
		{	return System.Convert.ToString(Values[name],CultureInfo.InvariantCulture);
		}
		public System.DateTime GetDateTime(string name)
		{	return System.Convert.ToDateTime(Values[name],CultureInfo.InvariantCulture);
		}
		public decimal GetDecimal(string name)
		{	return System.Convert.ToDecimal(Values[name],CultureInfo.InvariantCulture);
		}
		public long GetInt64(string name)
		{	return System.Convert.ToInt64(Values[name],CultureInfo.InvariantCulture);
		}
		//
		/// <summary>
		/// Reads &lt;root&gt;&lt;Name&gt;value&lt;/Name&gt;...&lt;/root&gt;; empty text or another root changes nothing.
		/// </summary>
		public void MarkupIn(string text, string root)
		{	if (text == null || text.Length == 0)
			{	return;
			}
			System.Xml.XmlDocument d = new System.Xml.XmlDocument();
			d.LoadXml(text);
			if (d.DocumentElement.Name == root)
			{	foreach (System.Xml.XmlNode e in d.DocumentElement.ChildNodes)
				{	if (e.NodeType == System.Xml.XmlNodeType.Element)
					{	Values[e.Name] = e.InnerText;
					}
				}
			}
		}
		//
		public void Import(Packet p)
		{	foreach (System.Collections.DictionaryEntry v in p.Values)
			{	Values[v.Key] = v.Value;
			}
		}
	}

	/// <summary>
	/// One record of a table.
	/// </summary>
	public class TableBasic
	{
		public System.Data.DataRow Row;

		//
		public TableBasic(System.Data.DataRow row)
		{	Row = row;
		}
	}

	/// <summary>
	/// A text with $Tokens. A line that holds a token never substituted is left out of Text.
	/// </summary>
	public class Template
	{
		private string Layout;
		private System.Collections.Hashtable Tokens = new System.Collections.Hashtable();

		//
		public Template(string text)
		{	Layout = text;
		}
		//
		public void SubToken(string token, string value)
		{	Tokens[token] = value;
		}
		// A flag token stands for nothing: it only keeps its lines in the text.
		public void SubToken(string token)
		{	Tokens[token] = string.Empty;
		}
		//
		public string Text
		{	get
			{	System.Collections.ArrayList kept = new System.Collections.ArrayList();
				Regex r = new Regex(@"\$[A-Za-z][A-Za-z0-9]*");
				foreach (string line in Layout.Split('\n'))
				{	bool q = true;
					foreach (Match m in r.Matches(line))
					{	q &= Tokens.ContainsKey(m.Value);
					}
					if (q)
					{	kept.Add(r.Replace(line,delegate(Match m) { return (string)Tokens[m.Value]; }));
					}
				}
				return string.Join("\n",(string[])kept.ToArray(typeof(string)));
			}
		}
	}
}
