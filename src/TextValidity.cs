/*
 * Checks text against an allowed character set and a list of banned substrings. It returns the
 * offending character or banned entry, or null when the text passes.
 */
using System;

public class TextValidity
{
	private char[] charRangeSet;

	private string[] invalidTexts;

	public TextValidity()
	{
	}

	public char[] getCharRangeSet()
	{
		return this.charRangeSet;
	}

	public void setCharRangeSet(char[] rangeSet)
	{
		this.charRangeSet = rangeSet;
	}

	public string[] getInvalidTexts()
	{
		return this.invalidTexts;
	}

	public void setInvalidTexts(string[] strings)
	{
		this.invalidTexts = strings;
	}

	public string valid(string str)
	{
		return this.valid(str, false);
	}

	public string valid(string str, bool caseless)
	{
		// Null or empty input returns null, the same result as passing text.
		if (str == null || str.Length < 1)
		{
			return null;
		}
		// A nonzero char from TextKit.valid is returned as the offending character.
		char c = TextKit.valid(str, this.charRangeSet);
		if (c > '\0')
		{
			return c.ToString();
		}
		if (this.invalidTexts == null)
		{
			return null;
		}
		// Caseless mode lowercases both sides but returns the entry as stored; for example, entry
		// Bad found in xbadx returns Bad.
		if (caseless)
		{
			str = str.ToLower();
			int i = 0;
			int count = this.invalidTexts.Length;
			while (i < count)
			{
				if (str.IndexOf(this.invalidTexts[i].ToLower()) >= 0)
				{
					return this.invalidTexts[i];
				}
				i++;
			}
		}
		else
		{
			int j = 0;
			int count = this.invalidTexts.Length;
			while (j < count)
			{
				if (str.IndexOf(this.invalidTexts[j]) >= 0)
				{
					return this.invalidTexts[j];
				}
				j++;
			}
		}
		return null;
	}
}
