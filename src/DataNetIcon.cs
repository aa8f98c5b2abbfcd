using System;
using System.Drawing;
using System.Drawing.Drawing2D;

using Library;

namespace DataNetCommon
{
	public enum IconRender
	{
		Solid,
		Path
	}

	/// <summary>
	/// An icon drawn from a path laid out in a 32 by 32 square: filled with a highlight (Solid) or
	/// outlined (Path) in TheColor.
	/// </summary>
	public class DataNetIcon
	{
		public IconRender TheRender;
		public System.Drawing.Color TheColor;
		public System.Drawing.Drawing2D.GraphicsPath ThePath;

		//
		public Bitmap MakeImage(int size)
		{
			Bitmap b = new Bitmap(size,size);
			GraphicsPath p = (GraphicsPath)ThePath.Clone();
			Matrix m = new Matrix();
			m.Scale((float)size/32,(float)size/32);
			p.Transform(m);
			m.Dispose();

			//
			if (TheRender == IconRender.Solid)
			{	ShapeRender.Highlight(b,p,TheColor);
			}
			else
			{	Graphics g = Graphics.FromImage(b);
				g.SmoothingMode = SmoothingMode.AntiAlias;
				Pen pen = new Pen(TheColor,Math.Max(1.0f,(float)size/16));
				g.DrawPath(pen,p);
				pen.Dispose();
				g.Dispose();
			}
			p.Dispose();
			return b;
		}
	}
}
