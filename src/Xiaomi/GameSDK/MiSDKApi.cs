/*
 * Callback interfaces for SDK login, payment and exit results, each delivering an integer code,
 * plus an account record built from an Android Java object.
 */
using UnityEngine;

namespace Xiaomi.GameSDK
{
    public interface IMiSDKLoginCallback
    {
        void FinishLoginProcess(int code, MiAccountInfo accountInfo);
    }
}

namespace Xiaomi.GameSDK
{
    public interface IMiSDKPayCallback
    {
        void FinishPayProcess(int code);
    }
}

namespace Xiaomi.GameSDK
{
    public interface IMiSDKExitCallback
    {
        void OnExit(int code);
    }
}
namespace Xiaomi.GameSDK
{
	public class MiAccountInfo
	{
        public long uid;

        public string sessionId;

        public string nikename;

        /// <summary>
        /// Returns null for a null object; otherwise it reads the three fields by exact name.
        /// </summary>
        public static MiAccountInfo parse(AndroidJavaObject parms)
        {
            if (parms == null)
            {
                return null;
            }
            // These names must match the Java object's fields, including the spelling nikename.
            return new MiAccountInfo
            {
                uid = parms.Get<long>("uid"),
                sessionId = parms.Get<string>("sessionId"),
                nikename = parms.Get<string>("nikename")
            };
        }
    }
}
