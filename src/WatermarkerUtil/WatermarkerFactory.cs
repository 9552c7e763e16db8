/*
 * Picks PdfWatermarker when the lowercased text after the last dot is "pdf", otherwise
 * ImageWatermarker.
 */
using System;

namespace TORSARA.WatermarkerUtil
{
    /// <summary>
    /// 添加水印工厂
    /// </summary>
    public class WatermarkerFactory
    {
        public static IWatermarker CreateUtil(string sourceFile)
        {
            // With no dot, LastIndexOf gives -1 and the whole name is tested; "a.PDF" counts as
            // PDF.
            string ext = sourceFile.Substring(sourceFile.LastIndexOf(".")+1).ToLower();
            //判断是PDF文档还是图片
            if (ext.Equals("pdf"))
            {

                
                return new PdfWatermarker(sourceFile);
            }
            return new ImageWatermarker(sourceFile);

        }

    }
}
