// Prefabs that the level scripts load by name: the flying money and trophy, and the note that a
// paper opens (its canvas holds the code's text).
using UnityEngine;

namespace Example
{
	static partial class Scenes
	{
		static GameObject FlyMoney()
		{
			GameObject o = Build.Image("FlyMoney", 0f, 0f, null, "flyMoney").gameObject;
			o.AddComponent<FlyMoneyScript>();
			return o;
		}

		/// <summary>Trophy sprites 0-15: France N shows trophy N, Level0 14, Russia1 15.</summary>
		static GameObject FlyTrophy()
		{
			GameObject o = Build.Image("FlyTrophy", 0f, 0f, null, "trophy").gameObject;
			o.AddComponent<FlyTrophyScript>().trophies = Build.Sprites("trophy", 0, 15);
			return o;
		}

		static GameObject Note()
		{
			GameObject o = Build.Obj("Note", 0f, 0f);
			GameObject canvas = Build.Obj("NoteCanvas", 0f, 0f, o.transform);
			Build.Image("notePaper", 0f, 0f, canvas.transform);
			Build.Label("NoteText", 0f, 0.2f, canvas.transform);
			o.AddComponent<NoteScript>();
			return o;
		}
	}
}
