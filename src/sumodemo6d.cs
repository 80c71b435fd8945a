/*
 * Keeps a physics ragdoll upright and stepping, with a touch zone for a jump. Each FixedUpdate
 * measures the angle between this object and root1. Under 50 degrees it lifts the hip and chest;
 * past that it lets go of both foot anchors. With stepAngle on, a lean shifts the left foot
 * anchor, and StepL moves the right one a second later. Jump and Jump2 push the hip with random
 * relative forces.
 */
using System;
using UnityEngine;
using System.Collections;

[Serializable]
public class sumodemo6d : MonoBehaviour
{
    public GameObject capsule;
    public float angle;
    public Animator animator;
    public GameObject animAL;
    public Transform root0;
    public Transform root1;
    public Transform hipbone;
    public Transform chestbone;
    public Transform fixfootL;
    public Transform fixfootR;
    public int stepdone = 0;
    public bool timing = false;
    public bool stepAngle = false;
    public float timer = 0;
    public float timerMax = 1.5f;
    public Transform footR;
    public Transform handR;
    private bool falling = false;
    private bool jumpdone = false;
    public bool speeding = true;
    public GameObject csuklofix;
    public bool fixoff;
    public bool jumpin;
    public bool helijumper;
    public TouchController ctrl;
    [NonSerialized] public static int STICK_WALK;
    [NonSerialized] public static int STICK_FIRE = 1;
    [NonSerialized] public static int ZONE_JUMP = 1;
    [NonSerialized] public static int ZONE_SHOOT;
    private float h;
    private float v;
    private float hx;
    private float vx;
    private float h2;
    private float v2;
    public float walkspeed = 0.05f;
    public float anispeed = 1f;
    public float upforce1 = 400f;
    public float upforce2 = 1100f;

    public virtual void FixedUpdate()
    {
        h = 0;
        v = 0;

        if (ctrl != null)
        {
            TouchZone jumpZone = ctrl.GetZone(ZONE_JUMP);
            // On a jump press, csuklofix is switched off if fixoff is set, and a helijumper gets a
            // random hip push. Int Range excludes the top, so y is 1000 to 2599 and z is 2700 to
            // 4199.
            if (jumpZone.UniPressed())
            {
                if (fixoff)
                    csuklofix.active = false;
                if (helijumper)
                {
                    int jy = UnityEngine.Random.Range(1000, 2600);
                    int jz = UnityEngine.Random.Range(2700, 4200);
                    hipbone.GetComponent<Rigidbody>().AddRelativeForce(0f, jy, jz);
                }
            }
        }

        angle = Quaternion.Angle(transform.rotation, root1.rotation);
        // The sign of the z gap between root0 and root1 picks the step direction: negative moves
        // the foot anchors forward by 0.3, positive moves them back.
        float axo = root0.position.z - root1.position.z;
        if (stepAngle == true && timer == 0)
        {
            // A forward step needs more than 25 degrees of lean, a backward step more than 20;
            // stepdone 2 or 1 tells StepL which way to move the right foot.
            if (angle > 25 && axo < 0)
            {
                if (fixfootL)
                    fixfootL.Translate(0, 0, 0.3f);
                stepdone = 2;
                timing = true;
                StartCoroutine(StepL());
            }

            if (angle > 20 && axo > 0)
            {
                if (fixfootL)
                    fixfootL.Translate(0, 0, -0.3f);
                stepdone = 1;
                timing = true;
                StartCoroutine(StepL());
            }
        }

        // Upward forces on the hip and chest hold the body up while it leans under 50 degrees and
        // is not falling; beyond that, both foot anchors are deactivated.
        if (angle < 50)
        {
            if (falling == false)
            {
                hipbone.GetComponent<Rigidbody>().AddForce(0f, upforce1, 0f);
                chestbone.GetComponent<Rigidbody>().AddForce(0f, upforce2, 0f);
            }
        }
        else
        {
            if (fixfootL)
                fixfootL.gameObject.active = false;
            if (fixfootR)
                fixfootR.gameObject.active = false;
        }
    }

    public virtual IEnumerator StepL()
    {
        yield return new WaitForSeconds(1f);
        // After the one-second wait, the right foot anchor follows the left in the same direction,
        // as chosen by stepdone.
        if (stepdone == 1 && fixfootR)
            fixfootR.Translate(0, 0, -0.3f);

        if (stepdone == 2 && fixfootR)
            fixfootR.Translate(0, 0, 0.3f);
    }

    public virtual IEnumerator StepR()
    {
        yield return new WaitForSeconds(0.5f);
        if (stepdone == 3 && fixfootL)
            fixfootL.Translate(0, 0, -0.3f);

        if (stepdone == 4 && fixfootL)
            fixfootL.Translate(0, 0, 0.3f);
    }

    public virtual void Jump()
    {
        // Random ints with the top excluded, in the hip's local frame: y is 22500 to 33499 and z
        // is 33500 to 42499.
        int jy = UnityEngine.Random.Range(22500, 33500);
        int jz = UnityEngine.Random.Range(33500, 42500);
        hipbone.GetComponent<Rigidbody>().AddRelativeForce(0f, jy, jz);
        jumpdone = true;
    }

    public virtual void Jump2()
    {
        int jy = UnityEngine.Random.Range(63500, 80500);
        int jz = UnityEngine.Random.Range(7700, 15200);
        hipbone.GetComponent<Rigidbody>().AddRelativeForce(0f, jy, jz);
        jumpdone = true;
    }
}
