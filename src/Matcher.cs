using System.Collections.Generic;
using System.Linq;
using DrawingClasses;
using System.Drawing;

namespace Mosaictor
{
    /// <summary>
    /// Used for finding out if given image is suitable for a mosaic piece
    /// </summary>
    public class Matcher
    {
        /// <summary>
        /// Handlers are held in a static field, so subscriptions are shared by every caller and
        /// stay until removed.
        /// </summary>
        public delegate void FoundMatch();
        static FoundMatch match;
        public static event FoundMatch found
        {
            add { match += value; }
            remove { match -= value; }
        }
        /// <summary>
        /// Replaces bitmaps in Source with bitmaps from imgCache
        /// </summary>
        /// <param name="Source">Bitmap array (out of previously split image)</param>
        /// <param name="imgCache">Bitmaps to use as replacement pieces</param>
        /// <param name="tolerance">Color difference tolarance</param>
        /// <returns></returns>
        public static Bitmap[,] Replace(Bitmap[,] source, List<AnalyzedImg> imgCache, int tolerance)
        {
            // This is the same array as source, not a copy, so matched tiles overwrite the
            // caller's pieces in place.
            Bitmap[,] ret = source;
            for(int y = 0; y < source.GetLength(0); y++)
            {
                for(int x = 0; x < source.GetLength(1); x++)
                {
                    foreach (AnalyzedImg a in imgCache)
                    {
                        // The average is recomputed for every library image tried; it does not
                        // depend on a, so it yields the same color each time.
                        Color avgC = AverageColor.GetAverageColor(source[y, x]);
                        // Bounds are strict, so a channel exactly tolerance away does not match;
                        // with tolerance 0 or less nothing matches and the original tile stays.
                        if (avgC.R < a.r + tolerance && avgC.R > a.r - tolerance && avgC.G < a.g + tolerance && avgC.G > a.g - tolerance && avgC.B < a.b + tolerance && avgC.B > a.b - tolerance)
                        {
                            ret[y, x] = (Bitmap)a.img;
                            // Raised once per replaced tile, if anybody has subscribed.
                            match?.Invoke();
                            // The first image within tolerance wins, not the closest one.
                            break;
                        }
                    }
                    // Called after every cell, whether or not it matched.
                    ImgCache.Shuffle();
                }
            }
            return ret;
        }
        /// <summary>
        /// Replaces bitmaps in Source with bitmaps from imgCache, better alternative
        /// </summary>
        /// <param name="Source">Bitmap array (out of previously split image)</param>
        /// <param name="imgCache">Bitmaps to use as replacement pieces</param>
        /// <param name="tolerance">Color difference tolarance</param>
        /// <returns></returns>
        public static Bitmap[,] ReplaceBetter(Bitmap[,] source, List<AnalyzedImg> imgCache, int tolerance)
        {
            Bitmap[,] ret = source;
            for (int y = 0; y < source.GetLength(0); y++)
            {
                for (int x = 0; x < source.GetLength(1); x++)
                {
                    foreach (AnalyzedImg a in imgCache)
                    {
                        Color avgC = AverageColor.GetAverageColor(source[y, x]);
                        // Alpha is set to 255, and IsMatch ignores alpha anyway.
                        Color cmpC = Color.FromArgb(a.r, a.g, a.b);
                        // Sum of the three channel differences, compared against three times the
                        // tolerance; e.g. tolerance 10 allows a total below 30, so one channel may
                        // differ by up to 29 if the others match.
                        if (IsMatch(avgC, cmpC) < tolerance * 3)
                        {
                            ret[y, x] = (Bitmap)a.img;
                            match?.Invoke();
                            break;
                        }
                    }
                    ImgCache.Shuffle();
                }
            }
            return ret;
        }
        /// <summary>
        /// Replaces bitmaps from colorArray with the best bitmap from imgCache
        /// </summary>
        /// <param name="cGrid">Bitmap array (out of .net color func)</param>
        /// <param name="imgCache">Bitmaps to use as replacement pieces</param>
        /// <param name="tolerance">Color difference tolarance</param>
        /// <returns></returns>
        public static Bitmap[,] ReplaceC(Color[,] cGrid, List<AnalyzedImg> imgCache, int tolerance)
        {
            // Cells with no match stay null in the result.
            Bitmap[,] ret = new Bitmap[cGrid.GetLength(0), cGrid.GetLength(1)];
            for (int y = 0; y < cGrid.GetLength(0); y++)
            {
                for (int x = 0; x < cGrid.GetLength(1); x++)
                {
                    foreach (AnalyzedImg a in imgCache)
                    {
                        Color avgC = cGrid[y, x];
                        if (avgC.R < a.r + tolerance && avgC.R > a.r - tolerance && avgC.G < a.g + tolerance && avgC.G > a.g - tolerance && avgC.B < a.b + tolerance && avgC.B > a.b - tolerance)
                        {
                            ret[y, x] = (Bitmap)a.img;
                            break;
                        }
                    }
                    ImgCache.Shuffle();
                }
            }
            return ret;
        }
        /// <summary>
        /// Calculates the difference between 2 colors as a cumulative difference for RGB separately
        /// </summary>
        /// <param name="orgC"></param>
        /// <param name="newC"></param>
        /// <returns></returns>
        public static int IsMatch(Color orgC, Color newC)
        {
            int r;
            if (orgC.R > newC.R)
                r = orgC.R - newC.R;
            else if (orgC.R < newC.R)
                r = newC.R - orgC.R;
            else
                r = 0;

            int g;
            if (orgC.G > newC.G)
                g = orgC.G - newC.G;
            else if (orgC.G < newC.G)
                g = newC.G - orgC.G;
            else
                g = 0;

            int b;
            if (orgC.B > newC.B)
                b = orgC.B - newC.B;
            else if (orgC.B < newC.B)
                b = newC.B - orgC.B;
            else
                b = 0;
            // Ranges from 0 to 765, three channels of at most 255 each.
            return r + g + b;
        }
    }
}
