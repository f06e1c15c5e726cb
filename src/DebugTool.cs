/*
 * Fakes one server endpoint. The constructors record a response template and one or two URL
 * substrings, and Init picks a local text file. Reset writes the template into that file, and
 * CreateURL opens a WWW on it, so the caller reads the template where it would read the server
 * reply. Destroy deletes the file. Subclasses may override GetFileName, Reset and Destroy.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.IO;

public class DebugTool
{
    protected string mDataTemplate;
    protected List<string> mUniCode;
    protected string fileName;

    /// <summary>
    /// Leaves every field unset, so a subclass that uses it must fill mUniCode and call Init
    /// itself.
    /// </summary>
    public DebugTool() { }

    public DebugTool(string datatemplate, string uniCode)
    {
        mUniCode = new List<string>();
        mDataTemplate = datatemplate;

        mUniCode.Add(uniCode);
        Init();
    }

    public DebugTool(string datatemplate, string uniCode, string uniCode2)
    {
        mUniCode = new List<string>();
        mDataTemplate = datatemplate;
        mUniCode.Add(uniCode);
        mUniCode.Add(uniCode2);

        Init();
    }
    /// <summary>
    /// The counter is shared by all instances. Each tool built in one run therefore gets a
    /// different number, even though GetFileName does not create the file.
    /// </summary>
    private static int index = 0;
    public virtual void Init()
    {
        fileName = this.GetFileName();
    }


    protected virtual string GetFileName()
    {
        string _fileName = string.Empty;

        while (true){

            // With no 0.txt or 1.txt in the ApplicationData folder, the first tool takes 0.txt and
            // the second takes 1.txt. A 0.txt left over from an earlier run makes the first tool
            // take 1.txt instead.
            _fileName = Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData), index + ".txt");
            index++;
            if (!File.Exists(_fileName))
            {
                Debug.Log(_fileName);
                break;
            }

        }

        return _fileName;
    }

    public virtual bool isContainAllUnicode(string url)
    {
        // Returns true only when every substring occurs in url; an empty list yields true.
        foreach (string u in mUniCode)
        {
            if (url.Contains(u) == false)
            {
                return false;
            }
        }
        return true;
    }

    public virtual bool isContainUniCode(string url)
    {
        // Returns true as soon as one substring is found; an empty list yields false.
        foreach (string u in mUniCode)
        {
            if (url.Contains(u) == true)
            {
                return true;
            }
        }
        return false;
    }

    public virtual WWW CreateURL(WWWForm wwwform)
    {
        WWW www = null;

        // Without a form the plain constructor is used; either way the request targets the local
        // file from getURL.
        if (wwwform == null){
            www = new WWW(getURL());
        }
        else{
            www = new WWW(getURL(), wwwform);
        }

        return www;
    }

    public string getURL()
    {
        return "file://" + fileName;
    }

    public virtual void Reset()
    {
        if (fileName == string.Empty)
        {
            Debug.LogError("no filename");
            return;
        }

        // Removes any earlier file before writing, so the file holds exactly the current
        // mDataTemplate.
        this.Destroy();

        StreamWriter writer = File.CreateText(fileName);
        writer.Write(mDataTemplate);
        writer.Flush();
        writer.Close();
    }

    public virtual void Destroy()
    {
        if (File.Exists(fileName))
        {
            File.Delete(fileName);
        }
    }
}
