/*
 * COM-exposed watermark service whose setters all write into one TextWatermarker per service
 * object, so options build up across calls and still apply to later AddWatermark calls.
 * AddWatermark picks an image or PDF watermarker from the file extension, wraps the collected
 * options and runs it on the file in place. Failures from InitLicense or AddWatermark are stored
 * in errorNum, which GetErrorCode and GetErrorDescription read back afterwards.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Drawing;
using TORSARA.Model;
using System.Drawing.Text;
using TORSARA.Options;
using TORSARA.WatermarkerUtil;

namespace TORSARA
{
    /// <summary>
    /// 添加水印服务
    /// </summary>
    [ComVisible(true)]
    [Guid("E5EEF3A5-0D17-4251-93B8-D9BA39105C55"), ClassInterface(ClassInterfaceType.None)]
    [ComDefaultInterface(typeof(TORSARAInterface))]
    public class TORSARAService:TORSARAInterface
    {
        /// <summary>
        /// Built once, when the type is first used, from the fonts installed at that moment;
        /// SetFont checks names against it.
        /// </summary>
        private static List<string> fontNames = GetSystemFontNames();
        private TextWatermarker watermarker=new TextWatermarker();
        /// <summary>
        /// Starts as NONE and is written only on failure; a later successful call leaves the
        /// earlier code in place.
        /// </summary>
        private ErrorNum errorNum;

        private IWatermarker watermarkerUtil;
    

        /// <summary>
        /// 获取系统所有支持的字体名称
        /// </summary>
        /// <returns></returns>
        private static List<string> GetSystemFontNames()
        {
            List<string> fontNames=new List<string>();
            FontFamily[] fontFamilies=FontFamily.Families;
            foreach (FontFamily fontFamily in fontFamilies)
            {
                fontNames.Add(fontFamily.Name);
            }
            return fontNames;
        
        }

        public bool InitLicense()
        {
            if (!License.Init())
            {
                errorNum = ErrorNum.INITERROR;
                return false;
            }

            return true;

        }


        public bool AddWatermark(String sourceFile)
        {
            // A new watermarker is made for each call, so only the options in watermarker carry
            // over from earlier calls.
            watermarkerUtil = WatermarkerFactory.CreateUtil(sourceFile);
                
            WatermarkerOptions option = new WatermarkerOptions(watermarker);

            //添加水印
            if (!watermarkerUtil.AddWMRK(option))
            {
                errorNum = ErrorNum.OPERATIONERROR;
                return false;
            }
            return true;

        }


        public void SetColor(int color)
        {
            // FromArgb(int) reads the top byte as alpha, so 0xFF0000 gives alpha 0; both
            // watermarkers rebuild the colour with alpha 200, so only the RGB bytes matter.
            watermarker.Color = System.Drawing.Color.FromArgb(color);
        }


        public void SetSize(int size)
        {
            watermarker.Size = size;
        }

        public void SetText(string text)
        {
            watermarker.Text = text;
        }


        /// <summary>
        /// Matching is exact and case-sensitive, so "arial" is not found and becomes "Arial"; a
        /// matching name is stored as given.
        /// </summary>
        public void SetFont(string font)
        {
            //判断系统是否支持字体
            if (fontNames.Contains(font))
            {
                watermarker.Font = font;
            }
            //不支持则设置字体为Arial
            else
            {
                watermarker.Font = "Arial";
            }
        }

        public void SetFontStyle(int style)
        {
            // The cast has no range check; any value other than 2, 3 or 4 reaches the default
            // branch of the watermarkers' font switch and renders as regular.
            watermarker.FontStyle =(FontStyle)style;
        }


        public void SetLocation(int location)
        {
            // Splits 1-9 row by row, e.g. location 6 gives (5/3, 5%3) = (1, 2); integer division
            // truncates toward zero, so location 0 gives (0, -1), which matches no cell and ends
            // in the bottom-right fallback of GetQuadrant.
            SquaredPosition position = new SquaredPosition((location - 1) / 3, (location - 1) % 3);
            watermarker.Position=position;
        }

        public void SetDirection(int angle)
        {
            watermarker.Angle=angle;
        }

      


        public int GetErrorCode()
        {
            return (int)this.errorNum;
        }

        public string GetErrorDescription()
        {
            switch (errorNum)
            {
                case ErrorNum.INITERROR:
                    return "Initializing add watermark component failed!";
                case ErrorNum.OPERATIONERROR:
                    return "Add watermark failed!";
               
            }
            return "";
        }

        public void SetDateStamp(bool dateStamp)
        {
            watermarker.DateStamp =dateStamp;
        }

        public void SetTimeStamp(bool timeStamp)
        {
            watermarker.TimeStamp = timeStamp;
        }

        public void SetOpacity(int opacity)
        {
            // Turns a percentage into a 0-1 fraction, e.g. 50 becomes 0.5; values are not clamped.
            watermarker.Opacity = opacity * 1.0 / 100;
        }
    }
}
