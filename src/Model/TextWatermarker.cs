/*
 * Holds the settings of a text watermark (text, color, font name, size, style, and whether a date
 * or time stamp is appended) on top of the position, angle and opacity inherited from Watermarker.
 * Clone produces a field-by-field copy, which WatermarkerOptions uses so it can append stamps to
 * the copy's text without altering the caller's object.
 */
using System;
using System.Drawing;
using TORSARA;

namespace TORSARA.Model
{
	public class TextWatermarker : Watermarker, ICloneable
	{
		private string text = "";

		private Color color = Color.Orange;

		private string font = "Arial";

		private int size = 36;

		private FontStyle fontStyle = FontStyle.REGULAR;

        private bool dateStamp;

        private bool timeStamp;

		public FontStyle FontStyle
		{
			get
			{
				return this.fontStyle;
			}
			set
			{
				this.fontStyle = value;
			}
		}

		public int Size
		{
			get
			{
				return this.size;
			}
			set
			{
				this.size = value;
			}
		}

		public string Font
		{
			// The getter tests the stored name by building a 10-point System.Drawing.Font; if
			// construction throws, "Arial" is returned while the stored name stays unchanged.
			get
			{
				try
				{
					new System.Drawing.Font(this.font, 10f);
					return this.font;
				}
				catch (Exception)
				{
					return "Arial";
				}
			}
			set
			{
				this.font = value;
			}
		}

		public Color Color
		{
			get
			{
				return this.color;
			}
			set
			{
				this.color = value;
			}
		}

		public string Text
		{
			get
			{
				return this.text;
			}
			set
			{
				this.text = value;
			}
		}

		public bool DateStamp
		{
			get
			{
				return this.dateStamp;
			}
			set
			{
				this.dateStamp = value;
			}
		}

		public bool TimeStamp
		{
			get
			{
				return this.timeStamp;
			}
			set
			{
				this.timeStamp = value;
			}
		}

		/// <summary>
		/// MemberwiseClone copies fields, so strings and the Color value are independent
		/// afterwards, but the copy and the original share the same SquaredPosition instance.
		/// </summary>
		public object Clone()
		{
			return base.MemberwiseClone();
		}
	}
}
