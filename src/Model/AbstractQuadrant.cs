/*
 * Base for the grid cells of a 3×3 watermark layout. Callers fill in the cell size, the mark's
 * rendered size, angle, kind and text length through the setters, then ask a subclass for the
 * top-left point where the mark starts. Every GetStartPoint shown calls GetZoom, so the setters
 * must run first. GetZoom shrinks the mark to fit and then raises it if the scale per unit of
 * length would fall below DPI_LIMIT. GetCenterPosition centers a box inside a rectangle.
 */
using System;
using System.Drawing;

namespace TORSARA.Model
{
	public abstract class AbstractQuadrant
	{
		protected const int DPI_LIMIT = 8;

		protected int width;

		protected int height;

		protected int fontWidth;

		protected int fontHeight;

		protected int angle;

		protected WMRK_TYPE type;

        /// <summary>
        /// Defaults to 190 until SetTextLength replaces it; GetZoom divides by this value in its
        /// lower-bound test.
        /// </summary>
        protected int length = 190;

		public abstract Point GetStartPoint();

		public void SetSize(int width, int height)
		{
			this.width = width;
			this.height = height;
		}

		public void SetFontSize(int fontWidth, int fontHeight)
		{
			this.fontWidth = fontWidth;
			this.fontHeight = fontHeight;
		}

		public void SetDirection(int angle)
		{
			this.angle = angle;
		}

		public void SetType(WMRK_TYPE type)
		{
			this.type = type;
		}

		public void SetTextLength(int length)
		{
			this.length = length;
		}

		/// <summary>
		/// The fit limit depends on angle: three cell widths at 0, one cell in each direction at
		/// ±45, three cell heights otherwise; the fitted value never exceeds 1. Example at angle 0
		/// with width 100, fontWidth 600, length 10: 3·100/600 = 0.5, and 600·0.5/10 = 30 is not
		/// under 8, so 0.5 is returned.
		/// </summary>
		public virtual double GetZoom()
		{
			double zoom = 1.0;
			if (this.angle == 0)
			{
				zoom = ((3.0 * this.width / this.fontWidth < 1.0) ? (3.0 * this.width / this.fontWidth) : 1.0);
				// The lower bound can push zoom above 1: with fontWidth 600 and the default length
				// 190, any zoom below 8·190/600 ≈ 2.53 is replaced by 2.53.
				if (this.fontWidth * zoom / this.length < DPI_LIMIT)
				{
					zoom = 1.0 * DPI_LIMIT * this.length / this.fontWidth;
				}
			}
			else if (this.angle == 45 || this.angle == -45)
			{
				double rateWidth = 1.0 * this.width / this.fontWidth;
				double rateHeight = 1.0 * this.height / this.fontHeight;
				zoom = ((rateWidth < 1.0 || rateHeight < 1.0) ? ((rateWidth < rateHeight) ? rateWidth : rateHeight) : 1.0);
				// At ±45 the width is multiplied by √2 before testing against DPI_LIMIT, and the
				// reset value divides by the same factor.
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

		/// <summary>
		/// For a rectangle at (100, 0) sized 100×50 and a 40×20 box this returns (100/2 + 100 − 20,
		/// 50/2 + 0 − 10) = (130, 15).
		/// </summary>
		protected static Point GetCenterPosition(int rectX, int rectY, int rectWidth, int rectHeight, int imgWidth, int imgHeight)
		{
			return new Point(rectWidth / 2 + rectX - imgWidth / 2, rectHeight / 2 + rectY - imgHeight / 2);
		}
	}
}
