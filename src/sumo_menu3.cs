/*
 * Stage select: pressing touch zone 6, 7 or 8 loads the scene sphystest8, sphystest8a1 or
 * sphystest4 respectively. Nothing happens while no TouchController is assigned.
 */
using System;
using UnityEngine;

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
			TouchZone stunt1Zone = this.ctrl.GetZone(sumo_menu3.ZONE_STUNT1);
			TouchZone stunt2Zone = this.ctrl.GetZone(sumo_menu3.ZONE_STUNT2);
			TouchZone stunt3Zone = this.ctrl.GetZone(sumo_menu3.ZONE_STUNT3);
			// Scenes load on press rather than on release, so touching a zone is enough to start
			// that stage.
			if (stunt1Zone.UniPressed())
			{
				Application.LoadLevel("sphystest8");
			}
			if (stunt1Zone.JustUniReleased())
			{
			}
			if (stunt2Zone.UniPressed())
			{
				Application.LoadLevel("sphystest8a1");
			}
			if (stunt2Zone.JustUniReleased())
			{
			}
			if (stunt3Zone.UniPressed())
			{
				Application.LoadLevel("sphystest4");
			}
			if (stunt3Zone.JustUniReleased())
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
