/*
 * Draws the text watermark onto an image file and replaces the file with the result. AddWMRK
 * copies the source onto a 32-bit bitmap, renders the text in the chosen font into its own bitmap
 * and rotates it with GetRotateBitmap. It then asks an IQuadrant, picked by GetQuadrant from the
 * grid position, for a start point and zoom within a cell one third of the image's width and
 * height. The scaled text is drawn with the opacity from GetImageAttributes, saved to a temp file
 * beside the source, copied over the source and deleted. The DPI fields are set in AddWMRK and
 * read by GetRotateBitmap.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Drawing;
using TORSARA.Options;
using TORSARA.Model;

namespace TORSARA.WatermarkerUtil
{
    /// <summary>
    /// 图像添加水印实现类
    /// </summary>
    public class ImageWatermarker :IWatermarker
    {
        private double waterMarkerX = 0;            //水印X坐标
        private double waterMarkerY = 0;            //水印Y坐标
        private string sourceFile;
        /// <summary>
        /// Set from the source image in AddWMRK before GetRotateBitmap runs, which stamps them on
        /// every bitmap it creates.
        /// </summary>
        private float horizontalDpi;
        private float verticalDpi;

        public ImageWatermarker(string sourceFile)
        {
            this.sourceFile = sourceFile;
        }

        /// <summary>
        /// 指定水印位置
        /// </summary>
        /// <param name="position">方形位置</param>
        /// <param name="image">图像</param>
        private void SetWatermarkerPosition(SquaredPosition position,Image image)
        {
            
            double imageWidth = image.Width;
            double imageHeigth = image.Height;

            // Each cell is a third of the image; X is the cell's left edge and Y counts rows up
            // from the bottom, e.g. 900x600 with Col 1, Row 0 gives X 300, Y 400.
            waterMarkerX = position.Col * imageWidth / 3;
            waterMarkerY = (2 - position.Row) * imageHeigth / 3;
            
        }



        /// <summary>
        /// 为图片添加水印
        /// </summary>
        /// <param name="options">添加水印的选项</param>
        public bool AddWMRK(WatermarkerOptions options)
        {
            string addWMRKFile;//添加水印后的文件名
         
            double watermarkerZoom;//水印图片放大倍数

            System.Drawing.Bitmap sourceImage;//用于添加水印的图像对象
            System.Drawing.Graphics oGraphic;

            // Image.FromFile keeps the file open until the image is disposed, which is why
            // sourceImage is disposed before the result overwrites sourceFile.
            try
            {
                //加载源图像
                sourceImage = (System.Drawing.Bitmap)Image.FromFile(sourceFile);

                //设置分辨率
                using (Bitmap newBmp = new Bitmap(sourceImage.Width, sourceImage.Height, System.Drawing.Imaging.PixelFormat.Format32bppPArgb))
                {
                    // The source is redrawn onto a fresh 32-bit premultiplied-alpha bitmap of the
                    // same size and DPI; Graphics.FromImage fails on indexed formats such as many
                    // GIFs, so all drawing goes onto this copy.
                    horizontalDpi = sourceImage.HorizontalResolution;
                    verticalDpi = sourceImage.VerticalResolution;
                    newBmp.SetResolution(horizontalDpi, verticalDpi);

                    oGraphic = System.Drawing.Graphics.FromImage(newBmp);
                    oGraphic.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
                    oGraphic.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
                    oGraphic.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;
                    oGraphic.DrawImage(sourceImage, new Rectangle(0, 0, newBmp.Width, newBmp.Height), 0, 0, sourceImage.Width, sourceImage.Height, System.Drawing.GraphicsUnit.Pixel);

                    Graphics drawGrap = System.Drawing.Graphics.FromImage(newBmp);

                    // REGULAR and any value outside 2-4 take the default branch; Size is in
                    // points, the Font constructor's default unit.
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


                    // Measured on the target's Graphics so the text bitmap matches the image's
                    // DPI; the size is truncated to whole pixels.
                    SizeF textSize = drawGrap.MeasureString(options.TextWaterMarker.Text, font);
                    Bitmap textImage = new Bitmap((int)textSize.Width, (int)textSize.Height, System.Drawing.Imaging.PixelFormat.Format32bppPArgb);
                    textImage.SetResolution(horizontalDpi, verticalDpi);
                    Graphics textGraph = System.Drawing.Graphics.FromImage(textImage);
                    // Alpha is fixed at 200 of 255 here; the user's opacity is applied later
                    // through the colour matrix.
                    Brush textBrush = new SolidBrush(Color.FromArgb(200, options.TextWaterMarker.Color));
                    textGraph.DrawString(options.TextWaterMarker.Text, font, textBrush, 0, 0);
                    Bitmap imgW;
                    // The angle is truncated to int only for this test: exactly 45 or -45 is
                    // applied with its sign flipped, so 45 rotates as -45, while 30 or 45.5 pass
                    // unchanged.
                    if (Math.Abs((int)options.TextWaterMarker.Angle) == 45)
                    {
                        imgW = GetRotateBitmap(textImage, -options.TextWaterMarker.Angle);
                    }
                    else
                    {
                        imgW = GetRotateBitmap(textImage, options.TextWaterMarker.Angle);
                    }

                    
                

                    //设置水印文字显示位置
                    IQuadrant quadrant = GetQuadrant(options.TextWaterMarker.Position);
                

                    // Every quadrant input is set before GetZoom and GetStartPoint are read; the
                    // cell is a third of the image, e.g. 900x600 gives 300x200.
                    quadrant.SetDirection((int)options.TextWaterMarker.Angle);
                    quadrant.SetFontSize(imgW.Width, imgW.Height);
                    quadrant.SetSize(newBmp.Width / 3, newBmp.Height / 3);
                    quadrant.SetTextLength(options.TextWaterMarker.Text.Length);
                    quadrant.SetType(WMRK_TYPE.IMAGE);

				    watermarkerZoom = quadrant.GetZoom();
                 
						
                    // Draws the rotated text scaled by the zoom at the quadrant's start point,
                    // e.g. a 120x40 image with zoom 1.5 covers 180x60 pixels.
                    drawGrap.DrawImage(imgW, new Rectangle(quadrant.GetStartPoint().X, quadrant.GetStartPoint().Y, (int)(imgW.Width * watermarkerZoom), (int)(imgW.Height * watermarkerZoom)), 0, 0, imgW.Width, imgW.Height, System.Drawing.GraphicsUnit.Pixel, GetImageAttributes(options.TextWaterMarker.Opacity));


                    // GetTempFileName creates an empty, uniquely named file in the source folder
                    // and writes its path into the 260-character buffer.
                    string tempDir = System.IO.Path.GetDirectoryName(sourceFile) + "\\";
                    //保存带水印文件
                    StringBuilder path = new StringBuilder(260);
                    NativeMethods.GetTempFileName(tempDir, "", 0, path);
                    addWMRKFile = path.ToString();
                    // The extension test is case-insensitive, so a.GIF saves as GIF; other types
                    // reuse the source's own raw format.
                    if (sourceFile.ToLower().EndsWith("gif"))
                    {
                        newBmp.Save(addWMRKFile,System.Drawing.Imaging.ImageFormat.Gif);
                    }
                    else if(sourceFile.ToLower().EndsWith("bmp"))
                    {
                        newBmp.Save(addWMRKFile,System.Drawing.Imaging.ImageFormat.Bmp);
                    }
                    else
                    {
                        newBmp.Save(addWMRKFile,sourceImage.RawFormat);
                    }

                }
                // Releases the lock held since Image.FromFile so CopyTo can overwrite the source;
                // the temp file is then removed.
                sourceImage.Dispose();

                System.IO.FileInfo fi = new System.IO.FileInfo(addWMRKFile);
                fi.CopyTo(sourceFile, true);
                fi.Delete();

            }
            catch (Exception e)
            {

                // Any exception in loading, drawing or saving is reported only as false.
                return false;
            }
            return true;

        }




        /// <summary>
        /// 获取水印图片的属性
        /// </summary>
        /// <param name="opacity">透明度</param>
        /// <returns></returns>
        private System.Drawing.Imaging.ImageAttributes GetImageAttributes(double opacity)
        {
            // Identity colour matrix except Matrix33, which scales alpha: opacity 0.5 turns the
            // text's alpha 200 into 100.
            System.Drawing.Imaging.ImageAttributes retAttr = new System.Drawing.Imaging.ImageAttributes();
            System.Drawing.Imaging.ColorMatrix colorMatrix = new System.Drawing.Imaging.ColorMatrix();
            colorMatrix.Matrix00 = 1;
            colorMatrix.Matrix11 = 1;
            colorMatrix.Matrix22 = 1;
            colorMatrix.Matrix33 = (float)opacity;
            colorMatrix.Matrix44 = 1;
            retAttr.SetColorMatrix(colorMatrix);
            return retAttr;
        }




        /// <summary>
        /// 获取指定象限
        /// </summary>
        /// <param name="position"></param>
        /// <returns></returns>
        private IQuadrant GetQuadrant(SquaredPosition position)
        {
            // Maps Row and Col to the nine named cells, top row first; any other pair, including
            // negative or out-of-range values, gets RIGHT_BOTTOM.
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

        /// <summary>
        /// 重绘bitmap图片
        /// </summary>
        /// <param name="bmp">原bitmap图片</param>
        /// <param name="angle">旋转角度</param>
        /// <returns></returns>
        private Bitmap GetRotateBitmap(Bitmap bmp, float angle)
        {
            int w = bmp.Width;
            int h = bmp.Height;
            
            System.Drawing.Imaging.PixelFormat pf = System.Drawing.Imaging.PixelFormat.Format32bppPArgb;
            Bitmap tmp = new Bitmap(w, h, pf);
            // Uses the DPI fields, so AddWMRK must set them before calling this.
            tmp.SetResolution(horizontalDpi, verticalDpi);
            Graphics g = System.Drawing.Graphics.FromImage(tmp);
            g.Clear(System.Drawing.Color.Transparent);
            g.DrawImageUnscaled(bmp, 1, 1);
            g.Dispose();

            System.Drawing.Drawing2D.GraphicsPath path = new System.Drawing.Drawing2D.GraphicsPath();
            path.AddRectangle(new System.Drawing.RectangleF(0f, 0f, w, h));
            System.Drawing.Drawing2D.Matrix mtrx = new System.Drawing.Drawing2D.Matrix();
            mtrx.Rotate(angle);
            // Bounds of the w×h rectangle rotated about the origin; for 100x20 at 90 degrees the
            // corners land at x -20..0, y 0..100, giving X -20, width 20, height 100.
            System.Drawing.RectangleF rct = path.GetBounds(mtrx);

            Bitmap dst = new Bitmap((int)rct.Width, (int)rct.Height, pf);
            dst.SetResolution(horizontalDpi, verticalDpi);
            g = System.Drawing.Graphics.FromImage(dst);
            g.Clear(System.Drawing.Color.Transparent);
            // Shifts by -X, -Y so the rotated content lands inside dst, e.g. 20 pixels to the
            // right in the 90-degree case.
            g.TranslateTransform(-rct.X, -rct.Y);
            g.RotateTransform(angle);
            g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBilinear;
            g.DrawImageUnscaled(tmp, 0, 0);
            g.Dispose();
            tmp.Dispose();
            return dst;
        }

    }
}
