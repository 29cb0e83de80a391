using System;
using System.Collections.Generic;
using DrawingClasses;

namespace Mosaictor
{
    /// <summary>
    /// Holds the library of images used as mosaic pieces
    /// </summary>
    class ImgCache
    {
        public static List<AnalyzedImg> images = new List<AnalyzedImg>();
        static Random rnd = new Random();
        /// <summary>
        /// Puts the images in a random order, in place
        /// </summary>
        public static void Shuffle()
        {
            for (int i = images.Count - 1; i > 0; i--)
            {
                int j = rnd.Next(i + 1);
                AnalyzedImg a = images[i];
                images[i] = images[j];
                images[j] = a;
            }
        }
    }
}
