using System;
using System.Drawing;
using Xunit;

using DataNetUtil;

namespace DataNetUtil.Tests
{
	public class DrawingTests
	{
		[Fact]
		public void MeterLightsSegmentsUpToThePercentWithTextAndShadow()
		{	Bitmap b = ScoreUtil.MakeMeter(50,50m,Color.Red);
			Assert.Equal(new Size(80,80),b.Size);
			Assert.Equal(new Size(128,128),ScoreUtil.MakeMeter(128,0m,Color.Red).Size);

			// An 80-pixel meter has a 76-pixel dial, segment i from 150+25i to 165+25i degrees.
			double r = 76.0/2 * 0.85;
			for (int i=0; i<10; i++)
			{	double a = System.Math.PI * (157.5 + 25*i) / 180;
				Color c = b.GetPixel(38 + (int)(r*System.Math.Cos(a)),38 + (int)(r*System.Math.Sin(a)));
				Assert.Equal((i < 5)?(Color.FromArgb(96,192,255)):(Color.FromArgb(0,64,128)),Color.FromArgb(c.ToArgb()));
			}

			//
			int text = 0;
			int shadow = 0;
			for (int y=0; y<80; y++)
			{	for (int x=0; x<80; x++)
				{	Color c = b.GetPixel(x,y);
					if (x > 25 && x < 55 && y > 25 && y < 55 && c.R > 200 && c.G < 80 && c.A > 200)
					{	text++;
					}
					// Beyond the dial only its shadow shows: black, at most half opaque.
					if ((x >= 76 || y >= 76) && c.A > 0)
					{	Assert.Equal(0,c.R + c.G + c.B);
						Assert.True(c.A <= 127);
						shadow++;
					}
				}
			}
			Assert.True(text > 20);
			Assert.True(shadow > 20);
		}

		[Fact]
		public void IconsDrawTheirShapesInTheirColours()
		{	// Drawn at 64, twice the 32-unit square of their paths.
			Color c = new IconEvalApproved().MakeImage(64).GetPixel(24,52);
			Assert.True(c.A == 255 && c.G > c.R + 40 && c.G > c.B + 40);

			//
			c = new IconEvalReview().MakeImage(64).GetPixel(32,32);
			Assert.True(c.A == 255 && c.R == c.G && c.G == c.B && c.R >= 96);
			Assert.Equal(0,new IconEvalReview().MakeImage(64).GetPixel(32,8).A);

			// Declined is an outline: the middle of the X stays empty, its edge is red.
			Bitmap b = new IconEvalDeclined().MakeImage(64);
			Assert.Equal(0,b.GetPixel(32,32).A);
			c = b.GetPixel(21,11);
			Assert.True(c.A > 100 && c.R > c.G + 60);
		}
	}
}
