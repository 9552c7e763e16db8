/*
 * Lazily created single factory that turns a WMRK_POS into a fresh IQuadrant for that grid cell.
 */
using TORSARA.Model;

namespace TORSARA.WatermarkerUtil
{
    public class QuadrantFactory
    {
        private static QuadrantFactory factory;

        private QuadrantFactory()
        { 
        
        }

        public static QuadrantFactory GetInstance()
        {
            // Created on the first call and reused after that; the factory holds no other state.
            if (factory==null)
            {
                factory = new QuadrantFactory();
            }
            return factory;
        }

        /// <summary>
        /// Returns a new instance on each call, so setter state put into one quadrant is not shared
        /// with another call.
        /// </summary>
        public IQuadrant GetQuadrant(WMRK_POS pos)
        {
            switch (pos)
            {
                case WMRK_POS.LEFT_TOP:
                    return new LTQuadrant();
                case WMRK_POS.MIDDLE_TOP:
                    return new MTQuadrant();
                 case WMRK_POS.RIGHT_TOP:
                    return new RTQuadrant();
                 case WMRK_POS.LEFT_MIDDLE:
                    return new LMQuadrant();
                 case WMRK_POS.CENTER:
                    return new CQuadrant();
                 case WMRK_POS.RIGHT_MIDDLE:
                    return new RMQuadrant();
                 case WMRK_POS.LEFT_BOTTOM:
                    return new LBQuadrant();
                 case WMRK_POS.MIDDLE_BOTTOM:
                    return new MBQuadrant();
                 case WMRK_POS.RIGHT_BOTTOM:
                    return new RBQuadrant();

                default:
                    // Reached only by an int cast to WMRK_POS outside 0-8; callers then get null.
                    return null;
            }


        }

    }
}
