/*
 * Computes the start point for the right-top cell, right-aligning the mark so its right edge sits
 * on 3·width. IMAGE marks go in the top row and other kinds in the bottom row. At 45 degrees the
 * mark is pinned to the corner regardless of size, while at -45 an oversized mark is centered on a
 * 2×2 block, the opposite of RBQuadrant.
 */
using System.Drawing;

namespace TORSARA.Model
{
    internal class RTQuadrant : AbstractQuadrant, IQuadrant
    {
        public override Point GetStartPoint()
        {
            int centerX = (int)(this.fontWidth * this.GetZoom());
            int centerY = (int)(this.fontHeight * this.GetZoom());
            Point result;
            if (this.type == WMRK_TYPE.IMAGE)
            {
                if (this.angle == 0)
                {
                    // Vertically centered in the first row: width 100, height 100 and a 60×20 mark
                    // give (240, 40).
                    result = new Point(3 * this.width - centerX, (this.height - centerY) / 2);
                    return result;
                }
                if (this.angle == 45)
                {
                    result = new Point(this.width * 3 - centerX, 0);
                    return result;
                }
                else if (this.angle == -45)
                {
                    // Within the 3×3 extent the mark is pinned to the top-right corner; otherwise
                    // it is centered on the 2×2 block covering rows 0–1 and columns 1–2.
                    if (centerX <= this.width * 3 && centerY <= this.height * 3)
                    {
                        result = new Point(this.width * 3 - centerX, 0);
                        return result;
                    }
                    result = AbstractQuadrant.GetCenterPosition(this.width, 0, this.width * 2, this.height * 2, centerX, centerY);
                    return result;
                }
                else
                {
                    // Other angles center across the right column with the top edge at 0.
                    result = new Point(2 * this.width + (this.width - centerX) / 2, 0);
                }
            }
            else
            {
                if (this.angle == 0)
                {
                    // Vertically centered in the third row: width 100, height 100 and a 60×20 mark
                    // give (240, 240).
                    result = new Point(3 * this.width - centerX, this.height * 2 + (this.height - centerY) / 2);
                    return result;
                }
                if (this.angle == 45)
                {
                    // At 45 the mark is pinned to the bottom-right corner with no size test.
                    result = new Point(this.width * 3 - centerX, this.height * 3 - centerY);
                    return result;
                }
                else if (this.angle == -45)
                {
                    if (centerX <= this.width * 3 && centerY <= this.height * 3)
                    {
                        result = new Point(this.width * 3 - centerX, this.height * 3 - centerY);
                        return result;
                    }
                    // Oversized marks are centered on the 2×2 block covering rows 1–2 and columns
                    // 1–2.
                    result = AbstractQuadrant.GetCenterPosition(this.width, this.height, this.width * 2, this.height * 2, centerX, centerY);
                    return result;
                }
                else
                {
                    // Other angles center across the right column with the bottom edge on
                    // 3·height.
                    result = new Point(2 * this.width + (this.width - centerX) / 2, 3 * this.height - centerY);
                }
            }
            return result;
        }
    }
}
