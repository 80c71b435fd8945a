/*
 * Flies a helicopter rigidbody from two touch sticks and keeps score with a saved best time. Start
 * adds and configures the Rigidbody, starts the looping rotor sound and can nudge the helicopter
 * to a random start position. FixedUpdate reads the sticks, raycasts down for height and dust,
 * turns thrust into a target height and rotor power, then applies lift, drag and steering torques.
 * Update spins the rotors from the smoothed rotorPitch that FixedUpdate leaves behind, and stores
 * a best time once vehicleobject is gone. Detonate stops the script and silences the sound and
 * rotor blur.
 */
using UnityEngine;

[System.Serializable]
[RequireComponent (typeof (AudioSource))]
public class Heli_android2 : MonoBehaviour {

    public TouchController ctrl;



    /// <summary>
    /// Stick and zone indices passed to ctrl.GetStick and ctrl.GetZone.
    /// </summary>
    static public int STICK_WALK = 0;
    static public int STICK_FIRE = 1;

    static public int ZONE_SCREEN = 0;
    static public int ZONE_PAUSE = 1;
    static public int ZONE_JUMP = 6;
    static public int ZONE_GAME1 = 7;
    static public int ZONE_GAME2 = 8;
    static public int ZONE_PUNCHR = 9;
    static public int ZONE_PUNCHL = 10;
    static public int ZONE_ACTION = 11;
    static public int ZONE_GAME3 = 12;
    static public int ZONE_GAME4 = 13;
    static public int ZONE_GAME5 = 14;
    static public int ZONE_GAME6 = 15;
    static public int ZONE_TURBO = 17;


    public int mass = 5000;
    public float engineForce = 29500f;
    public Vector3 turningTorques = new Vector3(40000, 50000, 20000);
    public float pitchRecenterTorque = 0.8f;
    public float rollRecenterTorque = 0.8f;
    public Vector3 drag = new Vector3(4, 3, 2);
    public float angularDrag = 0.5f;
    public float groundEffectHeight = 100f;

    public Transform mainRotor;
    public Transform rRotor;
    public Transform groundDustEffect;

    /// <summary>
    /// Set by SetEnableUserInput; when false, FixedUpdate uses only its default inputs.
    /// </summary>
    bool queryUserInput = true;
    float targetHeight;
    float groundHeight;
    float rotorPower;
    float rotorPitch;
    float rotorVolume;
    private Quaternion mainRotorOriginalRotation;
    float mainRotorSpin;
    private Quaternion rRotorOriginalRotation;
    float rRotorSpin;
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


