/*
 * Provides stateless extension methods: null-first comparison and away-from-zero rounding of
 * numbers, lenient parsing of strings into numbers, dates and booleans, quote- and bracket-aware
 * searching and splitting of script-like and CSV text, reflection-based property comparison and
 * copying, fallback-returning SqlDataReader column reads, and small point, size, time span and
 * byte array helpers. No fields exist, so calls share no state and need no order. Parsing and
 * reading helpers mostly catch exceptions and return 0, false, null or an empty value. IsTimeMin
 * and VersionCompare parse through IsInteger and GetInteger, and ContainsScriptMode layers
 * ContainsNotInQuotes, bracket-group skipping and quote-run skipping.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using System.Collections;
using System.Reflection;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System.Security.Cryptography;
using System.Globalization;
using System.Runtime.InteropServices;

namespace BraroTro
{
	/// <summary>
	/// Every member is a static extension method, so callers need no instance and nothing is kept
	/// between calls.
	/// </summary>
	static public class Extensions
	{

		#region int

		public static bool IsEven(this int value)
		{
			// Dividing by 2 in decimal keeps the fraction, so 7 gives 3.5, which differs from its
			// truncation 3 and yields false, while -4 gives -2 and yields true.
			decimal x = (decimal)value / 2;
			return x == x.Truncate();
		}

		#endregion int

		#region Decimal

		/// <summary>
		/// Null sorts before any value: (null, 5) gives -1, (5, null) gives 1, and two nulls give
		/// 0. Otherwise the plain Int64 comparison decides.
		/// </summary>
		public static Int32 CompareTo(this Int64? x, Int64? y)
		{
			if (!x.HasValue && !y.HasValue)
				return 0;
			if (!x.HasValue)
				return -1;
			if (!y.HasValue)
				return 1;
			return x.Value.CompareTo(y.Value);
		}

		/// <summary>
		/// Same null-first ordering as the Int64 overload, applied to nullable decimals.
		/// </summary>
		public static Int32 CompareTo(this decimal? x, decimal? y)
		{
			if (!x.HasValue && !y.HasValue)
				return 0;
			if (!x.HasValue)
				return -1;
			if (!y.HasValue)
				return 1;
			return x.Value.CompareTo(y.Value);
		}

		public static int Round(this decimal value)
		{
			// Midpoints go away from zero, so 2.5 becomes 3 and -2.5 becomes -3. A result outside
			// the Int32 range makes the cast throw OverflowException.
			return (int)Math.Round(value, MidpointRounding.AwayFromZero);
		}

		public static decimal Round2(this decimal value, int decimals)
		{
			// Rounds to a number of decimal places with midpoints away from zero, so 1.245 with 2
			// gives 1.25 rather than 1.24.
			return Math.Round(value, decimals, MidpointRounding.AwayFromZero);
		}

		public static decimal Round2(this decimal val, decimal precision)
		{
			// Rounds to the nearest multiple of precision: 7.3 with 0.5 gives 7.3 / 0.5 = 14.6,
			// rounded to 15, times 0.5 = 7.5. A precision of zero makes the division throw
			// DivideByZeroException.
			return Math.Round(val / precision, MidpointRounding.AwayFromZero) * precision;
		}

		public static int ToInt32(this decimal value)
		{
			// Convert.ToInt32 rounds midpoints to the even neighbour, so 2.5 gives 2 and 3.5 gives
			// 4. Round above gives 3 and 4 for the same inputs.
			return Convert.ToInt32(value);
		}



		#endregion Decimal

		#region Double

		/// <summary>
		/// Same null-first ordering for nullable doubles. With two values, double.CompareTo
		/// decides, and it places NaN below every number.
		/// </summary>
		public static Int32 CompareTo(this double? x, double? y)
		{
			if (!x.HasValue && !y.HasValue)
				return 0;
			if (!x.HasValue)
				return -1;
			if (!y.HasValue)
				return 1;
			return x.Value.CompareTo(y.Value);
		}

		public static double Round(this double val)
		{
			// Midpoints go away from zero, so 0.5 gives 1 and -1.5 gives -2. Math.Round's default
			// would give 0 and -2.
			return Math.Round(val, MidpointRounding.AwayFromZero);
		}

		public static double RoundOff(this double val)
		{
			// Floors toward negative infinity, so 2.7 gives 2 and -2.3 gives -3.
			return Math.Floor(val);
		}

		public static decimal RoundOff(this decimal val, decimal precision)
		{
			// Rounds down to a multiple of precision: 7.3 with 0.5 gives floor(14.6) = 14, times
			// 0.5 = 7.0. For negatives, floor moves away from zero, so -7.3 gives -7.5.
			return Math.Floor(val / precision) * precision;
		}

		public static double Round(this double val, int Decimals)
		{
			return Math.Round(val, Decimals, MidpointRounding.AwayFromZero);
		}

		public static decimal RoundUp(this decimal val, decimal precision)
		{
			// Positive values move up to the next multiple by adding 0.999 before truncating: 1.2
			// with 0.5 gives 2.4 + 0.999 = 3.399, truncated to 3, times 0.5 = 1.5. An exact
			// multiple such as 1.0 gives 2.999, truncated to 2, so it stays 1.0. Zero and negative
			// values are only truncated toward zero: -1.2 gives -2.4, then -2, then -1.0.
			var fraction = (val / precision);
			if (val > 0) return Math.Truncate(fraction + 0.999M) * precision;
			return Math.Truncate(fraction) * precision;
		}

		public static double Truncate(this double val)
		{
			// Drops the fraction toward zero, so -2.7 gives -2 and 2.7 gives 2.
			return Math.Truncate(val);
		}

		public static decimal Truncate(this decimal val)
		{
			return Math.Truncate(val);
		}

		public static bool IsEven(this double val)
		{
			// IEEERemainder(val, 2) is 0 only for even whole numbers. 3 gives -1 and 2.5 gives
			// 0.5, so both yield false.
			return Math.IEEERemainder(val, 2) == 0;
		}

		public static bool Is5Dividable(this double val)
		{
			// Same test with divisor 5: 15 gives 0 and yields true, while 12 gives 2 and yields
			// false.
			return Math.IEEERemainder(val, 5) == 0;
		}


		#endregion Double

		#region maybe string...

		public static bool HasValue(this int val, int[] ComparingValues)
		{
			// True when val is one of ComparingValues, found with LINQ Contains. An empty array
			// yields false.
			return ComparingValues.Contains(val);
		}

		#endregion maybe string...

		#region String

		#region is...

		public static bool IsDecimal(this string text)
		{
			/* usage music.BPM.ToString().IsDecimal()*/
			try
			{
				if (text == string.Empty) return false;
				decimal dummy;
				// The first attempt uses the current culture and default number styles, so signs
				// and thousands separators of that culture are accepted.
				bool HasDigit = decimal.TryParse(text, out dummy);
				// The en-GB fallback accepts digits with a '.' decimal point only, with no sign or
				// grouping. This lets "1.5" pass on a comma culture, but "-1.5" can pass only
				// through the first attempt.
				if (!HasDigit)
					HasDigit = decimal.TryParse(text, System.Globalization.NumberStyles.AllowDecimalPoint, new System.Globalization.CultureInfo("en-GB"), out dummy);
				return HasDigit;
			}
			catch
			{
				return false;
			}
		}

		/// <summary>
		/// Compares case-insensitively against the two literals only, so "1", "yes" or text with
		/// surrounding spaces give false.
		/// </summary>
		public static bool IsBoolean(this string text) { return text.ToLower() == "true" || text.ToLower() == "false"; }

		public static bool IsTimeMin(this string text)
		{
			bool Rtn = false;
			// Requires exactly one colon, with hours 0..23 and minutes 0..59 checked through
			// IsInteger and GetInteger. "23:59" passes, while "24:00" and "12:30:00" fail. "7:5"
			// also passes because no digit width is enforced.
			string[] Parts = text.Split(':');
			if (Parts.Length == 2)
			{
				if (Parts[0].IsInteger() && Parts[0].GetInteger() >= 0 && Parts[0].GetInteger() < 24)
				{
					if (Parts[1].IsInteger() && Parts[1].GetInteger() >= 0 && Parts[1].GetInteger() < 60) Rtn = true;
				}
			}

			return Rtn;
		}

		public static bool IsInteger(this string text)
		{
			try
			{
				int ParsedInt;
				if (text == string.Empty) return false;
				// int.TryParse uses the current culture, so surrounding whitespace and a leading
				// sign are allowed. Decimals such as "1.0" and values beyond the Int32 range give
				// false.
				return int.TryParse(text, out ParsedInt);
			}
			catch
			{
				return false;
			}
		}

		#endregion is...

		#region Convert from String to value

		public static decimal GetDecimal(this string text)
		{
			try
			{
				if (text == string.Empty) return 0;
				string DecimalSeparator = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
				// Whichever separator the text uses is turned into the current culture's decimal
				// separator before conversion. Under a comma culture, "1.5" becomes "1,5" and
				// converts to 1.5. Text that mixes both separators ends up with two decimal
				// separators, fails to convert and returns 0 from the catch.
				if (DecimalSeparator == "." && text.Contains(",")) text = text.Replace(",", ".");
				else if (DecimalSeparator == "," && text.Contains(".")) text = text.Replace(".", ",");
				return Convert.ToDecimal(text);
			}
			catch
			{
				return 0;
			}
		}

		public static decimal GetDecimal(this string text, CultureInfo Culture)
		{
			try
			{
				if (text == string.Empty) return 0;
				// Same separator normalisation as the overload above, but checked against the
				// given Culture, which is also passed to Convert.ToDecimal.
				string DecimalSeparator = Culture.NumberFormat.NumberDecimalSeparator;
				if (DecimalSeparator == "." && text.Contains(",")) text = text.Replace(",", ".");
				else if (DecimalSeparator == "," && text.Contains(".")) text = text.Replace(".", ",");
				return Convert.ToDecimal(text, Culture);
			}
			catch
			{
				return 0;
			}
		}

		public static double GetDouble(this string text)
		{
			try
			{
				if (text == string.Empty) return 0;
				// Converts with the current culture and no separator normalisation, unlike
				// GetDecimal. Unparsable text returns 0 through the catch.
				return Convert.ToDouble(text);
			}
			catch
			{
				return 0;
			}
		}


		/// <summary>
		/// Uses 0 as the fallback, so "0" and "abc" both return 0. Use the two-argument overload
		/// when a failure must be told apart from zero.
		/// </summary>
		public static int GetInteger(this string text) { return GetInteger(text, 0); }
		public static int GetInteger(this string text, int Default)
		{
			try
			{
				int ParsedInt;
				if (text == string.Empty) return Default;
				// Any text int.TryParse rejects, such as "12.5" or "99999999999", returns Default.
				if (int.TryParse(text, out ParsedInt)) return ParsedInt;
				else return Default;
			}
			catch { return Default; }
		}


		/// <summary>
		/// Only the first character is checked, so "0" itself counts as having a leading zero and
		/// an empty string does not.
		/// </summary>
		public static bool HasLeadingZeros(this string text) { return text.Length > 0 && text[0] == '0'; }

		/// <summary>
		/// returns the prefix for a string containing a number
		/// </summary>
		/// <param name="text"></param>
		/// <returns></returns>
		public static string GetPrefix(this string text)
		{
			// Collects non-digit characters and stops at the first digit that follows one. Digits
			// before the first non-digit are skipped. "AB12" gives "AB", "12AB" gives "AB", and
			// "A1B2" gives "A".
			string Rtn = string.Empty;
			bool ValueStarted = false;
			for (int i = 0; i < text.Length; i++)
			{
				if (text[i] < '0' || text[i] > '9') { Rtn += text[i].ToString(); ValueStarted = true; }
				else if (ValueStarted) break;
			}
			return Rtn;
		}

		public static int GetNumericValue(this string text)
		{
			// Works the opposite way to GetPrefix: it takes the first run of ASCII digits,
			// skipping leading non-digits, and parses it. "AB12C3" gives 12. Text without digits,
			// or a run too long for Int32, gives 0 through GetInteger.
			string NewNumber = string.Empty;
			bool ValueStarted = false;
			for (int i = 0; i < text.Length; i++)
			{
				if (text[i] >= '0' && text[i] <= '9') { NewNumber += text[i].ToString(); ValueStarted = true; }
				else if (ValueStarted) break;
			}
			return GetInteger(NewNumber);
		}

		public static bool ContainsNumbersOnly(this string text)
		{
			// Only ASCII '0'..'9' pass, and an empty string returns true. Signs, spaces and
			// separators return false.
			for (int i = 0; i < text.Length; i++)
			{
				if (text[i] < '0' || text[i] > '9') return false;
			}
			return true;
		}


		/// <summary>
		/// Only "1" and a case-insensitive "true" count as true. "yes", "-1" and " true" with a
		/// space give false.
		/// </summary>
		public static bool GetBoolean(this string text) { return (text == "1" || text.ToLower() == "true"); }

		public static Int64? GetLong(this string text)
		{
			try
			{
				Int64 ParsedInt;
				// Returns null rather than 0 for empty or unparsable text, so callers can tell a
				// missing value from a parsed zero.
				if (text == string.Empty) return null;
				if (Int64.TryParse(text, out ParsedInt)) return ParsedInt;
				else return null;
			}
			catch { return null; }
		}

		public static DateTime? GetDate(this string text)
		{
			try
			{
				DateTime ParsedDate;
				// Parses with the current culture's date patterns, so day and month order depends
				// on the machine's settings. A failure gives null.
				if (DateTime.TryParse(text, out ParsedDate)) return ParsedDate;
				else return null;
			}
			catch { return null; }
		}

		public static DateTime? GetDate(this string text, string Format)
		{
			try
			{
				// ParseExact with the invariant culture needs the text to match Format exactly;
				// for example, a one-digit month fails against "MM". Any exception, including one
				// for a null argument, becomes null.
				return DateTime.ParseExact(text, Format, CultureInfo.InvariantCulture);
			}
			catch { return null; }
		}

		#region Short String

		/// <summary>
		/// returns a string limited to a length
		/// </summary>
		/// <param name="text"></param>
		/// <param name="Length"></param>
		/// <returns></returns>
		public static string GetShortString(this string text, int Length)
		{
			// The ellipsis is added after cutting, so the result can be Length + 3 characters
			// long: "abcdef" with 3 gives "abc...". Text of Length or fewer characters is returned
			// unchanged.
			if (text.Length > Length) return text.Substring(0, Length) + "...";
			else return text;
		}

		#endregion Short String

		#endregion Convert from String to value

		#region Validating String

		public static bool IsAllDigits(this string text, string allowedChar = ".,")
		{
			// char.IsDigit accepts any Unicode decimal digit, not only ASCII. Every other
			// character must appear in allowedChar, which defaults to '.' and ','. An empty text
			// returns true, and "1,2.3" passes because separators are neither counted nor ordered.
			foreach (var c in text)
			{
				if (!char.IsDigit(c))
				{
					var isAllowedChar = false;
					foreach (var c2 in allowedChar)
					{
						if (c == c2)
						{
							isAllowedChar = true;
							break;
						}
					}

					if (!isAllowedChar)
						return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Checks wether the text contains a valid DateTime value
		/// </summary>
		/// <param name="text"></param>
		/// <returns></returns>
		public static bool IsDate(this string text)
		{
			try
			{
				DateTime DummyDate;
				// Returns only the success flag of a culture-dependent parse; the parsed value is
				// discarded.
				return DateTime.TryParse(text, out DummyDate);
			}
			catch { return false; }
		}

		public static bool IsDate(this string text, string Format)
		{
			try
			{
				// en-US supplies month and day names. DateTimeStyles.None means the text must
				// match Format exactly, with no leading or trailing whitespace.
				CultureInfo Provider = new CultureInfo("en-US");
				DateTime DummyDate;
				return DateTime.TryParseExact(text, Format, Provider, DateTimeStyles.None, out DummyDate);
			}
			catch { return false; }
		}


		//Handles also this format: 2019-01-21T11:18:09.8097089+01:00
		public static bool IsXmlDate(this string text)
		{
			try
			{
				// Text longer than the 19-character date-time part must continue with '.' and
				// digits. Everything from the first '+', '-' or 'Z' after the dot is treated as
				// the zone offset and is not checked further. The fractional digits must parse as
				// an int, and then the text is cut back to 19 characters.
				if (text.Length > 19)
				{
					if (text[19] != '.') return false;
					string fraction = text.Substring(20);
					int offsetPos = fraction.IndexOfAny(new[] { '+', '-', 'Z' });
					if (offsetPos >= 0) fraction = fraction.Substring(0, offsetPos);
					if (!fraction.IsInteger()) return false;
					text = text.Substring(0, 19);
				}

				// With a 'T', the cut text must be exactly a four-digit year, two-digit month and
				// day, and two-digit hour, minute and second. Without a 'T', it must be the date
				// part alone.
				Regex RegexObj = new Regex(text.Contains("T") ? @"^(\d{4}-\d{2}-\d{2}T\d{2}:\d{2}:\d{2})$" : @"^(\d{4}-\d{2}-\d{2})$");
				if (!RegexObj.IsMatch(text)) return false;
				CultureInfo Provider = new CultureInfo("en-US");
				DateTime DummyDate;
				// The regex only checks the shape. TryParse then rejects impossible values such as
				// month 13 or day 32.
				return DateTime.TryParse(text, Provider, DateTimeStyles.AdjustToUniversal, out DummyDate);
			}
			catch { return false; }
		}

		public static bool IsValidIdentifier(this string text)
		{
			// Letters, digits and '_' are allowed in any position, including a leading digit, and
			// non-ASCII letters pass too. An empty string returns true.
			foreach (char c in text)
			{
				if (!char.IsLetterOrDigit(c) && c != '_') return false;
			}
			return true;
		}

		#endregion Validating String

		#region Manipulating string

		public static string ToLowerFirstChar(this string text)
		{
			// Only the first character is lowered, using the current culture, so "ABC" gives
			// "aBC".
			if (text.Length == 0) return text;
			else if (text.Length == 1) return text.ToLower();
			else return text.Substring(0, 1).ToLower() + text.Substring(1);
		}

		/// <summary>
		/// Splits a string into parts at the Separator
		/// </summary>
		/// <param name="text"></param>
		/// <param name="Separator"></param>
		/// <returns></returns>
		public static string[] Split(this string text, string Separator)
		{
			// Lets a multi-character separator be passed as one string. StringSplitOptions.None
			// keeps empty parts, so "a;;b" with ";" gives three parts.
			return text.Split(new string[] { Separator }, StringSplitOptions.None);
		}

		public static string Append(this string text, string TextToAppend, string Separator)
		{
			// An empty text gets no separator, so appending "x" to "" gives "x". A text ending in
			// the separator, compared case-insensitively, gets no second one, so "a," with "b" and
			// "," gives "a,b".
			if (text != string.Empty)
			{
				/*The text hasn't to have a leader*/
				if (!text.EndsWithIgnoreCase(Separator)) text += Separator; //Add Separator if hasn't already
			}
			text += TextToAppend;
			return text;
		}

		public static bool IsBoolOperator(this string text)
		{
			// Symbol operators must match exactly, while the words like, startswith and endswith
			// match in any case.
			return text == ">" || text == "<" || text == ">=" || text == "<=" || text == "=" || text == "==" ||
				text == "!=" || text == "<>" || text.ToLower() == "like" || text.ToLower() == "startswith" || text.ToLower() == "endswith";
		}

		public static string RemoveQuotation(this string text)
		{
			// At most one quote is removed from each end, and each end is checked on its own. A
			// text starting with a quote loses only that quote, and a lone quote becomes empty.
			string Rtn = text;
			if (Rtn.StartsWith("\"", StringComparison.Ordinal)) Rtn = Rtn.Substring(1);
			if (Rtn.EndsWith("\"", StringComparison.Ordinal)) Rtn = Rtn.Substring(0, Rtn.Length - 1);
			return Rtn;
		}

		public static string RemoveParentheses(this string text)
		{
			// Only one bracket comes off each end, so "((a))" gives "(a)" and "(a" gives "a".
			string Rtn = text;
			if (Rtn.StartsWith("(", StringComparison.Ordinal)) Rtn = Rtn.Substring(1);
			if (Rtn.EndsWith(")", StringComparison.Ordinal)) Rtn = Rtn.Substring(0, Rtn.Length - 1);
			return Rtn;
		}

		/// <summary>
		/// Replaces the Carriage Return & linefeed by a custom string
		/// </summary>
		/// <param name="text"></param>
		/// <param name="Separator"></param>
		/// <returns></returns>
		public static string RemoveCrLf(this string text, string Separator)
		{
			// \r is dropped before \n is replaced, so a "\r\n" pair becomes one Separator and a
			// lone "\r" disappears.
			return text.Replace("\r", string.Empty).Replace("\n", Separator);
		}

		#endregion Manipulating string

		#region String Search/Replace/Contains()

		#region Replace

		/// <summary>
		/// This replace is a Replace() method not case sensetiv
		/// </summary>
		/// <param name="Text"></param>
		/// <param name="SearchFor"></param>
		/// <param name="ReplaceTo"></param>
		/// <param name="ReplaceAll"></param>
		/// <returns></returns>
		/// <remarks></remarks>
		public static string ReplaceIgnoreCase(this string Text, string SearchFor, string ReplaceTo, bool ReplaceAll)
		{

			// Both strings must be non-null and non-empty; otherwise Text is returned as it is.
			if (HasText(SearchFor) && HasText(Text))
			{

				// Document location for the word.
				int place = 0;

				// After each replacement the search resumes just past the inserted text, so
				// replacement text that contains SearchFor is not replaced again. Replacing "a"
				// with "aa" in "aa" with ReplaceAll gives "aaa" after the first hit, then "aaaa",
				// and the loop ends at position 4.
				while ((place >= 0) && (place < Text.Length))
				{

					// Find next occurence.
					place = Text.IndexOf(SearchFor, place, StringComparison.OrdinalIgnoreCase);

					// Are we still within the bounds of the string?
					if (place >= 0)
					{

						// Matched Case is removed by this method

						// Temporarily remove the word.
						Text = Text.Substring(0, place) + ReplaceTo + Text.Substring(place + SearchFor.Length);

						// Are we replacing all occurences of the word?
						if (ReplaceAll == false)
						{
							// No, so we're done...
							break;
						}

						// Yes, so move on to next word...
						place += ReplaceTo.Length;

					}

				}

			}

			return Text;
		}

		/// <summary>
		/// This replace is a Replace() method not case sensetiv
		/// </summary>
		/// <param name="Text"></param>
		/// <param name="SearchFor"></param>
		/// <param name="ReplaceTo"></param>
		/// <returns></returns>
		/// <remarks></remarks>
		public static string ReplaceIgnoreCase(this string Text, string SearchFor, string ReplaceTo)
		{
			// Only the first match, found ordinally and ignoring case, is replaced.
			return ReplaceIgnoreCase(Text, SearchFor, ReplaceTo, false);
		}

		/// <summary>
		/// This replace is a Replace() method not case sensetiv
		/// </summary>
		/// <param name="Text"></param>
		/// <param name="SearchFor"></param>
		/// <param name="ReplaceTo"></param>
		/// <returns></returns>
		/// <remarks></remarks>
		public static string ReplaceIgnoreCaseAll(this string Text, string SearchFor, string ReplaceTo)
		{
			// Every case-insensitive match is replaced, scanning from left to right.
			return ReplaceIgnoreCase(Text, SearchFor, ReplaceTo, true);
		}

		#endregion Replace

		#region StartsWith / EndsWidth

		public static bool StartsWithIgnoreCase(this string text, string SearchFor)
		{
			// The comparison is ordinal and ignores case, so culture-specific casing rules don't
			// apply.
			return text.StartsWith(SearchFor, StringComparison.OrdinalIgnoreCase);
		}

		public static bool EndsWithIgnoreCase(this string text, string SearchFor)
		{
			return text.EndsWith(SearchFor, StringComparison.OrdinalIgnoreCase);
		}

		#endregion StartsWith / EndsWidth

		#region contains

		public static bool ContainsIgnoreCase(this string text, string SearchFor)
		{
			if (text == null) return false;
			// A null text returns false instead of throwing. SearchFor is matched ordinally,
			// ignoring case, and an empty SearchFor returns true.
			return text.IndexOf(SearchFor, StringComparison.OrdinalIgnoreCase) >= 0;
		}

		public static int ContainsHitCout(this string text, string searchFor, bool matchCase)
		{
			// Each hit moves the start on by only one character, so overlapping matches count:
			// "aaa" with "aa" gives 2.
			int startHit = 0;
			int cnt = 0;
			while (startHit >= 0)
			{
				if (matchCase)
					startHit = text.IndexOf(searchFor, startHit, StringComparison.Ordinal);
				else
					startHit = text.IndexOf(searchFor, startHit, StringComparison.OrdinalIgnoreCase);

				if (startHit >= 0)
				{
					cnt++;
					startHit++;
				}
			}
			return cnt;
		}

		#endregion contains

		#endregion String Search

		#region String filler

		//	'Description:	Fills up the front of the string with the char provided
		//	'strInput:		The input string to manipulate
		//	'intWidth:		The total character length the resulting string should be char:	
		//  'strpad'	'The character to prepend
		public static string FillupLeft(this string text, string Value, int Length)
		{
			// Text already at or beyond Length is returned as it is and is never cut.
			if (text.Length >= Length) return text;

			StringBuilder sb = new StringBuilder(text, Length + Value.Length);

			// Value is inserted at the front until Length is reached, so "7" with "0" and 3 gives
			// "007".
			while (sb.Length < Length)
				sb.Insert(0, Value); // insert padding space

			return sb.ToString(0, Length);
		}

		public static string FillupRight(this string text, string Value, int Length)
		{
			if (text.Length >= Length) return text;

			StringBuilder sb = new StringBuilder(text, Length + Value.Length);

			// Whole copies of Value are appended, and the overshoot is cut from the end: "7" with
			// "ab" and 4 gives "7abab", trimmed to "7aba".
			while (sb.Length < Length)
				sb.Append(Value); // insert padding space

			return sb.ToString(0, Length);
		}

		#endregion String filler

		#region Additional string thingies

		public static string GetParameter(this string text)
		{
			// Takes the text between the first '(' and the last ')', so nested brackets stay
			// inside: "f(a(b))" gives "a(b)". If either bracket is missing, the result is empty.
			int i = text.IndexOf("(");

			if (i < 0) return string.Empty;

			int i2 = text.LastIndexOf(")");

			if (i2 < 0) return string.Empty;

			// The last ')' must come after the first '('; otherwise the length is negative and
			// Substring throws.
			return text.Substring(i + 1, i2 - i - 1);
		}

		public static string GetParameter2(this string text)
		{
			int i = text.IndexOf("[");

			if (i < 0) return string.Empty;

			int i2 = text.LastIndexOf("]");

			if (i2 < 0) return string.Empty;

			// Same as GetParameter for square brackets, so "x[1][2]" gives "1][2".
			return text.Substring(i + 1, i2 - i - 1);
		}

		public static bool MatchPattern(this string text, string Pattern)
		{
			// Uses the Visual Basic Like operator with text comparison, so matching ignores case
			// and Pattern supports *, ?, # and [charlist]. "Report1" matches "rep*#".
			return Operators.LikeString(text, Pattern, CompareMethod.Text);
		}

		#region Script Mode

		public static bool ContainsScriptMode(this string text, string Value)
		{
			// True when Value occurs, ignoring case, in parts of text outside round brackets and
			// outside double quotes. ContainsScriptModeOuther drops bracket groups, and
			// ContainsScriptModeInner drops quoted runs.
			return ContainsScriptModeOuther(text, Value);
		}

		private static bool ContainsScriptModeOuther(string text, string Value)
		{
			// When no '(' appears outside quotes, there are no bracket groups to skip, so only
			// quotes need handling.
			if (!ContainsNotInQuotes(text, "("))
			{
				return ContainsScriptModeInner(text, Value);
			}

			if (text.Contains("\""))
			{
				bool withinQuotes = false;
				
				// Inside quoted runs, brackets are replaced by '_' in a copy so they can't open or
				// close a group below. The quote characters are kept because the inner check still
				// needs them.
				var sb2 = new StringBuilder(text);
				for (int i = 0; i < sb2.Length; i++)
				{
					// The toggle runs before the test, so an opening quote's position counts as
					// inside and a closing quote's as outside. Either way, only bracket characters
					// are ever changed.
					if (sb2[i] == '"') withinQuotes = !withinQuotes;
					if (withinQuotes)
					{
						if (text[i] == '(' || text[i] == ')') sb2[i] = '_';
					}
				}
				text = sb2.ToString();
			}

			int SearchForClosingBracketCount = 0; // in den runden Klammern müssen auch alle Öffnungen und Schließungen stimmen, daher zählt diese Variable hoch bzw. run, um diese Anzahl zu notieren

			// Marks where the current outside segment starts: 0 at first, then just past the
			// closing bracket of each top-level group.
			int LastBracketClosingPos = 0;

			int NextBracketOpeningPos = text.IndexOf("(");

			// Each pass tests the segment from LastBracketClosingPos up to NextBracketOpeningPos
			// and then jumps over one bracket group. For "c" in "a(b)c", the segment "a" fails,
			// the group ends at 3, no further '(' exists so the end becomes the text length, and
			// "c" matches. Searching for "b" returns false because "b" lies inside the group.
			while (LastBracketClosingPos >= 0 && NextBracketOpeningPos >= LastBracketClosingPos)
			{
				if (SearchForClosingBracketCount == 0 && // meiden der text in den Klammern mit zu prüfen. diese Aufteilung pro Klammer muss zu den Klammern passen, die die Positionen markieren 
				    ContainsScriptModeInner(text.Substring(LastBracketClosingPos, NextBracketOpeningPos - LastBracketClosingPos), Value))
					return true;
				// An end marker at the text length means the final tail was just tested and no
				// group is left to skip.
				if (NextBracketOpeningPos >= text.Length) break;
				NextBracketOpeningPos++; // weiter

				// schachtelung ermitteln
				while (true)
				{
					// Walks forward counting nesting: a '(' before the next ')' raises the level,
					// a ')' lowers it, and the ')' reached at level 0 ends the group. For
					// "a(b(c))d", the scan passes "(c", then ')' at level 1, then ')' at level 0,
					// and resumes at "d".
					int NextBracketOpeningPos2 = text.IndexOf("(", NextBracketOpeningPos);
					int SearchForClosingBracketPos = text.IndexOf(")", NextBracketOpeningPos);

					if (NextBracketOpeningPos2 >= 0 && NextBracketOpeningPos2 < SearchForClosingBracketPos)
					{
						NextBracketOpeningPos = NextBracketOpeningPos2 + 1;
						SearchForClosingBracketCount++;
					}
					else
					{
						NextBracketOpeningPos = SearchForClosingBracketPos + 1;
						if (SearchForClosingBracketCount == 0) break;
						SearchForClosingBracketCount--;
					}
				}

				LastBracketClosingPos = NextBracketOpeningPos;
				// An unmatched ')' search yields -1 + 1 = 0 here, which ends the loop and makes
				// the method return false.
				if (LastBracketClosingPos <= 0) break;
				NextBracketOpeningPos = text.IndexOf("(", LastBracketClosingPos);
				// After the last group, the tail up to the text end becomes the final segment to
				// test.
				if (NextBracketOpeningPos < 0 && LastBracketClosingPos < text.Length) NextBracketOpeningPos = text.Length;
				// ansonsten stimmt die Reihenfolge der Klammern nicht und schleife wird beendet automatisch 
			}

			return false;
		}

		private static bool ContainsScriptModeInner(string text, string Value)
		{
			// Without quotes, the whole segment is searched, ignoring case.
			if (!text.Contains("\"")) return text.ContainsIgnoreCase(Value);

			int LastQuotSignPos = 0;
			int NextQuotSignPos = text.IndexOf("\"");

			// Tests the run before each opening quote and the run after its closing quote. For
			// ab"cd"ef, the runs "ab" and "ef" are tested and "cd" is skipped.
			while (LastQuotSignPos >= 0 && NextQuotSignPos >= LastQuotSignPos)
			{
				if (text.Substring(LastQuotSignPos, NextQuotSignPos - LastQuotSignPos).ContainsIgnoreCase(Value)) return true;
				if (NextQuotSignPos >= text.Length) break;
				// Jumps to just past the closing quote. A missing closing quote gives 0, which
				// ends the loop at the next check.
				LastQuotSignPos = text.IndexOf("\"", NextQuotSignPos + 1) + 1;
				if (LastQuotSignPos <= 0 || LastQuotSignPos >= text.Length) break;
				NextQuotSignPos = text.IndexOf("\"", LastQuotSignPos);
				if (NextQuotSignPos < 0 && LastQuotSignPos < text.Length) NextQuotSignPos = text.Length;
				// ansonsten stimmt die Reihenfolge der Quotationmarks nicht und schleife wird beendet automatisch 
			}

			return false;
		}

		public static bool ContainsNotInQuotes(this string text, string Value)
		{
			// Unlike the script-mode search, matching here is ordinal and case-sensitive. Each
			// quote character only toggles the inside state and is never tested as the start of a
			// match.
			if (!text.Contains("\"")) return text.Contains(Value);
			if (!text.Contains(Value)) return false;

			bool WithinQuotes = false;
			for (int i = 0; i < text.Length; i++)
			{
				if (text[i] == '"') WithinQuotes = !WithinQuotes;
				else
				{
					if (!WithinQuotes)
					{
						if (text.Length >= i + Value.Length && text.Substring(i, Value.Length) == Value) return true;
					}
				}
			}
			return false;
		}

		#endregion Script Mode

		#region SplitScriptMode()

		public static string[] SplitScriptMode(this string text, string Separator)
		{
			if (text == string.Empty) return new string[] { };

			// One builder per part; a new one starts at each separator outside quotes and outside
			// round brackets. "f(a,b), c" with "," gives "f(a,b)" and "c".
			List<StringBuilder> sb = new List<StringBuilder>(5);
			int IndexOfSb = 0;
			int LvlOfBracks = 0;
			bool WithinBrackets = false;
			bool WithinQuotes = false;
			char Bracket = '"';
			sb.Add(new StringBuilder(50));
			for (int i = 0; i < text.Length; i++)
			{
				// The quote toggle comes first, so quote characters are kept in the parts and
				// separators between them are ignored.
				if (text[i] == '"') WithinQuotes = !WithinQuotes;
				if (WithinQuotes) sb[IndexOfSb].Append(text[i]);
				else if (!WithinBrackets)
				{
					if (text[i] == '(') { WithinBrackets = true; Bracket = text[i]; sb[IndexOfSb].Append(text[i]); }
					else if (i <= text.Length - Separator.Length && text.Substring(i, Separator.Length) == Separator)
					{
						IndexOfSb++;
						i += Separator.Length - 1;
						sb.Add(new StringBuilder(50));
					}
					else sb[IndexOfSb].Append(text[i]);
				}
				else
				{
					sb[IndexOfSb].Append(text[i]);
					// Nested '(' raise LvlOfBracks and each ')' lowers it. The ')' found at level
					// 0 ends the bracketed region, so separators count again after it.
					if (Bracket == '(' && text[i] == ')') { if (LvlOfBracks > 0) LvlOfBracks--; else WithinBrackets = false; }
					if (Bracket == '(' && text[i] == '(') LvlOfBracks++;
				}
			}

			string[] Results = new string[sb.Count];
			// Parts are trimmed, and an empty part between adjacent separators is kept as an empty
			// string.
			for (int i = 0; i < sb.Count; i++) Results[i] = sb[i].ToString().Trim();
			return Results;
		}

		#endregion SplitScriptMode()

		#region Split like CSV

		/// <summary>
		/// Splits a string into parts at the Separator, not within quotes
		/// </summary>
		/// <param name="text"></param>
		/// <param name="Separator"></param>
		/// <returns></returns>
		public static string[] SplitCsvMode(this string text, string Separator, bool ClearUpValues = true)
		{
			if (text == string.Empty) return new string[] { };
			// An empty separator could never split the text, so the whole text comes back as a
			// single part.
			if (Separator == string.Empty) return new string[] { text };

			List<StringBuilder> sb = new List<StringBuilder>(5);
			int IndexOfSb = 0;
			bool WithinQuotes = false;
			char Sign = '"';
			// True only at the start of a field, so '"' opens a quoted field only as the field's
			// very first character. "\"a,b\",c" gives two fields. "x\"a,b\"" splits at the comma
			// because its quote came mid-field, and so does a field with a space before its quote.
			bool PossibleStartedQuote = true;
			sb.Add(new StringBuilder(50));
			for (int i = 0; i < text.Length; i++)
			{
				if (!WithinQuotes)
				{
					if (text[i] == '"' & PossibleStartedQuote)
					{
						WithinQuotes = true;
						Sign = text[i];
						sb[IndexOfSb].Append(text[i]);
						PossibleStartedQuote = false;
					}
					else if (i <= text.Length - Separator.Length && text.Substring(i, Separator.Length) == Separator)
					{
						IndexOfSb++;
						i += Separator.Length - 1;
						sb.Add(new StringBuilder(50));
						PossibleStartedQuote = true;
					}
					else
					{
						sb[IndexOfSb].Append(text[i]);
						PossibleStartedQuote = false;
					}
				}
				else
				{
					sb[IndexOfSb].Append(text[i]);
					// Any quote ends the quoted run. In a doubled quote, the second one is then
					// appended as ordinary text because it is no longer at a field start.
					if (Sign == '"' && text[i] == '"')
						WithinQuotes = false;
				}
			}

			string[] Results = new string[sb.Count];
			for (int i = 0; i < sb.Count; i++)
			{
				Results[i] = sb[i].ToString().Trim();
				// Trimming happens first, then one quote is removed from each end, so "\"a,b\",c"
				// yields a,b and c. With ClearUpValues false, the quotes stay.
				if (ClearUpValues)
				{
					/*With CSV, Quotes are optional. If a text is within quotes, the text inside should be displayed*/
					if (Results[i].StartsWith("\"")) Results[i] = Results[i].Substring(1);
					if (Results[i].EndsWith("\"")) Results[i] = Results[i].Substring(0, Results[i].Length - 1);
				}
			}
			return Results;
		}

		#endregion Split like CSV

		#region GetCountOf()

		public static int GetCountOf(this string text, string Search)
		{
			int Rtn = 0;
			int NextIndex = 0;
			while (NextIndex >= 0)
			{
				// Matching uses the culture-sensitive IndexOf(string, int) and case. Each hit
				// moves the start on by one character, so overlapping matches count, and counting
				// stops once the next start would pass the end.
				NextIndex = text.IndexOf(Search, NextIndex);
				if (NextIndex >= 0)
				{
					Rtn++;
					NextIndex++;
					if (NextIndex >= text.Length) NextIndex = -1; //Avoid error from next line if no more characters available
				}
			}
			return Rtn;
		}

		#endregion GetCountOf()

		/// <summary>
		/// Send CutTabOff to get the expression from a object with RTF, HTML and/or expression text
		/// HTML: expression-Tab-HTML code
		/// RTF: expression-Tab-RTF code
		/// WIC: Expression-Tab-||-WIC code
		/// </summary>
		/// <param name="text"></param>
		/// <returns></returns>
		public static string CutTabOff(this string text)
		{
			// find a tab, because it is the Separator between the expression and the rtf, html or WIC text
			if (text.Contains('\t'))
			{
				// Everything from the first tab onward is dropped; text without a tab comes back
				// unchanged.
				int p = text.IndexOf('\t');
				return text.Substring(0, p);
			}
			return text;
		}

		public static bool IsAllInBrackets(this string Expression)
		{
			// True only when the whole expression is one bracketed group. With a single '(', it is
			// enough that the text starts with '(' and ends with ')'.
			if (!Expression.Contains("(")) return false;
			if (Expression.StartsWith("(", StringComparison.Ordinal) && Expression.EndsWith(")", StringComparison.Ordinal) && Expression.GetCountOf("(") == 1) return true;

			bool Rtn = false;
			if (Expression.StartsWith("(", StringComparison.Ordinal) && Expression.EndsWith(")", StringComparison.Ordinal) && Expression.GetCountOf("(") > 1)
			{
				Rtn = true;
				int BracketCnt = 0;
				// With several '(', the depth must not return to zero before the last character.
				// "((a)b)" gives true, while "(a)(b)" gives false because the depth reaches zero
				// at index 2.
				for (int x = 0; x < Expression.Length; x++)
				{
					if (Expression[x] == '(') BracketCnt++;
					else if (Expression[x] == ')')
					{
						BracketCnt--;
						if (BracketCnt == 0 && x < Expression.Length - 1)
						{
							Rtn = false;
							break;
						}
					}
				}
			}
			return Rtn;
		}




		/// <summary>
		/// gets a filename from a web path
		/// </summary>
		/// <param name="PathFile">web path</param>
		/// <returns>If the param is empty, the function returns string 'empty'</returns>
		public static string GetFilename(this string PathFile)
		{
			if (PathFile == string.Empty) return string.Empty;

			// Keeps what follows the last directory separator, so "dir/sub/file.txt" gives
			// "file.txt".
			return Path.GetFileName(PathFile);
		}

		#region functions for Version-handling

		public static int VersionCompare(this string Text, string Version)
		{
			/*Text is e.g. 4.13.4.1, Version is e.g. 3.2.2.0*/

			string[] t = Text.Split(".");
			string[] v = Version.Split(".");

			// Compares the first four dot-separated parts numerically; missing or non-numeric
			// parts count as 0, and any fifth part is ignored. The result is 1 when Version is
			// higher: "1.2" against "1.10" gives 1 because 10 > 2, and "2.0" against "2" gives 0.
			for (int i = 0; i < 4; i++)
			{
				int TextVersion = 0, VersionVersion = 0;
				if (t.Length > i) TextVersion = t[i].GetInteger();
				if (v.Length > i) VersionVersion = v[i].GetInteger();

				if (VersionVersion > TextVersion)
					return 1;
				if (VersionVersion < TextVersion)
					return -1;
			}
			return 0;
		}

		#endregion functions for Version-handling

		public static bool HasText(this string Text)
		{
			// Null and empty count as no text, while whitespace counts as text.
			return Text != null && Text != string.Empty;
		}

		public static string ConcatItems<T>(this System.Collections.Generic.IEnumerable<T> array, string Separator)
		{
			// The separator goes only between items, so {1, 2, 3} with ", " gives "1, 2, 3", and
			// an empty sequence gives an empty string.
			StringBuilder sb = new StringBuilder();
			foreach (T item in array)
			{
				if (sb.Length > 0) sb.Append(Separator);
				sb.Append(item.ToString());
			}
			return sb.ToString();
		}

		#endregion Additional string thingies

		#endregion String

		#region Object

		public static bool IsIdentic(this object Me, object CompareTo)
		{
			if (CompareTo == null || CompareTo.GetType() != Me.GetType()) return false; // nicht gleicher Type - somit ungleich

			// Only public properties with both a getter and a setter are compared. Any property
			// whose type name contains "List", and any property named "Parent", is skipped. Values
			// are compared with Equals, so reference-type values without an Equals override must
			// be the same instance.
			foreach (PropertyInfo Prop in Me.GetType().GetProperties())
			{
				if (Prop.CanRead && Prop.CanWrite)
				{
					/* write only und read only flags werden nicht mit geprüft */
					if (!Prop.PropertyType.ToString().Contains("List") && Prop.Name != "Parent")
					{
						object Value1 = Prop.GetValue(Me, null);
						object Value2 = Prop.GetValue(CompareTo, null);

						// Two nulls count as equal; one null against a value counts as a
						// difference.
						if (Value1 == null)
						{
							if (Value2 != null) return false;
						}
						else
						{
							if (Value2 == null) return false;
							if (!Value1.Equals(Value2)) return false;
						}
					}
				}
			}
			return true;
		}

		public static bool SetProperty(this object Me, string PropertyName, object Value)
		{
			// Finds the public property by exact, case-sensitive name. Returns false when no such
			// property exists or it has no setter. Value goes to SetValue without conversion, so a
			// mismatched type throws.
			foreach (PropertyInfo Prop in Me.GetType().GetProperties())
			{
				if (Prop.Name == PropertyName)
				{
					if (!Prop.CanWrite) break;
					Prop.SetValue(Me, Value, null);
					return true;
				}
			}
			return false;
		}

		public static object Clone(this object Me)
		{
			/* Die Properties werden anhand der Namen geklont, 
             * also auch int wird auch geklont obwohl das nicht benötigt wird, da int via call by value übergeben wird und man es somit in subroutinen verändern kann */
			Type MyType = Me.GetType();
			// Activator.CreateInstance is called without arguments, so the type needs a public
			// parameterless constructor.
			object NewData = Activator.CreateInstance(MyType); // neue insatnz der Klasse
			// The copy is shallow: reference-type property values are shared with the source, and
			// only readable and writable public properties are copied.
			foreach (PropertyInfo Prop in MyType.GetProperties())
			{
				if (Prop.CanWrite && Prop.CanRead)
				{
					/* write only und read only flags werden nicht mit geklont */ /* without the parent, otherwise stack overflow error */
					if (Prop.Name != "Parent")
					{
						object MyValue = Prop.GetValue(Me, null);
						Prop.SetValue(NewData, MyValue, null);
					}
				}
			}
			return NewData; // aller properties kopiert
		}

		/// <summary>
		/// Returns a string list of all properties
		/// </summary>
		/// <param name="Me"></param>
		/// <returns></returns>
		public static List<string> GetPropertyList(this object Me)
		{
			List<string> Rtn = new List<string>(10);
			// Collects the names of public properties, instance and static, including inherited
			// ones.
			foreach (PropertyInfo Prop in Me.GetType().GetProperties()) Rtn.Add(Prop.Name);
			Rtn.TrimExcess();
			return Rtn;
		}

		public static object[] GetRange(this object[] array, int startIndex)
		{
			// Copies from startIndex to the end of the array; a startIndex equal to the length
			// gives an empty array.
			return GetRange(array, startIndex, array.Length - startIndex);
		}

		public static object[] GetRange(this object[] array, int startIndex, int length)
		{
			// Copies length elements into a new array. A range that runs past the end throws
			// IndexOutOfRangeException from array[i].
			object[] Rtn = new object[length];
			for (int i = startIndex; i < startIndex + length; i++)
			{
				Rtn[i - startIndex] = array[i];
			}
			return Rtn;
		}

		public static bool IsNullOrStringEmpty(this object value)
		{
			// A value whose ToString returns an empty string also counts as empty, for example an
			// empty StringBuilder.
			return value == null || value.ToString() == string.Empty;
		}

		#endregion Object

		#region SqlDataReader-GetXXX()

		public static object GetValue(this SqlDataReader rd, string FieldName)
		{
			// GetOrdinal runs outside the try, so an unknown column name still throws. Only
			// failures while reading the value turn into null.
			int Index = rd.GetOrdinal(FieldName);
			try
			{
				if (!rd.IsDBNull(Index)) return rd.GetValue(Index);
				else return null;
			}
			catch { return null; }
		}

		public static string GetString(this SqlDataReader rd, string FieldName)
		{
			int Index = rd.GetOrdinal(FieldName);
			try
			{
				// A database NULL and a failed read both give string.Empty, so callers can't tell
				// them from an empty column value.
				if (!rd.IsDBNull(Index)) return rd.GetString(Index);
				else return string.Empty;
			}
			catch { return string.Empty; }
		}

		public static bool GetBoolean(this SqlDataReader rd, string FieldName)
		{
			int Index = rd.GetOrdinal(FieldName);
			try
			{
				// A NULL value and an unreadable value both read as false.
				if (!rd.IsDBNull(Index)) return rd.GetBoolean(Index);
				else return false;
			}
			catch { return false; }
		}

		/// <summary>
		/// Gets an int64 value from a DataReader and returns the default value if the column was null
		/// </summary>
		/// <param name="rd"></param>
		/// <param name="FieldName"></param>
		/// <returns></returns>
		public static long GetLong(this SqlDataReader rd, string FieldName)
		{
			int Index = rd.GetOrdinal(FieldName);
			try
			{
				// GetInt64 requires a bigint column. An int column makes it throw
				// InvalidCastException, which the catch turns into 0.
				if (!rd.IsDBNull(Index)) return rd.GetInt64(Index);
				else return 0;
			}
			catch { return 0; }
		}

		/// <summary>
		/// Gets an int64 value from a DataReader and returns the default value if the column was null
		/// </summary>
		/// <param name="rd"></param>
		/// <param name="FieldName"></param>
		/// <param name="DefaultValue"></param>
		/// <returns></returns>
		public static long? GetLong(this SqlDataReader rd, string FieldName, long? DefaultValue)
		{
			int Index = rd.GetOrdinal(FieldName);
			try
			{
				// Same as GetLong above, but NULL or a failed read gives DefaultValue, which may
				// itself be null.
				if (!rd.IsDBNull(Index)) return rd.GetInt64(Index);
				else return DefaultValue;
			}
			catch { return DefaultValue; }
		}

		public static int GetInt(this SqlDataReader rd, string FieldName)
		{
			int Index = rd.GetOrdinal(FieldName);
			try
			{
				// The typed read requires an int column; smallint or bigint columns fail it and
				// return 0.
				if (!rd.IsDBNull(Index)) return rd.GetInt32(Index);
				else return 0;
			}
			catch { return 0; }
		}

		public static int? GetIntNullable(this SqlDataReader rd, string FieldName)
		{
			int Index = rd.GetOrdinal(FieldName);
			try
			{
				// Null here covers both a NULL column and a failed read.
				if (!rd.IsDBNull(Index)) return rd.GetInt32(Index);
				else return null;
			}
			catch { return null; }
		}

		public static decimal? GetDecimal(this SqlDataReader rd, string FieldName)
		{
			// Passes 0 as the fallback, so this overload never yields null despite its nullable
			// return type.
			return GetDecimal(rd, FieldName, 0M);
		}

		public static decimal? GetDecimal(this SqlDataReader rd, string FieldName, decimal? DefaultValue)
		{
			int Index = rd.GetOrdinal(FieldName);
			try
			{
				if (!rd.IsDBNull(Index)) return rd.GetDecimal(Index);
				else return DefaultValue;
			}
			catch { return DefaultValue; }
		}

		public static DateTime GetDateTime(this SqlDataReader rd, string FieldName)
		{
			// A NULL or unreadable column comes back as DateTime.MinValue.
			return GetDateTime(rd, FieldName, DateTime.MinValue);
		}

		public static DateTime GetDateTime(this SqlDataReader rd, string FieldName, DateTime DefaultValue)
		{
			int Index = rd.GetOrdinal(FieldName);
			try
			{
				if (!rd.IsDBNull(Index)) return rd.GetDateTime(Index);
				else return DefaultValue;
			}
			catch { return DefaultValue; }
		}

		public static DateTime? GetDateTimeNullable(this SqlDataReader rd, string FieldName)
		{
			int Index = rd.GetOrdinal(FieldName);
			try
			{
				if (!rd.IsDBNull(Index)) return rd.GetDateTime(Index);
				else
					return null;
			}
			catch { return null; }
		}

		public static Guid GetGuid(this SqlDataReader rd, string FieldName)
		{
			int Index = rd.GetOrdinal(FieldName);
			try
			{
				// Guid.Empty stands for both a NULL column and a failed read.
				if (!rd.IsDBNull(Index)) return rd.GetGuid(Index);
				else return Guid.Empty;
			}
			catch { return Guid.Empty; }
		}

		public static bool HasField(this SqlDataReader rd, string Fieldname)
		{
			// Names are compared after ToLower, so the lookup ignores case. Unlike GetOrdinal, a
			// missing name gives false rather than an exception.
			string FieldNameLower = Fieldname.ToLower();
			for (int i = 0; i < rd.FieldCount; i++)
			{
				if (rd.GetName(i).ToLower() == FieldNameLower) return true;
			}
			return false;
		}

		public static Dictionary<string, object> GetValues(this SqlDataReader Reader)
		{
			Dictionary<string, object> KeyValues = new Dictionary<string, object>(Reader.FieldCount);
			// Keys are column names and values come from the indexer, so NULL columns appear as
			// DBNull.Value rather than null. Two columns with the same name make Add throw
			// ArgumentException.
			for (int i = 0; i < Reader.FieldCount; i++) KeyValues.Add(Reader.GetName(i), Reader[i]);
			return KeyValues;
		}

		#endregion SqlDataReader-GetXXX()

		#region Drawing

		#region Point

		public static Point Add(this Point point1, Point point2)
		{
			return new Point(point1.X + point2.X, point1.Y + point2.Y);
		}

		public static Point Subtract(this Point point1, Point point2)
		{
			return new Point(point1.X - point2.X, point1.Y - point2.Y);
		}

		#endregion Point

		#region Size

		public static Size Resize(this Size mySize, double Factor)
		{
			// Each dimension is scaled and cast to int, which truncates toward zero: 101 x 51 with
			// 0.5 gives 50 x 25.
			return new Size((int)(mySize.Width * Factor), (int)(mySize.Height * Factor));
		}

		#endregion Size

		#endregion Drawing

		#region TimeSpan

		public static string GetDurationString(this TimeSpan ts)
		{
			// Picks the largest unit whose total exceeds 1 and shows two decimals in the current
			// culture. 90 seconds gives "1.50 min", while exactly one hour is not over 1 and gives
			// "60.00 min".
			if (ts.TotalDays > 1)
				return string.Format("{0:0.00} d", ts.TotalDays);
			else if (ts.TotalHours > 1)
				return string.Format("{0:0.00} h", ts.TotalHours);
			else if (ts.TotalMinutes > 1)
				return string.Format("{0:0.00} min", ts.TotalMinutes);
			else
				return string.Format("{0:0.00} s", ts.TotalSeconds);
		}

		#endregion TimeSpan

		#region DateTime

		public static TimeSpan GetAge(this DateTime Date)
		{
			// Uses local DateTime.Now, so Date is expected in local time; a future Date gives a
			// negative TimeSpan.
			return DateTime.Now - Date;
		}

		#endregion DateTime

		#region ByteArray

		public static bool IsIdentical(this Byte[] Value, Byte[] CompareTo)
		{
			byte[] b1 = null, b2 = null;

			if (Value != null)
				b1 = Value;

			if (CompareTo != null)
				b2 = CompareTo;

			// Two null arrays count as identical; exactly one null gives false.
			if (b1 == null || b2 == null)
				return b1 == b2;

			// Equal Base64 strings mean equal length and equal bytes, so array content is compared
			// rather than references.
			var base64_1 = Convert.ToBase64String(b1);
			var base64_2 = Convert.ToBase64String(b2);

			return (base64_1 == base64_2);
		}

		#endregion ByteArray
	}
}
