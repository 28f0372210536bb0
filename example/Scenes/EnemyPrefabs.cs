// Prefabs that the enemies load by name: the box that covers a knocked-out guard (box gadget).
using UnityEngine;

namespace Example
{
	static partial class Scenes
	{
		static void RegisterEnemyPrefabs()
		{
			Engine.RegisterPrefab("BoxCover", BoxCover);
		}

		static GameObject BoxCover()
		{
			return Build.Image("BoxCover", 0f, 0f, null, "boxCover").gameObject;
		}
	}
}
