/*
 * Holds one scored entry: code, name, score out of total, a veto flag and free-text comments. It
 * is read from and written to a ScoreItem XML element. MarkupIn overwrites only the fields whose
 * attributes or text are present, leaving the rest at their current values, and MarkupOut writes
 * an element that MarkupIn reads back.
 */
using System;
using System.Text;
using System.Xml;

using Library;

namespace DataNetUtil
{
	public class ScoreItem
	{
		public ScoreItem()
		{	code = string.Empty;
			name = string.Empty;
			score = 0;
			total = 0;
			veto = false;
			comments = string.Empty;
		}
		//
		public ScoreItem(string code, string name, int score, int total, bool veto, string comments)
		{	this.code = code;
			this.name = name;
			this.score = score;
			this.total = total;
			this.veto = veto;
			this.comments = comments;
		}


		//
		public string code;
		public string name;
		public int score;
		public int total;
		public bool veto;
		public string comments;


		//
		public void MarkupIn(System.Xml.XmlElement e)
		{	if (e.HasAttribute("Code") == true)
			{	code = e.GetAttribute("Code");
			}
			if (e.HasAttribute("Name") == true)
			{	name = e.GetAttribute("Name");
			}
			if (e.HasAttribute("Score") == true)
			{	score = Library.MyConvert.ToInt32(e.GetAttribute("Score"));
			}
			if (e.HasAttribute("Total") == true)
			{	total = Library.MyConvert.ToInt32(e.GetAttribute("Total"));
			}
			if (e.HasAttribute("Veto") == true)
			{	veto = Library.MyConvert.ToBoolean(e.GetAttribute("Veto"));
			}

			//
			string s = string.Empty;
			// Only the first text child is taken as comments; if there is none, or it is empty,
			// comments keep their current value.
			foreach (System.Xml.XmlNode t in e.ChildNodes)
			{	if (t.NodeType == System.Xml.XmlNodeType.Text)
				{	s = t.Value;
					break;
				}
			}
			if (s.Length > 0)
			{	UTF8Encoding u = new UTF8Encoding();
				// Comments are stored as Base64 of their UTF-8 bytes, so line breaks and markup
				// characters survive inside the element text; text that is not valid Base64 makes
				// FromBase64String throw.
				comments = u.GetString(System.Convert.FromBase64String(s));
			}
		}
		//
		public void MarkupOut(System.Xml.XmlElement e_root)
		{
			System.Xml.XmlDocument doc = e_root.OwnerDocument;

			//
			System.Xml.XmlElement e = doc.CreateElement("ScoreItem");
			// Empty code and name are left out, while Score, Total and Veto are always written,
			// even when zero or false.
			if (code.Length > 0)
			{	e.SetAttribute("Code",code);
			}
			if (name.Length > 0)
			{	e.SetAttribute("Name",name);
			}
			e.SetAttribute("Score",Library.MyConvert.ToString(score));
			e.SetAttribute("Total",Library.MyConvert.ToString(total));
			e.SetAttribute("Veto",Library.MyConvert.ToString(veto));
			if (comments.Length > 0)
			{	string s = System.Convert.ToBase64String(new UTF8Encoding().GetBytes(comments));
				System.Xml.XmlText t = e.OwnerDocument.CreateTextNode(s);
				e.AppendChild(t);
			}

			//
			e_root.AppendChild(e);
		}
	}
}
