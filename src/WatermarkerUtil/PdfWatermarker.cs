/*
 * Stamps the text watermark onto every page of a PDF with Aspose.Pdf. The text is rendered to a
 * bitmap at a fixed 200 DPI, rotated, encoded as PNG in memory and placed with one IQuadrant
 * computed from the first page's size, so every page gets the same offset and zoom. The whole
 * document is then saved to memory and written back over the original file through the same
 * stream, which is closed whether or not the work succeeds.
 */
using System;
using System.IO;
using System.Drawing;
using Aspose.Pdf;
using TORSARA.Options;
using TORSARA.Model;

namespace TORSARA.WatermarkerUtil
{
    public class PdfWatermarker:IWatermarker
    {
        /// <summary>
        /// Every bitmap here uses this DPI, so a 36-point font measures about 100 pixels per em (36
        /// × 200 / 72).
        /// </summary>
        private const float DEFAULT_DPI = 200.0f;
        private string sourceFile;

        public PdfWatermarker(string sourceFile)
        {
            this.sourceFile = sourceFile;
        }

        /// <summary>
        /// 为PDF文档添加水印
        /// </summary>
        /// <param name="options">添加水印选项</param> 
        public bool AddWMRK(WatermarkerOptions options)
        {
            // Opened outside AddWatermarker's try, so a missing or locked file throws from here
            // instead of returning false; AddWatermarker closes the stream.
            Stream streamPDF = File.Open(sourceFile, FileMode.Open, FileAccess.ReadWrite);

            return AddWatermarker(streamPDF, options);
        }

