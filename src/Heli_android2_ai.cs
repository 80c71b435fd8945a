/*
 * Flies a rigidbody helicopter from two touch sticks, holding height with a target-altitude
 * controller. Start adds and sets up the Rigidbody, loops the rotor sound and, when startoffset is
 * on, nudges heli by a small random offset. Each FixedUpdate reads the sticks into pitchInput,
 * turnInput and thrustInput. It then raycasts down for the height above ground, turns that into
 * rotorPower, and applies lift, drag and turning torques. rotorPower also drives the sound pitch
 * through rotorVolume and rotorPitch. Update spins the rotors from rotorPitch and keeps a best
 * time in PlayerPrefs once vehicleobject is null, and Detonate shuts it all down.
 */
using System;
using UnityEngine;

[Serializable]
[RequireComponent(typeof(AudioSource))]
public class Heli_android2_ai : MonoBehaviour
{
    /// <summary>
    /// Sticks and zones are looked up on this controller by the index fields below; if it is null,
    /// FixedUpdate flies on its default inputs.
    /// </summary>
    public TouchController ctrl;
    /// <summary>
    /// These are indices into ctrl. Of them, FixedUpdate looks up only STICK_WALK, STICK_FIRE,
    /// ZONE_SCREEN and ZONE_PAUSE, and STICK_WALK and ZONE_SCREEN default to 0.
    /// </summary>
    [NonSerialized] public static int STICK_WALK;
    [NonSerialized] public static int STICK_FIRE = 1;
    [NonSerialized] public static int ZONE_PAUSE = 1;
    [NonSerialized] public static int ZONE_SCREEN;
    [NonSerialized] public static int ZONE_JUMP = 6;
    [NonSerialized] public static int ZONE_GAME1 = 7;
    [NonSerialized] public static int ZONE_GAME2 = 8;
    [NonSerialized] public static int ZONE_PUNCHR = 9;
    [NonSerialized] public static int ZONE_PUNCHL = 10;
    [NonSerialized] public static int ZONE_ACTION = 11;
    [NonSerialized] public static int ZONE_GAME3 = 12;
    [NonSerialized] public static int ZONE_GAME4 = 13;
    [NonSerialized] public static int ZONE_GAME5 = 14;
    [NonSerialized] public static int ZONE_GAME6 = 15;
    [NonSerialized] public static int ZONE_TURBO = 17;

    public int mass = 5000;
    public float engineForce = 29500f;
    /// <summary>
    /// Torque scale per axis, as FixedUpdate uses it: x for pitch, y for yaw, z for bank and roll.
    /// </summary>
    public Vector3 turningTorques = new Vector3(40000f, 50000f, 20000f);
    public float pitchRecenterTorque = 0.8f;
    public float rollRecenterTorque = 0.8f;
    /// <summary>
    /// Local-axis drag factors. FixedUpdate scales local velocity by these and by speed, so drag
    /// grows with the square of speed.
    /// </summary>
    public Vector3 drag = new Vector3(4f, 3f, 2f);
    public float angularDrag = 0.5f;
    /// <summary>
    /// Height below which lift gets a bonus, rising linearly to triple at the ground.
    /// </summary>
    public float groundEffectHeight = 100f;
    public Transform mainRotor;
    public Transform rRotor;
    public Transform groundDustEffect;
    /// <summary>
    /// When cleared through SetEnableUserInput, FixedUpdate ignores the sticks and uses its
    /// defaults.
    /// </summary>
    private bool queryUserInput = true;
    /// <summary>
    /// Kept between steps, so it holds its last value while thrustInput stays within 0.01 of zero.
    /// </summary>
    private float targetHeight;
    private float groundHeight;
    private float rotorPower;
    private float rotorPitch;
    private float rotorVolume;
    private Quaternion mainRotorOriginalRotation;
    private float mainRotorSpin;
    private Quaternion rRotorOriginalRotation;
    private float rRotorSpin;
    public float pitchInput;
    public float turnInput;
    public float thrustInput;
    public float groundEffect;
    public float groundHeightExtrapolated;
    public float targetRotorPower;
    public float pitch;
    public float pitchDampingFactor;
    public float roll;
    public float propMotion;
    public Transform[] transforms;
    public Transform[] cameras;
    public Transform vehicleobject;
    public GUITexture buttgamewin;
    public GUITexture buttnewgame;
    public float timecount;
    public float starttime;
    public int gametime;
    public int besttime;
    public bool startoffset = true;
    public GameObject heli;
    public float movex;
    public float movez;

