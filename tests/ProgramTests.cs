using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using Mosaictor;
using Xunit;

namespace Mosaictor.Tests
{
    public class ProgramTests
    {
        [Fact]
        public void MainMakesAMosaicInEachMode()
        {
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            string tiles = Path.Combine(dir, "tiles");
            string picturePath = Path.Combine(dir, "picture.png");
            Directory.CreateDirectory(tiles);
            Color[] quarters = { Color.Red, Color.Lime, Color.Blue, Color.Yellow };
            Color[] library = { Color.FromArgb(240, 10, 10), Color.FromArgb(10, 240, 10), Color.FromArgb(10, 10, 240), Color.FromArgb(240, 240, 10) };
            Bitmap picture = new Bitmap(40, 40);
            using (Graphics g = Graphics.FromImage(picture))
            {
                for (int i = 0; i < 4; i++)
                {
                    g.FillRectangle(new SolidBrush(quarters[i]), i % 2 * 20, i / 2 * 20, 20, 20);
                    MatcherTests.Solid(library[i], 7).Save(Path.Combine(tiles, i + ".png"), ImageFormat.Png);
                }
            }
            picture.Save(picturePath, ImageFormat.Png);
            foreach (string mode in new[] { "replace", "better", "color" })
            {
                string output = Path.Combine(dir, mode + ".png");
                Program.Main(new[] { picturePath, tiles, "2", "20", output, mode });
                using (Bitmap mosaic = new Bitmap(output))
                {
                    for (int i = 0; i < 4; i++)
                        Assert.Equal(library[i].ToArgb(), mosaic.GetPixel(i % 2 * 20 + 10, i / 2 * 20 + 10).ToArgb());
                }
            }
            Directory.Delete(dir, true);
        }
    }
}
