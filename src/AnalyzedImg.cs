using System.Drawing;

namespace DrawingClasses
{
    /// <summary>
    /// A library image together with its average color
    /// </summary>
    public class AnalyzedImg
    {
        public Image img;
        public int r;
        public int g;
        public int b;
        /// <summary>
        /// Keeps the bitmap and its average color
        /// </summary>
        /// <param name="bmp"></param>
        public AnalyzedImg(Bitmap bmp)
        {
            img = bmp;
            Color avgC = AverageColor.GetAverageColor(bmp);
            r = avgC.R;
            g = avgC.G;
            b = avgC.B;
        }
    }
}
