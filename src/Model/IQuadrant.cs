/*
 * Places a watermark in one grid cell: callers set size, angle, text length and type, then read
 * the start point and zoom.
 */
using System.Drawing;

namespace TORSARA.Model
{
    public interface IQuadrant
    {
        void SetType(WMRK_TYPE type);

        void SetSize(int width, int height);

        void SetFontSize(int fontWidth, int fontHeight);

        void SetDirection(int angle);

        void SetTextLength(int length);

        Point GetStartPoint();


        double GetZoom();
    }
}
