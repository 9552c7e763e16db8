/*
 * Wraps a private clone of the given TextWatermarker and appends a date and/or time stamp to the
 * clone's text, so the caller's object is left unchanged. The date uses the current culture's
 * short date pattern; the time comes either from the native GetTimeFormat call without seconds or
 * from the short time pattern.
 */
using System;
using System.Globalization;
using System.Text;
using TORSARA.Model;

namespace TORSARA.Options
{
    public sealed class WatermarkerOptions
    {
        private readonly TextWatermarker textWatermarker;

        public TextWatermarker TextWaterMarker
        {
            get
            {
                return this.textWatermarker;
            }
        }

        public WatermarkerOptions(TextWatermarker twm)
        {
            this.textWatermarker = (TextWatermarker)twm.Clone();
            DateTime currentTime = DateTime.Now;
            // Clearing cached culture data makes the formatting below read the current regional
            // settings rather than values cached earlier in the process.
            CultureInfo.CurrentCulture.ClearCachedData();

            if (this.textWatermarker.DateStamp)
            {
                // A text of "Draft" becomes "Draft", a space, then the short date.
                this.textWatermarker.Text += " " + currentTime.ToString("d");
            }
            string time;
            // The native call is used only on OS version 6.1 or later when the runtime's major
            // version is below 4; the time string is built whether or not TimeStamp is set.
            if (Environment.OSVersion.Version >= new Version(6, 1) && Environment.Version.Major < 4)
            {
                StringBuilder temp = new StringBuilder(100);
                // The native call writes into a 100-character buffer, which then holds the
                // formatted time.
                NativeMethods.GetTimeFormat(NativeMethods.LOCALE_USER_DEFAULT, NativeMethods.TIME_NOSECONDS, IntPtr.Zero, IntPtr.Zero, temp, 100);
                time = temp.ToString();
            }
            else
            {
                time = currentTime.ToString("t");
            }
            if (this.textWatermarker.TimeStamp)
            {
                this.textWatermarker.Text += " " + time;
            }
        }
    }
}
