using UnityEngine;
using Spine.Unity;

/// <summary>
/// Waits 4 to 7 seconds between blinks, then moves the eye to a random local spot and replays the
/// blink.
/// </summary>
public class BlinkScript : MonoBehaviour {
	private SkeletonAnimation anim;
	private float animTimer;
	private bool showAnim = false;

	// Use this for initialization
	void Start () {
		anim = GetComponent<SkeletonAnimation>();
		animTimer = Random.Range(4f,7f);
	}

	// Update is called once per frame
	void Update () {
		if (showAnim) {
			animTimer -= Time.deltaTime;
			if (animTimer <= 0) {
				animTimer = Random.Range(4f,7f);
				transform.localPosition = new Vector3(Random.Range(-0.4f, 0.4f), Random.Range(0.6f, 1.2f), 0f);
				// Switching to "idle" first makes the next assignment a real change, so "action"
				// restarts even if it was already set.
				anim.AnimationName = "idle";
				anim.AnimationName = "action";
			}
		}

	}

	// Outside the shadow the eyes are not shown at all; they show again when he hides again.
	public void setAnim(bool animset) {
		showAnim = animset;
		gameObject.SetActive(animset);
	}
}