    /// <summary>
    /// Speed is converted from m/s to km/h, so 10 m/s shows as "v=36.0km/h".
    /// </summary>
    public void GetStatus(GUIText gui) {
        gui.text = "v=" + (GetComponent<Rigidbody>().velocity.magnitude * 3.6f).ToString("f1") + "km/h\n" +
            "ground altitude=" + groundHeight.ToString("f1") + "m\n" +
            "target altitude=" + targetHeight.ToString("f1") + "m";
    }
    public void SetEnableUserInput(object enableInput) {
        // The argument is unboxed as bool, so any other type throws InvalidCastException.
        queryUserInput = (bool)enableInput;
    }
    public void Start() {
        // The Rigidbody is added here rather than required, so other components must not read it
        // before Start has run.
        gameObject.AddComponent(typeof(Rigidbody));
        GetComponent<Rigidbody>().mass = mass;
        GetComponent<Rigidbody>().angularDrag = angularDrag;
        GetComponent<Rigidbody>().interpolation = RigidbodyInterpolation.Interpolate;
        GetComponent<AudioSource>().loop = true;
        GetComponent<AudioSource>().Play();
        // The rotors' starting local rotations are saved here.
        mainRotorOriginalRotation = mainRotor.localRotation;
        rRotorOriginalRotation = rRotor.localRotation;
        // Random.Range with int arguments excludes the max, so after dividing by 100 the offset is
        // 0.11 to 0.98 on x and 0.10 to 0.66 on z.
        if (startoffset == true) {
            movex = Random.Range(11, 99);
            movez = Random.Range(10, 67);
            movex = movex / 100;
            movez = movez / 100;
            heli.transform.Translate(movex, 0f, movez);
        }


    }
    public void FixedUpdate() {

        // Defaults used for any frame a stick is not pressed; pressing a stick replaces them.
        pitchInput = 0.01f;
        turnInput = 0.02f;
        thrustInput = 5000.0f;

        if (ctrl != null && queryUserInput) {
            TouchStick stick0 = ctrl.GetStick(STICK_WALK);
            TouchStick stick1 = ctrl.GetStick(STICK_FIRE);
            TouchZone tz = ctrl.GetZone(ZONE_SCREEN);
            TouchZone tzp = ctrl.GetZone(ZONE_PAUSE);

            if (stick0.Pressed()) {
                Vector2 v = stick0.GetVec();
                // Pitch is halved and turn divided by 3.5, so a stick at (0.7, 1) gives turnInput
                // 0.2 and pitchInput 0.5.
                pitchInput = v.y;
                pitchInput *= 0.5f;
                turnInput = v.x;
                turnInput /= 3.5f;
            }

            if (stick1.Pressed()) {
                Vector2 v = stick1.GetVec();
                // Stick down means climb: v.y = -0.5 gives 17500, while v.y = 0.4 gives -14000,
                // halved to -7000 so descent is softer.
                thrustInput = -v.y * 35000;
                if (v.y > 0.1f) {
                    thrustInput /= 2;
                }
            }
        }



        // Without a raycast hit, groundHeight stays the world y and groundEffect keeps its last
        // value.
        groundHeight = transform.position.y;

        RaycastHit hit = new RaycastHit();
        if (Physics.Raycast(transform.position, Vector3.down, out hit)) {
            groundHeight = transform.position.y - hit.point.y;
            // Falls from 1 at the ground to 0 at groundEffectHeight; 25 m below a 100 m limit
            // gives 0.75.
            groundEffect = Mathf.Clamp01(1 - groundHeight / groundEffectHeight);
            Vector3 groundPoint = transform.position + Vector3.down * groundHeight;
            if (groundEffect > 0 && hit.collider.tag == "Dusty" && groundDustEffect != null) {
                groundDustEffect.position = groundPoint;
                // Emission scales with closeness and rotor power, e.g. 0.75 * 0.5 * 50 = 18.75.
                groundDustEffect.GetComponent<ParticleEmitter>().minEmission = groundEffect * rotorPower * 50;
                groundDustEffect.GetComponent<ParticleEmitter>().maxEmission = groundEffect * rotorPower * 50;
                Vector3 dustVelocity = groundDustEffect.GetComponent<ParticleEmitter>().worldVelocity;
                // Dust is blown opposite to the rotor's tilt and upward at 10.
                dustVelocity.x = -transform.up.x * 10;
                dustVelocity.y = 10;
                dustVelocity.z = -transform.up.z * 10;
                groundDustEffect.GetComponent<ParticleEmitter>().worldVelocity = dustVelocity;
                groundDustEffect.GetComponent<ParticleEmitter>().Emit();
            }
        }

        // targetHeight only changes while thrust is non-zero, so near-zero input keeps the
        // previous target.
        if (Mathf.Abs(thrustInput) > 0.01f)
            targetHeight = groundHeight + (2 * GetComponent<Rigidbody>().velocity.y) + (thrustInput * 10);

        var rVelocity = transform.InverseTransformDirection(GetComponent<Rigidbody>().velocity);
        // Drag works per local axis, scaled by drag and again by speed, so it grows with the
        // square of velocity.
        var helidrag = -Vector3.Scale(rVelocity, drag) * GetComponent<Rigidbody>().velocity.magnitude;
        GetComponent<Rigidbody>().AddForce(transform.TransformDirection(helidrag));
        groundHeightExtrapolated = groundHeight + (2 * GetComponent<Rigidbody>().velocity.y);
        groundHeightExtrapolated *= 10;
        // The height error is clamped to ±0.5, so targetRotorPower stays between 0 and 1, with 0.5
        // meaning no correction.
        targetRotorPower = 0.5f + Mathf.Clamp(targetHeight - groundHeightExtrapolated, -0.5f, 0.5f);
        // rotorPower moves toward the target at a rate of 20 per second instead of jumping.
        rotorPower = Mathf.Lerp(rotorPower, targetRotorPower, Time.deltaTime * 20);

        // Lift grows near the ground: at groundEffect 0.75 the multiplier is 1 + 1.5 = 2.5.
        GetComponent<Rigidbody>().AddForce(transform.up * engineForce * (1 + 2 * groundEffect) * rotorPower);

        pitch = Mathf.Asin(transform.forward.y);
        // Pitch input is weakened the further the nose already points in the pushed direction;
        // pitch -π/4 with positive input gives a factor of 0.5, and -π/2 gives 0.
        pitchDampingFactor = 1 - Mathf.Clamp01(-pitch * Mathf.Sign(pitchInput) / (Mathf.PI / 2));
        GetComponent<Rigidbody>().AddTorque(transform.right * turningTorques.x * pitchInput * pitchDampingFactor);
        // Recentring torque is proportional to the current pitch angle in radians.
        GetComponent<Rigidbody>().AddTorque(transform.right * pitchRecenterTorque * turningTorques.x * pitch);

        // Banking from turn input only acts while pitched, scaled by the absolute pitch.
        GetComponent<Rigidbody>().AddTorque(-transform.forward * turningTorques.z * turnInput * Mathf.Abs(pitch));

        roll = Mathf.Asin(transform.right.y);
        GetComponent<Rigidbody>().AddTorque(-transform.forward * rollRecenterTorque * turningTorques.z * roll);

        GetComponent<Rigidbody>().AddTorque(transform.up * turningTorques.y * turnInput);

        // Volume follows rotorPower slowly and pitch follows volume even more slowly, so the sound
        // lags the rotor.
        rotorVolume = Mathf.Lerp(rotorVolume, rotorPower, Time.deltaTime);
        rotorPitch = Mathf.Lerp(rotorPitch, rotorVolume, Time.deltaTime * 0.5f);
        GetComponent<AudioSource>().pitch = 0.5f + rotorPitch;
        GetComponent<AudioSource>().volume = 0.2f + 1.2f * rotorVolume;

    }

