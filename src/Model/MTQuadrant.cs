/*
 * Computes the start point for the middle-top cell, mirroring MBQuadrant: IMAGE marks go in the
 * top row and other kinds in the bottom row, always centered across the full grid width (3·width).
 * Diagonal marks step through three placements by size: centered in the middle-column cell,
 * centered across the grid width with an edge pinned, or centered on a block three cells wide and
 * two tall.
 */
using System.Drawing;

namespace TORSARA.Model
{
    internal class MTQuadrant : AbstractQuadrant, IQuadrant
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
                    // Width 100, height 100 and a 60×20 mark give ((300 − 60)/2, (100 − 20)/2) =
                    // (120, 40).
                    result = new Point((3 * this.width - centerX) / 2, (this.height - centerY) / 2);
                    return result;
                }
                if (this.angle == 45 || this.angle == -45)
                {
                    // A mark that fits one cell is centered in the cell at (width, 0).
                    if (centerX <= this.width && centerY <= this.height)
                    {
                        result = AbstractQuadrant.GetCenterPosition(this.width, 0, this.width, this.height, centerX, centerY);
                        return result;
                    }
                    if (centerY <= this.height * 2)
                    {
                        // Height alone decides this case; a mark up to two rows tall is centered
                        // across the grid width with its top edge at 0.
                        result = new Point((this.width * 3 - centerX) / 2, 0);
                        return result;
                    }
                    // Taller marks are centered on the top two rows across all three columns.
                    result = AbstractQuadrant.GetCenterPosition(0, 0, this.width * 3, this.height * 2, centerX, centerY);
                    return result;
                }
                else
                {
                    // Other angles center horizontally with the top edge at 0.
                    result = new Point((3 * this.width - centerX) / 2, 0);
                }
            }
            else
            {
                if (this.angle == 0)
                {
                    // Centered across the grid width in the third row: width 100, height 100 and a
                    // 60×20 mark give (120, 240).
                    result = new Point((3 * this.width - centerX) / 2, 2 * this.height + (this.height - centerY) / 2);
                    return result;
                }
                if (this.angle == 45 || this.angle == -45)
                {
                    if (centerX <= this.width && centerY <= this.height)
                    {
                        // A mark that fits one cell is centered in the bottom-middle cell at
                        // (width, 2·height).
                        result = AbstractQuadrant.GetCenterPosition(this.width, 2 * this.height, this.width, this.height, centerX, centerY);
                        return result;
                    }
                    if (centerY <= this.height * 2)
                    {
                        result = new Point((this.width * 3 - centerX) / 2, 3 * this.height - centerY);
                        return result;
                    }
                    // Taller marks are centered on the bottom two rows across all three columns.
                    result = AbstractQuadrant.GetCenterPosition(0, this.height, this.width * 3, this.height * 2, centerX, centerY);
                    return result;
                }
                else
                {
                    // Other angles center horizontally with the bottom edge on 3·height.
                    result = new Point((3 * this.width - centerX) / 2, 3 * this.height - centerY);
                }
            }
            return result;
        }
    }
}
