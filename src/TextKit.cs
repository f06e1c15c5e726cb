using System.Text;

/// <summary>
/// Text helpers of the keyword filter.
/// </summary>
public class TextKit
{
    /// <summary>
    /// The first character of str outside the ranges, or '\0' when every character is inside one.
    /// ranges holds pairs of lowest and highest allowed characters; null ranges allow everything.
    /// </summary>
    public static char valid(string str, char[] ranges)
    {
        if (str == null || ranges == null)
        {
            return '\0';
        }
        foreach (char c in str)
        {
            bool inside = false;
            for (int i = 0; i + 1 < ranges.Length; i += 2)
            {
                if (c >= ranges[i] && c <= ranges[i + 1])
                {
                    inside = true;
                    break;
                }
            }
            if (!inside)
            {
                return c;
            }
        }
        return '\0';
    }

    /// <summary>
    /// Replaces every occurrence of the plain text word (no pattern) in str; an empty or null word
    /// changes nothing.
    /// </summary>
    public static string replaceAll(string str, string word, string replacement)
    {
        if (str == null || string.IsNullOrEmpty(word))
        {
            return str;
        }
        StringBuilder sb = new StringBuilder();
        int from = 0;
        int at;
        while ((at = str.IndexOf(word, from, System.StringComparison.Ordinal)) >= 0)
        {
            sb.Append(str, from, at - from).Append(replacement);
            from = at + word.Length;
        }
        sb.Append(str, from, str.Length - from);
        return sb.ToString();
    }
}
