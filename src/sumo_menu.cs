using System;
using UnityEngine;

/// <summary>
/// Main menu; zone indices must match the zone order configured on the touch controller.
/// </summary>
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
			TouchZone zone = this.ctrl.GetZone(sumo_menu.ZONE_START);
			TouchZone zone2 = this.ctrl.GetZone(sumo_menu.ZONE_CREDITS);
			TouchZone zone3 = this.ctrl.GetZone(sumo_menu.ZONE_QUIT);
			TouchZone zone4 = this.ctrl.GetZone(sumo_menu.ZONE_CREDITSALL);
			// The credits overlay is hidden every frame until the credits button sets the flag, so
			// it starts hidden.
			if (!this.showincredits)
			{
				zone4.Disable();
				zone4.Hide();
			}
			if (zone.UniPressed())
			{
				Application.LoadLevel("sumo_menu3");
			}
			if (zone.JustUniReleased())
			{
			}
			if (zone2.UniPressed())
			{
				zone4.Enable();
				zone4.Show();
				this.showincredits = true;
			}
			if (zone2.JustUniReleased())
			{
			}
			if (zone3.UniPressed())
			{
				Application.Quit();
			}
			if (zone3.JustUniReleased())
			{
			}
			// Tapping the open overlay clears the flag, and the next frame hides it again.
			if (zone4.UniPressed())
			{
				this.showincredits = false;
			}
			if (zone4.JustUniReleased())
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

	public bool showincredits;
}