    public void Update() {
        if (mainRotor != null) {
            // Per-frame spin is capped at 43 degrees.
            propMotion = Mathf.Clamp(Time.deltaTime * rotorPitch * 360 * 50, 0, 43);
            mainRotorSpin = Mathf.Repeat(mainRotorSpin + propMotion, 360);
            mainRotor.localRotation = Quaternion.Euler(0, mainRotorSpin, 0);
            mainRotor.GetComponent<Renderer>().material.SetColor("_BlurColor", new Color(1, 1, 1, rotorPitch));

            // The tail rotor wraps at 180 degrees about x.
            rRotorSpin = Mathf.Repeat(rRotorSpin + propMotion, 180);
            rRotor.localRotation = Quaternion.Euler(rRotorSpin, 0, 0);
            rRotor.GetComponent<Renderer>().material.SetColor("_BlurColor", new Color(1, 1, 1, rotorPitch));
        }

        // Timing runs only when vehicleobject is null; elapsed seconds since starttime are
        // truncated to an int.
        if (vehicleobject == null) {
            timecount = Time.time - starttime;
            gametime = (int)(Mathf.Abs(timecount));
            besttime = PlayerPrefs.GetInt("besttime");
            // A stored 0 counts as no record, so the first time seen is saved directly.
            if (besttime == 0) {
                PlayerPrefs.SetInt("besttime", gametime);
            }

            if (gametime < PlayerPrefs.GetInt("besttime")) {
                PlayerPrefs.SetInt("besttime", gametime);

            }

        }

    }

    public void OnCollisionEnter(Collision collision) {
        // Only the first contact point's own collider is checked for the tag.
        if (collision.contacts[0].thisCollider.tag == "DestructiveCollider") {
            // Sends infinite damage to every ApplyDamage receiver on this object and its children.
            BroadcastMessage("ApplyDamage", float.PositiveInfinity, SendMessageOptions.DontRequireReceiver);
        }
    }
    public void Detonate() {
        // Disabling stops FixedUpdate and Update, so no more forces, sound or rotor updates are
        // applied.
        enabled = false;
        if (tag == "MissileTarget")
            tag = string.Empty;
        GetComponent<AudioSource>().volume = 0;
        if (mainRotor != null) mainRotor.GetComponent<Renderer>().material.SetColor("_BlurColor", new Color(1, 1, 1, 0));
        rRotor.GetComponent<Renderer>().material.SetColor("_BlurColor", new Color(1, 1, 1, 0));
    }
}
