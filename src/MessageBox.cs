/*
 * Shows a message box from a prefab, by default the MessageBox prefab in Resources, under the root
 * canvas. ShowWith sets the localized title and content, builds one button per selection from the
 * recycle pool and stores the callback. Start fades the canvas group to alpha 1 over AnimeTime. A
 * selection click or the close button goes through dismiss, which reports the index to onClicked
 * and destroys the box.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using DG.Tweening;

//use MessageBox.Show or MessageBox.ShowWith method
//prefab MessageBox in resource folder
//if not have canvas to add engine try to find rootcanvas
public class MessageBox : MonoBehaviour {
	public Text Content{get{return _content;}}
	public Text Title{get{return _title;}}
	public static float Alpha = 0.1f;
	public static float AnimeTime = 0.1f;
	public System.Action<int> onClicked;

	[SerializeField]
	private CanvasGroup canvasGroup;
	[SerializeField]
	private Button btnClose;
	[SerializeField]
	protected RecyclePool recyclePool;
	[SerializeField]
	protected Text _content;
	[SerializeField]
	protected Text _title;
	//list of selection button
	protected List<Button> selections = new List<Button>();
	
	/// <summary>
	/// Index reported when the close button is pressed. The default of -1 is negative, so dismiss
	/// skips the callback.
	/// </summary>
	public int CloseLikeSelection = -1;
	public System.Action<string> ShowContent;
	private RectTransform _rectTransform;
	private RectTransform rectTransform {
		get{
			if(_rectTransform == null){
				// Taken from the canvas group's object, and null when there is no canvas group.
				_rectTransform = canvasGroup?.GetComponent<RectTransform>();
			}
			return _rectTransform;
		}
	}

	static GameObject default_prefab;

	private void Awake() {
		if(canvasGroup == null){
			canvasGroup = GetComponentInChildren<CanvasGroup>();
		}
		if(btnClose) {
			btnClose.onClick.AddListener(() => {
				dismiss(CloseLikeSelection);
			});
		}
	}

	void Start () {
		if(!canvasGroup) return;
		canvasGroup.DOAlpha(1, AnimeTime);
	}

	private void OnDestroy() {
		onClicked = null;
	}

	private void dismiss(int value)
	{
		// Only non-negative indexes reach the callback. Clearing onClicked before the deferred
		// Destroy means a second dismiss in the same frame does not call it again.
		if(value >= 0){
			onClicked?.Invoke(value);
		}
		onClicked = null;
		Destroy(gameObject);
	}

	public void setSelections(string[] selections){
		int count = selections.Length;
		float widthUnit = rectTransform.rect.width / count;
		this.selections.Clear();
		recyclePool.ResetAll();

		for(int i = 0; i < count; ++i) {
			// Pool prefabs are cycled by index: with two prefabs, selections 0, 1, 2 use prefabs
			// 0, 1, 0.
			var obj = recyclePool.NewChildWith(i % recyclePool.PrefabCot);
			if(obj) {
				obj.gameObject.SetActive(true);

				var button = obj.GetComponent<Button>();
				// Copied to a local so each listener captures its own index and not the shared
				// loop variable.
				var clickIdx = i;
				if(button) {
					button.onClick.AddListener(() => {
						dismiss(clickIdx);
					});
				}
				var text = obj.GetComponentInChildren<Text>();
				if(text){
					text.text = LanguageFit.GetValue(selections[i]);
				}

				this.selections.Add(button);
			}
		}
	}
	public Button getSelectionBtn(int index) {
		if(this.selections.Count > index && index >= 0) {
			return this.selections[index];
		}
		return null;
	}
	public Text getSelectionText(int index) {
		if(this.selections.Count > index && index >= 0) {
			return this.selections[index].GetComponentInChildren<Text>();
		}
		return null;
	}

	public void setTitle(string title) {
		if(Title != null) {
			Title.text = title;
		}
	}

	public void setContent(string content) {
		if(Content != null) {
			Content.text = content;
		}
	}

	static GameObject getDefaultPrefab()
	{
		if(default_prefab == null){
			default_prefab = Resources.Load<GameObject>("MessageBox");
		}
		return default_prefab;
	}

	public static MessageBox ShowWith(string title, string content, string[] selections, System.Action<int> clicked = null,GameObject prefab = null)
	{
		if(prefab == null){
			prefab = getDefaultPrefab();
		}
		var canvas = UnityExtension.GetRootCanvas();
		// No box is created, and null is returned, when there is no prefab or root canvas, or
		// while ApplicationEx.isQuiting is set.
		if(prefab!=null && canvas && !ApplicationEx.isQuiting){
			var instGo = GameObject.Instantiate(prefab, canvas.transform);
			var box = instGo.GetComponent<MessageBox>();
			box.setTitle(LanguageFit.GetValue(title));
			box.setContent(LanguageFit.GetValue(content));
			box.setSelections(selections);
			box.onClicked = clicked;

			return box;
		}
		return null;
	}

	//Title, Selection을 한국어로 하려면 리소스에 그 언어가 들어있어야함
	public static MessageBox Show(string title, string content, string selection, System.Action<int> clicked = null,GameObject prefab = null) {
	
		string[] selections = new string[]{ selection };
	
		return ShowWith(title, content, selections, clicked, prefab);
	
	}
	//dismiss all open boxes
	public static void Dismiss(){
		// Passing -1 closes each box without invoking its callback.
		foreach(var m in MonoBehaviour.FindObjectsOfType<MessageBox>()){
			m.dismiss(-1);
		}
	}
	
}
