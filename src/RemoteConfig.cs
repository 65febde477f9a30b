/*
 * Defines serializable config shapes and a ScriptableObject of channel settings used to build
 * server request URLs. RemoteConfig keeps one RemoteItem per platform, and PlatformItem picks the
 * current one from the platform name libx reports. ChannelData is loaded lazily from Resources and
 * read through static helpers. A developer override URL saved in PlayerPrefs takes priority over
 * the built-in addresses when it is a well-formed absolute URI.
 */
using UnityEngine;
using System;


[Serializable]
public class RemoteItem
{
    public string ver;
    public string resUrl;
    public string authUrl;
    public bool review;
    public string launch;
    public string package;
    public string package_phone;
}

[Serializable]
public class RemoteConfig
{
    public RemoteItem android;
    public RemoteItem ios;
    public RemoteItem standlone;


    public RemoteItem PlatformItem()
    {
        string runtimePlatform = libx.Utility.GetCurrentPlatform();
        // Any platform name other than Android or iOS falls back to the standlone entry.
        if (runtimePlatform == "Android")
        {
            return android;
        }
        else if (runtimePlatform == "iOS")
        {
            return ios;
        }

        return standlone;
    }
    
    
    /// <summary>
    /// Returns the lowercase names that match this class's field names, with the same fallback.
    /// </summary>
    public static string GetCurPlatform()
    {
        string runtimePlatform = libx.Utility.GetCurrentPlatform();
        if (runtimePlatform == "Android")
        {
            return "android";
        }
        else if (runtimePlatform == "iOS")
        {
            return "ios";
        }
        return "standlone";
    }
}

[Serializable]
public class VersionJson
{
    public string version_json;

}

[Serializable]
public class VersionData
{
    public VersionJson data;
}


[Serializable]
public class ChannelData : ScriptableObject
{
    public string debugVerUrl = "";

    public string remoteUrl = "";

    public ChannelType channel = ChannelType._1;

    public string version = "";

    public bool enableFPS = true;

    public bool enableDebug = true;
    
    public bool enableQRCode = true;
    
    public bool whiteUser;

    public PackageType apkType;

    public LanguageType languageType;
    
    public SDKType sdkType;
    
    public string account = "";
    public string uid = "";
    public bool sdkLogin = false;

    public bool enableAccount = false;
    
    public const string DEVELOP_ENV = "DEVELOP_ENVKEY";

    private static ChannelData _instance;

    public static ChannelData Instance
    {
        get
        {
            // Unity's null check is used, so a missing 'channel' asset leaves Instance null and
            // the load is retried on each access.
            if (_instance == null)
            {
                _instance = Resources.Load<ChannelData>("channel");
            }

            return _instance;
        }
    }

    public static RemoteItem RemteConfig;
    public static string StrRemoteConfig;
    
    //平台标识
    public static string GetServerSign()
    {
        return ((int)Instance.channel).ToString();
    }

    public static string GetLanguageType()
    {
        // Indexes the enum's names by its numeric value, which requires LanguageType values to run
        // 0, 1, 2 in declaration order.
        return typeof(LanguageType).GetEnumNames()[(int)Instance.languageType];
    }
    
    public static bool ShowFPS()
    {
        return Instance.enableFPS;
    }
    
    public static bool ShowQRCode()
    {
        return Instance.enableQRCode;
    }

    public static SDKType CurrentSDK()
    {
        return Instance.sdkType;
    }

    public static bool CanShowGM()
    {
        // GM is shown when the channel has enableDebug set, or whenever a valid override URL is
        // saved.
        return Instance.enableDebug || Uri.IsWellFormedUriString(PlayerPrefs.GetString(DEVELOP_ENV, ""),UriKind.Absolute);
    }

    public static string GetRemoteUrl()
    {
        string dupUrl = PlayerPrefs.GetString(DEVELOP_ENV, "");
        string type = "";
        if (Instance.whiteUser)
        {
            type = "&is_bmd=1";
        }

        // Priority is the saved override, then debugVerUrl when enableDebug is set, then
        // remoteUrl; the override omits sdk_type. Example: channel value 3, sdkType 2, whiteUser
        // set, debug off and no override gives remoteUrl + '?sign=3&sdk_type=2&is_bmd=1'.
        if (Uri.IsWellFormedUriString(dupUrl, UriKind.Absolute))
        {
            return dupUrl + "?sign=" + ((int) Instance.channel) + type;
        }

        if (Instance.enableDebug)
        {
            return Instance.debugVerUrl + "?sign=" + ((int) Instance.channel) + "&sdk_type=" + ((int) Instance.sdkType) +
                   type;
        }

        return Instance.remoteUrl + "?sign=" + ((int) Instance.channel) + "&sdk_type=" + ((int) Instance.sdkType) + type;
    }
    
    

    public static bool SetDebugEnvUrl(string url)
    {
        // An empty string is accepted and stored; it fails the well-formed check later, so it
        // turns the override off. Malformed text is rejected and nothing is saved.
        if (string.IsNullOrEmpty(url) || Uri.IsWellFormedUriString(url,UriKind.Absolute))
        {
            PlayerPrefs.SetString(DEVELOP_ENV, url);
            return true;
        }

        return false;
    }
    
    public static string PackageUrl()
    {
        // Until RemteConfig is assigned, the local version string is returned instead of a URL;
        // enableAccount selects the phone package.
        if (RemteConfig != null)
        {
            if (Instance.enableAccount)
            {
                return RemteConfig.package_phone;
            }
            return RemteConfig.package;
        }

        return Instance.version;
    }

    public static string Version()
    {
        return Instance.version;
    }
    
    public static bool AccountTest()
    {
        return Instance.enableAccount;
    }
    
    public static string Account()
    {
        return Instance.account;
    }

    public static string Uid()
    {
        return Instance.uid;
    }
    
    public static bool SDKLogin()
    {
        return Instance.sdkLogin;
    }
}
