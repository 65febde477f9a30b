/*
 * Shows a rear camera feed in a RawImage and hands out its pixels. StartQr runs the OpenCamera
 * coroutine, which requests camera permission, waits until it is granted, picks the first device
 * that is not front-facing and plays it into webimg. GetPixels reads a centred square of the live
 * texture as Color32. OnApplicationPause stops the coroutine and raises OnRefused when the app
 * resumes with no camera devices listed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class QRBehaviour : MonoBehaviour {

    [SerializeField]
    private RawImage webimg;

    private WebCamTexture webCamTexture;

    int size = 512;

	public Action<bool> OnRefused;

    private IEnumerator OpenCamera()
    {
        if (!Application.HasUserAuthorization(UserAuthorization.WebCam))
        {
            Application.RequestUserAuthorization(UserAuthorization.WebCam);
        }
        // Polls once a second with no timeout. The wait ends only when authorization is granted or
        // the coroutine is stopped.
        while (!Application.HasUserAuthorization(UserAuthorization.WebCam))
        {
            yield return new WaitForSeconds(1);
        }

        // If no devices are listed yet, it waits one second once, then reads the list regardless.
        if(WebCamTexture.devices.Length == 0){
            yield return new WaitForSeconds(1);
        }

        WebCamDevice[] webCamDevices = WebCamTexture.devices;
        // Used when every listed device is front-facing or none are listed.
        string backCamName = "Camera 0";
        for (int i = 0; i < webCamDevices.Length; i++)
        {
            if (!webCamDevices[i].isFrontFacing)
            {
                backCamName = webCamDevices[i].name;
                break;
            }
        }
        //카메라 설정
        webCamTexture = new WebCamTexture(backCamName, Screen.width, Screen.height);

        webimg.texture = webCamTexture;
        webimg.color = new Color(1, 1, 1, 1);
        webCamTexture.Play();
    }

    public Vector2 GetSize(){
        if(webCamTexture){
            // Reports the fixed square that GetPixels reads, or zero when no camera texture exists
            // yet.
            return new Vector2(size, size);
        }
        return Vector2.zero;
    }

    public void StopQr(){
        if(webCamTexture){
            webCamTexture.Stop();
        }
    }

    public void StartQr(){
        // Started by name so OnApplicationPause can stop it with StopCoroutine using the same
        // name.
        StartCoroutine("OpenCamera");
    }

   public Color32[] GetPixels()
    {
        if (webCamTexture)
        {
            // Reads a centred size by size square, taken from texture dimensions. For example, a
            // 1080-wide texture gives x = (1080-512)/2 = 284. This assumes the camera texture is at
            // least size by size.
            int x = webCamTexture.width - size;
            int y = webCamTexture.height - size;
            x /= 2;
            y /= 2;
            var cols = webCamTexture.GetPixels(x, y, size, size);
            Color32[] retval = new Color32[cols.Length];
            // Each Color converts implicitly to Color32, scaling 0..1 floats to 0..255 bytes.
            for (int i = 0; i < cols.Length; i++)
            {
                retval[i] = cols[i];
            }
            return retval;
        }

        return null;
    }
	
	public void OnApplicationPause(bool pause) {
		Debug.Log($"[OnApplicationPause] {pause}");
		Debug.Log($"[Application Auth] {WebCamTexture.devices.Length}");
		if(!pause && WebCamTexture.devices.Length == 0){
			StopCoroutine("OpenCamera");
			OnRefused?.Invoke(true);
		}
	}
}
