/*
 * Text file read and write helpers that report a missing file as null and a failed write as false.
 */
using System.IO;
using UnityEngine;

public static class FileEx
{
    public static string ReadAllTxt(string path)
    {
        if (File.Exists(path))
        {
            return File.ReadAllText(path);
        }
        return null;
    }

    public static bool SaveText(string path, string content)
    {
        try
        {
            File.WriteAllText(path, content);
            return true;
        }
        catch (System.Exception ex)
        {
            // The exception is logged and swallowed.
            Debug.LogError(ex);
        }
        return false;

    }

}
