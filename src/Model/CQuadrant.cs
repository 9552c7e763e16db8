/*
 * Places the mark in the center cell of the 3×3 grid, whose top-left corner is (width, height).
 * GetZoom is overridden with the base rules except at ±45 degrees, where both fit ratios use three
 * cells instead of one, so a diagonal mark only shrinks once it exceeds the whole grid.
 */
using System;
using System.Drawing;

namespace TORSARA.Model
{
    internal class CQuadrant : AbstractQuadrant, IQuadrant
    {
        public override Point GetStartPoint()
        {
            // GetZoom runs twice; both calls read the same fields, so the two scale factors match.
            int centerX = (int)(this.fontWidth * this.GetZoom());
            int centerY = (int)(this.fontHeight * this.GetZoom());
            // Using width and height as the rectangle origin centers the mark on (1.5·width,
            // 1.5·height); a 100×100 cell and a 60×20 mark give (120, 140).
            return AbstractQuadrant.GetCenterPosition(this.width, this.height, this.width, this.height, centerX, centerY);
        }

        public override double GetZoom()
        {
            double zoom = 1.0;
            if (this.angle == 0)
            {
                zoom = ((3.0 * this.width / this.fontWidth < 1.0) ? (3.0 * this.width / this.fontWidth) : 1.0);
                if (this.fontWidth * zoom / this.length < DPI_LIMIT)
                {
                    zoom = 1.0 * DPI_LIMIT * this.length / this.fontWidth;
                }
            }
            else if (this.angle == 45 || this.angle == -45)
            {
                // The factor 3 here is what separates this override from the base version, which
                // uses 1.
                double rateWidth = 3.0 * this.width / this.fontWidth;
                double rateHeight = 3.0 * this.height / this.fontHeight;
                zoom = ((rateWidth < 1.0 || rateHeight < 1.0) ? ((rateWidth < rateHeight) ? rateWidth : rateHeight) : 1.0);
                if (Math.Sqrt(2.0) * this.fontWidth * zoom / this.length < DPI_LIMIT)
                {
                    zoom = DPI_LIMIT * this.length / (Math.Sqrt(2.0) * this.fontWidth);
                }
            }
            else
            {
                zoom = ((3.0 * this.height / this.fontHeight < 1.0) ? (3.0 * this.height / this.fontHeight) : 1.0);
                if (this.fontHeight * zoom / this.length < DPI_LIMIT)
                {
                    zoom = 1.0 * DPI_LIMIT * this.length / this.fontHeight;
                }
            }
            return zoom;
        }
    }
}
