/*
 * Scales a color's HSL lightness (the value Color.GetBrightness returns) by rate, capped at 1,
 * then rebuilds RGB with the usual HSL-to-RGB steps, keeping hue, saturation and alpha.
 */
using System;
using System.Drawing;

namespace Agilent.BELDEREX.Scripting.AutoHideWindow.Controls
{
	/// <summary>
	/// 色相・彩度・明度で色を扱います。
	/// </summary>
	internal static class HSBColor
	{
		/// <summary>
		/// 明度にrateを掛けた色を返します。
		/// </summary>
		public static Color MultiplyBrighness(Color c, float rate)
		{
			float s = c.GetSaturation();
			float b = Math.Min(1f, c.GetBrightness() * rate);
			// The HSL helper values: for example, b = 0.25 and s = 0.5 give q = 0.375 and p =
			// 0.125.
			float q = (b < 0.5f) ? b * (1f + s) : b + s - b * s;
			float p = 2f * b - q;
			float h = c.GetHue() / 360f;
			return Color.FromArgb(c.A, ToByte(p, q, h + 1f / 3f), ToByte(p, q, h), ToByte(p, q, h - 1f / 3f));
		}

		private static int ToByte(float p, float q, float t)
		{
			if (t < 0f)
			{ t += 1f; }
			if (t > 1f)
			{ t -= 1f; }
			float v = p;
			if (t < 1f / 6f)
			{
				v = p + (q - p) * 6f * t;
			}
			else if (t < 0.5f)
			{
				v = q;
			}
			else if (t < 2f / 3f)
			{
				v = p + (q - p) * (2f / 3f - t) * 6f;
			}
			return (int)Math.Round(v * 255f);
		}
	}
}
