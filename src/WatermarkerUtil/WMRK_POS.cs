/*
 * Nine grid cells numbered row by row: value = row × 3 + column, 0 top-left.
 */
namespace TORSARA.WatermarkerUtil
{
    public enum WMRK_POS
    {
       
        LEFT_TOP=0,
        MIDDLE_TOP=1,
        RIGHT_TOP=2,
        LEFT_MIDDLE=3,
        CENTER=4,
        RIGHT_MIDDLE=5,
        LEFT_BOTTOM=6,
        MIDDLE_BOTTOM=7,
        RIGHT_BOTTOM=8

    }
}
