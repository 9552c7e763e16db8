/*
 * Computes the start point for the left-middle cell. The IMAGE and non-IMAGE branches are
 * identical, so the mark's kind does not change the result. At angle 0 the mark hugs the left edge
 * centered on the middle row; on a diagonal it steps through three placements as it grows; any
 * other angle centers it in the left column over the full three-row height.
 */
using System.Drawing;

namespace TORSARA.Model
{
    internal class LMQuadrant : AbstractQuadrant, IQuadrant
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
                    // Height 100 with a scaled height of 20 gives (0, 100 + 40) = (0, 140).
                    result = new Point(0, this.height + (this.height - centerY) / 2);
                    return result;
                }
                if (this.angle == 45 || this.angle == -45)
                {
                    // Diagonal placement is chosen by size: fits one cell → centered in cell (0,
                    // height); width up to two cells → left edge, centered on 3·height; wider →
                    // centered on a block two cells wide and three tall. Example with a 100×100
                    // cell and a 150×80 mark: 150 > 100, 150 ≤ 200, so (0, (300 − 80)/2) = (0,
                    // 110).
                    if (centerX <= this.width && centerY <= this.height)
                    {
                        result = AbstractQuadrant.GetCenterPosition(0, this.height, this.width, this.height, centerX, centerY);
                        return result;
                    }
                    if (centerX <= this.width * 2)
                    {
                        result = new Point(0, (this.height * 3 - centerY) / 2);
                        return result;
                    }
                    result = AbstractQuadrant.GetCenterPosition(0, 0, this.width * 2, this.height * 3, centerX, centerY);
                    return result;
                }
                else
                {
                    // Width 100, height 100 and a 60×80 mark give ((100 − 60)/2, (300 − 80)/2) =
                    // (20, 110).
                    result = new Point((this.width - centerX) / 2, (3 * this.height - centerY) / 2);
                }
            }
            else
            {
                if (this.angle == 0)
                {
                    // Same as the IMAGE branch above; the duplicated code must be kept in step
                    // when either side changes.
                    result = new Point(0, this.height + (this.height - centerY) / 2);
                    return result;
                }
                if (this.angle == 45 || this.angle == -45)
                {
                    if (centerX <= this.width && centerY <= this.height)
                    {
                        result = AbstractQuadrant.GetCenterPosition(0, this.height, this.width, this.height, centerX, centerY);
                        return result;
                    }
                    if (centerX <= this.width * 2)
                    {
                        result = new Point(0, (this.height * 3 - centerY) / 2);
                        return result;
                    }
                    result = AbstractQuadrant.GetCenterPosition(0, 0, this.width * 2, this.height * 3, centerX, centerY);
                    return result;
                }
                else
                {
                    result = new Point((this.width - centerX) / 2, (3 * this.height - centerY) / 2);
                }
            }
            return result;
        }
    }
}
