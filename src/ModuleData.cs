using System;
using System.Collections;
using System.Data;

using Library;

namespace DataNetModule
{
	/// <summary>
	/// The fields of one record, copied out of a TableBasic. A database NULL is kept as null.
	/// </summary>
	public class ModuleData
	{
		private System.Collections.Hashtable Fields = new System.Collections.Hashtable();

		//
		public static ModuleData FromTable(TableBasic t)
		{	ModuleData d = new ModuleData();
			foreach (System.Data.DataColumn c in t.Row.Table.Columns)
			{	object v = t.Row[c];
				d.Fields[c.ColumnName] = (v == System.DBNull.Value)?(null):(v);
			}
			return d;
		}
		//
		public object GetField(string name)
		{	return Fields[name];
		}
	}
}
