// Registers a builder for each scene that the game loads, and the prefabs it loads by name.
using UnityEngine;

namespace Example
{
	static partial class Scenes
	{
		public static void Register()
		{
			Engine.RegisterScene("MainMenu", MainMenu);
			Engine.RegisterScene("LevelMap", LevelMap);
			foreach (string level in LevelNames) Engine.RegisterScene(level, Level);
			Engine.RegisterPrefab("FlyMoney", FlyMoney);
			Engine.RegisterPrefab("FlyTrophy", FlyTrophy);
			Engine.RegisterPrefab("Note", Note);
			RegisterPuzzlePrefabs();
			RegisterEnemyPrefabs();
			Engine.RegisterScene("BobsRoom", BobsRoom);
			Engine.RegisterScene("LevelComplete", LevelComplete);
			Engine.RegisterScene("LevelFail", LevelFail);
			Engine.RegisterScene("SeasonEnd", SeasonEnd);
			Engine.RegisterPrefab("TVScore", TVScore);
		}
	}
}
