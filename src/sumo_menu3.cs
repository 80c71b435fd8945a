using System;
using UnityEngine;

/// <summary>
/// Stage selection; each zone loads a fixed scene name, which must exist in the build settings.
/// </summary>
[Serializable]
public class sumo_menu3 : MonoBehaviour
{
	public sumo_menu3()
	{
	}

	public virtual void Update()
	{
		if (this.ctrl != null)
		{
			TouchZone zone = this.ctrl.GetZone(sumo_menu3.ZONE_STUNT1);
			TouchZone zone2 = this.ctrl.GetZone(sumo_menu3.ZONE_STUNT2);
			TouchZone zone3 = this.ctrl.GetZone(sumo_menu3.ZONE_STUNT3);
			if (zone.UniPressed())
			{
				Application.LoadLevel("sphystest8");
			}
			if (zone.JustUniReleased())
			{
			}
			if (zone2.UniPressed())
			{
				Application.LoadLevel("sphystest8a1");
			}
			if (zone2.JustUniReleased())
			{
			}
			if (zone3.UniPressed())
			{
				Application.LoadLevel("sphystest4");
			}
			if (zone3.JustUniReleased())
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
	public static int ZONE_STUNT1 = 6;

	[NonSerialized]
	public static int ZONE_STUNT2 = 7;

	[NonSerialized]
	public static int ZONE_STUNT3 = 8;
}
