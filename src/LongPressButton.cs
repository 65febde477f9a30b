using UnityEngine;
using UnityEngine.EventSystems;
/// <summary>
/// Button that fires onClick once on a tap, or repeatedly while held.
/// </summary>
public class LongPressButton : MonoBehaviour, IPointerDownHandler, IPointerExitHandler, IPointerUpHandler, IPointerClickHandler{
	public GameObject pressShowObject;
	public float clickDelay = .3f;
	public float clickInterval = .2f;
	public float PressTime {get; protected set;}
	public System.Action<int> onClick;
	public System.Action<bool> onStateChanged;
	public System.Action<bool,Vector2> onShowTips;
	protected bool bPressed = false;
	protected int _counter = 0;
	public void	OnPointerDown(PointerEventData eventData)
	{
		SetPressed(true);
		if(onShowTips != null){
			onShowTips(true, eventData.pressPosition);
		}
	}
	
	public void OnPointerExit(PointerEventData eventData)
	{
		SetPressed(false);
	}
	
	public void OnPointerUp(PointerEventData eventData)
	{
		SetPressed(false);
		if(onShowTips != null){
			onShowTips(false, eventData.pressPosition);
		}
	}
	
	void Update()
	{
		if(bPressed){
			PressTime += Time.deltaTime;
			if(PressTime >= clickDelay){
				// The first tick at clickDelay only moves the counter to 1, so repeats start one
				// clickInterval later. With delay 0.3 and interval 0.2, onClick(2) fires at 0.5
				// and onClick(3) at 0.7.
				if(_counter == 0){
					_counter++;
				}else
				{
					if(Mathf.FloorToInt((PressTime - clickDelay)/clickInterval) >= _counter){
						_counter++;
						if(onClick != null){
							onClick(_counter);
						}
					}
				}
			}
		}else{
			// The release's click comes in the same frame, before this, so it still sees the count.
			_counter = 0;
		}
	}
	private void SetPressed(bool value)
	{
		if(bPressed != value){
			bPressed = value;
			// Pressing or releasing resets the timing, so each hold starts again from zero. The
			// repeat count starts again on press, and is cleared by the next Update after release.
			PressTime = 0;
			if(bPressed) _counter = 0;
			if(pressShowObject != null){
				pressShowObject.SetActive(bPressed);
			}
			if(onStateChanged != null){
				onStateChanged(bPressed);
			}
		}
	}
	
	void IPointerClickHandler.OnPointerClick(PointerEventData eventData)
	{
		// A press released before the first repeat (the count is 0, or 1 after clickDelay) is a
		// single click; a press that fired repeats has already counted them.
		if(_counter <= 1){
			if(onClick != null){
				onClick(1);
			}
		}
	}
}
