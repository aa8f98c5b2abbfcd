/*
 * Draws the percentage meter used by the score form: ten segments on an arc, coloured by the given
 * percent, with the rounded percentage printed at the centre. The dial is drawn on its own bitmap.
 * It is copied at an offset onto a full-size bitmap that goes through Imaging.Shadow and then blur
 * rounds of Imaging.OverSample. The unprocessed dial is then drawn over that result at the origin,
 * and the caller owns the returned bitmap.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Text;
using System.Windows.Forms;

using Library;
using DataNetCommon;

namespace DataNetUtil
{
	public class ScoreUtil
	{
		public static Bitmap MakeMeter(int size, decimal percent, Color c_text)
		{
			int size_min = 80;
			// Sizes below 80 are raised to 80, so the returned bitmap can be wider than the width
			// passed in.
			size = Math.Max(size,size_min);
			// Example: size 128 gives border 3, blur 3 and a 122-pixel dial.
			int border = (int)(size*2.50m/100);
			int blur = (int)(size*2.50m/100);
			int size_dial = size - (border + blur);
			//
			int x0 = size_dial / 2;
			int y0 = size_dial / 2;


			//
			Bitmap bitmap_dial = new Bitmap(size_dial,size_dial);
			Graphics graphics_dial = Graphics.FromImage(bitmap_dial);
			graphics_dial.SmoothingMode = SmoothingMode.AntiAlias;
			graphics_dial.InterpolationMode = InterpolationMode.HighQualityBilinear;
			graphics_dial.TextRenderingHint = TextRenderingHint.AntiAlias;
			Brush brush_back = new SolidBrush(Color.FromArgb(96,192,255));
			Brush brush_fill = new SolidBrush(Color.FromArgb(0,64,128));
			Brush brush_text = new SolidBrush(c_text);
			float pen_wid = (size * 1.25f)/100;
			Pen pen_back = new Pen(Color.FromArgb(72,144,192),pen_wid);
			Pen pen_fill = new Pen(Color.FromArgb(0,0,0),pen_wid);

			//
			double r1 = size_dial / 2;
			double r2 = (r1 * 70)/100;
			for (int k=10, i=0; i<k; i++)
			{	decimal p = (decimal)(i+1)*100 / k;

				//
				int a1 = 150 + (i*25);
				int a2 = a1 + 15;
				double m1 = (System.Math.PI * a1) / 180.0f;
				double m2 = (System.Math.PI * a2) / 180.0f;
				Point[] list = new Point[4];
				list[0].X = x0+(int)(r2*System.Math.Cos(m1));
				list[0].Y = y0+(int)(r2*System.Math.Sin(m1));
				list[1].X = x0+(int)(r1*System.Math.Cos(m1));
				list[1].Y = y0+(int)(r1*System.Math.Sin(m1));
				list[2].X = x0+(int)(r1*System.Math.Cos(m2));
				list[2].Y = y0+(int)(r1*System.Math.Sin(m2));
				list[3].X = x0+(int)(r2*System.Math.Cos(m2));
				list[3].Y = y0+(int)(r2*System.Math.Sin(m2));

				//
				Brush brush = (p>percent)?(brush_fill):(brush_back);
				Pen pen = (p>percent)?(pen_fill):(pen_back);
				graphics_dial.FillPolygon(brush,list);
				graphics_dial.DrawPolygon(pen,list);
			}

			//
			string msg = Math.Round(percent,0).ToString() + "%";
			float font_size = size * 30f / 100;
			Font font = new Font("Arial Narrow",font_size,FontStyle.Bold,GraphicsUnit.Pixel);
			Size size_text = graphics_dial.MeasureString(msg,font).ToSize();
			graphics_dial.DrawString(msg,font,brush_text,x0-size_text.Width/2,y0-size_text.Height/2);				

			//
			font.Dispose();

			//
			pen_back.Dispose();
			pen_fill.Dispose();
			brush_back.Dispose();
			brush_fill.Dispose();
			brush_text.Dispose();

			//
			graphics_dial.Dispose();

			//
			Bitmap bitmap = new Bitmap(size,size);
			Graphics graphics = Graphics.FromImage(bitmap);
			// The processed copy sits border pixels right and down of the final dial, which is
			// drawn at 0,0.
			graphics.DrawImage(bitmap_dial,border,border);
			graphics.Dispose();
			Imaging.Shadow(bitmap);
			for (int i=0; i<blur; i++)
			{	Imaging.OverSample(bitmap);
			}

			//
			Bitmap bitmap_final = new Bitmap(size,size);
			Graphics graphics_final = Graphics.FromImage(bitmap_final);
			graphics_final.DrawImage(bitmap,0,0);
			bitmap.Dispose();
			graphics_final.DrawImage(bitmap_dial,0,0);
			bitmap_dial.Dispose();
			graphics_final.Dispose();

			//
			return bitmap_final;
		}
	}
}
