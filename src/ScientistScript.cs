using UnityEngine;

using Spine.Unity;

/// <summary>
/// Scientist walking his beat between two walls (objects named "wall"): he stops at a wall, waits
/// idleStopTime and walks back. Tagged "Robot", he makes Bob kick on touch and is knocked out by
/// the kick; resurrectScientist undoes that for the rewind.
/// </summary>
public class ScientistScript : MonoBehaviour {

	public string currentAction = "stay";
	public string direction = "left";
	public float scientistSpeed = 0.6f;
	// With the cowboy costume the scientist walks this share slower.
	private float cowboySpeedCoef = 0.5f;
	private float idleStopTime = 2.0f;
	private float idleTimer;
	private bool wallLeft;
	private bool wallRight;

	private SkeletonAnimation scientistAnim;
	private Transform bob;
	private string prevTag;

	void Start () {
		scientistAnim = GetComponent<SkeletonAnimation>();
		bob = GameObject.Find("BobHero").transform;
		prevTag = tag;
		idleTimer = idleStopTime;
		scientistAnim.AnimationName = "anim_idle";
		if(GlobalGameSettings.SharedInstance.skin10CowboyScientistSpeed){
			scientistSpeed = scientistSpeed - scientistSpeed * cowboySpeedCoef;
		}
	}

	void Update () {
		if(currentAction == "stay"){
			idleTimer -= Time.deltaTime;
			if(idleTimer <= 0){
				idleTimer = idleStopTime;
				startWalk();
			}
		}

		// Bob's kick lands on a scientist within 0.7 on the same floor.
		if(currentAction != "kicked" && bob.GetComponent<BobScript>().bobKick){
			if(Mathf.Abs(bob.position.x - transform.position.x) < 0.7f && Mathf.Abs(bob.position.y - transform.position.y) < 0.5f){
				kickOff();
			}
		}
	}

	void FixedUpdate () {
		if(currentAction == "walk"){
			if(!wallRight && direction == "right"){
				transform.position = new Vector2(transform.position.x + scientistSpeed * Time.deltaTime, transform.position.y);
			}
			if(!wallLeft && direction == "left"){
				transform.position = new Vector2(transform.position.x - scientistSpeed * Time.deltaTime, transform.position.y);
			}
		}
	}

	void startWalk(){
		currentAction = "walk";
		scientistAnim.AnimationName = "anim_walk_side";
		if(direction == "left"){
			scientistAnim.skeleton.FlipX = true;
		}else{
			scientistAnim.skeleton.FlipX = false;
		}
	}

	/// <summary>
	/// Stops and turns round, so the next walk heads back.
	/// </summary>
	void stopWalk(){
		currentAction = "stay";
		scientistAnim.AnimationName = "anim_idle";
		if(direction == "left"){
			direction = "right";
		}else{
			direction = "left";
		}
	}

	/// <summary>
	/// interactWithEnemy takes the name and tag before the tag is cleared, and also clears Bob's
	/// kick.
	/// </summary>
	void kickOff(){
		bob.GetComponent<BobScript>().interactWithEnemy(name, tag);
		currentAction = "kicked";
		tag = "Untagged";
		scientistAnim.loop = false;
		scientistAnim.AnimationName = "anim_disabled";
	}

	public void resurrectScientist(){
		tag = prevTag;
		currentAction = "stay";
		idleTimer = idleStopTime;
		scientistAnim.loop = true;
		scientistAnim.AnimationName = "anim_idle";
	}

	void OnCollisionEnter2D(Collision2D collision){
		if(collision.gameObject.name == "wall"){
			if(collision.gameObject.transform.position.x < transform.position.x){
				wallLeft = true;
			}else{
				wallRight = true;
			}
			if(currentAction == "walk"){
				stopWalk();
			}
		}
	}

	void OnCollisionExit2D(Collision2D collision){
		if(collision.gameObject.name == "wall"){
			if(collision.gameObject.transform.position.x < transform.position.x){
				wallLeft = false;
			}else{
				wallRight = false;
			}
		}
	}
}
