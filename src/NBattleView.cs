/*
 * Holds references to the battlefield's cameras, board grid, card pool, plane renderer and fixed
 * scene objects, and hands them out through read-only properties. SetMaterial swaps the plane's
 * material by index, and the two lookup methods find fixed objects by case-insensitive name or by
 * array position. TestPosition resets the pool and lays out a sample set of cards for each side on
 * the grid.
 */
using System;
using UnityEngine;

public class NBattleView : MonoBehaviour
{
    [SerializeField] private GameObject _planeObject;  //战场平面
    [SerializeField] private Camera _panelCamera;  //战场摄像机
    [SerializeField] private GameObject _shadowObject;  //战场阴影
    [SerializeField] private Camera _shadowCamera;  //阴影摄像机
    [SerializeField] private Grid _layoutGrid;  //棋盘
    [SerializeField] private RecyclePool _recyclePool;  //卡牌回收器
    [SerializeField] private MeshRenderer _planeRender;  //战场贴图渲染器
    [SerializeField] private Material[] _planeMaterials;  //战场贴图替换
    [SerializeField] public Transform[] _staticObjects;  //战场上的独立对象，如兵符啊，弓箭啊
    [SerializeField] private GameObject _atkJiang;
    [SerializeField] private GameObject _defJiang;
    [SerializeField] private ParticleSystem _ef_hit;

    public GameObject PlaneObject => _planeObject;
    public Camera PanelCamera => _panelCamera;
    public GameObject ShadowObject => _shadowObject;
    public Camera ShadowCamera => _shadowCamera;
    public Grid LayoutGrid => _layoutGrid;

    public RecyclePool RecyclePool => _recyclePool;
    
    public GameObject AtkJiang => _atkJiang;

    public GameObject DefJiang => _defJiang;
    
    public ParticleSystem ef_hit => _ef_hit;

    private void Awake()
    {
        // The pool is reset as soon as this component wakes.
        _recyclePool?.ResetAll();
    }

    public void SetMaterial(int idx)
    {
        //material球
        if (_planeRender && null != _planeMaterials && _planeMaterials.Length > idx)
        {
            _planeRender.material = _planeMaterials[idx];
        }
    }

    public Transform GetStaticObj(string name)
    {
        if (null != _staticObjects)
        {
            foreach (var child in _staticObjects)
            {
                // The first match wins, and names are compared ignoring case, so 'Bow' finds
                // 'bow'.
                if (child.name.Equals(name, StringComparison.OrdinalIgnoreCase))
                {
                    return child;
                }
            }
        }

        return null;
    }

    public Transform GetStaticObjAt(int idx)
    {
        if (null != _staticObjects && idx < _staticObjects.Length)
        {
            return _staticObjects[idx];
        }

        return null;
    }

    public void TestPosition()
    {
        _recyclePool?.ResetAll();
        // Only the first eight entries are read; loop step i uses template i % 4, so templates 0-3
        // each appear twice.
        int[] xList = {0, 4, -4,8,-8,-2,2,-6,6};
        int[] newlist;
        //为自己在行营发牌
        for (int i = 0; i < 8; i++)
        {
            var skin = _recyclePool.NewChildWith(i % 4, false);
            skin.SetActive(true);
            skin.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));
            // Cards 0-4 go on row -7 and cards 5-7 on row -10, each shifted two cells left.
            // Example: i = 5 reads -2 and gives cell (-4, -10), while i = 0 gives (-2, -7).
            int x = xList[i]-2;
            int y = i > 4 ? -10 : -7;
            skin.transform.localPosition = _layoutGrid.CellToLocal(new Vector3Int(x, y, 0));
        }

        {
            // One extra skin goes at cell (-2, -13), below the player's rows, scaled seven times.
            var skin = _recyclePool.NewChild("qibing_low_skin", false);
            skin.SetActive(true);
            skin.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));
            skin.transform.localScale = Vector3.one * 7;
            skin.transform.localPosition = _layoutGrid.CellToLocal(new Vector3Int(-2, -13, 0));
        }
        
        // The same offsets with the last two swapped; only index 7 of those two is read, so
        // opponent card 7 lands at x = 6 + 2 = 8.
        newlist = new int[] { 0, 4, -4,8,-8,-2,2,6,-6};
        //为对方发牌
        for (int i = 0; i < 8; i++)
        {
            var skin = _recyclePool.NewChildWith(i % 4, false);
            skin.SetActive(true);
            // Opponent cards are turned 180 degrees about Y, shifted two cells right, and placed
            // on rows 10 and 13.
            skin.transform.localRotation = Quaternion.Euler(new Vector3(0, 180f, 0));
            int x = newlist[i]+2;
            int y = i > 4 ? 13 : 10;
            skin.transform.localPosition = _layoutGrid.CellToLocal(new Vector3Int(x, y, 0));
        }
        {
            var skin = _recyclePool.NewChild("qibing_low_skin", false);
            skin.SetActive(true);
            skin.transform.localRotation = Quaternion.Euler(new Vector3(0, 180f, 0));
            skin.transform.localScale = Vector3.one *7;
            skin.transform.localPosition = _layoutGrid.CellToLocal(new Vector3Int(2, 18, 0));
        }
    }
}
