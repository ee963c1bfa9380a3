using System;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace Expect.Core
{
    /// <summary>
    /// Names elements as C# identifiers in Pascal case: "the sum of", "is" gives TheSumOfIs.
    /// </summary>
    public class DefaultNameProvider : INameProvider
    {
        private const string MethodIdentifier = "!";

        public string ConformString(string input)
        {
            return input == null ? null : Regex.Replace(input.Trim(), @"\s+", " ").ToLowerInvariant();
        }

        public string ElementName(params string[] inputs)
        {
            var sb = new StringBuilder();
            foreach (var input in inputs.Where(i => i != null))
            {
                foreach (var word in Regex.Split(input, @"[^\p{L}\p{Nd}]+").Where(w => w.Length > 0))
                {
                    sb.Append(char.ToUpperInvariant(word[0])).Append(word.Substring(1));
                }
            }
            // An identifier cannot be empty or start with a digit.
            if (sb.Length == 0 || char.IsDigit(sb[0]))
            {
                sb.Insert(0, "_");
            }
            return sb.ToString();
        }

        public bool IsAMethod(string input)
        {
            return input != null && input.TrimEnd().EndsWith(MethodIdentifier);
        }

        public string RemoveMethodIdentifier(string input)
        {
            if (!IsAMethod(input))
                return input;
            input = input.TrimEnd();
            return input.Substring(0, input.Length - MethodIdentifier.Length);
        }

        /// <summary>
        /// True when the line starts with @keyword, in any case, followed by a space or its end.
        /// </summary>
        public bool IsAKeywordFor(string keyword, string input)
        {
            if (input == null)
                return false;
            var text = input.TrimStart();
            var token = "@" + keyword.TrimStart('@');
            return text.StartsWith(token, StringComparison.OrdinalIgnoreCase)
                && (text.Length == token.Length || char.IsWhiteSpace(text[token.Length]));
        }
    }
}
