/*
 * Main-menu touch handler: pressing start loads the sumo_menu3 scene, pressing quit exits the app,
 * and pressing credits shows a credits panel that a press on the panel itself hides again. Nothing
 * runs until a TouchController is assigned.
 */
using System;
using UnityEngine;

[Serializable]
public class sumo_menu : MonoBehaviour
{
	public sumo_menu()
	{
	}

	public virtual void Update()
	{
		if (this.ctrl != null)
		{
			TouchZone startZone = this.ctrl.GetZone(sumo_menu.ZONE_START);
			TouchZone creditsZone = this.ctrl.GetZone(sumo_menu.ZONE_CREDITS);
			TouchZone quitZone = this.ctrl.GetZone(sumo_menu.ZONE_QUIT);
			TouchZone creditsAllZone = this.ctrl.GetZone(sumo_menu.ZONE_CREDITSALL);
			// The panel is hidden on every frame the flag is false, so clearing showincredits
			// further down hides it on the following frame.
			if (!this.showincredits)
			{
				creditsAllZone.Disable();
				creditsAllZone.Hide();
			}
			if (startZone.UniPressed())
			{
				Application.LoadLevel("sumo_menu3");
			}
			if (startZone.JustUniReleased())
			{
			}
			if (creditsZone.UniPressed())
			{
				creditsAllZone.Enable();
				creditsAllZone.Show();
				this.showincredits = true;
			}
			if (creditsZone.JustUniReleased())
			{
			}
			if (quitZone.UniPressed())
			{
				Application.Quit();
			}
			if (quitZone.JustUniReleased())
			{
			}
			if (creditsAllZone.UniPressed())
			{
				this.showincredits = false;
			}
			if (creditsAllZone.JustUniReleased())
			{
			}
			return;
		}
	}

	public virtual void Main()
	{
	}

	public TouchController ctrl;

	[NonSerialized]
	public static int ZONE_START = 2;

	[NonSerialized]
	public static int ZONE_CREDITS = 3;

	[NonSerialized]
	public static int ZONE_QUIT = 4;

	[NonSerialized]
	public static int ZONE_CREDITSALL = 5;

	/// <summary>
	/// Starts false, so the credits panel is hidden from the first frame.
	/// </summary>
	public bool showincredits;
}