        public bool AddWatermarker(Stream srcStream, WatermarkerOptions options)
        {
            try
            {
                // If TextWaterMarker is null the stamping is skipped, but the document is still
                // saved back over the file.
                Aspose.Pdf.Document pdfDoc = new Aspose.Pdf.Document(srcStream);
                //判断是否添加文字水印
                if (options.TextWaterMarker != null)
                {
                    System.Drawing.Imaging.PixelFormat pixFmt = System.Drawing.Imaging.PixelFormat.Format32bppPArgb;
                    // A throwaway 30x30 bitmap only supplies a 200-DPI Graphics for MeasureString;
                    // it is disposed right after measuring.
                    Bitmap bmp = new Bitmap(30, 30, pixFmt);
                    bmp.SetResolution(DEFAULT_DPI, DEFAULT_DPI);
                    Graphics g = System.Drawing.Graphics.FromImage(bmp);

                    // Same mapping as in the image watermarker: values outside 2-4 render as
                    // regular.
                    Font font;
                    switch (options.TextWaterMarker.FontStyle)
                    {

                        case FontStyle.BOLD:
                            font = new Font(options.TextWaterMarker.Font, options.TextWaterMarker.Size, System.Drawing.FontStyle.Bold);
                            break;
                        case FontStyle.ITALIC:
                            font = new Font(options.TextWaterMarker.Font, options.TextWaterMarker.Size, System.Drawing.FontStyle.Italic);
                            break;
                        case FontStyle.ALL:
                            System.Drawing.FontStyle style = System.Drawing.FontStyle.Bold | System.Drawing.FontStyle.Italic;
                            font = new Font(options.TextWaterMarker.Font, options.TextWaterMarker.Size, style);
                            break;
                        default:
                            font = new Font(options.TextWaterMarker.Font, options.TextWaterMarker.Size, System.Drawing.FontStyle.Regular);
                            break;
                    }

                    SizeF sizef = g.MeasureString(options.TextWaterMarker.Text, font);

                    bmp.Dispose();
                    g.Dispose();

                    // Sized to the measured text truncated to whole pixels; the colour's alpha is
                    // fixed at 200 and the user's opacity is applied by the stamp.
                    Bitmap textImage = new Bitmap((int)sizef.Width, (int)sizef.Height, pixFmt);
                    textImage.SetResolution(DEFAULT_DPI, DEFAULT_DPI);
                    Graphics textGraph = System.Drawing.Graphics.FromImage(textImage);
                    Brush textBrush = new SolidBrush(System.Drawing.Color.FromArgb(200, options.TextWaterMarker.Color));
                    textGraph.DrawString(options.TextWaterMarker.Text, font, textBrush, 0, 0);


                    Bitmap imgWMRK;

                    //如果文字旋转45度或-45度时，采用水平镜像方式旋转
                    if (Math.Abs((int)options.TextWaterMarker.Angle) == 45)
                    {
                        // Exactly 45 or -45 after truncation to int is applied with its sign
                        // flipped; 30 or 45.5 rotate as given.
                        imgWMRK = GetRotateBitmap(textImage, -options.TextWaterMarker.Angle);
                    }
                    else
                    {
                        imgWMRK = GetRotateBitmap(textImage, options.TextWaterMarker.Angle);
                    }


                    // The unrotated bitmap is no longer needed once GetRotateBitmap has returned a
                    // new one.
                    textImage.Dispose();
                    textGraph.Dispose();







                    using (MemoryStream mStrWMRK = new MemoryStream())
                    {
                        // Encoded once as PNG, keeping the transparent background around the
                        // rotated text; Position is reset because Save leaves it at the end.
                        imgWMRK.Save(mStrWMRK, System.Drawing.Imaging.ImageFormat.Png);
                        mStrWMRK.Position = 0;


                        SquaredPosition position = options.TextWaterMarker.Position;

                        IQuadrant quadrant = GetQuadrant(position);

                        quadrant.SetDirection((int)options.TextWaterMarker.Angle);
                        quadrant.SetFontSize(imgWMRK.Width, imgWMRK.Height);
                        // Pages are 1-based in Aspose.Pdf; the first page's rectangle, in points,
                        // sets the cell for all pages, e.g. 595x842 gives 198x280.
                        quadrant.SetSize((int)(pdfDoc.Pages[1].Rect.Width / 3), (int)(pdfDoc.Pages[1].Rect.Height / 3));
                        quadrant.SetTextLength(options.TextWaterMarker.Text.Length);
                        quadrant.SetType(WMRK_TYPE.PDF);

                        //向文档的每页添加印章
                        foreach (Aspose.Pdf.Page page in pdfDoc.Pages)
                        {
                            // Each page gets its own ImageStamp over the shared PNG stream, with
                            // the same indents, zoom and opacity.
                            ImageStamp imageStamp = new ImageStamp(mStrWMRK);
                            imageStamp.Opacity = options.TextWaterMarker.Opacity;
                            imageStamp.XIndent = quadrant.GetStartPoint().X;
                            imageStamp.YIndent = quadrant.GetStartPoint().Y;
                            imageStamp.Zoom = quadrant.GetZoom();
                            page.AddStamp(imageStamp);
                        }

                    }
                    imgWMRK.Dispose();
                }
                //先保存到内存，再替换源流的全部内容
                MemoryStream mStrPDF = new MemoryStream();
                // Saving to memory first and then truncating srcStream with SetLength(0) means no
                // bytes of the old file remain when the new one is shorter.
                pdfDoc.Save(mStrPDF);
                srcStream.SetLength(0);
                mStrPDF.WriteTo(srcStream);
            }
            catch (Exception e)
            {
                // Any exception reports false; the finally block still closes the stream.
                return false;
            }

            finally
            {
                // Closes the file stream on success and failure alike, so the caller must not
                // reuse it.
                srcStream.Close();

            }


            return true;

        }



