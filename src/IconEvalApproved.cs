/*
 * Icon drawn as a solid green check mark in a 32 by 32 box.
 */
using System.Windows.Forms;
using System.Drawing;

using DataNetCommon;
using Library;

namespace DataNetUtil
{
	public class IconEvalApproved:DataNetIcon
	{
		public IconEvalApproved()
		{	//
			TheRender = DataNetCommon.IconRender.Solid;
			TheColor = Color.FromArgb(64,160,64);
			ThePath = AutoShape.Check(new RectangleF(0,0,32,32));
		}
	}
}
