/*
 * Turns map clicks into unit orders: Start routes the camera's click callback here, and each click
 * is projected onto the z = 0 plane, passed through the tile manager's DoWorldOffset and
 * DoWorld2Tile, then used to place the selection marker and to move the assigned unit.
 */
using UnityEngine;
using ThreeCountries;

public class MapManager : MonoBehaviour {

	Vector3Int lastClicked = new Vector3Int(0, 0, 0);

	[SerializeField]
	private CameraController cameraCtrl;

	[SerializeField]
	private MapUnit qibing;

	[SerializeField]
	private Select selEffect;

	private void Awake() {
		Singleton<MapTileManager>.Instance.DoRegister();

		Debug.Log("===============");
	} 

	// Start is called before the first frame update
	void Start() {
		cameraCtrl.OnClicked = OnClickedAt;
	}

	private void OnClickedAt(UnityEngine.EventSystems.PointerEventData eventData) {
		var ray = Camera.main.ScreenPointToRay(eventData.position);
		// Solves origin.z + t * direction.z = 0 for t, so a ray from z = -10 with direction.z =
		// 0.5 gives t = 20.
		var targetV3 = ray.GetPoint(-ray.origin.z / ray.direction.z);
		var originPos = Singleton<MapTileManager>.Instance.DoWorldOffset(targetV3);
		var clickTileV3i = Singleton<MapTileManager>.Instance.DoWorld2Tile(originPos);
		UpdateClickEffect(clickTileV3i);
	}

	private void UpdateClickEffect(Vector3Int targetV3i) {
		if (lastClicked != targetV3i) {
			lastClicked = targetV3i;
		}
		// Tile zero counts as no selection: the marker is hidden and no move is issued below.
		selEffect.gameObject.SetActive(targetV3i != Vector3Int.zero);
		selEffect.transform.position = Singleton<MapTileManager>.Instance.DoTile2World(targetV3i);

		if (qibing) {
			var unitPosV3 = Singleton<MapTileManager>.Instance.DoWorldOffset(qibing.transform.position);
			var unitPosV3i = Singleton<MapTileManager>.Instance.DoWorld2Tile(unitPosV3);

			if (targetV3i != Vector3Int.zero) {
				qibing.MoveTo(new Vector2Int(unitPosV3i.x, unitPosV3i.y), new Vector2Int(targetV3i.x, targetV3i.y));
			}
			qibing.Selected = unitPosV3i == targetV3i;
		}
	}

}
