/*
 * Each frame this optionally aims rfixjoint at lookattarget and spins it about its local x axis,
 * and pushes rFoot's Rigidbody when keys are pressed.
 */
using System;
using UnityEngine;

[Serializable]
public class fixjointRotate : MonoBehaviour
{
    public Transform rfixjoint;

    public GameObject hipfix;

    public float rspeed;

    public float realrotate;

    public Transform lookattarget;

    public Transform axisup;

    public float powerz;

    public bool rotate;

    public bool lookat;

    public Transform lFoot;

    public Transform rFoot;

    public Transform hip;

    public bool elore;

    public bool hatra;

    public fixjointRotate()
    {
        // Applied per frame in Update, so the spin rate depends on the frame rate.
        rspeed = 20;
        powerz = 2000f;
    }

    public virtual void Update()
    {
        if (lookat)
            rfixjoint.transform.LookAt(lookattarget);
        // Nothing here changes realrotate, so the spin stops only if rotate is cleared or
        // realrotate reaches 20 or more.
        if (rotate && !(realrotate >= 20))
            rfixjoint.transform.Rotate(rspeed, 0f, 0f);
        // GetKeyDown is true for one frame per press, so each press adds force once.
        if (Input.GetKeyDown("x"))
            rFoot.GetComponent<Rigidbody>().AddRelativeForce(powerz, 0f, 0f);
        if (Input.GetKeyDown("z"))
            rFoot.GetComponent<Rigidbody>().AddRelativeForce(-powerz, 0f, 0f);
        if (Input.GetKeyDown("e"))
            rFoot.GetComponent<Rigidbody>().AddRelativeForce(0f, powerz, 0f);
        if (Input.GetKeyDown("r"))
            rFoot.GetComponent<Rigidbody>().AddRelativeForce(0f, -powerz, 0f);
    }

    public virtual void LateUpdate()
    {
    }

    public virtual void Main()
    {
    }
}
