/*
 * Scene-wide plugin object that passes photo results, received as strings, to the callback given
 * to TakePhoto.
 */
using Google.Protobuf;
using System;
using UnityEngine;

public class PlatformPlugin : MonoBehaviour
{
    private static PlatformPlugin _instance;
    public static PlatformPlugin Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<PlatformPlugin>();
            }

            // Only a newly created instance is kept across scene loads and has Initialize called;
            // one found in the scene gets neither.
            if (_instance == null)
            {
                var go = new GameObject("PlatformPlugin");
                DontDestroyOnLoad(go);
                _instance = go.AddComponent<PlatformPlugin>();
                _instance.Initialize();
            }

            return _instance;
        }
    }


    void Initialize()
    {
    }

    private Action<string> takePhotoComplete;

    public void TakePhoto(string path, Action<string> onComplete)
    {
        // Each call replaces the stored callback, so only the latest one receives
        // OnTakePhotoFinish's data.
        takePhotoComplete = onComplete;
    }

    public void OnTakePhotoFinish(string data)
    {
        Debug.Log("OnTakePhotoFinish :" + data);
        takePhotoComplete?.Invoke(data);
    }

    public int TestAddNum(int a, int b)
    {
        return -1;
    }
}
