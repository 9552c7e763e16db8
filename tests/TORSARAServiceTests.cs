/*
 * Drives TORSARAService only through TORSARAInterface, as a COM client would: licence refusal,
 * error codes and texts, PDF pages, JPEG and PNG output, the nine locations, and colour. Each test
 * gets its own temporary folder, created in the constructor and deleted with everything in it by
 * Dispose. NewService sets text and size 16 on a fresh service, and MakeJpeg writes a white 300 by
 * 300 JPEG. WatermarkPixels marks that file and visits every pixel, and Watermark reduces the
 * visit to the bounding box of darkened pixels.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using PdfSharp.Pdf;
using PdfSharp.Pdf.IO;
using TORSARA;
using Xunit;

namespace TORSARA.Tests
{
    /// <summary>
    /// 通过TORSARAService（COM客户端的调用方式）检查各项功能
    /// </summary>
    public class TORSARAServiceTests : IDisposable
    {
        private const int SIDE = 300;
        /// <summary>
        /// xUnit makes a new instance per test, so each test gets a distinct folder and parallel
        /// tests cannot clash over files.
        /// </summary>
        private readonly string dir = Path.Combine(Path.GetTempPath(), "torsara-" + Guid.NewGuid().ToString("N"));

        public TORSARAServiceTests()
        {
            Directory.CreateDirectory(dir);
        }

        public void Dispose()
        {
            Directory.Delete(dir, true);
        }

        [Fact]
        public void InitLicenseRefusesWithoutLicence()
        {
            TORSARAInterface service = new TORSARAService();

            // Without a licence, InitLicense returns false and leaves error code 1 with its
            // message.
            Assert.False(service.InitLicense());
            Assert.Equal(1, service.GetErrorCode());
            Assert.Equal("Initializing add watermark component failed!", service.GetErrorDescription());
        }

        [Fact]
        public void PdfGetsTheStampOnEveryPage()
        {
            string file = Path.Combine(dir, "two pages.pdf");
            using (PdfDocument document = new PdfDocument())
            {
                document.AddPage();
                document.AddPage();
                document.Save(file);
            }

            Assert.True(NewService("PDF mark").AddWatermark(file));

            using (PdfDocument document = PdfReader.Open(file, PdfDocumentOpenMode.Import))
            {
                Assert.Equal(2, document.PageCount);
                foreach (PdfPage page in document.Pages)
                {
                    // Pages from AddPage start blank, so a non-empty /XObject dictionary shows an
                    // image was drawn on every page.
                    Assert.NotEmpty(page.Resources.Elements.GetDictionary("/XObject").Elements);
                }
            }
        }

        [Fact]
        public void JpegIsMarkedInTheTopLeftThirdByDefault()
        {
            Rectangle marked = Watermark(NewService("Mark"));

            // With SIDE 300 the mark must begin in the top-left 100 by 100 cell and end by x and y
            // 200.
            Assert.True(marked.Left < SIDE / 3 && marked.Top < SIDE / 3, "marked at " + marked);
            Assert.True(marked.Right <= 2 * SIDE / 3 && marked.Bottom <= 2 * SIDE / 3, "marked at " + marked);
        }

        [Fact]
        public void PngStaysPngWithItsTransparency()
        {
            string file = Path.Combine(dir, "clear.png");
            using (Bitmap image = new Bitmap(SIDE, SIDE))
            {
                // Gives the PNG a 96 DPI resolution, as MakeJpeg does for the JPEG.
                image.SetResolution(96, 96);
                image.Save(file, ImageFormat.Png);
            }

            Assert.True(NewService("Mark").AddWatermark(file));

            using (Bitmap image = new Bitmap(file))
            {
                Assert.Equal(ImageFormat.Png, image.RawFormat);
                // The bottom-right corner lies far from the default top-left mark, so alpha 0
                // there shows the transparent background survived the save.
                Assert.Equal(0, image.GetPixel(SIDE - 1, SIDE - 1).A);
            }
        }

        [Fact]
        public void EmptyTextFails()
        {
            TORSARAInterface service = NewService("");

            // Empty text makes AddWatermark fail with error code 2.
            Assert.False(service.AddWatermark(MakeJpeg()));
            Assert.Equal(2, service.GetErrorCode());
            Assert.Equal("Add watermark failed!", service.GetErrorDescription());
        }

        [Fact]
        public void LocationsOneToNineAreTheGridFromTopLeft()
        {
            for (int location = 1; location <= 9; location++)
            {
                TORSARAInterface service = NewService("Mark");
                service.SetLocation(location);

                Rectangle marked = Watermark(service);

                // With cell 100, location 6 gives column 5 % 3 = 2 and row 5 / 3 = 1, so the
                // centre must fall in x 200 to 299 and y 100 to 199.
                int cell = SIDE / 3;
                Point center = new Point(marked.Left + marked.Width / 2, marked.Top + marked.Height / 2);
                Assert.True(center.X / cell == (location - 1) % 3 && center.Y / cell == (location - 1) / 3,
                    "location " + location + " marked at " + marked);
            }
        }

        [Fact]
        public void LookIsDrawnAsSet()
        {
            TORSARAInterface service = NewService("Red");
            service.SetColor(0xFF0000);
            service.SetOpacity(100);
            service.SetSize(20);
            service.SetFont("No Such Font");
            service.SetFontStyle(2);

            int redOverBlue = 0, blueOverRed = 0;
            WatermarkPixels(service, (x, y, pixel) =>
            {
                redOverBlue = Math.Max(redOverBlue, pixel.R - pixel.B);
                blueOverRed = Math.Max(blueOverRed, pixel.B - pixel.R);
            });
            // Requiring no pixel much bluer than red would catch red and blue swapped when
            // 0xFF0000 is turned into a colour.
            Assert.True(redOverBlue > 150 && blueOverRed < 80, "red over blue " + redOverBlue + ", blue over red " + blueOverRed);
        }

        private static TORSARAInterface NewService(string text)
        {
            TORSARAInterface service = new TORSARAService();
            // The false result is ignored; the other tests expect AddWatermark to succeed after a
            // refused licence.
            service.InitLicense();
            service.SetText(text);
            service.SetSize(16);
            return service;
        }

        /// <summary>
        /// 为白色JPEG添加水印，返回变化像素的范围
        /// </summary>
        private Rectangle Watermark(TORSARAInterface service)
        {
            // Starts inverted so the first hit sets every edge; if nothing is hit, right stays 0
            // and the assertion below fails.
            int left = SIDE, top = SIDE, right = 0, bottom = 0;
            WatermarkPixels(service, (x, y, pixel) =>
            {
                // A pixel counts as marked when any channel drops below 195, which allows for JPEG
                // noise near white.
                if (Math.Min(pixel.R, Math.Min(pixel.G, pixel.B)) < 195)
                {
                    left = Math.Min(left, x);
                    top = Math.Min(top, y);
                    // Right and bottom are exclusive edges, hence the +1, so FromLTRB's width and
                    // height count pixels.
                    right = Math.Max(right, x + 1);
                    bottom = Math.Max(bottom, y + 1);
                }
            });
            Assert.True(right > left, "nothing was drawn");
            return Rectangle.FromLTRB(left, top, right, bottom);
        }

        /// <summary>
        /// 为白色JPEG添加水印，再逐一访问其像素
        /// </summary>
        private void WatermarkPixels(TORSARAInterface service, Action<int, int, Color> visit)
        {
            string file = MakeJpeg();
            Assert.True(service.AddWatermark(file));

            using (Bitmap image = new Bitmap(file))
            {
                for (int x = 0; x < image.Width; x++)
                {
                    for (int y = 0; y < image.Height; y++)
                    {
                        visit(x, y, image.GetPixel(x, y));
                    }
                }
            }
        }

        /// <summary>
        /// 生成白色JPEG；libgdiplus不写入DPI，而读取时需要DPI，故在JFIF头中写入96 DPI
        /// </summary>
        private string MakeJpeg()
        {
            string file = Path.Combine(dir, Guid.NewGuid().ToString("N") + ".jpg");
            using (Bitmap image = new Bitmap(SIDE, SIDE))
            using (MemoryStream jpeg = new MemoryStream())
            {
                using (Graphics graphics = Graphics.FromImage(image))
                {
                    graphics.Clear(Color.White);
                }
                image.Save(jpeg, ImageFormat.Jpeg);
                byte[] bytes = jpeg.ToArray();
                // In the JFIF header after the SOI marker, byte 13 is the density unit (1 means
                // dots per inch), and bytes 15 and 17 are the low bytes of the X and Y densities.
                bytes[13] = 1;
                bytes[15] = 96;
                bytes[17] = 96;
                File.WriteAllBytes(file, bytes);
            }
            return file;
        }
    }
}
