using System.Drawing;
using App.Layout;
using Xunit;

namespace Enterprise.Tests
{
    public class LayoutCollectionTests
    {
        [Fact]
        public void PagesAreArrangedInCentredRowsAndHitTested()
        {
            // Five 100 × 200 pages arranged into rows up to 400 wide, starting at (10, 10).
            LayoutCollection layout = new LayoutCollection();
            for (int i = 0; i < 5; i++)
                layout.AddPage(new SizeF(100, 200), 1);
            layout.ArrangeRows(400, new Point(10, 10));

            // three pages fit a row of 400 (100 + 15 + 100 + 15 + 100), the rest go on the next row
            Assert.True(layout.IsSameRow(0, 2));
            Assert.False(layout.IsSameRow(2, 3));
            Assert.Equal(new Rectangle(35, 10, 100, 200), layout.GetItemBounds(0));
            // The second row is 215 wide (100 + 15 + 100), so it starts at (400 − 215) / 2 = 92.5,
            // kept as 92. Its top is 10 + 200 + 15 = 225.
            Assert.Equal(new Rectangle(92, 225, 100, 200), layout.GetItemBounds(3));
            Assert.Equal(3, layout.GetLineStart(300));

            Assert.Equal(1, layout.HitTest(160, 50));
            Assert.Equal(4, layout.HitTest(210, 300));
            // A point left of a row's first page still hits that page.
            Assert.Equal(3, layout.HitTest(5, 300));
            Assert.Equal(Rectangle.Empty, layout.GetItemBounds(5));
            Assert.Equal(new Size(350, 435), layout.GetContentSize(new Point(10, 10)));
        }
    }
}
