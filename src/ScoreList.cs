/*
 * Keeps an ordered collection of ScoreItem entries with a date and version, parsed from and
 * serialized to a ScoreList XML document. The score, total, percent and veto properties walk the
 * whole list on every read and keep no cached sums. Items enter only through MarkupIn, which
 * appends to whatever the list already holds.
 */
using System;
using System.Collections;
using System.Xml;

using Library;

namespace DataNetUtil
{
	public class ScoreList
	{
		public ScoreList()
		{	date = new System.DateTime(0);
			version = string.Empty;
			list = new System.Collections.ArrayList();
		}
		//
		public ScoreList(string t)
		{	date = new System.DateTime(0);
			version = string.Empty;
			list = new System.Collections.ArrayList();
			this.MarkupIn(t);
		}


		//
		public System.DateTime date;
		public string version;

		//
		public System.Collections.ArrayList list;
		//
		public int score
		{	get
			{	int n = 0;
				for (int i=0, k=list.Count; i<k; i++)
				{	ScoreItem o = (ScoreItem)list[i];
					n += o.score;
				}
				return n;
			}
		}
		//
		public int total
		{	get
			{	int n = 0;
				for (int i=0, k=list.Count; i<k; i++)
				{	ScoreItem o = (ScoreItem)list[i];
					n += o.total;
				}
				return n;
			}
		}
		//
		public decimal percent
		{	get
			{	decimal p = 0;
				int s = 0;
				int t = 0;
				for (int i=0, k=list.Count; i<k; i++)
				{	ScoreItem o = (ScoreItem)list[i];
					s += o.score;
					t += o.total;
				}
				// Summed scores over summed totals, e.g. 3/5 and 4/5 give 700/10 = 70; an empty
				// list or a zero total gives 0.
				if (t > 0)
				{	p = (decimal)s * 100 / (decimal)t;
				}
				return p;
			}
		}
		//
		public bool veto
		{	get
			{	bool q = false;
				for (int i=0, k=list.Count; i<k; i++)
				{	ScoreItem o = (ScoreItem)list[i];
					// True if any single item is vetoed.
					q |= o.veto;
				}
				return q;
			}
		}
				//
		public int Count
		{	get
			{	return list.Count;
			}
		}
		//
		public ScoreItem this[int i]
		{	get
			{	return (ScoreItem)list[i];
			}
		}


		//
		public void Clear()
		{	list.Clear();
		}


		//
		public void MarkupIn(string t)
		{
			// An empty string is ignored, and any exception while parsing is swallowed, keeping
			// any items appended before the failure.
			if (t.Length > 0)
			{	try
				{	//
					System.Xml.XmlDocument d = new System.Xml.XmlDocument();
					d.LoadXml(t);
					this.MarkupIn(d);
				}
				catch
				{
				}
			}
		}
		//
		public void MarkupIn(System.Xml.XmlDocument d)
		{
			System.Xml.XmlElement e_root = d.DocumentElement;
			if (e_root != null)
			{	if (string.Compare(e_root.Name,"ScoreList",true) == 0)
				{	if (e_root.HasAttribute("Date") == true)
					{	date = Library.MyConvert.ToDateTime(e_root.GetAttribute("Date"));
					}
					if (e_root.HasAttribute("Version") == true)
					{	version = e_root.GetAttribute("Version");
					}

					//
					for (int i=0; i<e_root.ChildNodes.Count; i++)
					{	if (e_root.ChildNodes[i].NodeType == System.Xml.XmlNodeType.Element)
						{	if (string.Compare(e_root.ChildNodes[i].Name,"ScoreItem",true) == 0)
							{	System.Xml.XmlElement e = (XmlElement)e_root.ChildNodes[i];
								ScoreItem o = new ScoreItem();
								o.MarkupIn(e);

								//
								list.Add(o);
							}
						}
					}
				}
			}
		}
		//
		public string MarkupOut()
		{
			System.Xml.XmlDocument d = new System.Xml.XmlDocument();
			System.Xml.XmlElement e_root = d.CreateElement("ScoreList");
			// Date and version are written only when set, matching the HasAttribute checks in
			// MarkupIn.
			if (date.Ticks > 0)
			{	e_root.SetAttribute("Date",Library.MyConvert.ToString(date));
			}
			if (version.Length > 0)
			{	e_root.SetAttribute("Version",version);
			}
			for (int i=0, k=list.Count; i<k; i++)
			{	ScoreItem o = (ScoreItem)list[i];
				o.MarkupOut(e_root);
			}
			d.AppendChild(e_root);

			//
			return d.OuterXml;
		}
	}
}
