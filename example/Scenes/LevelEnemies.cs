// The level's enemies, added to the floor plan of Level.cs on a floor 4 of their own (y 3.4, under
// the top bar), so the ways through floors 1-3 stay free. Floor 4 is reached by three stairs from
// floor 3 and split by walls ("wall", tag Sidedoor: Bob stops there, the detective and the
// scientist turn) into three parts. A sensor zone (tag Sensors) is the sight of the enemies in it,
// and of the detective once he walks in; the sensors side by side cover every floor.
//   Floor 3, y 1.0: stairE3 4.6 (to stairE4), stairM3 3.0 (to stairM4), stairW3 1.4 (to stairW4).
//   Floor 4, y 3.4: walls at -4.4 and 4.6; its objects stand at z 1, behind the top bar's slots,
//                   so a tap there still finds the slot.
//     west   -8.3..-4.5, sensor4w: scientist1 (tag Robot, beat between the walls), robot1 (tag
//                   Robot, patrol -7.6..-6.4), stairW4 -4.9.
//     middle -4.3..4.5: stairM4 4.0; sensor4c 0.4..4.6: camera1 at 2.6 (mounted 1.5 up, watching
//                   1.1..2.3 on its left), camera_place1 3.0 (where the photo is taken, out of view);
//                   sensor4g -1.9..0.4: guard1 (Security: a kick knocks him out, patrol -1.3..-0.1);
//                   sensor4x -2.7..-1.9 (no one); sensor4s -4.4..-2.7: guard2 (Guard: only the stun
//                   gun stops him, patrol -3.8..-3.1).
//     east   4.7..8.3, sensor4e: Mummy (patrol 5.8..6.8), stairE4 7.9.
// Floors 1-3 get a sensor each (sensor1-3) for the detective; removeDetective3 (floor 3, x 7.4, where
// he lands) opens padlock1's side door for him; the grates over floors 1 and 2 drop at the alert.
using Spine.Unity;
using UnityEngine;

namespace Example
{
	static partial class Scenes
	{
		public const float Floor4 = 3.4f;

		static partial void LevelEnemies(Transform level)
		{
			Transform top = Build.Obj("Floor4", 0f, 0f, level).transform;
			top.localPosition = new Vector3(0f, 0f, 1f);
			GameObject floor = Build.Image("floor4", 0f, Floor4 - 0.1f, top, "floor").gameObject;
			Build.Box(floor, 17.2f, 0.2f);
			foreach (float x in new[] { LevelLeft, -4.4f, 4.6f, LevelRight }) LevelWall(top, "wall", x, Floor4);
			LevelStairs(top, "stairE3", 4.6f, Floor3, "stairE4", 7.9f, Floor4, "Stairs");
			LevelStairs(top, "stairM3", 3f, Floor3, "stairM4", 4f, Floor4, "Stairs");
			LevelStairs(top, "stairW3", 1.4f, Floor3, "stairW4", -4.9f, Floor4, "Stairs");

			// Sight: a sensor per floor, floor 4 a sensor per part.
			LevelSensor(level, "sensor1", LevelLeft, LevelRight, Floor1);
			LevelSensor(level, "sensor2", LevelLeft, LevelRight, Floor2);
			LevelSensor(level, "sensor3", LevelLeft, LevelRight, Floor3);
			EnemiesSensorScript west = LevelSensor(top, "sensor4w", LevelLeft, -4.4f, Floor4);
			EnemiesSensorScript stun = LevelSensor(top, "sensor4s", -4.4f, -2.7f, Floor4);
			LevelSensor(top, "sensor4x", -2.7f, -1.9f, Floor4);
			EnemiesSensorScript kick = LevelSensor(top, "sensor4g", -1.9f, 0.4f, Floor4);
			LevelSensor(top, "sensor4c", 0.4f, 4.6f, Floor4);
			EnemiesSensorScript east = LevelSensor(top, "sensor4e", 4.6f, LevelRight, Floor4);

			// The scientist comes before the robot: a kick goes to him first when both could take it.
			LevelScientist(top, "scientist1", -5.6f);
			LevelRobot(top, "robot1", -7f, -7.6f, -6.4f, west);
			LevelCamera(top, "camera1", 2.6f, 1.2f);
			LevelGuard(top, "guard1", -0.7f, -1.3f, -0.1f, EnemyScript.ComponentType.Security, kick);
			LevelGuard(top, "guard2", -3.4f, -3.8f, -3.1f, EnemyScript.ComponentType.Guard, stun);
			LevelMummy(top, 6.3f, 5.8f, 6.8f, east);

			// Where the detective lands he opens the padlocked side door (LevelPuzzles' padlock1), so
			// he can follow Bob anywhere.
			LevelZone(level, "removeDetective3", 7.4f, Floor3, "remove_by_detective", 0.2f).AddComponent<RemoveDetectivePoint>().doorNames.Add("padlock1");

			// Grates over the windows at the ends of floors 1 and 2: they drop when the alert opens.
			Transform grates = level.Find("Grates");
			Build.Image("grate1", -7.8f, Floor1 + 2.2f, grates, "grate").gameObject.AddComponent<GrateScript>();
			Build.Image("grate2", 7.8f, Floor2 + 2.2f, grates, "grate").gameObject.AddComponent<GrateScript>();
		}

