/*
 * Drives the two helicopter scripts, Heli_android2 and Heli_android2_ai, through the stub engine
 * and checks what they leave behind: forces on the body, inputs read from the touch sticks, dust
 * under the rotor, rotor spin and blur, the status text, the saved best time and the crash path.
 * Each test builds a helicopter with Helicopter, which adds the script by type and reaches its
 * members through dynamic. It then plays frames with Engine.Frame and reads the script's public
 * state or the stub components. The Theory tests run the same steps on both script types and take
 * the values that differ between them as data.
 */
using System;
using UnityEngine;
using Xunit;

public class HelicopterTests : Scene
{
    /// <summary>
    /// Helicopter sets this, so that tests can press the sticks that the latest helicopter reads.
    /// </summary>
    TouchController ctrl;

    // A helicopter as its scene holds it: rotors with renderers below it, touch controls wired to it.
    dynamic Helicopter(Type type, float height = 10)
    {
        var body = new GameObject("heli");
        body.transform.position = new Vector3(3, height, 4);
        dynamic heli = body.AddComponent(type);
        heli.heli = body;
        // The offset is turned off so the body stays where it was put; the start test turns it on
        // to check the offset.
        heli.startoffset = false;
        foreach (string rotor in new[] { "mainRotor", "rRotor" })
        {
            Renderer part = Add<Renderer>(rotor);
            part.transform.parent = body.transform;
            if (rotor == "mainRotor") heli.mainRotor = part.transform; else heli.rRotor = part.transform;
        }
        heli.ctrl = ctrl = Add<TouchController>("touch controls");
        return heli;
    }

    /// <summary>
    /// It is read only after a frame has played, because the script's Start is what adds the
    /// Rigidbody, as the start test checks.
    /// </summary>
    static Rigidbody Body(dynamic heli) => ((GameObject)heli.heli).GetComponent<Rigidbody>();

    [Fact]
    public void ThrustHeldDownLiftsAlongUpAndClimbsPushedUpLiftFades()
    {
        dynamic heli = Helicopter(typeof(Heli_android2));
        ((GameObject)heli.heli).transform.rotation = Quaternion.Euler(0, 0, 20);
        ctrl.GetStick(1).Press(Vec(0, -1));
        Engine.Frame();
        Vector3 lift = Body(heli).lastForce, up = ((GameObject)heli.heli).transform.up;
        Assert.Equal(1f, heli.targetRotorPower);
        Assert.True(lift.y > 0);
        Assert.Equal(up.x / up.y, lift.x / lift.y, 4);
        Engine.Frames(20);
        // 20 frames of 0.02 s are 0.4 s, and in that time full power must lift the body more than
        // 0.2 m.
        Assert.True(Body(heli).transform.position.y > 10.2f);

        ctrl.GetStick(1).Press(Vec(0, 1));
        Engine.Frames(30);
        Assert.Equal(0f, heli.targetRotorPower);
        // Once the stick is pushed up, the target power drops to 0 and the total force on the body
        // points down.
        Assert.True(Body(heli).lastForce.y < 0);
    }

    [Theory]
    [InlineData(typeof(Heli_android2), 3.5f, 0.01f, 0.02f, 5000f)]
    [InlineData(typeof(Heli_android2_ai), 3.2f, 0.6f, 0f, 10000f)]
    public void SticksDriveInputsAndLetGoFallsBackToDefaults(Type type, float turnDivisor, float pitch, float turn, float thrust)
    {
        dynamic heli = Helicopter(type);
        ctrl.GetStick(0).Press(Vec(0.8f, 0.6f));
        ctrl.GetStick(1).Press(Vec(0, 0.5f));
        Engine.Frame();
        Assert.Equal(0.3f, heli.pitchInput, 5);
        Assert.Equal(0.8f / turnDivisor, heli.turnInput, 5);
        Assert.Equal(-8750f, heli.thrustInput);

        ctrl.GetStick(1).Press(Vec(0, -0.5f));
        Engine.Frame();
        Assert.Equal(17500f, heli.thrustInput);

        ctrl.GetStick(0).Release();
        ctrl.GetStick(1).Release();
        Engine.Frame();
        // After both sticks are let go, each type must fall back to its own pitch, turn and thrust
        // values from the data row.
        Assert.Equal(new[] { pitch, turn, thrust }, new float[] { heli.pitchInput, heli.turnInput, heli.thrustInput });
    }

