// The MainMenu scene: the play button, and the comic with its skip button 16 units to the right.
using UnityEngine;

namespace Example
{
	static partial class Scenes
	{
		static void MainMenu()
		{
			Build.Camera();
			Build.Image("menuBackground", 0f, 0f);
			Build.Button("menuPlayButton", 0f, -1f, null, 2f, 1f);
			SpriteRenderer comix = Build.Image("franceComix", 16f, 0f);
			comix.color = new Color(0f, 0f, 0f);
			Build.Button("skipButton", 20f, -4f);
			Build.Label("LoadingText", 16f, -3f);
			GameObject manager = Build.Obj("MainMenuManager", 0f, 0f);
			manager.AddComponent<MainMenuInputManager>().url = Host.TimeUrl;
		}
	}
}