		/// <summary>A sensor zone from x1 to x2, floor to ceiling.</summary>
		static EnemiesSensorScript LevelSensor(Transform parent, string name, float x1, float x2, float floor)
		{
			GameObject o = Build.Obj(name, (x1 + x2) / 2f, floor + 1.1f, parent, "Sensors");
			Build.Box(o, x2 - x1, 2.2f, true);
			return o.AddComponent<EnemiesSensorScript>();
		}

		/// <summary>A walking figure standing on floor 4: animation, a body (kinematic: it moves
		/// itself and does not fall), a trigger that Bob touches, and its sounds.</summary>
		static GameObject LevelFigure(Transform parent, string name, float x, string tag, float width, float height, string anim)
		{
			GameObject o = Build.Obj(name, x, Floor4, parent, tag);
			o.AddComponent<SkeletonAnimation>().AnimationName = anim;
			o.AddComponent<MeshRenderer>().sortingLayerName = "objects";
			o.AddComponent<Rigidbody2D>().isKinematic = true;
			Build.Box(o, width, height, true).offset = new Vector2(0f, height / 2f);
			Build.Audio(o);
			return o;
		}

		/// <summary>A sprite of the figure's, hidden (layer Default, order -10) until its script shows it.</summary>
		static SpriteRenderer LevelMark(Transform figure, string name, float x, float y)
		{
			SpriteRenderer r = Build.Image(figure.name + name, x, y, figure, name);
			r.sortingOrder = -10;
			return r;
		}

		/// <summary>An animated mark (alert, sleep, shock) of the figure's, hidden.</summary>
		static MeshRenderer LevelMeshMark(Transform figure, string name, float x, float y)
		{
			MeshRenderer r = Build.Obj(figure.name + name, x, y, figure).AddComponent<MeshRenderer>();
			r.sortingOrder = -10;
			return r;
		}

		static void LevelGuard(Transform parent, string name, float x, float left, float right, EnemyScript.ComponentType type, EnemiesSensorScript sensor)
		{
			// A narrow trigger: Bob touches it within 0.45, so his kick (0.3 s later) still reaches
			// a guard walking away (0.7).
			GameObject o = LevelFigure(parent, name, x, "Enemies", 0.4f, 1f, "anim_idle");
			EnemyScript guard = o.AddComponent<EnemyScript>();
			guard.enemyType = type;
			guard.sensor = sensor;
			guard.direction = "left";
			guard.leftEnd = left;
			guard.rightEnd = right;
			guard.angrySound = Build.Clip("guardAngry");
			guard.radioSound = Build.Clip("guardRadio");
			guard.bodyFall = Build.Clip("bodyFall");
			LevelWarning(o.transform, -0.2f, 0.7f, out guard.newWarningBack, out guard.newWarningOrange, out guard.warningMask);
			guard.alertSprite = LevelMeshMark(o.transform, "Alert", 0f, 1.5f);
			guard.sleepSprite = LevelMeshMark(o.transform, "Sleep", 0.45f, 0.5f);
			guard.shockSprite = LevelMeshMark(o.transform, "Shock", 0f, 0.6f);
			guard.shockAnim = guard.shockSprite.gameObject.AddComponent<SkeletonAnimation>();
		}

