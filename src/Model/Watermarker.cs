/*
 * Defines the placement settings a watermark carries. SquaredPosition is an immutable row/column
 * pair naming a cell of the 3×3 grid, and Watermarker stores that position together with a
 * rotation angle and an opacity for subclasses such as TextWatermarker.
 */
namespace TORSARA.Model
{
    public class SquaredPosition
    {
        private int col;
        private int row;

        /// <summary>
        /// Arguments are taken as (row, col), the order PositionOptions uses, even though the
        /// fields are declared column first.
        /// </summary>
        public SquaredPosition(int row, int col)
        {
            this.col = col;
            this.row = row;
        }

        public int Col
        {
            get
            {
                return col;
            }
        }

        public int Row
        {
            get
            {
                return row;
            }
        }

    }

    public abstract class Watermarker
    {
        /// <summary>
        /// Defaults to row 0, column 0, the cell PositionOptions names LeftTop; opacity defaults to
        /// 0.5.
        /// </summary>
        protected SquaredPosition position = new SquaredPosition(0, 0);
        protected float angle;
        protected double opacity = 0.5;

        public SquaredPosition Position
        {
            get
            {
                return this.position;
            }
            set
            {
                this.position = value;
            }
        }

        public float Angle
        {
            get
            {
                return this.angle;
            }
            set
            {
                this.angle = value;
            }
        }

        public double Opacity
        {
            get
            {
                return this.opacity;
            }
            set
            {
                this.opacity = value;
            }
        }
    }
}
