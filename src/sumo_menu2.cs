/*
 * Credits screen: once a touch on zone 5 is released, it returns to the sumo_menu scene; with no
 * TouchController assigned it does nothing.
 */
using System;
using UnityEngine;

[Serializable]
public class sumo_menu2 : MonoBehaviour
{
	public sumo_menu2()
	{
	}

	public virtual void Update()
	{
		if (this.ctrl != null)
		{
			TouchZone creditsAllZone = this.ctrl.GetZone(sumo_menu2.ZONE_CREDITSALL);
			if (creditsAllZone.UniPressed())
			{
			}
			if (creditsAllZone.JustUniReleased())
			{
				Application.LoadLevel("sumo_menu");
			}
			return;
		}
	}

	public virtual void Main()
	{
	}

	public TouchController ctrl;

	[NonSerialized]
	public static int ZONE_CREDITSALL = 5;
}
