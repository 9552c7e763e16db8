/*
 * Named rotation angles in degrees, from 0 to 135 in steps of 45, for a watermark's Angle.
 */
namespace TORSARA.Options
{
    public sealed class DirectionOptions
    {
        public static float Rotate0 = 0f;

        public static float Rotate45 = 45f;

        public static float Rotate90 = 90f;

        public static float Rotate135 = 135f;
    }
}
