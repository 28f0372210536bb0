using UnityEngine;
using Spine.Unity;

/// <summary>
/// Costumes in Bob's room: hangCostume makes a costume owned and worn, and dresses the room's Bob
/// (the skeleton on this object, "Costumes") in that skin and hat, the way BobScript dresses Bob in
/// the levels.
/// </summary>
public class CostumeManagerScript : MonoBehaviour {

	private SkeletonAnimation roomBob;

	// Use this for initialization
	void Start () {
		roomBob = GetComponent<SkeletonAnimation>();
		showCostume(GlobalGameSettings.SharedInstance.currentBobGameCostume);
	}

	/// <summary>
	/// costumeNumber is 1-based: costume 1 is the default one, shown as skin1 with hat 1.
	/// </summary>
	public void hangCostume(int costumeNumber) {
		GlobalGameSettings.SharedInstance.franceCostumes[costumeNumber-1] = 1;
		GlobalGameSettings.SharedInstance.currentBobGameCostume = costumeNumber;
		showCostume(costumeNumber);
	}

	private void showCostume(int costumeNumber) {
		roomBob.skeleton.SetSkin("skin"+costumeNumber);
		roomBob.GetComponent<ChangeSkeletonElements>().changeHat(costumeNumber);
	}
}
