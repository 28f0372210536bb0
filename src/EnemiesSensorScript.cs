/*
 * A trigger zone that records whether the hero, an enemy body or a walking enemy is inside it. The
 * trigger callbacks set the flags, and the hero counts as absent while in shadow, finished or at
 * the level's end. When the hero is inside and bobShocker is set, Update reports to BobScript how
 * far he is from the zone edge he faces, then clears bobShocker.
 */
using UnityEngine;

public class EnemiesSensorScript : MonoBehaviour {

	public bool bobHere;
	public bool bobHereForDetective;
	public bool enemyHere;
	public bool enemyWalkingHere;
	
	private BobScript bob;
	private Transform bobHero;
	
	void Start () {
	    bob = GameObject.Find("BobHero").GetComponent<BobScript>();
	    bobHero = GameObject.Find("BobHero").transform;
	}
	
	void Update () {
	    // This is skipped while a walking enemy is inside the zone.
	    if(bobHere && bob.bobShocker && !enemyWalkingHere){
		   // Both branches give the distance to the edge the hero faces. With a half width of 1
		   // and the hero 0.3 left of centre, facing right gives 1.3 and facing left gives 0.7.
		   if((bobHero.position.x < transform.position.x && bob.getDirection() == "right") || (bobHero.position.x > transform.position.x && bob.getDirection() == "left")){
		       bob.setEnemyDistance(Mathf.Abs(transform.position.x - bobHero.position.x) + GetComponent<BoxCollider2D>().size.x*0.5f);
		   }
		   else {
		       bob.setEnemyDistance(GetComponent<BoxCollider2D>().size.x*0.5f - Mathf.Abs(transform.position.x - bobHero.position.x));
		   }
		   bob.bobShocker = false;
		   enemyWalkingHere = false;
		}
	}

	void OnTriggerStay2D(Collider2D coll){
		if(coll.gameObject.name == "Body"){
			enemyHere = true;
		}
		else if(coll.gameObject.tag == "Enemies"){
			enemyWalkingHere = true;
		}
	    // In shadow or finished, the hero is treated as absent even while inside the trigger.
	    if(bob.bobInShadow || bob.bobFinish){
	    	 if(coll.gameObject.name == "BobHero")
	    	 {
	    	    bobHere = false;
	    	 }
	    }
	    else {
	    	if(coll.gameObject.name == "BobHero")
			{
	    	   bobHere = true;

	    	}
	    }
	    if(bob.endLevel && coll.gameObject.name == "BobHero"){
	       bobHereForDetective = false;
	    }
	    else if(coll.gameObject.name == "BobHero"){
	       bobHereForDetective = true;
	    }
	}

	void OnTriggerExit2D(Collider2D coll){
		if(coll.gameObject.name == "BobHero")
		{
			bobHere = false;
		}
	    // Leaving while in shadow keeps the detective flag set.
	    if(coll.gameObject.name == "BobHero" && !bob.bobInShadow){
	    	   bobHereForDetective = false;
	    }
		if(coll.gameObject.name == "Body"){
			enemyHere = false;
		}
		else if(coll.gameObject.tag == "Enemies"){
			enemyWalkingHere = false;
		}
	}
	
	public void ClearEnemy(){
	    enemyHere = false;
	}
	public void ClearEnemyWalk(){
		enemyWalkingHere = false;
	}
	
}
