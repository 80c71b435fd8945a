/*
 * Draws a radius-1 sphere gizmo in the Scene view at this object's own position and at each active
 * descendant transform, one sphere per transform.
 */
using System;
using UnityEngine;

[Serializable]
public class DrawWaypointGizmos_Script : MonoBehaviour
{
	public DrawWaypointGizmos_Script()
	{
	}

	public virtual void OnDrawGizmos()
	{
		Component[] componentsInChildren = this.gameObject.GetComponentsInChildren(typeof(Transform));
		int num = 0;
		while (num < componentsInChildren.Length)
		{
			Transform transform = (Transform)componentsInChildren[num];
			num++;
			Gizmos.DrawSphere(transform.position, 1f);
		}
	}

	public virtual void Main()
	{
	}
}
