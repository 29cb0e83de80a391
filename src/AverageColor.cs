using System.Drawing;

namespace DrawingClasses
{
    /// <summary>
    /// Works out the average color of a bitmap
    /// </summary>
    public class AverageColor
    {
        /// <summary>
        /// Takes the mean red, green and blue over every pixel of the bitmap
        /// </summary>
        /// <param name="bmp"></param>
        /// <returns></returns>
        public static Color GetAverageColor(Bitmap bmp)
        {
            long r = 0, g = 0, b = 0;
            for (int y = 0; y < bmp.Height; y++)
            {
                for (int x = 0; x < bmp.Width; x++)
                {
                    Color c = bmp.GetPixel(x, y);
                    r += c.R;
                    g += c.G;
                    b += c.B;
                }
            }
            long count = (long)bmp.Width * bmp.Height;
            return Color.FromArgb((int)(r / count), (int)(g / count), (int)(b / count));
        }
    }
}
