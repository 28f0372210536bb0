// The LevelMap scene: the training building, France buildings 1-13 (each with its fences, its
// number button and three stars), the secret room and Russia 1, the back and clear-progress
// buttons, the clear-progress dialog parked at y = -20, and the loading text 14 units to the
// right, where the level buttons move the camera.
using UnityEngine;

namespace Example
{
	static partial class Scenes
	{
		static void LevelMap()
		{
			Build.Camera();
			Build.Image("mapBackground", 0f, 0f);
			Build.Label("LoadingText", 14f, 0f);
			Build.Button("backToMainmenu", -7.5f, 4.4f);
			Build.Button("clearTheProgress", 7.5f, 4.4f);

			// Four rows of four places: training, 1-13, the secret room and Russia 1.
			GameObject builds = Build.Obj("MapBuilds", 0f, 0f);
			Build.Audio(builds);
			Build.Button("level0", -6f, 3f, builds.transform, 1.6f, 1.2f);
			for (int n = 1; n <= 13; n++)
				MapBuild(builds.transform, n, -6f + 4f * (n % 4), 3f - 2f * (n / 4), n % 3 == 0 ? 3 : 2);

			GameObject secret = Build.Image("secretRoom", 2f, -3.6f, builds.transform).gameObject;
			Fences(secret.transform, "secretRoom", 2, 0.6f);
			Build.Button("levelsSecretRoom", 0f, 0.6f, secret.transform, 1.6f, 1.2f);
			secret.AddComponent<OpenSecretRoomScript>().fencesKol = 2;

			Build.Button("russia1", 6f, -3f, builds.transform, 1.6f, 1.2f);

			// Built last, so its buttons win a tap over anything beneath them.
			SpriteRenderer dialog = Build.Image("clearProgressConfirm", 0f, -20f);
			dialog.sortingOrder = 10;
			Build.Label("clearProgressQuestion", 0f, 1f, dialog.transform, "Clear all progress?");
			Build.Button("progressConfirmButton", -1.2f, 0f, dialog.transform).GetComponent<SpriteRenderer>().sortingOrder = 11;
			Build.Button("progressCloseButton", 1.2f, 0f, dialog.transform).GetComponent<SpriteRenderer>().sortingOrder = 11;

			GameObject manager = Build.Obj("MapInputManager", 0f, 0f);
			manager.AddComponent<MapInputManagerScript>().button_click = Build.Clip("button_click");
		}

		/// <summary>Building n: its house, fences (back behind, front before it), number button
		/// and three stars under it.</summary>
		static void MapBuild(Transform parent, int n, float x, float y, int fences)
		{
			GameObject build = Build.Image("levelBuild" + n, x, y, parent).gameObject;
			Fences(build.transform, "level" + n, fences, 0f);
			Build.Button("levelBuildNumber" + n, 0f, 0f, build.transform, 1.6f, 1.2f).GetComponent<SpriteRenderer>().sortingOrder = 1;
			for (int s = 1; s <= 3; s++)
				Build.Image("mapStar" + s + n, -0.5f + 0.5f * (s - 1), -0.8f, build.transform, "starEmpty");
			MapBuildScript script = build.AddComponent<MapBuildScript>();
			script.levelNumber = n;
			script.fencesKol = fences;
			script.house_unhide = Build.Clip("house_unhide");
			GetStars stars = build.AddComponent<GetStars>();
			stars.levelNumber = n;
			stars.starFull = Build.Sprite("starFull");
		}

		/// <summary>PREFIXFenceBack1.. behind the house and PREFIXFenceFront1.. before it, each
		/// next one a little higher.</summary>
		static void Fences(Transform house, string prefix, int count, float y)
		{
			for (int f = 1; f <= count; f++)
			{
				Build.Image(prefix + "FenceBack" + f, 0f, y + 0.1f + 0.15f * f, house, "fenceBack").sortingOrder = -1;
				Build.Image(prefix + "FenceFront" + f, 0f, y - 0.45f + 0.15f * f, house, "fenceFront").sortingOrder = 2;
			}
		}
	}
}
