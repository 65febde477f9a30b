/*
 * Moves a unit along a path and draws that path. MoveTo asks PathFinder for a tile path and turns
 * it into world waypoints in moveList. Each frame, Update steps toward moveList[currentIdx], sets
 * the animator's dir value and redraws the path. A selected unit shows dotted lines, one per
 * segment; otherwise solid dashes run from the final target back to the unit. Line sprites are
 * pooled, grown on demand and only ever hidden.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using ThreeCountries;

public class MapUnit : MonoBehaviour {

	/// <summary>
	/// World units moved per frame; Update does not scale this by Time.deltaTime.
	/// </summary>
	public float _moveSpeed = 0.01f;
	static Vector2Int MapSize = new Vector2Int(1500, 1500);
	private List<Vector3> moveList = new List<Vector3>();
	private List<SpriteRenderer> solidLines = new List<SpriteRenderer>();
	private List<SpriteRenderer> dottedLines = new List<SpriteRenderer>();
	[SerializeField]
	private Color greyColor = Color.grey;
	public GameObject _effect;
	public Transform _targetflag;
	public Animator _animator;
	[SerializeField]
	private SpriteRenderer solidPrefab;
	[SerializeField]
	private SpriteRenderer dottedPrefab;

	private bool _selected = false;
	public bool Selected {
		get { 
			return _selected;
		}
		set {
			_selected = value;
			if (_effect) {
				_effect.gameObject.SetActive(_selected);
			}
		}
	}

	// Start is called before the first frame update
	void Start() {
		Selected = _selected;
	}

	private int currentIdx = 0;

	public void MoveTo(Vector2Int from, Vector2Int to) {
		moveList.Clear();
		currentIdx = 0;
		List<Vector2Int> resultList = new List<Vector2Int>();
		// Both ends are negated for the search and each result is negated back below, with every
		// step costing 1. On failure moveList stays empty, so Update takes its idle branch.
		bool success = PathFinder.FindPath(MapSize, -from, -to, (v1, v2) => 1f, resultList);
		if (success) {
			// moveList[0] is the start tile, and the unit snaps there at once.
			moveList.Add(Singleton<MapTileManager>.Instance.DoTile2World(new Vector3Int(from.x, from.y, 0)));
			foreach (var item in resultList) {
				moveList.Add(Singleton<MapTileManager>.Instance.DoTile2World(new Vector3Int(-item.x, -item.y, 0)));
			}
			transform.position = moveList[0];
		}
	}

	public void MoveTo2(int x1, int y1, int x2, int y2) {
		MoveTo(new Vector2Int(x1, y1), new Vector2Int(x2, y2));
	}

	private int _last_dir = 1;


	// Update is called once per frame
	void Update() {
		if (moveList.Count > 0 && currentIdx < moveList.Count) {
			Vector3 now = moveList[currentIdx];
			// MoveTowards never overshoots, so the unit lands within 0.01 and the next frame
			// advances currentIdx instead of moving.
			if (Vector3.Distance(now, transform.position) > 0.01) {
				_last_dir = GetDir(transform.position, now);
				// While walking the value is 20 plus the direction code, and when idle it is the
				// bare code: dir 5 gives 25, then 5 once stopped.
				_animator?.SetInteger("dir", 20 + _last_dir);
				transform.position = Vector3.MoveTowards(transform.position, now, _moveSpeed);
				HideAll();
				if (Selected) {
					UpdateDottedLines();
				} else {
					UpdateSolidLines();
				}

				if (_targetflag) {
					_targetflag.transform.position = moveList[moveList.Count - 1];
					_targetflag.gameObject.SetActive(true);
				}
			} else {
				currentIdx++;
				// The flag is hidden at each waypoint but shown again on the next moving frame, so
				// it stays off only after the last waypoint.
				if(_targetflag) _targetflag.gameObject.SetActive(false);
			}
		} else {
			HideAll();
			if (_animator != null && _animator.GetInteger("dir") != _last_dir) {
				_animator?.SetInteger("dir", _last_dir);
			}
		}
	}

	/// <summary>
	/// FROM TO方向
	/// </summary>
	private int GetDir(Vector3 from, Vector3 to) {
		int dir = 1;
		// The y term is from.y - to.y, so upward angles are negative. A target straight right
		// gives 0 (dir 5), straight up gives -90 (dir 3), and a gap angle such as 35 keeps the
		// default 1.
		var angle = Mathf.Atan2(from.y - to.y, to.x - transform.position.x) * Mathf.Rad2Deg;
		if(angle>=-15f && angle < 30f) {
			dir = 5;
		}else if(angle >= 45f && angle <= 90f) {
			dir = 6;
		} else if (angle >= -70f && angle <= -20) {
			dir = 4;
		} else if (angle >= 100f && angle <= 160f) {
			dir = 1;
		} else if (angle >= -150 && angle <= -90f) {
			dir = 3;
		} else if (angle >= -180f && angle < -160f || angle > 160f && angle <= 180f) {
			dir = 2;
		}
		return dir;
	}

	public void UpdateSolidLines() {
		var target = moveList[moveList.Count - 1];
		var dirNormal = (transform.position - target);

		float angle = Mathf.Atan2(dirNormal.x, dirNormal.y) * Mathf.Rad2Deg + 90;
		// Dashes are 2 long, so a distance of 5 gives 2.5. The loop lays dashes at i = 0 and 1,
		// reaching 4 from the target, and a last piece of length 1 takes index 2.
		var totalDistance = dirNormal.magnitude / 2;

		var prePos = target;
		var direction = dirNormal.normalized;
		int i = 0;
		for (; i < totalDistance - 1; i++) {
			prePos = _createLine(direction, prePos, angle, i, 2f);
		}
		var lastDistance = Vector3.Distance(transform.position, prePos);
		_createLine(direction, prePos, angle, i, lastDistance);
	}

	private Vector3 _createLine(Vector3 normal, Vector3 target, float angle, int index, float distance) {
		// Each dash spans from target to target + normal * distance and is centred at the
		// midpoint. It reuses the pooled renderer at index or clones a new one, and the returned
		// end starts the next dash.
		var prePos = target + normal * (distance);
		SpriteRenderer solidLineRender = this.solidLines.Count > index ? this.solidLines[index] : null;
		if (solidLineRender == null) {
			solidLineRender = Instantiate(solidPrefab, solidPrefab.transform.parent);
			this.solidLines.Add(solidLineRender);
		}
		solidLineRender.size = new Vector2(distance, 0.3f);
		solidLineRender.transform.position = Vector3.Lerp(prePos, target, 0.5f);
		solidLineRender.transform.rotation = Quaternion.AngleAxis(angle, Vector3.back);
		solidLineRender.gameObject.SetActive(true);
		return prePos;
	}

	public void UpdateDottedLines() {
		for (int i = 0; i < moveList.Count - 1; i++) {
			SpriteRenderer lineRender = this.dottedLines.Count > i ? this.dottedLines[i] : null;
			if (lineRender == null) {
				lineRender = Instantiate(dottedPrefab, dottedPrefab.transform.parent);
				this.dottedLines.Add(lineRender);
			}
			var dir = (moveList[i + 1] - moveList[i]);

			float angle = Mathf.Atan2(dir.x, dir.y) * Mathf.Rad2Deg - 90;
			var segmentStart = moveList[i] + (dir.normalized * 0.15f);

			lineRender.size = new Vector2(Vector3.Distance(segmentStart, moveList[i + 1]), 0.15f);
			lineRender.transform.position = Vector3.Lerp(segmentStart, moveList[i + 1], 0.5f);
			lineRender.transform.rotation = Quaternion.AngleAxis(angle, Vector3.back);
			var arrow = lineRender.transform.Find("linearrow");
			// Segments before currentIdx turn grey, including the one being walked: with
			// currentIdx 2, segments 0 and 1 are grey.
			lineRender.color = i >= currentIdx ? Color.white : greyColor;
			if (arrow) {
				arrow.localPosition = new Vector3(lineRender.size.x * 0.5f + 0.035f, 0, 0);
				arrow.GetComponent<SpriteRenderer>().color = lineRender.color;
			}
			lineRender.gameObject.SetActive(true);
		}
	}

	public void ResetLines() {
		HideAll();
	}

	public void HideAll() {
		foreach (SpriteRenderer lineRender in solidLines) {
			lineRender.gameObject.SetActive(false);
		}
		foreach (SpriteRenderer lineRender in dottedLines) {
			lineRender.gameObject.SetActive(false);
		}
	}

}