    [Theory]
    [InlineData(typeof(Heli_android2), false, true)]
    [InlineData(typeof(Heli_android2_ai), "False", 1)]
    public void UserInputOffIgnoresTheSticksAndOnRestoresThem(Type type, object off, object on)
    {
        dynamic heli = Helicopter(type);
        ctrl.GetStick(0).Press(Vec(0, 1));
        heli.SetEnableUserInput(off);
        Engine.Frame();
        // A stick y of 1 would read as a pitch of 0.5, so any other value shows the stick was
        // ignored.
        Assert.NotEqual(0.5f, heli.pitchInput);

        heli.SetEnableUserInput(on);
        Engine.Frame();
        Assert.Equal(0.5f, heli.pitchInput);
    }

    [Fact]
    public void DustGoesUnderTheRotorOverDustyGroundOnly()
    {
        var ground = Add<Collider>("ground");
        ground.tag = "Dusty";
        var dust = Add<ParticleEmitter>("dust");
        dynamic heli = Helicopter(typeof(Heli_android2), 25);
        // The huge mass keeps the script's forces from moving the body much, so its altitude stays
        // at 25, as the status text at the end shows.
        heli.mass = int.MaxValue;
        heli.groundDustEffect = dust.transform;
        Engine.Frames(40);
        // At 25 m up, the ground effect is 0.75, so emission is 0.75 × 50 = 37.5. The dust sits
        // straight below the body at the ground's height and is thrown up at 10.
        Assert.Equal(0.75f, heli.groundEffect, 3);
        AssertNear(new Vector3(3, 0, 4), dust.transform.position);
        Assert.Equal(0.75f * 50, dust.minEmission, 2);
        Assert.Equal(0.75f * 50, dust.maxEmission, 2);
        Assert.Equal(10f, dust.worldVelocity.y);
        Assert.True(dust.emitted > 0);

        // Ground that is not tagged Dusty must stop the emission on the very next frame.
        ground.tag = "Untagged";
        dust.emitted = 0;
        Engine.Frame();
        Assert.Equal(0f, dust.emitted);

        // With the ground inactive, the ray hits nothing, yet the status text is still expected to
        // show 25.0m.
        ground.gameObject.active = false;
        Engine.Frame();
        var status = Add<GUIText>("status");
        heli.GetStatus(status);
        Assert.Contains("ground altitude=25.0m", status.text);
    }

    [Fact]
    public void UpdateSpinsTheRotorsAndBlursThemByRotorPitch()
    {
        dynamic heli = Helicopter(typeof(Heli_android2));
        Transform main = heli.mainRotor, tail = heli.rRotor;
        float mainSpin = 0, tailSpin = 0;
        // This mirrors the script: each frame adds propMotion, and the main rotor wraps at 360
        // while the tail wraps at 180. The two rotors' local rotations must then match turns about
        // y and about x.
        for (int frame = 0; frame < 60; frame++)
        {
            Engine.Frame();
            mainSpin = Mathf.Repeat(mainSpin + heli.propMotion, 360);
            tailSpin = Mathf.Repeat(tailSpin + heli.propMotion, 180);
        }
        Assert.True(tailSpin < mainSpin);
        Assert.True(Quaternion.Angle(Quaternion.Euler(0, mainSpin, 0), main.localRotation) < 0.1f);
        Assert.True(Quaternion.Angle(Quaternion.Euler(tailSpin, 0, 0), tail.localRotation) < 0.1f);
        // The blur alpha on both rotors is expected to equal the audio pitch minus 0.5.
        float rotorPitch = ((GameObject)heli.heli).GetComponent<AudioSource>().pitch - 0.5f;
        Assert.Equal(rotorPitch, main.GetComponent<Renderer>().material.GetColor("_BlurColor").a, 5);
        Assert.Equal(rotorPitch, tail.GetComponent<Renderer>().material.GetColor("_BlurColor").a, 5);
    }

