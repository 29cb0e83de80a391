using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using DrawingClasses;

namespace Mosaictor
{
    /// <summary>
    /// Makes a mosaic out of a picture and a folder of tile images
    /// </summary>
    public class Program
    {
        public static void Main(string[] args)
        {
            if (args.Length < 5)
            {
                Console.WriteLine("usage: Mosaictor <picture> <tile folder> <tiles per side> <tolerance> <output file> [replace|better|color]");
                return;
            }
            Bitmap picture = new Bitmap(args[0]);
            int tiles = int.Parse(args[2]);
            int tolerance = int.Parse(args[3]);
            Size tileSize = new Size(picture.Width / tiles, picture.Height / tiles);
            //Fill the library with every image of the tile folder, at the tile size
            foreach (string file in Directory.GetFiles(args[1]))
            {
                using (Image tile = Image.FromFile(file))
                    ImgCache.images.Add(new AnalyzedImg(new Bitmap(tile, tileSize)));
            }
            //Cut the picture into tiles, indexed [row, column]
            Bitmap[,] pieces = new Bitmap[tiles, tiles];
            Color[,] colors = new Color[tiles, tiles];
            for (int y = 0; y < tiles; y++)
            {
                for (int x = 0; x < tiles; x++)
                {
                    pieces[y, x] = picture.Clone(new Rectangle(x * tileSize.Width, y * tileSize.Height, tileSize.Width, tileSize.Height), picture.PixelFormat);
                    colors[y, x] = AverageColor.GetAverageColor(pieces[y, x]);
                }
            }
            Matcher.found += () => Console.Write("+");
            ImgConcat.tilePlaced += () => Console.Write(".");
            string mode = args.Length > 5 ? args[5] : "replace";
            Bitmap[,] mosaic;
            if (mode == "better")
                mosaic = Matcher.ReplaceBetter(pieces, ImgCache.images, tolerance);
            else if (mode == "color")
                mosaic = Matcher.ReplaceC(colors, ImgCache.images, tolerance);
            else
                mosaic = Matcher.Replace(pieces, ImgCache.images, tolerance);
            ImgConcat.Concat(mosaic, picture.Size).Save(args[4], ImageFormat.Png);
            Console.WriteLine();
        }
    }
}
