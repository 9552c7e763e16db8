/*
 * Checks where the top-row quadrants put the start of the text, and when WatermarkerOptions adds
 * date or time stamps. Each loop pass gets a quadrant from QuadrantFactory and calls every setter
 * before GetStartPoint. Image coordinates count y from the top and PDF coordinates count it from
 * the bottom, so the expected rows differ.
 */
using System;
using System.Drawing;
using TORSARA.Model;
using TORSARA.Options;
using TORSARA.WatermarkerUtil;
using Xunit;

namespace TORSARA.Tests
{
    /// <summary>
    /// 象限起点计算（图像y自上而下，PDF y自下而上）与日期、时间戳
    /// </summary>
    public class PlacementTests
    {
        /// <summary>
        /// Side of each grid cell given to SetSize, so column col spans x from col*200 to
        /// (col+1)*200.
        /// </summary>
        private const int CELL = 200;

        [Theory]
        [InlineData(WMRK_POS.LEFT_TOP, 0)]
        [InlineData(WMRK_POS.MIDDLE_TOP, 1)]
        [InlineData(WMRK_POS.RIGHT_TOP, 2)]
        public void TopQuadrantsStartInTheTopCell(WMRK_POS pos, int col)
        {
            foreach (int angle in new[] { 0, 45, 90 })
            {
                // The text box per angle: upright is wide, 45 degrees is square, and at 90 the
                // width and height swap.
                Size text = angle == 0 ? new Size(100, 40) : angle == 45 ? new Size(99, 99) : new Size(40, 100);
                foreach (WMRK_TYPE type in new[] { WMRK_TYPE.IMAGE, WMRK_TYPE.PDF })
                {
                    IQuadrant quadrant = QuadrantFactory.GetInstance().GetQuadrant(pos);
                    quadrant.SetDirection(angle);
                    quadrant.SetFontSize(text.Width, text.Height);
                    quadrant.SetSize(CELL, CELL);
                    quadrant.SetTextLength(4);
                    quadrant.SetType(type);

                    Point start = quadrant.GetStartPoint();
                    Assert.Equal(1.0, quadrant.GetZoom());
                    // The test expects the PDF top row at y 400 to 600 (its third row from the
                    // bottom) and the image top row at y 0 to 200.
                    int top = type == WMRK_TYPE.IMAGE ? 0 : 2 * CELL;
                    string where = pos + " " + type + " at " + angle + ": " + start;
                    // The whole box must fit the column: for MIDDLE_TOP, col 1 and width 100, X
                    // must lie from 200 to 300.
                    Assert.True(start.X >= col * CELL && start.X + text.Width <= (col + 1) * CELL, where);
                    Assert.True(start.Y >= top && start.Y + text.Height <= top + CELL, where);
                }
            }
        }

        [Fact]
        public void DateAndTimeStampsAreAddedOnlyWhenAsked()
        {
            TextWatermarker watermarker = new TextWatermarker { Text = "Mark" };
            Assert.Equal("Mark", new WatermarkerOptions(watermarker).TextWaterMarker.Text);

            watermarker.DateStamp = true;
            // The date follows a single space, in the current culture's short date format "d".
            Assert.Equal("Mark " + DateTime.Now.ToString("d"), new WatermarkerOptions(watermarker).TextWaterMarker.Text);

            watermarker.DateStamp = false;
            watermarker.TimeStamp = true;
            string text = new WatermarkerOptions(watermarker).TextWaterMarker.Text;
            Assert.StartsWith("Mark ", text);
            // Time is checked by length and by parsing rather than by equality, so a minute
            // turning over between the two clock reads cannot fail the test.
            Assert.Equal(DateTime.Now.ToString("t").Length, text.Length - "Mark ".Length);
            Assert.True(DateTime.TryParse(text.Substring("Mark ".Length), out _), text);
            // Building the options leaves the watermarker's own Text unchanged.
            Assert.Equal("Mark", watermarker.Text);
        }
    }
}