    [Fact]
    public void StatusShowsSpeedInKmhAndBothAltitudes()
    {
        Add<Collider>("ground");
        dynamic heli = Helicopter(typeof(Heli_android2));
        Engine.Frame();
        Body(heli).velocity = new Vector3(0, 0, 10);
        var status = Add<GUIText>("status");
        heli.GetStatus(status);
        // 10 m/s × 3.6 gives 36.0 km/h, and the ground altitude is the body's 10 m height above
        // the collider.
        Assert.Equal("v=36.0km/h\nground altitude=10.0m\ntarget altitude=50010.0m", status.text);
    }

    [Fact]
    public void BestTimeIsSetWhenUnsetThenOnlyLowered()
    {
        dynamic heli = Helicopter(typeof(Heli_android2));
        // The first frame sets the best time from unset to 7, the second lowers it to 3, and 9
        // must not raise it again.
        foreach (var (start, best) in new[] { (-7f, 7), (-3f, 3), (-9f, 3) })
        {
            heli.starttime = start;
            Engine.Frame();
            Assert.Equal(best, PlayerPrefs.GetInt("besttime"));
        }
        heli.vehicleobject = heli.mainRotor;
        heli.starttime = 0f;
        Engine.Frame();
        Assert.Equal(3, PlayerPrefs.GetInt("besttime"));
    }

    [Fact]
    public void StartMakesTheBodyPlaysLoopingAudioAndOffsetsTheStart()
    {
        dynamic heli = Helicopter(typeof(Heli_android2));
        GameObject body = heli.heli;
        // The body is turned 90° about y, so the offset is measured in the body's own axes and is
        // then compared with the movex and movez the script chose.
        body.transform.rotation = Quaternion.Euler(0, 90, 0);
        heli.startoffset = true;
        Engine.Frame();
        Assert.Equal(5000f, Body(heli).mass);
        Assert.Equal(0.5f, Body(heli).angularDrag);
        Assert.True(body.GetComponent<AudioSource>().loop && body.GetComponent<AudioSource>().isPlaying);
        Vector3 moved = body.transform.InverseTransformDirection(body.transform.position - new Vector3(3, 10, 4));
        Assert.InRange(moved.x, 0.109f, 0.981f);
        Assert.InRange(moved.z, 0.099f, 0.661f);
        Assert.Equal(heli.movex, moved.x, 4);
        Assert.Equal(heli.movez, moved.z, 4);
    }

    /// <summary>
    /// It sits on the main rotor, a child of the body, so it receives what the body broadcasts, and
    /// it keeps only the last amount.
    /// </summary>
    class DamageReceiver : MonoBehaviour
    {
        public float damage;

        public void ApplyDamage(float amount) => damage = amount;
    }

    [Fact]
    public void CrashOnDestructiveColliderBroadcastsDamageAndDetonateShutsDown()
    {
        dynamic heli = Helicopter(typeof(Heli_android2));
        GameObject body = heli.heli;
        body.tag = "MissileTarget";
        Transform main = heli.mainRotor;
        var receiver = main.gameObject.AddComponent<DamageReceiver>();
        var skid = Add<Collider>("skid");
        Engine.Frames(30);

        // A collider without the DestructiveCollider tag gives no damage; once tagged, it
        // broadcasts ApplyDamage with positive infinity.
        heli.OnCollisionEnter(new Collision { contacts = new[] { new ContactPoint { thisCollider = skid } } });
        Assert.Equal(0f, receiver.damage);
        skid.tag = "DestructiveCollider";
        heli.OnCollisionEnter(new Collision { contacts = new[] { new ContactPoint { thisCollider = skid } } });
        Assert.Equal(float.PositiveInfinity, receiver.damage);

        // After Detonate and one frame, the script is disabled, so the engine stops calling it and
        // propMotion stays where it was. The audio is silenced, the tag is cleared and both rotor
        // blurs fall to 0.
        heli.Detonate();
        float spin = heli.propMotion;
        Engine.Frame();
        Assert.False(heli.enabled);
        Assert.Equal(spin, heli.propMotion);
        Assert.Equal(0f, body.GetComponent<AudioSource>().volume);
        Assert.Equal("", body.tag);
        Assert.Equal(0f, main.GetComponent<Renderer>().material.GetColor("_BlurColor").a);
        Assert.Equal(0f, ((Transform)heli.rRotor).GetComponent<Renderer>().material.GetColor("_BlurColor").a);
    }
}
