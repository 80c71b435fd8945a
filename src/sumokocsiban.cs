/*
 * Holds a ragdoll inside a moving vehicle and throws it out on a touch jump. Each FixedUpdate
 * copies the vehicle's velocity to the hip while not falling, and reloads a scene when the pause
 * zone is pressed. On the first jump press it sets falling, switches off every fix anchor that is
 * set, and calls Jump2.
 */
using System;
using UnityEngine;

[Serializable]
public class sumokocsiban : MonoBehaviour
{
    public GameObject capsule;
    public float angle;
    public Animator animator;
    public GameObject animAL;
    public Transform root0;
    public Transform root1;
    public Transform hipbone;
    public Transform chestbone;
    public Transform fixHip;
    public Transform fixhandL;
    public Transform fixhandR;
    public Transform fixfootL;
    public Transform fixfootR;
    public int stepdone = 0;
    public bool timing = false;
    public float timer = 0;
    public float timerMax = 1.5f;
    public Transform footR;
    public Transform handR;
    public bool falling = false;
    public bool jumpdone = false;
    public bool speeding = true;
    public Transform vehicle;
    public TouchController ctrl;
    /// <summary>
    /// These are indices into ctrl for GetStick and GetZone; STICK_WALK and ZONE_SCREEN default to
    /// 0.
    /// </summary>
    [NonSerialized] public static int STICK_WALK;
    [NonSerialized] public static int STICK_FIRE = 1;
    [NonSerialized] public static int ZONE_PAUSE = 1;
    [NonSerialized] public static int ZONE_SCREEN;
    [NonSerialized] public static int ZONE_SHOOT = 2;
    [NonSerialized] public static int ZONE_JUMP = 3;
    private float h;
    private float v;
    private float hx;
    private float vx;
    private float h2;
    private float v2;
    public float walkspeed = 0.05f;
    public float anispeed = 1f;


    public virtual void FixedUpdate()
    {
        // The hip rides with the vehicle until the jump, then it is free to leave.
        if (vehicle && !falling)
            hipbone.GetComponent<Rigidbody>().velocity = vehicle.GetComponent<Rigidbody>().velocity;
        h = 0;
        v = 0;

        if (ctrl != null)
        {
            var walkStick = ctrl.GetStick(STICK_WALK);
            var fireStick = ctrl.GetStick(STICK_FIRE);
            var screenZone = ctrl.GetZone(ZONE_SCREEN);
            var pauseZone = ctrl.GetZone(ZONE_PAUSE);
            var shootZone = ctrl.GetZone(ZONE_SHOOT);
            var jumpZone = ctrl.GetZone(ZONE_JUMP);
            if (pauseZone.UniPressed())
                Application.LoadLevel("sphystest4");
            // jumpdone, set by Jump2, lets the jump fire only once. falling is set first so the
            // velocity copy stops from the next step.
            if (jumpZone.UniPressed() && !jumpdone)
            {
                falling = true;
                if (fixHip != null)
                    fixHip.gameObject.active = false;
                if (fixhandL != null)
                    fixhandL.gameObject.active = false;
                if (fixhandR != null)
                    fixhandR.gameObject.active = false;
                if (fixfootL != null)
                    fixfootL.gameObject.active = false;
                if (fixfootR != null)
                    fixfootR.gameObject.active = false;
                Jump2();
            }
        }
    }

    public virtual void Jump()
    {
        // Random ints with the top excluded, in the hip's local frame: y is 87500 to 93499 and z
        // is 73500 to 82499.
        int jy = UnityEngine.Random.Range(87500, 93500);
        int jz = UnityEngine.Random.Range(73500, 82500);
        hipbone.GetComponent<Rigidbody>().AddRelativeForce(0f, jy, jz);
        jumpdone = true;
    }

    public virtual void Jump2()
    {
        // Jump2 throws flatter and further than Jump: y is 52500 to 57999 and z is 92500 to
        // 110199, in the hip's local frame.
        int jy = UnityEngine.Random.Range(52500, 58000);
        int jz = UnityEngine.Random.Range(92500, 110200);
        hipbone.GetComponent<Rigidbody>().AddRelativeForce(0f, jy, jz);
        jumpdone = true;
    }
}
