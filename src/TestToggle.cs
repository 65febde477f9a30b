/*
 * Exercises toggles in a recycling scroll list, red point counts and a long-press button, logging
 * their events. Start fills the list with 100 items. The item callback labels each item with its
 * index and turns its toggle on only when that index equals cur_sel. The group listener updates
 * cur_sel when a toggle turns on, so recycled items keep the selection, and it pushes that index
 * into the red point tree.
 */
using UnityEngine;
using DG.Tweening;
using SuperScrollView;
using UnityEngine.UI;


public class TestToggle : MonoBehaviour
{
    public IToggleGroup group;
    [SerializeField]
    LoopListView2 loopList;
    [SerializeField]
    LongPressButton button;
    RedPointBehaviour[] redpoints;
    
    void Start()
    {
        
        redpoints = GetComponentsInChildren<RedPointBehaviour>();
        
        
        int cur_sel = 0;
        loopList?.InitListView(100, (LoopListView2 list, int idx) =>
        {
            LoopListViewItem2 item = list.NewListViewItem("item");
            var text = item.GetComponentInChildren<UnityEngine.UI.Text>();
            IToggle toggle = item.GetComponent<IToggle>();
            if(text){
                text.text = "button " + idx;
            }
            
            // A reused item whose toggle is still on from its previous index logs a warning before
            // it is reassigned.
            if(toggle.isOn){
                Debug.LogWarningFormat("toggle is On:{0} newidx:{1} {2} at:{3}",toggle.UserInt, idx, toggle.GetHashCode(), Time.frameCount);
            }
            toggle.UserInt = idx;
            toggle.ForceSet(idx == cur_sel, false);
            return item;
        }, new LoopListViewInitParam()
        {
            mDistanceForNew0 = 10,
            mDistanceForRecycle0 = 30,
            mDistanceForNew1 = 10,
            mDistanceForRecycle1 = 30
        });
        
        RedPointTree.SetRedNum("test", 1);
        RedPointTree.SetRedNum("test.sub", 2);
        
        group?.onValueChanged.AddListener((IToggle toggle) =>
        {   
            if(toggle.isOn){
                cur_sel = toggle.UserInt;
            }
            
            Debug.LogWarning($"on group value changed: {toggle.isOn} {toggle.UserInt} {toggle.GetHashCode()}");
            // Only a toggle turning on sets test.sub.sub1 to its index; turning a toggle off
            // leaves the count as it was.
            if(toggle.isOn){
                RedPointTree.SetRedNum("test.sub.sub1", toggle.UserInt);
            }
        });    
        button.onStateChanged = (bool b) =>
        {
            Debug.LogWarning($"on long press button state changed: {b}");
        };
        
        button.onClick = (int b) =>
        {
            Debug.LogWarning($"on long press button clicked: {b}");
        };
    }
    
    void Update(){
        
    }
}
