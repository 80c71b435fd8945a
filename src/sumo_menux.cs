/*
 * In-game touch overlay: it toggles pause through Time.timeScale, cycles through a list of camera
 * objects, quits, returns to the main menu, restarts the current scene, and jumps straight to any
 * of five scenes named in the inspector. The up and replay buttons compare those names against
 * Application.loadedLevelName, so the names must match the scene names exactly. Nothing runs while
 * no TouchController is assigned.
 */
using System;
using UnityEngine;

[Serializable]
public class sumo_menux : MonoBehaviour
{
	public sumo_menux()
	{
	}

	public virtual void Start()
	{
		// A level that was loaded while paused starts at full speed.
		Time.timeScale = 1f;
	}

	public virtual void Update()
	{
		if (this.ctrl != null)
		{
			TouchZone pauseZone = this.ctrl.GetZone(sumo_menux.ZONE_PAUSE);
			TouchZone quitZone = this.ctrl.GetZone(sumo_menux.ZONE_QUIT);
			TouchZone camZone = this.ctrl.GetZone(sumo_menux.ZONE_CAM);
			TouchZone upZone = this.ctrl.GetZone(sumo_menux.ZONE_UP);
			TouchZone replayZone = this.ctrl.GetZone(sumo_menux.ZONE_REPLAY);
			TouchZone game1Zone = this.ctrl.GetZone(sumo_menux.ZONE_GAME1);
			TouchZone game2Zone = this.ctrl.GetZone(sumo_menux.ZONE_GAME2);
			TouchZone game3Zone = this.ctrl.GetZone(sumo_menux.ZONE_GAME3);
			TouchZone game4Zone = this.ctrl.GetZone(sumo_menux.ZONE_GAME4);
			TouchZone game5Zone = this.ctrl.GetZone(sumo_menux.ZONE_GAME5);
			if (pauseZone.JustUniReleased())
			{
				// Only an exact 1 counts as running: any other scale, such as 0.5, is treated as
				// paused and reset to 1.
				if (Time.timeScale == 1f)
				{
					Time.timeScale = 0f;
				}
				else
				{
					Time.timeScale = 1f;
				}
			}
			// Cycling happens on release and only when camswitch is set; starting from index 0
			// with three cams, the index runs 1, 2, 0, 1. cams must hold at least one object.
			if (this.camswitch && camZone.JustUniReleased())
			{
				this.camnum++;
				if (this.camnum == this.cams.Length)
				{
					this.camnum = 0;
				}
				// Every camera object is switched off before the chosen one is switched on, so
				// exactly one stays active.
				int i = 0;
				while (i < this.cams.Length)
				{
					this.cams[i].active = false;
					i++;
				}
				this.cams[this.camnum].active = true;
			}
			if (quitZone.UniPressed())
			{
				Application.Quit();
			}
			if (upZone.JustUniReleased())
			{
				// Going up is allowed only from one of the five game scenes; in any other scene
				// the release is ignored.
				if (Application.loadedLevelName == this.game1 || Application.loadedLevelName == this.game2 || Application.loadedLevelName == this.game3 || Application.loadedLevelName == this.game4 || Application.loadedLevelName == this.game5)
				{
					Application.LoadLevel(this.mainmenu);
				}
			}
			if (replayZone.JustUniReleased())
			{
				// Replay reloads whichever of the five game scenes is currently loaded.
				if (Application.loadedLevelName == this.game1)
				{
					Application.LoadLevel(this.game1);
				}
				if (Application.loadedLevelName == this.game2)
				{
					Application.LoadLevel(this.game2);
				}
				if (Application.loadedLevelName == this.game3)
				{
					Application.LoadLevel(this.game3);
				}
				if (Application.loadedLevelName == this.game4)
				{
					Application.LoadLevel(this.game4);
				}
				if (Application.loadedLevelName == this.game5)
				{
					Application.LoadLevel(this.game5);
				}
			}
			// Unlike the pause, camera, up and replay buttons, the scene jumps fire on press.
			if (game1Zone.UniPressed())
			{
				Application.LoadLevel(this.game1);
			}
			if (game2Zone.UniPressed())
			{
				Application.LoadLevel(this.game2);
			}
			if (game3Zone.UniPressed())
			{
				Application.LoadLevel(this.game3);
			}
			if (game4Zone.UniPressed())
			{
				Application.LoadLevel(this.game4);
			}
			if (game5Zone.UniPressed())
			{
				Application.LoadLevel(this.game5);
			}
			return;
		}
	}

	public virtual void Main()
	{
	}

	public TouchController ctrl;

	public string mainmenu;

	public string game1;

	public string game2;

	public string game3;

	public string game4;

	public string game5;

	[NonSerialized]
	public static int ZONE_PAUSE;

	[NonSerialized]
	public static int ZONE_QUIT = 1;

	[NonSerialized]
	public static int ZONE_CAM = 2;

	[NonSerialized]
	public static int ZONE_UP = 3;

	[NonSerialized]
	public static int ZONE_REPLAY = 4;

	[NonSerialized]
	public static int ZONE_GAME1 = 5;

	[NonSerialized]
	public static int ZONE_GAME2 = 6;

	[NonSerialized]
	public static int ZONE_GAME3 = 7;

	[NonSerialized]
	public static int ZONE_GAME4 = 8;

	[NonSerialized]
	public static int ZONE_GAME5 = 9;

	[NonSerialized]
	public static int ZONE_GAME6 = 10;

	[NonSerialized]
	public static int ZONE_GAME7 = 11;

	[NonSerialized]
	public static int ZONE_GAME8 = 12;

	/// <summary>
	/// Not serialized, so cycling always starts from index 0 on each scene load.
	/// </summary>
	private int camnum;

	public GameObject[] cams;

	public bool camswitch;
}
