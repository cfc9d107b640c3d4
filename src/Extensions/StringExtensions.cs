/*
 * Extension methods for the string handling the SDK needs: null-tolerant checks and substitutions,
 * substring and number parsing that throw ApplicationException on failure, case-insensitive
 * comparisons, and cleanup of newlines, spaces and special characters. The methods are independent
 * static helpers with no shared state, though several build on HasContent. Behaviour on null
 * differs from method to method, so each null case is noted where it matters.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace ZALVINIA.LanviTix.SDK.CKYC.Extensions
{
    internal static class StringExtensions
    {
        /// <summary>
        /// Trim throws on null. Runs of non-word characters split the text and blank pieces are
        /// dropped, so "a-b  c" gives ["a","b","c"].
        /// </summary>
        private static string[] SplitBySpecialCharacterAndBlankSpaces(this string str)
        {
            if (string.IsNullOrEmpty(str.Trim()))
            {
                return new string[0]; // return empty array if string is empty or white space
            }

            return Regex.Split(str, @"\W+").Where(x => !string.IsNullOrWhiteSpace(x)).ToArray(); // remove special characters and space from string.
        }

        /// <summary>
        /// The first element is kept even if blank, and later blank or null elements are skipped.
        /// ["", "a", " ", "b"] with "-" gives "-a-b"; an empty array gives "".
        /// </summary>
        internal static string StringJoin(this String[] strArr, string seperator)
        {
            string str = string.Empty;
            for (int i = 0; i < strArr.Length; i++)
            {
                if (i == 0)
                {
                    str = strArr[i];
                }
                else
                {
                    str = strArr[i].HasContent() ? str + seperator + strArr[i] : str;
                }
            }
            return str;
        }

        internal static bool HasContent(this string str)
        {
            return !string.IsNullOrWhiteSpace(str);
        }

        internal static string GetDistinctEmails(this string str)
        {
            if (!str.HasContent())
            {
                return str;
            }

            var distinctEmails = str.Split(',')
                                    .Select(s => s.Trim().ToLower())
                                    .Distinct().Where(i => i.HasContent())
                                    .ToList();

            return string.Join(", ", distinctEmails.ToArray());
        }

        internal static string ReplaceIfNull(this string str, string replacement)
        {
            if (string.IsNullOrWhiteSpace(str))
            {
                return replacement;
            }

            return str;
        }

        internal static string ReplaceWithNullIfEmpty(this string str)
        {
            if (string.IsNullOrWhiteSpace(str))
            {
                return null;
            }

            return str;
        }


        /// <summary>
        /// Throws ApplicationException on null or when startIndex + length exceeds the length.
        /// "ABCDE",1,3 gives "BCD", while "ABCDE",3,3 needs 6 characters and throws; negative
        /// arguments reach Substring and throw there.
        /// </summary>
        internal static string SubstringThrowIfExists(this string str, int startIndex, int length)
        {
            if (str == null)
            {
                throw new ApplicationException("String is null");
            }

            if (str.Length >= length + startIndex)
            {
                return str.Substring(startIndex, length);
            }
            throw new ApplicationException("String " + str + " does not have length " + length + " starting at index " + startIndex);
        }

        internal static string SubstringTrimThrowIfNotExists(this string str, int startIndex, int length)
        {
            return str.SubstringThrowIfExists(startIndex, length)?.Trim();
        }

        /// <summary>
        /// Truncates to at most length characters: "ABCDE",3 gives "ABC", a shorter string is
        /// returned whole, and null stays null.
        /// </summary>
        internal static string SubstringIfExists(this string str, int length)
        {
            if (str == null)
            {
                return null;
            }
            if (str.Length >= length)
            {
                return str.Substring(0, length);
            }

            return str;
        }

        /// <summary>
        /// Applies the same truncation to the object's ToString, so 12345 with 3 gives "123".
        /// </summary>
        internal static string SubstringIfExists(this object str, int length)
        {
            if (str == null)
            {
                return null;
            }

            return str.ToString().SubstringIfExists(length);
        }

        /// <summary>
        /// Parses with the current culture; null or unparsable text throws ApplicationException
        /// naming the field.
        /// </summary>
        internal static decimal ParseDecimalThrow(this string str, string fieldName)
        {
            decimal number;
            if (decimal.TryParse(str, out number))
            {
                return number;
            }

            throw new ApplicationException("Invalid number - " + str + " for field : " + fieldName);
        }

        internal static int ParseIntThrow(this string str, string fieldName)
        {
            int number;
            if (int.TryParse(str, out number))
            {
                return number;
            }

            throw new ApplicationException("Invalid number - " + str + " for field : " + fieldName);
        }

        internal static string GetUpperCaseCharacters(this string str)
        {
            StringBuilder stringBuilder = new StringBuilder();

            foreach (char c in str)
            {
                if (char.IsUpper(c))
                {
                    stringBuilder.Append(c);
                }
            }
            return stringBuilder.ToString();
        }

        internal static decimal? TryParseDecimal(this string str)
        {
            decimal number;
            if (decimal.TryParse(str, out number))
            {
                return number;
            }
            return null;
        }

        /// <summary>
        /// Accepts only whole numbers within long's range: "-7" is true, while "12.5" and values
        /// past long's range are false. IsLong below gives the same result.
        /// </summary>
        internal static bool IsNumeric(this string str)
        {
            if (long.TryParse(str, out var result).Equals(false))
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// Splitting on '0' yields one more piece than there are zeros. "000" gives 4 pieces, so 3
        /// zeros equal the length and the result is true. "" also gives 0 == 0 and is true, and
        /// null throws.
        /// </summary>
        internal static bool IsContainingAllZeroValue(this string str)
        {
            var zeroCount = str.Split('0').Length - 1;
            if (zeroCount == str.Length)
                return true;
            return false;
        }

        internal static bool IsDecimal(this string str)
        {
            if (decimal.TryParse(str, out var result).Equals(false))
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        internal static bool IsLong(this string str)
        {
            if (long.TryParse(str, out var result).Equals(false))
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// Each key is replaced in both "&lt;key&gt;" and "|key|" forms, in dictionary order. With
        /// {name: Ann}, "Hi &lt;name&gt; |name|" becomes "Hi Ann Ann".
        /// </summary>
        internal static string ReplaceTags(this string text, Dictionary<string, string> tags)
        {
            foreach (var item in tags)
            {
                var find = "<" + item.Key + ">";
                text = text.Replace(find, item.Value);
                find = "|" + item.Key + "|";
                text = text.Replace(find, item.Value);
            }

            return text;
        }

        /// <summary>
        /// Two blank values count as equal, including "" against null or " " against null.
        /// Otherwise a null str matches only null, and the rest compares with invariant culture
        /// ignoring case.
        /// </summary>
        internal static bool EqualsCaseInsensitive(this string str, string string2)
        {
            // following is done because string.Equals("", null) gives false.
            if (string.IsNullOrWhiteSpace(str) && string.IsNullOrWhiteSpace(string2))
            {
                return true;
            }
            else if (str == null)
            {
                return string2 == null;
            }

            return str.Equals(string2, StringComparison.InvariantCultureIgnoreCase);
        }

        /// <summary>
        /// Returns a compare result where 0 means equal, ignoring case and accents in the current
        /// culture. Two blanks give 0, and a null string1 against non-blank text gives 1.
        /// </summary>
        internal static int EqualsCaseInsensitiveWithinSameCulture(this string string1, string string2)
        {
            if (string.IsNullOrWhiteSpace(string1) && string.IsNullOrWhiteSpace(string2))
            {
                return 0;
            }

            if (string1 == null)
            {
                if (string2 == null)
                {
                    return 0;
                }

                return 1;
            }

            return string.Compare(string1, string2, CultureInfo.CurrentCulture, CompareOptions.IgnoreCase | CompareOptions.IgnoreNonSpace);
        }

        /// <summary>
        /// Removes only space characters before comparing, so "A B" equals "ab" but tabs still
        /// count.
        /// </summary>
        internal static bool EqualsCaseInsensitiveIgnoreWhiteSpace(this string str, string string2)
        {
            string str1 = str?.Replace(" ", "");
            string str2 = string2?.Replace(" ", "");
            return str1.EqualsCaseInsensitive(str2);
        }

        /// <summary>
        /// Environment.NewLine goes first, then "\r\n", then "\n"; a lone "\r" is left in place.
        /// </summary>
        internal static string RemoveNewLineCharacters(this string str, string replaceWith)
        {
            if (str == null)
            {
                return null;
            }

            str = str.Replace(Environment.NewLine, replaceWith);
            str = str.Replace("\r\n", replaceWith);  // to remove carriage return
            str = str.Replace("\n", replaceWith);
            return str;
        }

        internal static string ReplaceBy0IfEmpty(this string str)
        {
            if (string.IsNullOrWhiteSpace(str))
            {
                return "0";
            }

            return str;
        }

        internal static string ReplaceWithNAIfEmpty(this string str)
        {
            if (!str.HasContent())
            {
                return "NA";
            }

            return str;
        }

        internal static bool IsContainsSpace(this string str)
        {
            // Only a leading or trailing space character counts; inner spaces and tabs do not, and
            // null throws.
            bool containsSpaceAtStart = str.StartsWith(" ");
            bool containsSpaceAtEnd = str.EndsWith(" ");

            return containsSpaceAtStart || containsSpaceAtEnd;
        }

        /// <summary>
        /// This method is used to check wheather given string contains special characters or not
        /// </summary>
        /// <param name="str">This parameter takes string as input</param>
        /// <returns>This method returns boolean true or false.</returns>
        internal static bool IsContainsSpecialCharacters(this string str)
        {
            // Spaces and punctuation both count as special characters; an empty string gives
            // false.
            int specialChar = 0;
            foreach (var ch in str)
            {
                if (!char.IsLetterOrDigit(ch.ToString(), 0))
                {
                    specialChar++;
                }
            }
            if (specialChar > 0)
            {
                return true;
            }
            return false;
        }

        internal static string ReplaceSpecialCharactersWithBlank(this string str)
        {
            // foreach walks the original string while str is reassigned, and each such character
            // is removed everywhere it appears, so "a-b c!" gives "abc".
            foreach (var ch in str)
            {
                if (!char.IsLetterOrDigit(ch.ToString(), 0))
                {
                    str = str.Replace(ch.ToString(), "");
                }

            }
            return str;
        }

        internal static string ToString(this decimal? number, int precision)
        {
            if (number.HasValue)
            {
                // Math.Round rounds midpoints to even, so 2.345 at precision 2 gives 2.34 and
                // 2.355 gives 2.36; the text uses the current culture.
                return Math.Round(number.Value, precision).ToString();
            }

            return null;

        }
        /// <summary>
        /// This method is used to remove the special characters (&lt;, &gt;, ?) and replace new lines with spaces in a string.
        /// </summary>
        /// <param name="field">This parameter takes string as input</param>
        /// <returns>This method returns string value.</returns>
        internal static string ReplaceSpecialChar(this string field)
        {
            // <, > and ? are removed first, then newlines become spaces and the result is trimmed;
            // null or empty input is returned as is.
            if (!string.IsNullOrEmpty(field))
            {
                if (Regex.Match(field, @"[<>?]").Success)
                {
                    field = field.Replace("<", string.Empty);
                    field = field.Replace(">", string.Empty);
                    field = field.Replace("?", string.Empty);
                }
                field = field.Replace("\r\n", " ");
                field = field.Replace("\n", " ");
                field = field.Replace(Environment.NewLine, " ");
                return field.Trim();
            }
            return field;
        }

        /// <summary>
        /// This method return the only string which is inside in between delimiters
        /// </summary>
        /// <param name="str">This parameter takes string as input</param>
        /// <returns>This method returns string value.</returns>
        internal static string GetInBetweenString(this string str, char startDelimiter, char endDelimiter)
        {
            bool CanStringAppend = false;
            string inBetweenString = "";

            // Characters after any start delimiter are collected until an end delimiter, and
            // segments are joined, so "a[bc]d[e]" gives "bce". An unclosed segment runs to the
            // end. When both delimiters are the same character nothing is collected.
            foreach (var ch in str)
            {
                if (ch == startDelimiter)
                {
                    CanStringAppend = true;

                }
                if (ch == endDelimiter)
                {
                    CanStringAppend = false;
                }
                if ((CanStringAppend == true) && (ch != startDelimiter))
                {
                    inBetweenString = inBetweenString + ch;

                }
            }
            return inBetweenString;
        }

        internal static string CheckStringNullOrEmpty(this string obj)
        {
            // The literal texts "null" and "undefined" are treated like blank input and become
            // null.
            obj = (!obj.HasContent() || obj == "null" || obj == "undefined") ? null : obj;
            return obj;
        }

        /// <summary>
        /// This method is used to convert all keys of a dictionary to lower case
        /// </summary>
        /// <param name="dictionaries">This parameter takes dictionary as input</param>
        /// <returns>This method returns a dictionary with lower case keys.</returns>
        internal static Dictionary<string, string> ConvertDictionaryKeysToLowerCase(IDictionary<string, string> dictionaries)
        {
            Dictionary<string, string> response = new Dictionary<string, string>();
            foreach (var item in dictionaries.Keys)
            {
                // Keys that differ only in case collide after lowering, and Add throws
                // ArgumentException.
                response.Add(item.ToLower(), dictionaries[item]);
            }
            return response;
        }

        internal static string RemoveDotTrailingZeroString(this string str)
        {
            // Trailing zeros are trimmed only when a dot exists: "12.500" gives "12.5", "12.000"
            // gives "12", and "100" stays; null throws.
            string value = str.IndexOf('.') == -1 ? str : str.TrimEnd('0');

            return !value.EndsWith(".") ? value : value.Replace(".", string.Empty);
        }

        /// <summary>
        /// This method remove blank
        /// </summary>
        /// <param name="str">This parameter takes string as input</param>
        internal static string RemoveBlankSpaces(this string str)
        {
            // Removes every space, not only the outer ones; null throws.
            return str.Trim().Replace(" ", string.Empty);
        }

        /// <summary>
        /// This method implements for  string contains case insensitive.
        /// </summary>
        internal static bool Contains(this string str, string strToCheck, StringComparison stringComparision)
        {
            // A null str makes the lifted comparison false, so null never contains anything.
            return str?.IndexOf(strToCheck, stringComparision) >= 0;
        }
    }
}
