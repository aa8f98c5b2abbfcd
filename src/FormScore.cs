/*
 * Shows a ScoreList as a grid of items with a percentage meter, the list's date and version, and a
 * comments box that follows the selected row. The three-argument constructor stores the list and
 * settings that FormScore_Load reads. When animation is on, TimerMain reveals one more row per
 * tick and recomputes the meter from the rows shown so far, with Close disabled until the last row
 * appears. Without animation, the full list and its overall percent appear at once. The splitter
 * position and form placement are restored from an init file on load and written back on close.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Resources;
using System.Windows.Forms;
using System.Xml;

using Library;

namespace DataNetUtil
{
	public class FormScore:System.Windows.Forms.Form
	{
		public FormScore
		(
			System.Xml.XmlElement e
		)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			//
			Library.LangManager.PushControl(e,this);
			//
		}

		string InitName;
		public Library.InitFile Init;
		private Library.Sizer TheSizer;
		private float FontScale;
		private ScoreList TheList;
		private bool Animate;
		//
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Panel PanelScore;
		private Library.CtrlLedger GridList;
		private System.Windows.Forms.Splitter Splitter;
		private System.Windows.Forms.Panel PanelLower;
		private System.Windows.Forms.TextBox TextComments;
		private System.Windows.Forms.Button PushClose;
		private System.Windows.Forms.PictureBox PictureMeter;
		private System.Windows.Forms.Label LabelDate;
		private System.Windows.Forms.TextBox TextVersion;
		private System.Windows.Forms.Label LabelVersion;
		private System.Windows.Forms.TextBox TextDate;
		private System.Windows.Forms.Label LabelComments;
		private Library.CtrlStringTable TableMess;
		private System.Windows.Forms.Timer TimerMain;
		//
		public FormScore(float font_scale, ScoreList the_list, bool animate)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			//
			InitName = "FormScore.Init";
			// Load reads this from the file named by InitName, and FormClosing writes it back
			// under the same name.
			Init = new Library.InitFile();

			//
			TheSizer = new Library.Sizer(this);
			FontScale = font_scale;
			TheList = the_list;
			Animate = animate;
		}
		//
		private void FormScore_Load(object sender, System.EventArgs e)
		{
			//
			TheSizer.Update(FontScale);
			TheSizer.FormMin(FontScale);

			Init.FileLoad(InitName);
			Init.FormLoad(this);
			// SplitPos is absent until a first close has saved it; until then the designer's
			// splitter position stays.
			if (Init.Exists("SplitPos"))
			{	Splitter.SplitPosition = Init.GetInt32("SplitPos");
			}

			//
			if (TheList.date.Ticks > 0)
			{	this.ShowText(TextDate,TheList.date.ToString("g"));
			}

			//
			if (TheList.version.Length > 0)
			{	this.ShowText(TextVersion,TheList.version);
			}

			//
			if (Animate && TheList.Count > 0)
			{	int k = 0;
				// The Tag holds how many rows are shown; starting at zero draws only the heading
				// row with the meter at 0%.
				TimerMain.Tag = k;
				this.ShowList(k);
				this.ShowMeter(0);

				//
				PushClose.Enabled = false;
				// Close stays disabled until the tick that shows the last row re-enables it.
				TimerMain.Enabled = true;
			}
			else
			{	this.ShowList(TheList.Count);
				// Without animation, every row and the list's overall percent are shown at once.
				this.ShowMeter(TheList.percent);
			}
		}

		private void FormScore_Shown(object sender, System.EventArgs e)
		{
			GridList.Focus();
		}


		/// <summary>
		/// Settings are saved only when the close is not cancelled.
		/// </summary>
		private void FormScore_FormClosing(object sender,System.Windows.Forms.FormClosingEventArgs e)
		{	if (e.Cancel == false)
			{	Init.TokenSet("SplitPos",Splitter.SplitPosition);
				Init.FormSave(this);
				Init.FileSave(this.InitName);
			}
		}

		private void FormScore_SizeChanged(object sender, System.EventArgs e)
		{
			Splitter.SplitPosition = Splitter.SplitPosition;
		}
		//
		private void GridList_SelectChange()
		{
			int y = GridList.SelectedY;
			// -1 means no row is selected; otherwise y is used directly as the index into TheList.
			if (y != -1)
			{	ScoreItem o = TheList[y];
				this.ShowText(TextComments,o.comments);
			}
		}


		private void TimerMain_Tick(object sender, System.EventArgs e)
		{
			// While the user drags the splitter, the tick returns early, so the animation pauses
			// without advancing the count.
			if (Splitter.Capture == true)
			{	return;
			}

			//
			int k = (int)TimerMain.Tag;
			k++;
			TimerMain.Tag = k;

			//
			this.ShowList(k);

			//
			decimal p = 0;
			int x = 0;
			// Sums the scores of the first k items but divides by the whole list's total, so the
			// meter climbs toward the final percent: items 3/5 and 4/5 at k=1 give 3*100/10 = 30%,
			// not 60%.
			for (int i=0; i<k; i++)
			{	ScoreItem o = TheList[i];
				x += o.score;
			}
			int t = TheList.total;
			// A zero total leaves the meter at 0 and avoids dividing by zero.
			if (t > 0)
			{	p = (decimal)x * 100 / (decimal)t;
			}
			this.ShowMeter(p);

			//
			if (k == TheList.Count)
			{	TimerMain.Enabled = false;
				PushClose.Enabled = true;
			}
		}


		private void ShowText(System.Windows.Forms.TextBox control, string text)
		{
			control.Text = text;
			// Select(0,0) puts the caret at the start with no text selected; Update forces an
			// immediate repaint.
			control.Select(0,0);
			control.Update();
		}
		//
		private void ShowMeter(decimal percent)
		{
			// The old meter bitmap is disposed only after the new one is assigned, so the
			// PictureBox never holds a disposed image.
			Bitmap b_old = (Bitmap)PictureMeter.Image;

			//
			PictureMeter.Image = ScoreUtil.MakeMeter(PictureMeter.Width,percent,this.ForeColor);
			PictureMeter.Update();

			//
			if (b_old != null)
			{	b_old.Dispose();
			}
		}
		//
		private void ShowList(int count)
		{
			// Each call rebuilds the grid from scratch with Reset and redraws the heading plus the
			// first count items, so every animation tick redraws all rows shown so far.
			GridList.Suspend();

			//
			GridList.Reset();
			GridList.CanScrollV = true;
			GridList.CanScrollH = true;
			GridList.HotTracking = false;
			GridList.TipActive = false;
			GridList.Effects = true;
			GridList.AutoSelect = Library.LedgerAutoSelect.Row;


			//			
			GridList.HeadingSize = 1;
			//			
			GridList.FontName = GridList.Font.Name;
			// Headings use 1.25 times the grid font; the designer's 12-point font gives (int)15.0
			// = 15.
			GridList.FontSize = (int)(GridList.Font.Size * 1.25f);
			GridList.FontBold = true;
			GridList.FontItalic = false;
			GridList.FontUnder = false;
			//
			GridList.CellAlignX = 0;
			GridList[2,1] = TableMess.Table["GridName"];
			//
			GridList.CellAlignX = 1;
			GridList[3,1] = TableMess.Table["GridScore"];

			//
			GridList.YSize(1,GridList.YAuto(1));

			//
			if (count > 0)
			{	//
				GridList.FontName = GridList.Font.Name;
				GridList.FontSize = (int)(GridList.Font.Size * 1.0f);
				GridList.FontBold = false;
				GridList.FontItalic = false;
				GridList.FontUnder = false;

				//
				for (int k=0; k<count; k++)
				{	this.ShowItem(k);
				}

				//
				GridList.SelectedY = 0;
			}

			//
			int size = (int)(GridList.Font.Size * 1.0f);
			// Widths follow the font size: with 12, column 1 is 24, column 3 is 96, and column 2
			// is the larger of 240 and the widest name plus 12.
			GridList.XSize(1,size*2);
			GridList.XSize(2,Math.Max(size*20,GridList.XAuto(2)+size));
			GridList.XSize(3,size*8);

			//
			GridList.Resume();
		}
		//
		private void ShowItem(int k)
		{
			ScoreItem o = TheList[k];
			// With HeadingSize 1, item k lands on grid row k + 2, so item 0 is on row 2.
			int y = k + (GridList.HeadingSize+1);

			//
			GridList.CellAlignX = 0;
			if (o.veto == true)
			{	// X
				// The veto mark is a square bitmap as wide and high as the current font size,
				// handed to the grid's column 1.
				int wid = GridList.FontSize;
				int hgt = GridList.FontSize;

				//
				Bitmap b = new Bitmap(wid,hgt);
				GraphicsPath p_icon = AutoShape.Cancel(new Rectangle(0,0,wid,hgt));
				Color c_icon = Color.FromArgb(192,64,64);
				Library.ShapeRender.Highlight(b,p_icon,c_icon);
				p_icon.Dispose();
				GridList.SetImage(1,y,b);
			}
			else
			{	GridList[1,y] = string.Empty;
			}
			GridList[2,y] = o.name;

			//
			GridList.CellAlignX = 1;
			// The score cell reads as item score over item total, e.g. "3 / 5".
			string s = o.score.ToString() + " / " + o.total.ToString();
			GridList[3,y] = s;

			//
			GridList.YSize(y,GridList.YAuto(y));
		}






		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.PanelScore = new System.Windows.Forms.Panel();
			this.TextVersion = new System.Windows.Forms.TextBox();
			this.LabelVersion = new System.Windows.Forms.Label();
			this.TextDate = new System.Windows.Forms.TextBox();
			this.LabelDate = new System.Windows.Forms.Label();
			this.PictureMeter = new System.Windows.Forms.PictureBox();
			this.GridList = new Library.CtrlLedger();
			this.Splitter = new System.Windows.Forms.Splitter();
			this.PanelLower = new System.Windows.Forms.Panel();
			this.LabelComments = new System.Windows.Forms.Label();
			this.TableMess = new Library.CtrlStringTable();
			this.PushClose = new System.Windows.Forms.Button();
			this.TextComments = new System.Windows.Forms.TextBox();
			this.TimerMain = new System.Windows.Forms.Timer(this.components);
			this.PanelScore.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.PictureMeter)).BeginInit();
			this.PanelLower.SuspendLayout();
			this.SuspendLayout();
			// 
			// PanelScore
			// 
			this.PanelScore.Controls.Add(this.TextVersion);
			this.PanelScore.Controls.Add(this.LabelVersion);
			this.PanelScore.Controls.Add(this.TextDate);
			this.PanelScore.Controls.Add(this.LabelDate);
			this.PanelScore.Controls.Add(this.PictureMeter);
			this.PanelScore.Controls.Add(this.GridList);
			this.PanelScore.Dock = System.Windows.Forms.DockStyle.Fill;
			this.PanelScore.Location = new System.Drawing.Point(0, 0);
			this.PanelScore.Name = "PanelScore";
			this.PanelScore.Size = new System.Drawing.Size(392, 288);
			this.PanelScore.TabIndex = 0;
			// 
			// TextVersion
			// 
			this.TextVersion.Location = new System.Drawing.Point(88, 32);
			this.TextVersion.Name = "TextVersion";
			this.TextVersion.ReadOnly = true;
			this.TextVersion.Size = new System.Drawing.Size(80, 20);
			this.TextVersion.TabIndex = 3;
			// 
			// LabelVersion
			// 
			this.LabelVersion.Location = new System.Drawing.Point(8, 36);
			this.LabelVersion.Name = "LabelVersion";
			this.LabelVersion.Size = new System.Drawing.Size(80, 16);
			this.LabelVersion.TabIndex = 2;
			this.LabelVersion.Text = "Version";
			// 
			// TextDate
			// 
			this.TextDate.Location = new System.Drawing.Point(88, 8);
			this.TextDate.Name = "TextDate";
			this.TextDate.ReadOnly = true;
			this.TextDate.Size = new System.Drawing.Size(128, 20);
			this.TextDate.TabIndex = 1;
			// 
			// LabelDate
			// 
			this.LabelDate.Location = new System.Drawing.Point(8, 12);
			this.LabelDate.Name = "LabelDate";
			this.LabelDate.Size = new System.Drawing.Size(80, 16);
			this.LabelDate.TabIndex = 0;
			this.LabelDate.Text = "Date";
			// 
			// PictureMeter
			// 
			this.PictureMeter.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.PictureMeter.Location = new System.Drawing.Point(244, 4);
			this.PictureMeter.Name = "PictureMeter";
			this.PictureMeter.Size = new System.Drawing.Size(128, 96);
			this.PictureMeter.TabIndex = 5;
			this.PictureMeter.TabStop = false;
			// 
			// GridList
			// 
			this.GridList.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.GridList.AutoSelect = Library.LedgerAutoSelect.None;
			this.GridList.CanScrollH = true;
			this.GridList.CanScrollV = true;
			this.GridList.CellAlignX = 0;
			this.GridList.CellAlignY = 0;
			this.GridList.Effects = false;
			this.GridList.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.GridList.FootnoteSize = 0;
			this.GridList.GridLines = Library.LedgerGridLines.None;
			this.GridList.HeadingSize = 0;
			this.GridList.HotTracking = false;
			this.GridList.Location = new System.Drawing.Point(4, 108);
			this.GridList.Name = "GridList";
			this.GridList.SelectedX = -1;
			this.GridList.SelectedY = -1;
			this.GridList.Size = new System.Drawing.Size(384, 176);
			this.GridList.TabIndex = 4;
			this.GridList.TabStop = false;
			this.GridList.TipActive = false;
			this.GridList.UseVisualStyleBackColor = false;
			this.GridList.SelectChange += new Library.EventLedgerSelectChange(this.GridList_SelectChange);
			// 
			// Splitter
			// 
			this.Splitter.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.Splitter.Cursor = System.Windows.Forms.Cursors.HSplit;
			this.Splitter.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.Splitter.Location = new System.Drawing.Point(0, 288);
			this.Splitter.MinExtra = 240;
			this.Splitter.MinSize = 140;
			this.Splitter.Name = "Splitter";
			this.Splitter.Size = new System.Drawing.Size(392, 8);
			this.Splitter.TabIndex = 1;
			this.Splitter.TabStop = false;
			// 
			// PanelLower
			// 
			this.PanelLower.Controls.Add(this.LabelComments);
			this.PanelLower.Controls.Add(this.TableMess);
			this.PanelLower.Controls.Add(this.PushClose);
			this.PanelLower.Controls.Add(this.TextComments);
			this.PanelLower.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.PanelLower.Location = new System.Drawing.Point(0, 296);
			this.PanelLower.Name = "PanelLower";
			this.PanelLower.Size = new System.Drawing.Size(392, 150);
			this.PanelLower.TabIndex = 2;
			// 
			// LabelComments
			// 
			this.LabelComments.Location = new System.Drawing.Point(8, 4);
			this.LabelComments.Name = "LabelComments";
			this.LabelComments.Size = new System.Drawing.Size(80, 16);
			this.LabelComments.TabIndex = 0;
			this.LabelComments.Text = "Comments";
			// 
			// TableMess
			// 
			this.TableMess.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.TableMess.Location = new System.Drawing.Point(336, 128);
			this.TableMess.Name = "TableMess";
			this.TableMess.Size = new System.Drawing.Size(52, 16);
			this.TableMess.Table = new Library.StringTable("<StringTable><GridName Text=\"Test\" /><GridScore Text=\"Score\" /></StringTable>");
			this.TableMess.TabIndex = 3;
			this.TableMess.TabStop = false;
			this.TableMess.Visible = false;
			// 
			// PushClose
			// 
			this.PushClose.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this.PushClose.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.PushClose.Location = new System.Drawing.Point(160, 124);
			this.PushClose.Name = "PushClose";
			this.PushClose.Size = new System.Drawing.Size(75, 23);
			this.PushClose.TabIndex = 2;
			this.PushClose.Text = "Close";
			// 
			// TextComments
			// 
			this.TextComments.AcceptsReturn = true;
			this.TextComments.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
			this.TextComments.Location = new System.Drawing.Point(4, 24);
			this.TextComments.Multiline = true;
			this.TextComments.Name = "TextComments";
			this.TextComments.ReadOnly = true;
			this.TextComments.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.TextComments.Size = new System.Drawing.Size(384, 96);
			this.TextComments.TabIndex = 1;
			// 
			// TimerMain
			// 
			this.TimerMain.Tick += new System.EventHandler(this.TimerMain_Tick);
			// 
			// FormScore
			// 
			this.AcceptButton = this.PushClose;
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.ClientSize = new System.Drawing.Size(392, 446);
			this.ControlBox = false;
			this.Controls.Add(this.PanelScore);
			this.Controls.Add(this.Splitter);
			this.Controls.Add(this.PanelLower);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(400, 440);
			this.Name = "FormScore";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
			this.Text = "Score";
			this.Load += new System.EventHandler(this.FormScore_Load);
			this.SizeChanged += new System.EventHandler(this.FormScore_SizeChanged);
			this.Shown += new System.EventHandler(this.FormScore_Shown);
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormScore_FormClosing);
			this.PanelScore.ResumeLayout(false);
			this.PanelScore.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.PictureMeter)).EndInit();
			this.PanelLower.ResumeLayout(false);
			this.PanelLower.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion
	}
}
