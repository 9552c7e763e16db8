// Stand-in for Aspose.Pdf (not served by any registry here): only the members that TORSARA
// calls, handing the PDF work on to PDFsharp. The licence always refuses, as no licence ships.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using PdfSharp.Drawing;
using PdfSharp.Pdf;
using PdfSharp.Pdf.IO;

namespace Aspose.Pdf
{
    public class License
    {
        public void SetLicense(Stream licenseStream)
        {
            // This stub always throws, so no licence is ever accepted; Aspose.Pdf accepts a valid
            // licence stream.
            throw new InvalidOperationException("No Aspose.Pdf licence is available to this stand-in.");
        }
    }

    public class Document
    {
        private readonly PdfDocument document;

        public Document(Stream stream)
        {
            MemoryStream copy = new MemoryStream();
            stream.CopyTo(copy);
            document = PdfReader.Open(copy, PdfDocumentOpenMode.Modify);
            Pages = new PageCollection(document);
        }

        public PageCollection Pages { get; }

        /// <summary>Writes the document where the stream stands, its offsets counted from its own start (hence the buffer).</summary>
        public void Save(Stream stream)
        {
            MemoryStream saved = new MemoryStream();
            document.Save(saved, false);
            saved.WriteTo(stream);
            stream.Flush();
        }
    }

    public class PageCollection : IEnumerable<Page>
    {
        private readonly PdfDocument document;

        internal PageCollection(PdfDocument document)
        {
            this.document = document;
        }

        /// <summary>Pages are numbered from 1.</summary>
        public Page this[int index] => new Page(document.Pages[index - 1]);

        public IEnumerator<Page> GetEnumerator()
        {
            foreach (PdfPage page in document.Pages)
            {
                yield return new Page(page);
            }
        }

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class Rectangle
    {
        public double Width { get; internal set; }

        public double Height { get; internal set; }
    }

    public class Page
    {
        private readonly PdfPage page;

        internal Page(PdfPage page)
        {
            this.page = page;
        }

        public Rectangle Rect => new Rectangle { Width = page.Width.Point, Height = page.Height.Point };

        /// <summary>Draws the stamp's image, one pixel as one point times Zoom, from its indents (y from the bottom).</summary>
        public void AddStamp(ImageStamp stamp)
        {
            using (MemoryStream png = stamp.ToPng())
            using (XImage image = XImage.FromStream(png))
            using (XGraphics graphics = XGraphics.FromPdfPage(page, XGraphicsPdfPageOptions.Append))
            {
                double width = image.PixelWidth * stamp.Zoom;
                double height = image.PixelHeight * stamp.Zoom;
                graphics.DrawImage(image, stamp.XIndent, page.Height.Point - stamp.YIndent - height, width, height);
            }
        }
    }

    public class ImageStamp
    {
        private readonly byte[] image;

        /// <summary>Takes the whole image that the stream holds, wherever its position stands.</summary>
        public ImageStamp(Stream stream)
        {
            stream.Position = 0;
            MemoryStream copy = new MemoryStream();
            stream.CopyTo(copy);
            image = copy.ToArray();
        }

        public double XIndent { get; set; }

        public double YIndent { get; set; }

        public double Zoom { get; set; } = 1.0;

        public double Opacity { get; set; } = 1.0;

        /// <summary>The image as PNG, its alpha scaled by Opacity.</summary>
        internal MemoryStream ToPng()
        {
            MemoryStream png = new MemoryStream();
            using (Bitmap source = new Bitmap(new MemoryStream(image)))
            using (Bitmap faded = new Bitmap(source.Width, source.Height, PixelFormat.Format32bppArgb))
            using (Graphics graphics = Graphics.FromImage(faded))
            using (ImageAttributes attributes = new ImageAttributes())
            {
                attributes.SetColorMatrix(new ColorMatrix { Matrix33 = (float)Opacity });
                graphics.DrawImage(source, new System.Drawing.Rectangle(0, 0, source.Width, source.Height), 0, 0, source.Width, source.Height, GraphicsUnit.Pixel, attributes);
                faded.Save(png, ImageFormat.Png);
            }
            png.Position = 0;
            return png;
        }
    }
}
