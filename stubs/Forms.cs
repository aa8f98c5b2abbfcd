// Stand-in for the maker's general library (Library), written for this project from what its callers
// need: a string table, a per-user settings file, font scaling and the texts for translation.
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml;

namespace Library
{
	/// <summary>
	/// Texts read from &lt;StringTable&gt;&lt;Key Text="..."/&gt;&lt;/StringTable&gt;.
	/// </summary>
	public class StringTable
	{
		internal System.Xml.XmlElement Root;

		//
		public StringTable(string markup)
		{	System.Xml.XmlDocument d = new System.Xml.XmlDocument();
			d.LoadXml(markup);
			Root = d.DocumentElement;
		}
		//
		public string this[string key]
		{	get
			{	System.Xml.XmlElement e = Root[key];
				return (e == null)?(string.Empty):(e.GetAttribute("Text"));
			}
		}
	}

	// A hidden control that carries a form's string table.
	public class CtrlStringTable:System.Windows.Forms.Control
	{
		public StringTable Table;
	}

	/// <summary>
	/// A small per-user settings file of Key=Value lines in the application-data folder.
	/// A missing file is empty.
	/// </summary>
	public class InitFile
	{
		private System.Collections.Hashtable Tokens = new System.Collections.Hashtable();

		//
		private static string PathOf(string name)
		{	return Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData),name);
		}
		//
		public void FileLoad(string name)
		{	Tokens.Clear();
			if (File.Exists(PathOf(name)))
			{	foreach (string line in File.ReadAllLines(PathOf(name)))
				{	int i = line.IndexOf('=');
					if (i > 0)
					{	Tokens[line.Substring(0,i)] = line.Substring(i+1);
					}
				}
			}
		}
		public void FileSave(string name)
		{	System.Collections.ArrayList lines = new System.Collections.ArrayList();
			foreach (System.Collections.DictionaryEntry v in Tokens)
			{	lines.Add(v.Key + "=" + v.Value);
			}
			Directory.CreateDirectory(Path.GetDirectoryName(PathOf(name)));
			File.WriteAllLines(PathOf(name),(string[])lines.ToArray(typeof(string)));
		}
		//
		public bool Exists(string key)
		{	return Tokens.ContainsKey(key);
		}
		public int GetInt32(string key)
		{	return MyConvert.ToInt32((string)Tokens[key]);
		}
		public void TokenSet(string key, int value)
		{	Tokens[key] = MyConvert.ToString(value);
		}
		//
		public void FormSave(Form f)
		{	this.TokenSet("FormX",f.Left);
			this.TokenSet("FormY",f.Top);
			this.TokenSet("FormW",f.Width);
			this.TokenSet("FormH",f.Height);
		}
		public void FormLoad(Form f)
		{	if (this.Exists("FormX") && this.Exists("FormY") && this.Exists("FormW") && this.Exists("FormH"))
			{	f.Bounds = new Rectangle(this.GetInt32("FormX"),this.GetInt32("FormY"),this.GetInt32("FormW"),this.GetInt32("FormH"));
			}
		}
	}

	/// <summary>
	/// Scales a form's designed fonts and layout.
	/// </summary>
	public class Sizer
	{
		private Form TheForm;
		private System.Drawing.Size MinSize;
		private float Current = 1.0f;
		// Each control that sets a font of its own, with that font as designed.
		private System.Collections.Hashtable Fonts = new System.Collections.Hashtable();

		//
		public Sizer(Form f)
		{	TheForm = f;
			MinSize = f.MinimumSize;
			this.Note(f);
		}
		private void Note(Control c)
		{	if (c.Parent == null || c.Font.Equals(c.Parent.Font) == false)
			{	Fonts[c] = c.Font;
			}
			foreach (Control k in c.Controls)
			{	this.Note(k);
			}
		}
		//
		public void Update(float scale)
		{	if (scale == Current)
			{	return;
			}
			foreach (System.Collections.DictionaryEntry v in Fonts)
			{	Font f = (Font)v.Value;
				((Control)v.Key).Font = new Font(f.FontFamily,f.Size*scale,f.Style,f.Unit);
			}
			TheForm.Scale(new SizeF(scale/Current,scale/Current));
			Current = scale;
		}
		public void FormMin(float scale)
		{	TheForm.MinimumSize = new System.Drawing.Size((int)(MinSize.Width*scale),(int)(MinSize.Height*scale));
		}
	}

	//
	public class LangManager
	{
		/// <summary>
		/// Writes into e an element per control, named after it, with its Text when it has one,
		/// its child controls inside it, and for a CtrlStringTable the entries of its table.
		/// </summary>
		public static void PushControl(System.Xml.XmlElement e, Control c)
		{	System.Xml.XmlElement e_c = e.OwnerDocument.CreateElement(c.Name);
			if (c.Text.Length > 0)
			{	e_c.SetAttribute("Text",c.Text);
			}
			foreach (Control k in c.Controls)
			{	LangManager.PushControl(e_c,k);
			}
			CtrlStringTable t = c as CtrlStringTable;
			if (t != null && t.Table != null)
			{	foreach (System.Xml.XmlNode n in t.Table.Root.ChildNodes)
				{	e_c.AppendChild(e.OwnerDocument.ImportNode(n,true));
				}
			}
			e.AppendChild(e_c);
		}
	}
}
