/*
 * Defines an icon for a declined evaluation, drawn from a reddish path set in the constructor.
 */
namespace DataNetUtil
{
    public class IconEvalDeclined : DataNetCommon.DataNetIcon
    {
        public IconEvalDeclined()
        {
            TheRender = DataNetCommon.IconRender.Path;
            TheColor = System.Drawing.Color.FromArgb(192, 64, 64);
            // The shape fits a 32 by 32 box at the origin.
            ThePath = Library.AutoShape.Cancel(new System.Drawing.RectangleF(0, 0, 32, 32));
        }
    }
}
