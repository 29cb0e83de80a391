using System.Drawing;
using System.Reflection;
using Mosaictor;
using Xunit;

namespace Mosaictor.Tests
{
    public class ImgConcatTests
    {
        static Bitmap Concat(Bitmap[,] grid, out int placed)
        {
            int count = 0;
            ImgConcat.Placed onPlaced = () => count++;
            ImgConcat.tilePlaced += onPlaced;
            Bitmap ret = (Bitmap)ImgConcat.Concat(grid, new SizeF(4, 4));
            ImgConcat.tilePlaced -= onPlaced;
            placed = count;
            return ret;
        }

        [Fact]
        public void ConcatPutsEachTileInItsQuarter()
        {
            Bitmap[,] grid = { { MatcherTests.Solid(Color.Red), MatcherTests.Solid(Color.Lime) },
                               { MatcherTests.Solid(Color.Blue), MatcherTests.Solid(Color.Yellow) } };
            Bitmap ret = Concat(grid, out int placed);
            Assert.Equal(4, placed);
            Assert.Equal(Color.Red.ToArgb(), ret.GetPixel(1, 1).ToArgb());
            Assert.Equal(Color.Lime.ToArgb(), ret.GetPixel(3, 0).ToArgb());
            Assert.Equal(Color.Blue.ToArgb(), ret.GetPixel(0, 3).ToArgb());
            Assert.Equal(Color.Yellow.ToArgb(), ret.GetPixel(2, 2).ToArgb());
            // One row of two tiles, with no tilePlaced subscriber (not even one left by Program.Main)
            typeof(ImgConcat).GetField("place", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            Bitmap row = (Bitmap)ImgConcat.Concat(new[,] { { MatcherTests.Solid(Color.Red), MatcherTests.Solid(Color.Lime) } }, new SizeF(4, 4));
            Assert.Equal(Color.Lime.ToArgb(), row.GetPixel(3, 1).ToArgb());
        }

        [Fact]
        public void ConcatDrawsANullTileWithTheTileAbove()
        {
            Bitmap[,] grid = { { MatcherTests.Solid(Color.Red), MatcherTests.Solid(Color.Lime) },
                               { null, MatcherTests.Solid(Color.Yellow) } };
            Bitmap ret = Concat(grid, out int placed);
            Assert.Equal(3, placed);
            Assert.Equal(Color.Red.ToArgb(), ret.GetPixel(1, 3).ToArgb());
        }

        [Fact]
        public void ConcatLeavesANullTileEmptyInTheFirstRowOrUnderANull()
        {
            Bitmap[,] grid = { { null, MatcherTests.Solid(Color.Lime) },
                               { null, MatcherTests.Solid(Color.Yellow) } };
            Bitmap ret = Concat(grid, out int placed);
            Assert.Equal(2, placed);
            Assert.Equal(0, ret.GetPixel(1, 1).ToArgb());
            Assert.Equal(0, ret.GetPixel(1, 3).ToArgb());
            Assert.Equal(Color.Lime.ToArgb(), ret.GetPixel(3, 1).ToArgb());
            Assert.Equal(Color.Yellow.ToArgb(), ret.GetPixel(3, 3).ToArgb());
        }
    }
}