    public virtual void GetStatus(GUIText gui)
    {
        // Velocity is in metres per second, so multiplying by 3.6 gives km/h; 10 m/s shows as
        // 36.0km/h.
        gui.text = "v=" + (GetComponent<Rigidbody>().velocity.magnitude * 3.6f).ToString("f1") + "km/h\nground altitude="
                   + groundHeight.ToString("f1") + "m\ntarget altitude=" + targetHeight.ToString("f1") + "m";
    }

    public virtual void SetEnableUserInput(object enableInput)
    {
        // Convert.ToBoolean accepts a boxed bool, a number (nonzero is true) or a string such as
        // "true".
        queryUserInput = Convert.ToBoolean(enableInput);
    }

    public virtual void Start()
    {
        // The Rigidbody is added here rather than required, so every later GetComponent<Rigidbody>
        // call depends on Start having run first.
        gameObject.AddComponent(typeof(Rigidbody));
        GetComponent<Rigidbody>().mass = mass;
        GetComponent<Rigidbody>().angularDrag = angularDrag;
        GetComponent<Rigidbody>().interpolation = RigidbodyInterpolation.Interpolate;

        GetComponent<AudioSource>().loop = true;
        GetComponent<AudioSource>().Play();

        mainRotorOriginalRotation = mainRotor.localRotation;
        rRotorOriginalRotation = rRotor.localRotation;

        if (startoffset)
        {
            // Random.Range with ints excludes the upper bound. After dividing by 100, movex is
            // 0.11 to 0.98 and movez is 0.10 to 0.66, applied in heli's local space.
            movex = UnityEngine.Random.Range(11, 99);
            movez = UnityEngine.Random.Range(10, 67);
            movex = movex / 100;
            movez = movez / 100;
            heli.transform.Translate(movex, 0, movez);
        }
    }

