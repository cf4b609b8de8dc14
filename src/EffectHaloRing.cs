/*
 * Spawns expanding, fading rings under a placeholder while playing. Update counts down and creates
 * a ring every _generateRate seconds. Each ring tweens from the start scale and alpha to the end
 * values over _duration, then is deactivated and kept in a list for reuse. Play does nothing
 * without a prefab, and Stop only halts spawning, so rings already in flight still finish and
 * recycle.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using DG.Tweening;

public class EffectHaloRing : MonoBehaviour {
	[SerializeField]
	private bool _playOnStart;
	[SerializeField]
	private GameObject _ringPrefab;
	[SerializeField]
	private Transform _placeHolderTransform;
	[SerializeField]
	private float _startScale;
	[SerializeField]
	private float _endScale;
	[SerializeField]
	private float _startAlpha;
	[SerializeField]
	private float _endAlpha;
	[SerializeField]
	private float _duration;
	[SerializeField]
	private float _generateRate;

	private System.Collections.Generic.List<GameObject> _pools;
	private bool _isPlayed;
	private float _timeCountDown;

	// Use this for initialization
	void Start () {
		_timeCountDown = 0;
		_pools = new System.Collections.Generic.List<GameObject> ();
		if (_playOnStart) {
			Play ();
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (_isPlayed) {
			_timeCountDown -= Time.deltaTime;
			if (_timeCountDown <= 0) {
				// The countdown starts at zero, so the first ring appears on the first frame after
				// Play. A rate of zero or less spawns a ring every frame.
				_timeCountDown = _generateRate;
				CreateNewRing ();
			}
		}
	}

	public void Play () {
		if (_ringPrefab == null) {
			return;
		}
		_isPlayed = true;
	}

	public void Stop () {
		_isPlayed = false;
	}

	void CreateNewRing () {
		GameObject go = null;
		// Reuses the oldest recycled ring first and instantiates only when none is idle.
		if (_pools.Count > 0) {
			go = _pools [0];
			_pools.RemoveAt(0);
		} else {
			go = Instantiate (_ringPrefab, _placeHolderTransform);
		}

		//reset parameter
		var img = go.GetComponent<Image> ();
		var newStartScale = new Vector3 (_startScale, _startScale, 1);
		var newEndScale = new Vector3 (_endScale, _endScale, 1);
		var newStartColor = Color.white;
		newStartColor.a = _startAlpha;
		go.SetActive (true);
		go.transform.localScale = newStartScale;
		img.color = newStartColor;

		Sequence seq = DOTween.Sequence ();
		seq.Join (img.DOFade (_endAlpha, _duration));
		seq.Join (go.transform.DOScale (newEndScale, _duration));

		seq.OnComplete (() => {
			RecycleGameObject (go);
		});
	}

	void RecycleGameObject (GameObject go) {
		go.SetActive (false);
		_pools.Add (go);
	}
}