        /// <summary>
        /// 重绘bitmap图片
        /// </summary>
        /// <param name="bmp">原bitmap图片</param>
        /// <param name="angle">旋转角度</param>
        /// <returns></returns>
        private Bitmap GetRotateBitmap(Bitmap bmp, float angle)
        {
            // Same rotation as the image watermarker's helper but at the fixed 200 DPI: the result
            // is the rotated rectangle's bounding box, e.g. 100x20 at 90 degrees gives 20x100.
            int w = bmp.Width;
            int h = bmp.Height;
            
            System.Drawing.Imaging.PixelFormat pf = System.Drawing.Imaging.PixelFormat.Format32bppPArgb;
            Bitmap tmp = new Bitmap(w, h, pf);
            tmp.SetResolution(DEFAULT_DPI, DEFAULT_DPI);
            Graphics g = System.Drawing.Graphics.FromImage(tmp);
            g.Clear(System.Drawing.Color.Transparent);
            g.DrawImageUnscaled(bmp, 1, 1);
            g.Dispose();

            System.Drawing.Drawing2D.GraphicsPath path = new System.Drawing.Drawing2D.GraphicsPath();
            path.AddRectangle(new System.Drawing.RectangleF(0f, 0f, w, h));
            System.Drawing.Drawing2D.Matrix mtrx = new System.Drawing.Drawing2D.Matrix();
            mtrx.Rotate(angle);
            System.Drawing.RectangleF rct = path.GetBounds(mtrx);

            Bitmap dst = new Bitmap((int)rct.Width, (int)rct.Height, pf);
            dst.SetResolution(DEFAULT_DPI, DEFAULT_DPI);
            g = System.Drawing.Graphics.FromImage(dst);
            g.Clear(System.Drawing.Color.Transparent);
            // Moves the rotated content from negative coordinates into dst's visible area.
            g.TranslateTransform(-rct.X, -rct.Y);
            g.RotateTransform(angle);
            g.InterpolationMode =System.Drawing.Drawing2D.InterpolationMode.HighQualityBilinear;
            g.DrawImageUnscaled(tmp, 0, 0);
            g.Dispose();
            tmp.Dispose();
            return dst;
        }

        /// <summary>
        /// 获取指定象限
        /// </summary>
        /// <param name="position"></param>
        /// <returns></returns>
        private IQuadrant GetQuadrant(SquaredPosition position)
        {
            // Row and Col map row-major to the nine cells; any unmatched pair, such as a negative
            // column, falls to RIGHT_BOTTOM.
            QuadrantFactory quadrantFactory = QuadrantFactory.GetInstance();
            IQuadrant quadrant;
            if (position.Col == 0 && position.Row == 0)
            {
                quadrant = quadrantFactory.GetQuadrant(WMRK_POS.LEFT_TOP);
            }
            else if (position.Row == 0 && position.Col == 1)
            {
                quadrant = quadrantFactory.GetQuadrant(WMRK_POS.MIDDLE_TOP);
            }
            else if (position.Row == 0 && position.Col == 2)
            {
                quadrant = quadrantFactory.GetQuadrant(WMRK_POS.RIGHT_TOP);
            }
            else if (position.Row == 1 && position.Col == 0)
            {
                quadrant = quadrantFactory.GetQuadrant(WMRK_POS.LEFT_MIDDLE);
            }
            else if (position.Row == 1 && position.Col == 1)
            {
                quadrant = quadrantFactory.GetQuadrant(WMRK_POS.CENTER);
            }
            else if (position.Row == 1 && position.Col == 2)
            {
                quadrant = quadrantFactory.GetQuadrant(WMRK_POS.RIGHT_MIDDLE);
            }
            else if (position.Row == 2 && position.Col == 0)
            {
                quadrant = quadrantFactory.GetQuadrant(WMRK_POS.LEFT_BOTTOM);
            }
            else if (position.Row == 2 && position.Col == 1)
            {
                quadrant = quadrantFactory.GetQuadrant(WMRK_POS.MIDDLE_BOTTOM);
            }
            else
            {
                quadrant = quadrantFactory.GetQuadrant(WMRK_POS.RIGHT_BOTTOM);
            }
            return quadrant;
        }


    }
}
