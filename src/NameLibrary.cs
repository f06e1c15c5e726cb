/*
 * Builds random names from three comma-separated lists read from the "xml/NameLibrary" resource.
 * InitName reads the surname, manFirstname and girlFirstname children of every "method" element,
 * strips outer whitespace and double quotes, and splits each text on commas into static arrays
 * that all callers share. getName loads the lists on first use, then joins one random surname with
 * one or two random given names from the list that matches the sex.
 */
using UnityEngine;
using System.Xml;



public class NameLibrary
{
	public const int MAN = 1;
	public const int WOMAN = 2;
	private static string[] surname = null;
	private static string[] manFirstname;
	
	
	private static string[] girlFirstname;
	
	private static bool isInit = false;

    public NameLibrary()
	{
		InitName();
	}
	
 
	static void InitName()
	{
		XmlDocument doc = PVZ_XML_manager.LoadFileFormResources( "xml/NameLibrary" );
        XmlElement element = doc.DocumentElement;
        
        
        XmlNodeList nodes = element.GetElementsByTagName( "method" );
		string strSurName = string.Empty;
		string strManFirstName = string.Empty;
		string strGirlFirstName = string.Empty;
        // If several "method" elements hold the same tag, the last one wins; a missing tag leaves
        // an empty string, which splits into a one-element array holding "".
        foreach( XmlNode node in nodes )
        {
			if (node.HasChildNodes)
			{
				foreach( XmlNode childNode in node.ChildNodes )
                {
					if( childNode.Name == "surname" )
					{
						strSurName = childNode.InnerText;
					}
					else if (childNode.Name == "manFirstname")
					{
						strManFirstName = childNode.InnerText;
					}
					else if (childNode.Name == "girlFirstname")
					{
						strGirlFirstName = childNode.InnerText;
					}
				}
			}
        }
		
		strSurName = strSurName.Trim();
		// Trim only strips the ends, so spaces after the inner commas stay part of each name.
		strSurName = strSurName.Replace("\"",string.Empty);
		surname = strSurName.Split(',');
		
		
		strManFirstName = strManFirstName.Trim();//去掉回车
		strManFirstName = strManFirstName.Replace("\"",string.Empty);//去掉引号
		manFirstname = strManFirstName.Split(',');
		
		strGirlFirstName = strGirlFirstName.Trim();//去掉回车
		strGirlFirstName = strGirlFirstName.Replace("\"",string.Empty);//去掉引号
		girlFirstname = strGirlFirstName.Split(',');
		
		isInit = true;
	}
	
	public static string getName(int sex)
	{
		if( !isInit )
		{
			InitName();
		}
		
		string fullName = surname[Random.Range(0,surname.Length)];
		// Random.Range with integers excludes the upper bound, so this gives 1 or 2 given names.
		int lengthOfName = Random.Range(1, 3);
		if (sex == MAN)
		{
			for (int i = 0; i < lengthOfName; i++)
			{
				fullName += manFirstname[Random.Range(0, manFirstname.Length)];
			}
		}
		else
		{
			// Any sex value other than MAN, including invalid ones, draws from the girl list.
			for (int i = 0; i < lengthOfName; i++)
			{
				fullName += girlFirstname[Random.Range(0, girlFirstname.Length)];
			}
		}

		return fullName;
	}
}
