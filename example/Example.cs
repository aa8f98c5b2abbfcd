using System;
using System.IO;
using System.Windows.Forms;

namespace DataNetUtil
{
	/// <summary>
	/// Example.exe FILE [animate]: reads a ScoreList from FILE and shows it in the score dialog.
	/// </summary>
	public class Example
	{
		[System.STAThread]
		public static void Main(string[] args)
		{	ScoreList list = new ScoreList(File.ReadAllText(args[0]));
			bool animate = (args.Length > 1 && args[1] == "animate");
			FormScore form = new FormScore(1.0f,list,animate);
			form.ShowDialog();
			form.Dispose();
		}
	}
}
