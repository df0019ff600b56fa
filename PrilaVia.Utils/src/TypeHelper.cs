using System;

namespace PrilaVia.Utils
{
	/// <summary>
	/// Helpers for values and texts.
	/// </summary>
	public static class TypeHelper
	{
		/// <summary>The text cut to at most the given length, the cut marked with "...".</summary>
		public static string Limit(string text, int length)
		{
			if (text == null || text.Length <= length)
				return text;
			if (length <= 3)
				return text.Substring(0, length);
			return text.Substring(0, length - 3) + "...";
		}

		/// <summary>The first line of the text, cut to at most the given length.</summary>
		public static string LimitOneLine(string text, int length)
		{
			if (text == null)
				return null;
			int end = text.IndexOfAny(new char[] { '\r', '\n' });
			return Limit(end < 0 ? text : text.Substring(0, end), length);
		}

		/// <summary>True for a date that is not set (DateTime.MinValue).</summary>
		public static bool IsEmpty(DateTime value)
		{
			return value == DateTime.MinValue;
		}
	}
}