    public virtual void FixedUpdate()
    {
        // These defaults apply when there is no controller, input is off, or a stick is not
        // pressed: a steady forward pitch, no turn and a large climb command.
        pitchInput = 0.6f;
        turnInput = 0f;
        thrustInput = 10000f;

        if (ctrl != null && queryUserInput)
        {
            TouchStick walkStick = ctrl.GetStick(STICK_WALK);
            TouchStick fireStick = ctrl.GetStick(STICK_FIRE);
            TouchZone screenZone = ctrl.GetZone(ZONE_SCREEN);
            TouchZone pauseZone = ctrl.GetZone(ZONE_PAUSE);

            if (walkStick.Pressed())
            {
                Vector2 vec = walkStick.GetVec();
                // Stick y is halved for pitch and stick x is divided by 3.2 for turn, so a full
                // stick gives 0.5 pitch and about 0.31 turn.
                pitchInput = vec.y;
                pitchInput *= 0.5f;
                turnInput = vec.x;
                turnInput /= 3.2f;
            }

            if (fireStick.Pressed())
            {
                Vector2 vec = fireStick.GetVec();
                // Pushing up gives negative thrust, which means descent, and above 0.1 it is
                // halved. For example, vec.y 0.5 gives -17500 and then -8750, while vec.y -0.5
                // gives 17500.
                thrustInput = -vec.y * 35000f;
                if (vec.y > 0.1f)
                    thrustInput /= 2f;
            }
        }

        groundHeight = transform.position.y;
        RaycastHit hit = new RaycastHit();

        if (Physics.Raycast(transform.position, Vector3.down, out hit))
        {
            groundHeight = transform.position.y - hit.point.y;
            // groundEffect is 1 at the ground and 0 at groundEffectHeight. At 25 m with the
            // default 100 it is 0.75, so emission is 0.75 * rotorPower * 50.
            groundEffect = Mathf.Clamp01(1 - groundHeight / groundEffectHeight);
            Vector3 particleSystemPosition = transform.position + Vector3.down * groundHeight;
            if (groundEffect > 0 && hit.collider.tag == "Dusty" && groundDustEffect != null)
            {
                groundDustEffect.position = particleSystemPosition;
                groundDustEffect.GetComponent<ParticleEmitter>().minEmission = groundEffect * rotorPower * 50;
                groundDustEffect.GetComponent<ParticleEmitter>().maxEmission = groundEffect * rotorPower * 50;
                // worldVelocity is a struct, so it is read, set and written back. The dust drifts
                // against the tilt of the rotor, with y fixed at 10.
                Vector3 dustVelocity = groundDustEffect.GetComponent<ParticleEmitter>().worldVelocity;
                dustVelocity.x = -transform.up.x * 10;
                dustVelocity.y = 10;
                dustVelocity.z = -transform.up.z * 10;
                groundDustEffect.GetComponent<ParticleEmitter>().worldVelocity = dustVelocity;
                groundDustEffect.GetComponent<ParticleEmitter>().Emit();
            }
        }

        // With the default thrust of 10000, hovering still at 10 m, targetHeight becomes 100010.
        if (Mathf.Abs(thrustInput) > 0.01f)
            targetHeight = groundHeight + 2 * GetComponent<Rigidbody>().velocity.y + thrustInput * 10;
        Vector3 localVelocity = transform.InverseTransformDirection(GetComponent<Rigidbody>().velocity);
        // Each local axis is damped by its drag factor times speed. Local velocity (0, 0, 10) with
        // drag z 2 gives -200 along local z.
        Vector3 dragForce = -Vector3.Scale(localVelocity, drag) * GetComponent<Rigidbody>().velocity.magnitude;
        GetComponent<Rigidbody>().AddForce(transform.TransformDirection(dragForce));
        groundHeightExtrapolated = groundHeight + 2 * GetComponent<Rigidbody>().velocity.y;
        // The extrapolated height is scaled by 10 before the comparison. Still at 10 m it is 100,
        // and against a target of 100010 the clamp gives 0.5, so targetRotorPower is 1.
        groundHeightExtrapolated *= 10;
        targetRotorPower = 0.5f + Mathf.Clamp(targetHeight - groundHeightExtrapolated, -0.5f, 0.5f);
        // Time.deltaTime here is the fixed step, so at 0.02 s rotorPower moves 40% of the way to
        // its target each step.
        rotorPower = Mathf.Lerp(rotorPower, targetRotorPower, Time.deltaTime * 20);
        // Lift acts along the helicopter's up axis and is tripled at the ground, where
        // groundEffect is 1.
        GetComponent<Rigidbody>().AddForce(transform.up * engineForce * (1 + 2 * groundEffect) * rotorPower);
        pitch = Mathf.Asin(transform.forward.y);
        // pitch is the nose angle above the horizon in radians. The factor eases pitch torque as
        // the nose moves the way pitchInput pushes it: with positive input and pitch -PI/4 it is
        // 0.5, and it reaches 0 at -PI/2.
        pitchDampingFactor = 1 - Mathf.Clamp01(-pitch * Mathf.Sign(pitchInput) / (Mathf.PI * 0.5f));
        GetComponent<Rigidbody>().AddTorque(transform.right * turningTorques.x * pitchInput * pitchDampingFactor);
        // Recentering torque pushes against the current pitch in proportion to it; roll gets the
        // same treatment below.
        GetComponent<Rigidbody>()
            .AddTorque(transform.right * pitchRecenterTorque * turningTorques.x * pitch);
        // Bank from turnInput scales with the absolute pitch, so there is none while level.
        GetComponent<Rigidbody>()
            .AddTorque(-transform.forward * turningTorques.z * turnInput * Mathf.Abs(pitch));
        roll = Mathf.Asin(transform.right.y);
        GetComponent<Rigidbody>().AddTorque(-transform.forward * rollRecenterTorque * turningTorques.z * roll);
        GetComponent<Rigidbody>().AddTorque(transform.up * turningTorques.y * turnInput);
        // rotorVolume follows rotorPower slowly and rotorPitch follows rotorVolume more slowly
        // still. Audio pitch runs from 0.5 at rest to 1.5 at full power.
        rotorVolume = Mathf.Lerp(rotorVolume, rotorPower, Time.deltaTime);
        rotorPitch = Mathf.Lerp(rotorPitch, rotorVolume, Time.deltaTime * 0.5f);
        GetComponent<AudioSource>().pitch = 0.5f + rotorPitch;
    }

