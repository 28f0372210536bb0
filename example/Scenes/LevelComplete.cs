// The scenes after a level: LevelComplete (the announcer, the stolen trophy, then the TVScore
// panel), LevelFail (restart the level or back to the map) and SeasonEnd (after level 13; no
// script runs there).
using UnityEngine;
using Spine.Unity;

namespace Example
{
	static partial class Scenes
	{
		static void LevelComplete()
		{
			Build.Camera();
			Build.Image("TVDictor", -0.3f, 1.3f);
			// Below the screen until the announcer is done; it shows the trophy of the level won.
			Build.Image("StolenTrophy", -0.3f, -20f, null, "trophy" + GlobalGameSettings.SharedInstance.currentLevelNumber);
			Build.Button("nextButton", 6f, -3.5f, null, 2f, 1f);
			Build.Obj("LevelCompleteManager", 0f, 0f).AddComponent<LevelCompleteInputScript>();
		}

		/// <summary>The score panel: money, time left and three stars, with the stars' sounds.</summary>
		static GameObject TVScore()
		{
			GameObject tv = Build.Image("TVScore", 0f, 0f).gameObject;
			tv.AddComponent<TVScoreScript>();
			GetStars stars = tv.AddComponent<GetStars>();
			stars.star1 = Build.Clip("star1");
			stars.star2 = Build.Clip("star2");
			stars.star3 = Build.Clip("star3");
			Build.Audio(tv);
			Build.Label("tvMoneyText", 0.8f, 0.6f, tv.transform);
			Build.Label("tvTimeText", 0.8f, 0f, tv.transform);
			for (int i = 1; i <= 3; i++)
				Build.Obj("tvStar" + i, -1.6f + 0.8f * i, -0.8f, tv.transform).AddComponent<SkeletonAnimation>();
			return tv;
		}

		static void LevelFail()
		{
			Build.Camera();
			Build.Image("failBackground", 0f, 0f);
			FailButton("restartButton", -2f);
			FailButton("nextButton", 2f);
			Build.Label("LoadingText", 0f, -1f);
			Build.Obj("LevelFailManager", 0f, 0f).AddComponent<LevelFailInputScript>();
		}

		/// <summary>A button whose ButtonScript only holds the click: LevelFailInputScript plays it.</summary>
		static void FailButton(string name, float x)
		{
			GameObject o = Build.Button(name, x, -3f, null, 2f, 1f);
			Build.Audio(o, "buttonClick");
			o.AddComponent<ButtonScript>().notClickable = true;
		}

		static void SeasonEnd()
		{
			Build.Camera();
		}
	}
}
