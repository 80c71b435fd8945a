/*
 * Drives a rigidbody boat from two touch sticks and cycles through cameras, polling ctrl every
 * frame in Update. The left stick pushes sideways and forward and also yaws; the right stick
 * pushes forward and yaws harder. Releasing the jump zone switches to the next camera, and
 * pressing the game zone loads another scene. The engine spume's emission follows the left stick's
 * forward amount.
 */
using System;
using UnityEngine;

[Serializable]
public class boatctrl : MonoBehaviour
{
    public Transform boat;
    public TouchController ctrl;
    /// <summary>
    /// These are indices into ctrl for GetStick and GetZone; STICK_WALK and ZONE_SCREEN default to
    /// 0.
    /// </summary>
    [NonSerialized] public static int STICK_WALK;
    [NonSerialized] public static int STICK_FIRE = 1;
    [NonSerialized] public static int ZONE_PAUSE = 1;
    [NonSerialized] public static int ZONE_SCREEN;
    [NonSerialized] public static int ZONE_JUMP = 2;
    [NonSerialized] public static int ZONE_GAME = 3;
    [NonSerialized] public static int ZONE_ACTION = 4;
    private float h;
    private float v;
    private float h2;
    private float v2;
    public Transform engineSpume;
    public float addforce = 10f;
    public GameObject[] cams;
    /// <summary>
    /// The camera that is on: Start turns on cams[0], and each release turns it off and the next
    /// one on, wrapping.
    /// </summary>
    public int icam = 0;

    public virtual void Start()
    {
        // Only cams[0] is switched on here; the other cameras keep the state they were saved with.
        cams[0].active = true;
    }

    public virtual void Update()
    {
        // h and v are cleared each frame, so spume emission drops to zero when the left stick is
        // released.
        h = 0;
        v = 0;

        if (ctrl != null)
        {
            var walkStick = ctrl.GetStick(STICK_WALK);
            var fireStick = ctrl.GetStick(STICK_FIRE);
            var screenZone = ctrl.GetZone(ZONE_SCREEN);
            var pauseZone = ctrl.GetZone(ZONE_PAUSE);
            var jumpZone = ctrl.GetZone(ZONE_JUMP);
            var gameZone = ctrl.GetZone(ZONE_GAME);
            var actionZone = ctrl.GetZone(ZONE_ACTION);

            if (jumpZone.JustUniReleased())
            {
                cams[icam].active = false;
                icam++;
                if (icam == cams.Length)
                    icam = 0;
                cams[icam].active = true;
            }

            if (actionZone.UniPressed())
            {
            }

            if (walkStick.Pressed())
            {
                Vector2 vec = walkStick.GetVec();
                h = vec.x;
                v = vec.y;
                // Forces are in the boat's local frame. A full forward stick with addforce 10
                // gives 15000 forward, and a full side stick gives 5000 sideways plus 3800 yaw
                // torque.
                boat.GetComponent<Rigidbody>().AddRelativeForce(h * addforce * 500f, 0f, v * addforce * 1.5f * 1000f);
                boat.GetComponent<Rigidbody>().AddRelativeTorque(0, 3800 * h, 0f);
            }

            if (fireStick.Pressed())
            {
                Vector2 vec2 = fireStick.GetVec();
                h2 = vec2.x;
                v2 = vec2.y;
                boat.GetComponent<Rigidbody>().AddRelativeForce(0f, 0f, v2 * addforce * 1000f);
                boat.GetComponent<Rigidbody>().AddRelativeTorque(0, 5000 * h2, 0f);
            }

            if (engineSpume != null)
            {
                engineSpume.GetComponent<ParticleEmitter>().minEmission = Mathf.Abs(v) * 2;
                engineSpume.GetComponent<ParticleEmitter>().maxEmission = Mathf.Abs(v) * 2;
                engineSpume.GetComponent<ParticleEmitter>().Emit();
            }

            if (gameZone.UniPressed())
                Application.LoadLevel("ExampleScene2");
        }
    }
}
