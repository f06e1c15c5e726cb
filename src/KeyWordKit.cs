/**
* LIB 敏感错误
*/
public class KeyWordKit {
	
	/// <summary>
	/// One static validator is shared by every method, so setString replaces the keyword list for
	/// all callers.
	/// </summary>
	private static TextValidity textValidity = new TextValidity();
	
	public static void setString( string[] strs )
	{
		textValidity.setInvalidTexts( strs );
		Log.debug("The keywords length is :" + strs.Length );
	}
	
	public static string isKeyWords( string str )
	{
		return textValidity.valid( str );
	}
	
	public static string replaceKeyWords(string str)
	{
		string[] invalidTexts = textValidity.getInvalidTexts();
		
		if(invalidTexts == null)
		{
			return str;
		}
		
		// Keywords are replaced in list order, each with three asterisks whatever its length. A
		// null list returns str unchanged.
		for(int i = 0, len = invalidTexts.Length; i < len; i ++) 
		{
			str = TextKit.replaceAll(str, invalidTexts[i], "***");
		}		
		return str;
	}
}
