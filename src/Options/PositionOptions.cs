/*
 * Names the nine cells of the 3×3 placement grid as shared SquaredPosition instances, each built
 * as (row, column) with row 0 named Top and column 0 named Left. The fields are public, static and
 * not readonly, and Watermarker.Position stores whatever reference it is given, so every mark set
 * to the same option refers to the same object.
 */
using TORSARA.Model;

namespace TORSARA.Options
{
    public sealed class PositionOptions
    {
        public static SquaredPosition LeftTop = new SquaredPosition(0, 0);
        public static SquaredPosition MiddileTop = new SquaredPosition(0, 1);
        public static SquaredPosition RightTop = new SquaredPosition(0, 2);
        public static SquaredPosition LeftMiddle = new SquaredPosition(1, 0);
        public static SquaredPosition Center = new SquaredPosition(1, 1);
        public static SquaredPosition RightMiddle = new SquaredPosition(1, 2);
        public static SquaredPosition LeftBottom = new SquaredPosition(2, 0);
        public static SquaredPosition MiddleBottom = new SquaredPosition(2, 1);
        public static SquaredPosition RightBottom = new SquaredPosition(2, 2);
    }
}
