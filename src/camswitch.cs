/*
 * Cycles through cams when the camera zone of ctrl is released, checked each physics step: camnum
 * advances, wraps to 0 past the end, and only that camera is left active.
 */
using System;
using UnityEngine;

[Serializable]
public class camswitch : MonoBehaviour
{
    public TouchController ctrl;
    [NonSerialized] public static int ZONE_CAM = 5;
    public int camnum;
    public GameObject[] cams;

    public virtual void Start()
    {
    }

    public virtual void FixedUpdate()
    {
        if (ctrl != null)
        {
            TouchZone camZone = ctrl.GetZone(ZONE_CAM);
            if (camZone.JustUniReleased())
            {
                camnum++;
                if (camnum == cams.Length)
                    camnum = 0;
                for (int i = 0; i < cams.Length; i++)
                    cams[i].active = false;

                cams[camnum].active = true;
            }
        }
    }
}
