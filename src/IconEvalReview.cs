/*
 * Icon drawn as a solid grey minus sign in a 32 by 32 box.
 */
using System.Windows.Forms;
using System.Drawing;

using DataNetCommon;
using Library;

namespace DataNetUtil
{
	public class IconEvalReview:DataNetIcon
	{
		public IconEvalReview()
		{	//
			TheRender = DataNetCommon.IconRender.Solid;
			TheColor = Color.FromArgb(96,96,96);
			ThePath = AutoShape.Minus(new RectangleF(0,0,32,32));
		}
	}
}
