using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Xml;
using Xunit;

using Library;
using DataNetUtil;

namespace DataNetUtil.Tests
{
	// These open the dialog: run them under Xvfb. The settings file goes to a new temporary folder.
	public class FormScoreTests
	{
		string Folder = Path.Combine(Path.GetTempPath(),"FormScoreTests-" + Guid.NewGuid().ToString("N"));
		ScoreList Sample = new ScoreList(File.ReadAllText("Sample.xml"));

		public FormScoreTests()
		{	Environment.SetEnvironmentVariable("XDG_CONFIG_HOME",Folder);
			Assert.Equal(Folder,Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData));
		}

		// Runs start, which shows the dialog, and act on the dialog once it is shown.
		static void Run(System.Threading.ThreadStart start, Action<FormScore> act)
		{	Exception err = null;
			System.Windows.Forms.Timer t = new System.Windows.Forms.Timer();
			t.Interval = 50;
			t.Tick += delegate
			{	FormScore f = (Application.OpenForms.Count > 0)?(Application.OpenForms[0] as FormScore):(null);
				if (f != null && f.Visible)
				{	t.Stop();
					try
					{	act(f);
					}
					catch (Exception x)
					{	err = x;
						f.Close();
					}
				}
			};
			t.Start();
			start();
			t.Dispose();
			if (err != null)
			{	throw err;
			}
		}
		static T Find<T>(Form f, string name) where T:Control
		{	return (T)f.Controls.Find(name,true)[0];
		}
		static void Call(Control c, string method, EventArgs e)
		{	c.GetType().GetMethod(method,BindingFlags.Instance | BindingFlags.NonPublic).Invoke(c,new object[] {e});
			Application.DoEvents();
		}
		static byte[] Pixels(Image i)
		{	Bitmap b = (Bitmap)i;
			BitmapData d = b.LockBits(new Rectangle(Point.Empty,b.Size),ImageLockMode.ReadOnly,PixelFormat.Format32bppArgb);
			byte[] v = new byte[b.Width*b.Height*4];
			Marshal.Copy(d.Scan0,v,0,v.Length);
			b.UnlockBits(d);
			return v;
		}
		static byte[] Meter(FormScore f, decimal percent)
		{	return Pixels(ScoreUtil.MakeMeter(128,percent,f.ForeColor));
		}

		[Fact]
		public void ExampleShowsTheListAndFollowsTheSelection()
		{	bool closed = false;
			Run(delegate { Example.Main(new string[] {"Sample.xml"}); closed = true; },delegate(FormScore f)
			{	Assert.Equal(Sample.date.ToString("g"),Find<TextBox>(f,"TextDate").Text);
				Assert.Equal("2.1",Find<TextBox>(f,"TextVersion").Text);
				CtrlLedger grid = Find<CtrlLedger>(f,"GridList");
				Assert.Equal("Test",grid[2,1]);
				Assert.Equal("Score",grid[3,1]);
				Assert.Equal("Income verified",grid[2,2]);
				Assert.Equal("8 / 10",grid[3,2]);
				Assert.Equal("0 / 10",grid[3,4]);
				Assert.Equal(Meter(f,Sample.percent),Pixels(Find<PictureBox>(f,"PictureMeter").Image));

				// The vetoed third item has a red X in column 1.
				Bitmap b = new Bitmap(grid.Width,grid.Height);
				grid.DrawToBitmap(b,new Rectangle(Point.Empty,grid.Size));
				int top = grid.YAuto(1) + grid.YAuto(2) + grid.YAuto(3);
				int red = 0;
				for (int y=0; y<b.Height; y++)
				{	for (int x=0; x<24; x++)
					{	Color c = b.GetPixel(x,y);
						if (c.R > 150 && c.G < 110 && c.B < 110)
						{	Assert.InRange(y,top,top + grid.YAuto(4));
							red++;
						}
					}
				}
				Assert.True(red > 10);

				//
				TextBox comments = Find<TextBox>(f,"TextComments");
				Assert.Equal(0,grid.SelectedY);
				Assert.Equal(Sample[0].comments,comments.Text);
				Call(grid,"OnKeyDown",new KeyEventArgs(Keys.Down));
				Assert.Equal(Sample[1].comments,comments.Text);
				Call(grid,"OnMouseDown",new MouseEventArgs(MouseButtons.Left,1,40,top + 2,0));
				Assert.Equal(2,grid.SelectedY);
				Assert.Equal(Sample[2].comments,comments.Text);
				Call(grid,"OnKeyDown",new KeyEventArgs(Keys.Up));
				Assert.Equal(1,grid.SelectedY);

				//
				Find<Button>(f,"PushClose").PerformClick();
			});
			Assert.True(closed);
		}

