/*
 * Translates text ids using the JSON resource "language", which Initialize must load before
 * GetValue is called. Lookups scan the item list for an id match and pick the column for the
 * current language.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Text.RegularExpressions;

[System.Serializable]
public class LanguageConfig
{
    public List<ConfigItem> configItems;
}

[System.Serializable]
public class ConfigItem
{
    public string id;
    public string chineseS;
    public string chineseT;
    public string english;
}

public class LanguageFit
{
    private static LanguageConfig languageConfig;

    public static void Initialize()
    {
        TextAsset jsonStr = Resources.Load<TextAsset>("language");
        
        languageConfig = JsonUtility.FromJson<LanguageConfig>(jsonStr.text);
    }

    public static string GetValue(string content)
    {
        // Input of the form "id@a@b" looks up id and fills each "%s" or "%d" in turn with the
        // following parts, one replacement per part. For example, "k@3@Bob" with text "Got %d from
        // %s" gives "Got 3 from Bob".
        if (content.IndexOf("@") >= 0)
        {
            var rep = content.Split('@');
            var str = GetContent(rep[0]);
            for (var i = 1; i < rep.Length; i++)
            {
                str = new Regex("%[sd]").Replace(str, rep[i], 1);
            }
            content = str;
        }
        else
        {
            content = GetContent(content);
        }

        return content;
    }

    private static string GetContent(string id)
    {
        // The saved language preference wins; otherwise the channel's default is used.
        var language = PlayerPrefs.GetString("language_type");
        if (string.IsNullOrEmpty(language))
        {
            language = ChannelData.GetLanguageType();
        }

        foreach (var item in languageConfig.configItems)
        {
            if(item.id != id) { continue; }

            switch(language)
            {
                case "chineseS": return item.chineseS;
                case "chineseT": return item.chineseT;
                case "English": return item.english;
            }
        }
        // Unknown ids, and languages other than "chineseS", "chineseT" or "English", return the id
        // itself.
        return id;
    }
}
