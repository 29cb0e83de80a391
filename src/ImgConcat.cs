using System;
using System.Drawing;

/// <summary>
/// Will take a bitmap array and join them up
/// </summary>
namespace Mosaictor
{
    class ImgConcat
    {
        public delegate void Placed();
        static Placed place;
        public static event Placed tilePlaced { add { place += value; } remove { place -= value; } }
        /// <summary>
        /// Takes a bitmap array and joins them up, as 1 bitmap, returns it as an Image
        /// </summary>
        /// <param name="source"></param>
        /// <param name="res"></param>
        /// <returns></returns>
        public static Image Concat(Bitmap[,] source, SizeF res)
        {
            int imgW = (int)res.Width;
            int imgH = (int)res.Height;
            //resulting img
            Bitmap ret = new Bitmap(imgW, imgH);
            //start positions
            Point cPos = new Point(0, 0);
            //Size of each piece
            SizeF pSize = new SizeF(ret.Size.Width / source.GetLength(1), ret.Size.Height / source.GetLength(0));
            //Draw each tile on resulting img
            Graphics g = Graphics.FromImage(ret);
            for(int x = 0; x < source.GetLength(1); x++)
            {
                for (int y = 0; y < source.GetLength(0); y++)
                {
                    //catch error when bitmap is null but don't use it
                    try
                    {
                        // Tiles are drawn at their own size; only the start point comes from
                        // pSize.
                        g.DrawImage(source[y, x], x * pSize.Width, y * pSize.Height);
                        cPos.X += (int)pSize.Height;
                        // Raised per drawn tile, if anybody has subscribed.
                        place?.Invoke();
                    }
                    catch(ArgumentNullException)
                    {
                        // A null tile is replaced with the one above it; in the first row, or
                        // under another null tile, the cell stays empty.
                        if (y > 0 && source[y - 1, x] != null)
                            g.DrawImage(source[y - 1, x], x * pSize.Width, y * pSize.Height);
                        cPos.X += (int)pSize.Height;
                    }
                }
                cPos.Y += (int)pSize.Width;
            }
            g.Dispose();
            return ret;
        }
    }
}