		[Fact]
		public void AnimationAddsARowATickAndHoldsCloseUntilTheLast()
		{	Run(delegate { Example.Main(new string[] {"Sample.xml","animate"}); },delegate(FormScore f)
			{	CtrlLedger grid = Find<CtrlLedger>(f,"GridList");
				Button close = Find<Button>(f,"PushClose");
				int shown = 0;
				int score = 0;
				DateTime end = DateTime.Now.AddSeconds(20);
				while (shown < Sample.Count && DateTime.Now < end)
				{	Application.DoEvents();
					int k = 0;
					while (grid[2,k + 2].Length > 0)
					{	k++;
					}
					if (k != shown)
					{	Assert.Equal(shown + 1,k);
						score += Sample[shown].score;
						shown = k;
						Assert.Equal(Meter(f,(decimal)score*100/Sample.total),Pixels(Find<PictureBox>(f,"PictureMeter").Image));
						Assert.Equal(k == Sample.Count,close.Enabled);
					}
					else
					{	Assert.False(close.Enabled);
					}
				}
				Assert.Equal(Sample.Count,shown);
				close.PerformClick();
			});
		}

		[Fact]
		public void LayoutIsKeptAndFontsScale()
		{	Run(delegate { new FormScore(1.0f,Sample,false).ShowDialog(); },delegate(FormScore f)
			{	Assert.Equal(new Size(400,440),f.MinimumSize);
				Assert.Equal(12f,Find<CtrlLedger>(f,"GridList").Font.Size);
				f.Bounds = new Rectangle(30,40,420,500);
				Find<Splitter>(f,"Splitter").SplitPosition = 180;
				Find<Button>(f,"PushClose").PerformClick();
			});
			Assert.True(File.Exists(Path.Combine(Folder,"FormScore.Init")));

			//
			Run(delegate { new FormScore(1.5f,Sample,false).ShowDialog(); },delegate(FormScore f)
			{	Assert.Equal(new Rectangle(30,40,420,500),f.Bounds);
				Assert.Equal(180,Find<Splitter>(f,"Splitter").SplitPosition);
				Assert.Equal(new Size(600,660),f.MinimumSize);
				Assert.Equal(18f,Find<CtrlLedger>(f,"GridList").Font.Size);
				Assert.True(Find<Button>(f,"PushClose").Font.Size > new Form().Font.Size * 1.4f);
				Find<Button>(f,"PushClose").PerformClick();
			});
		}

		[Fact]
		public void TextsForTranslationIncludeTheStringTable()
		{	XmlDocument d = new XmlDocument();
			d.LoadXml("<Lang/>");
			new FormScore(d.DocumentElement);
			Assert.Equal("Score",((XmlElement)d.SelectSingleNode("/Lang/FormScore")).GetAttribute("Text"));
			Assert.Equal("Close",((XmlElement)d.SelectSingleNode("/Lang/FormScore/PanelLower/PushClose")).GetAttribute("Text"));
			Assert.Equal("Test",((XmlElement)d.SelectSingleNode("/Lang/FormScore/PanelLower/TableMess/GridName")).GetAttribute("Text"));
			Assert.Equal("Score",((XmlElement)d.SelectSingleNode("/Lang/FormScore/PanelLower/TableMess/GridScore")).GetAttribute("Text"));
		}
	}
}