		/// <summary>The warning icon (back and orange fill) over a figure, and the mask that rises over
		/// it from maskY as suspicion grows.</summary>
		static void LevelWarning(Transform figure, float maskX, float maskY, out SpriteRenderer back, out SpriteRenderer orange, out Transform mask)
		{
			back = LevelMark(figure, "WarningBack", 0f, maskY + 0.7f);
			orange = LevelMark(figure, "WarningOrange", 0f, maskY + 0.7f);
			mask = Build.Obj(figure.name + "WarningMask", maskX, maskY, figure).transform;
		}

		/// <summary>A security camera mounted 1.5 over the floor at x, watching width of the floor on its
		/// left from 0.3 off (Bob in view is always on its left), and the place right of it, out of
		/// view, where Bob takes its photo.</summary>
		static void LevelCamera(Transform parent, string name, float x, float width)
		{
			GameObject o = Build.Image(name, x, Floor4 + 1.5f, parent, "cameraSide").gameObject;
			Build.Box(o, width, 1.5f, true).offset = new Vector2(-0.3f - width / 2f, -0.75f);
			Build.Audio(o);
			CameraScript camera = o.AddComponent<CameraScript>();
			camera.stopTimeCamera = 3f;
			foreach (string view in new[] { "cameraFront", "cameraSide", "cameraYellow", "cameraRed", "cameraFrontOff", "cameraSideOff" })
				camera.camera_views.Add(Build.Sprite(view));
			camera.angrySound = Build.Clip("cameraAngry");
			camera.attackSound = Build.Clip("cameraAttack");
			LevelWarning(o.transform, -0.1f, 0.27f, out camera.newWarningBack, out camera.newWarningOrange, out camera.warningMask);
			camera.alertSprite = LevelMeshMark(o.transform, "Alert", 0f, 0.5f);
			LevelZone(parent, "camera_place1", x + 0.4f, Floor4, "camera_place", 0.2f).AddComponent<CameraPlaceScript>().camera = o;
		}

		static void LevelMummy(Transform parent, float x, float left, float right, EnemiesSensorScript sensor)
		{
			// Bob touches it within 0.65: his kick (reach 0.7) lands before its grip (0.6).
			MummyScript mummy = LevelFigure(parent, "Mummy", x, "Enemies", 0.8f, 1.2f, "anim_idle1").AddComponent<MummyScript>();
			mummy.sensor = sensor;
			mummy.direction = "left";
			mummy.leftEnd = left;
			mummy.rightEnd = right;
			mummy.angrySound = Build.Clip("mummyAngry");
			mummy.attackSound = Build.Clip("mummyAttack");
		}

		static void LevelRobot(Transform parent, string name, float x, float left, float right, EnemiesSensorScript sensor)
		{
			GameObject o = LevelFigure(parent, name, x, "Robot", 0.5f, 1f, "robot_idle_front");
			RobotScript robot = o.AddComponent<RobotScript>();
			robot.sensor = sensor;
			robot.direction = "left";
			robot.leftEnd = left;
			robot.rightEnd = right;
			robot.angrySound = Build.Clip("robotAngry");
			robot.alertSound = Build.Clip("robotAlert");
			robot.outSound = Build.Clip("robotOut");
			LevelWarning(o.transform, -0.2f, 0.7f, out robot.newWarningBack, out robot.newWarningOrange, out robot.warningMask);
			robot.alertSprite = LevelMeshMark(o.transform, "Alert", 0f, 1.5f);
			robot.sleepSprite = LevelMeshMark(o.transform, "Sleep", 0.2f, 0.5f);
		}

		static void LevelScientist(Transform parent, string name, float x)
		{
			GameObject o = LevelFigure(parent, name, x, "Robot", 0.5f, 1.2f, "anim_idle");
			// He walks the floor without gravity; a solid box over Bob's head height turns him at the
			// walls without pushing Bob (in Unity their layers would keep them apart).
			Rigidbody2D body = o.GetComponent<Rigidbody2D>();
			body.isKinematic = false;
			body.gravityScale = 0f;
			Build.Box(o, 0.5f, 0.2f).offset = new Vector2(0f, 1.5f);
			o.AddComponent<ScientistScript>();
		}
	}
}
