// Stand-in for the maker's general library (Library), written for this project from what its callers
// need: shapes as paths, a highlighted fill, and the shadow and softening of an image.
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;

namespace Library
{
	/// <summary>
	/// Closed paths that fill the rectangle they are given.
	/// </summary>
	public class AutoShape
	{
		public static GraphicsPath Check(RectangleF r)
		{	return Shape(r,new float[] {0,0.6f, 0.16f,0.44f, 0.38f,0.66f, 0.84f,0, 1,0.16f, 0.38f,1});
		}
		public static GraphicsPath Cancel(RectangleF r)
		{	float d = 0.15f;
			return Shape(r,new float[] {0,d, d,0, 0.5f,0.5f-d, 1-d,0, 1,d, 0.5f+d,0.5f, 1,1-d, 1-d,1, 0.5f,0.5f+d, d,1, 0,1-d, 0.5f-d,0.5f});
		}
		public static GraphicsPath Minus(RectangleF r)
		{	return Shape(r,new float[] {0,0.35f, 1,0.35f, 1,0.65f, 0,0.65f});
		}
		// The points are given as fractions of the rectangle's width and height.
		private static GraphicsPath Shape(RectangleF r, float[] xy)
		{	PointF[] list = new PointF[xy.Length/2];
			for (int i=0; i<list.Length; i++)
			{	list[i] = new PointF(r.X + xy[i*2]*r.Width,r.Y + xy[i*2+1]*r.Height);
			}
			GraphicsPath p = new GraphicsPath();
			p.AddPolygon(list);
			return p;
		}
	}

	//
	public class ShapeRender
	{
		/// <summary>
		/// Fills the path anti-aliased in the colour, lighter toward its top.
		/// </summary>
		public static void Highlight(Bitmap b, GraphicsPath p, Color c)
		{	RectangleF r = p.GetBounds();
			Color c_light = Color.FromArgb(c.A,(c.R+255)/2,(c.G+255)/2,(c.B+255)/2);
			Graphics g = Graphics.FromImage(b);
			g.SmoothingMode = SmoothingMode.AntiAlias;
			LinearGradientBrush brush = new LinearGradientBrush(r,c_light,c,LinearGradientMode.Vertical);
			g.FillPath(brush,p);
			brush.Dispose();
			g.Dispose();
		}
	}

	//
	public class Imaging
	{
		/// <summary>
		/// Turns the image into its shadow: black, with each pixel's alpha halved.
		/// </summary>
		public static void Shadow(Bitmap b)
		{	byte[] v = Lock(b);
			for (int i=0; i<v.Length; i+=4)
			{	v[i] = v[i+1] = v[i+2] = 0;
				v[i+3] = (byte)(v[i+3]/2);
			}
			Unlock(b,v);
		}
		/// <summary>
		/// One 3 by 3 averaging pass over every channel; the edges average what lies inside.
		/// </summary>
		public static void OverSample(Bitmap b)
		{	byte[] v = Lock(b);
			byte[] o = new byte[v.Length];
			int w = b.Width;
			int h = b.Height;
			for (int y=0; y<h; y++)
			{	for (int x=0; x<w; x++)
				{	for (int c=0; c<4; c++)
					{	int sum = 0;
						int n = 0;
						for (int y1=Math.Max(y-1,0); y1<=Math.Min(y+1,h-1); y1++)
						{	for (int x1=Math.Max(x-1,0); x1<=Math.Min(x+1,w-1); x1++)
							{	sum += v[(y1*w+x1)*4+c];
								n++;
							}
						}
						o[(y*w+x)*4+c] = (byte)(sum/n);
					}
				}
			}
			Unlock(b,o);
		}
		// The pixels as 32-bit ARGB, four bytes each (blue, green, red, alpha), row after row.
		private static byte[] Lock(Bitmap b)
		{	BitmapData d = b.LockBits(new Rectangle(0,0,b.Width,b.Height),ImageLockMode.ReadOnly,PixelFormat.Format32bppArgb);
			byte[] v = new byte[b.Width*b.Height*4];
			Marshal.Copy(d.Scan0,v,0,v.Length);
			b.UnlockBits(d);
			return v;
		}
		private static void Unlock(Bitmap b, byte[] v)
		{	BitmapData d = b.LockBits(new Rectangle(0,0,b.Width,b.Height),ImageLockMode.WriteOnly,PixelFormat.Format32bppArgb);
			Marshal.Copy(v,0,d.Scan0,v.Length);
			b.UnlockBits(d);
		}
	}
}
