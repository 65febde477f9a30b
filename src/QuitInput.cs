/*
 * Intercepts quit requests. Until QuitGame sets WantToQuit, wantsToQuit returns false and calls
 * quitAction instead, so a handler can ask first. QuitGame then quits for real.
 */
using UnityEngine;
public class QuitInput : MonoSingleton<QuitInput>
{
	static QuitInput(){}
	public static bool WantToQuit = false;
	public System.Action quitAction;
    public static void QuitGame()
	{
		WantToQuit = true;
		Application.Quit();
	}
	public void RequestQuit()
	{
		quitAction?.Invoke();
	}
	void Start()
	{
		Application.wantsToQuit += onRequestQuit;
	}
	private void OnDestroy() {
		Application.wantsToQuit -= onRequestQuit;
	}

	bool onRequestQuit(){
		if(!WantToQuit){
			RequestQuit();
		}
		return WantToQuit;
	}
}