    public virtual void Update()
    {
        if (mainRotor != null)
        {
            // Degrees per frame, capped at 43: a rotorPitch of 1 at 0.02 s would give 360, which
            // clamps to 43.
            propMotion = Mathf.Clamp(Time.deltaTime * rotorPitch * 360 * 50, 0f, 43f);
            mainRotorSpin = Mathf.Repeat(mainRotorSpin + propMotion, 360f);
            mainRotor.localRotation = Quaternion.Euler(0, mainRotorSpin, 0);
            mainRotor.GetComponent<Renderer>().material.SetColor("_BlurColor", new Color(1f, 1f, 1f, rotorPitch));
            // The tail rotor turns about local x and wraps at 180 degrees.
            rRotorSpin = Mathf.Repeat(rRotorSpin + propMotion, 180f);
            rRotor.localRotation = Quaternion.Euler(rRotorSpin, 0, 0);
            rRotor.GetComponent<Renderer>().material.SetColor("_BlurColor", new Color(1f, 1f, 1f, rotorPitch));
        }

        // Runs every frame once vehicleobject is null. It stores the whole elapsed seconds since
        // starttime as the best time when none is stored (GetInt returns 0) or when the new time
        // is lower.
        if (vehicleobject == null)
        {
            timecount = Time.time - starttime;
            gametime = (int)Mathf.Abs(timecount);
            besttime = PlayerPrefs.GetInt("besttime");
            if (besttime == 0)
                PlayerPrefs.SetInt("besttime", gametime);

            if (gametime < PlayerPrefs.GetInt("besttime"))
                PlayerPrefs.SetInt("besttime", gametime);
        }
    }

    public virtual void OnCollisionEnter(Collision collision)
    {
        // Only the first contact's own collider is checked. A hit there on a DestructiveCollider
        // sends infinite damage to ApplyDamage on this object and its children.
        if (collision.contacts[0].thisCollider.tag == "DestructiveCollider")
            BroadcastMessage("ApplyDamage", float.PositiveInfinity, SendMessageOptions.DontRequireReceiver);
    }

    public virtual void Detonate()
    {
        // Disabling the component stops Update and FixedUpdate, so lift, torques and rotor spin
        // stop. Sound and rotor blur are then zeroed.
        enabled = false;
        if (tag == "MissileTarget") tag = string.Empty;
        GetComponent<AudioSource>().volume = 0;
        if (mainRotor != null)
            mainRotor.GetComponent<Renderer>().material.SetColor("_BlurColor", new Color(1f, 1f, 1f, 0));
        rRotor.GetComponent<Renderer>().material.SetColor("_BlurColor", new Color(1f, 1f, 1f, 0));
    }
}
