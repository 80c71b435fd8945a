/*
 * Tests the vehicle, suspension, joint and ragdoll scripts by wiring rigidbodies, transforms,
 * touch zones and sticks into their public fields. Each test runs engine frames and compares the
 * last force or torque recorded on a body, anchor activity, or the loaded level. Bodies are often
 * yawed 90 degrees so that a push in local axes can be told apart from one in world axes.
 * AssertPush checks randomised pushes against their integer ranges, and Balancer builds the shared
 * sumodemo6d rig.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class VehicleAndRagdollTests : Scene
{
    /// <summary>
    /// The body is turned by yaw degrees about world Y. With a yaw of 90, local forward and world
    /// forward differ.
    /// </summary>
    static Rigidbody Body(string name, float yaw = 0)
    {
        var body = Add<Rigidbody>(name);
        body.transform.rotation = Quaternion.Euler(0, yaw, 0);
        return body;
    }

    // The last push on a body, in its own axes, within Random.Range's bounds (maxima left out).
    static void AssertPush(Rigidbody body, int minUp, int maxUp, int minForward, int maxForward)
    {
        // The force is converted into the body's local axes. The half-unit shift makes each window
        // cover the integers min to max-1 with half a unit to spare on each side. Sideways (x)
        // must stay within half a unit of zero.
        Vector3 push = body.transform.InverseTransformDirection(body.lastForce);
        Assert.InRange(push.y, minUp - 0.5f, maxUp - 0.5f);
        Assert.InRange(push.z, minForward - 0.5f, maxForward - 0.5f);
        Assert.InRange(push.x, -0.5f, 0.5f);
    }

    [Fact]
    public void BoatSticksPushAndTurnItInItsOwnAxesWithSpumeCamerasAndLevel()
    {
        var boat = Body("boat", 90);
        var control = Add<boatctrl>("boat control");
        control.boat = boat.transform;
        TouchController ctrl = control.ctrl = Add<TouchController>("touch controls");
        var spume = Add<ParticleEmitter>("spume");
        control.engineSpume = spume.transform;
        GameObject[] cams = control.cams = Cameras(3);
        foreach (GameObject cam in cams)
            cam.active = false;

        // Stick 0 at (0.5, -0.4) gives a local push of (2500, 0, -6000), that is 5000·x sideways
        // and 15000·y forward, plus a world yaw torque of 1900. The same frame activates camera 0
        // and sets spume emission to 0.8.
        ctrl.GetStick(0).Press(Vec(0.5f, -0.4f));
        Engine.Frame();
        Assert.True(cams[0].active);
        AssertNear(boat.transform.TransformDirection(new Vector3(2500, 0, -6000)), boat.lastForce);
        AssertNear(new Vector3(0, 1900, 0), boat.lastTorque);
        Assert.Equal(0.8f, spume.emitted, 4);

        ctrl.GetStick(0).Release();
        // With stick 0 released, stick 1 at (-0.2, 0.3) pushes 3000 forward (10000·0.3) and yaws
        // by -1000 (5000·-0.2). The spume keeps its earlier 0.8.
        ctrl.GetStick(1).Press(Vec(-0.2f, 0.3f));
        Engine.Frame();
        AssertNear(boat.transform.TransformDirection(new Vector3(0, 0, 3000)), boat.lastForce);
        AssertNear(new Vector3(0, -1000, 0), boat.lastTorque);
        Assert.Equal(0.8f, spume.emitted, 4);

        // Zone 2 cycles the cameras through 1, 2 and then back to 0, with only one camera active
        // at a time.
        foreach (var shown in new[] { new[] { false, true, false }, new[] { false, false, true }, new[] { true, false, false } })
        {
            Tap(ctrl.GetZone(2));
            Assert.Equal(shown, Active(cams));
        }
        Assert.Equal("", Application.loadedLevelName);
        // Zone 3 loads ExampleScene2 on the press frame, with no release needed.
        ctrl.GetZone(3).Press();
        Engine.Frame();
        Assert.Equal("ExampleScene2", Application.loadedLevelName);
    }

    [Fact]
    public void SuspensionSettingsReachAllFourWheelsEveryFrame()
    {
        var suspension = Add<WheelSuspension_Script>("car");
        WheelCollider[] wheels =
        {
            suspension.FrontLeftWheel = Add<WheelCollider>("front left"),
            suspension.FrontRightWheel = Add<WheelCollider>("front right"),
            suspension.BackLeftWheel = Add<WheelCollider>("back left"),
            suspension.BackRightWheel = Add<WheelCollider>("back right"),
        };
        // Two rounds of settings show that the values are copied on every frame, not only once.
        // Front wheels get the front spring force and rear wheels the rear one, while radius 0.33
        // and distance 0.1 stay fixed.
        foreach (var (front, rear, damper) in new[] { (8500f, 5500f, 50f), (9000f, 6000f, 70f) })
        {
            suspension.springForceFront = front;
            suspension.springForceRear = rear;
            suspension.damperForce = damper;
            Engine.Frame();
            Assert.Equal(new[] { front, front, rear, rear }, wheels.Select(w => w.suspensionSpring.spring));
            Assert.All(wheels, w => Assert.Equal((0.33f, 0.1f, damper), (w.radius, w.suspensionDistance, w.suspensionSpring.damper)));
        }
    }

    [Fact]
    public void JointAimsAtTargetAndTurnsUntilTheLimit()
    {
        var joint = Add<fixjointRotate>("joint");
        joint.rfixjoint = new GameObject("fixed joint").transform;
        joint.lookattarget = new GameObject("target").transform;
        // The target sits 5 units from the origin, so with lookat the joint's forward becomes (3,
        // 4, 0)/5 = (0.6, 0.8, 0).
        joint.lookattarget.position = new Vector3(3, 4, 0);
        joint.lookat = true;
        Engine.Frame();
        AssertNear(new Vector3(0.6f, 0.8f, 0), joint.rfixjoint.forward);

        joint.lookat = false;
        joint.rotate = true;
        // With rotate on, one frame turns the joint 20 degrees about its local X axis. Once
        // realrotate is set to 20, the next frame does not turn it further.
        Quaternion aim = joint.rfixjoint.rotation;
        Engine.Frame();
        Assert.True(Quaternion.Angle(aim * Quaternion.Euler(20, 0, 0), joint.rfixjoint.rotation) < 0.1f);
        joint.realrotate = 20;
        aim = joint.rfixjoint.rotation;
        Engine.Frame();
        Assert.Equal(0f, Quaternion.Angle(aim, joint.rfixjoint.rotation));
    }

    [Fact]
    public void EachKeyPressKicksTheRightFootOnceAlongItsOwnAxes()
    {
        var joint = Add<fixjointRotate>("joint");
        Rigidbody foot = Body("right foot", 90);
        joint.rFoot = foot.transform;
        // Keys x, z, e and r kick the foot with 2000 along its local right, left, up and down. The
        // force appears only in the frame of the press and is zero in the next frame.
        foreach (var (key, kick) in new[] { ("x", Vector3.right), ("z", -Vector3.right), ("e", Vector3.up), ("r", Vector3.down) })
        {
            Engine.PressKey(key);
            Engine.Frame();
            AssertNear(foot.transform.TransformDirection(kick * 2000), foot.lastForce);
            Engine.Frame();
            AssertNear(Vector3.zero, foot.lastForce);
        }
    }

    [Fact]
    public void RagdollBonesArePulledTowardTheAnimatedPose()
    {
        var pull = Add<forceraganimt3>("ragdoll");
        string[] bones = { "hips", "chest", "head", "lShoulder", "lElbow", "RShoulder", "RElbow", "lThigh", "lKnee", "RThigh", "RKnee" };
        foreach (string bone in bones)
        {
            Rigidbody body = Body(bone);
            Transform target = new GameObject(bone + "2").transform;
            // Every target except RKnee's sits 0.2 above its bone. RKnee's target is level with
            // its bone, so it expects no pull.
            target.position = new Vector3(0, bone == "RKnee" ? 0 : 0.2f, 0);
            typeof(forceraganimt3).GetField(bone).SetValue(pull, body.transform);
            typeof(forceraganimt3).GetField(bone + "2").SetValue(pull, target);
        }
        Engine.Frame();
        foreach (string bone in bones)
        {
            // Expected upward force: head gets 0.2·500 = 100, the other offset bones get
            // 0.2·20·500 = 2000, and RKnee gets 0. Reflection reads each public bone field by
            // name.
            float expected = bone == "RKnee" ? 0 : bone == "head" ? 0.2f * 500 : 0.2f * 20 * 500;
            Rigidbody body = ((Transform)typeof(forceraganimt3).GetField(bone).GetValue(pull)).GetComponent<Rigidbody>();
            Assert.Equal(expected, body.lastForce.y, 1);
        }
    }

    /// <summary>
    /// Builds a sumodemo6d rig with two root transforms, a hip body yawed 90 degrees, a chest body
    /// and two foot anchors. Other fields are left at their defaults.
    /// </summary>
    sumodemo6d Balancer()
    {
        var ragdoll = Add<sumodemo6d>("ragdoll");
        ragdoll.root0 = new GameObject("root0").transform;
        ragdoll.root1 = new GameObject("root1").transform;
        ragdoll.hipbone = Body("hip", 90).transform;
        ragdoll.chestbone = Body("chest").transform;
        ragdoll.fixfootL = new GameObject("left foot anchor").transform;
        ragdoll.fixfootR = new GameObject("right foot anchor").transform;
        return ragdoll;
    }

    [Fact]
    public void RagdollIsHeldUpUnderFiftyDegreesAndFallsFreeBeyond()
    {
        sumodemo6d ragdoll = Balancer();
        // At 49 degrees of tilt the hip gets 400 upward and the chest 1100, and both foot anchors
        // stay active. At 51 degrees both forces are zero and both anchors are deactivated.
        ragdoll.transform.rotation = Quaternion.Euler(49, 0, 0);
        Engine.Frame();
        AssertNear(new Vector3(0, 400, 0), ragdoll.hipbone.GetComponent<Rigidbody>().lastForce);
        AssertNear(new Vector3(0, 1100, 0), ragdoll.chestbone.GetComponent<Rigidbody>().lastForce);
        Assert.True(ragdoll.fixfootL.gameObject.active && ragdoll.fixfootR.gameObject.active);

        ragdoll.transform.rotation = Quaternion.Euler(51, 0, 0);
        Engine.Frame();
        AssertNear(Vector3.zero, ragdoll.hipbone.GetComponent<Rigidbody>().lastForce);
        AssertNear(Vector3.zero, ragdoll.chestbone.GetComponent<Rigidbody>().lastForce);
        Assert.False(ragdoll.fixfootL.gameObject.active || ragdoll.fixfootR.gameObject.active);
    }

    [Fact]
    public void TiltedRagdollStepsLeftFootNowAndRightFootASecondLater()
    {
        sumodemo6d ragdoll = Balancer();
        ragdoll.stepAngle = true;
        // Tilt angle, where root0 stands against root1, and the step that the feet take.
        foreach (var (tilt, root0z, step) in new[] { (22f, -1f, 0f), (26f, -1f, 0.3f), (22f, 1f, -0.3f) })
        {
            // Both anchors are reset to the origin each round. The rotation is set back to
            // identity after one frame, so only that frame sees the tilt.
            ragdoll.root0.position = new Vector3(0, 0, root0z);
            ragdoll.fixfootL.position = ragdoll.fixfootR.position = Vector3.zero;
            ragdoll.transform.rotation = Quaternion.Euler(tilt, 0, 0);
            Engine.Frame();
            ragdoll.transform.rotation = Quaternion.identity;
            // The left foot steps during the tilted frame. In the rows, a 22 degree tilt with
            // root0 behind gives no step, 26 degrees gives 0.3, and 22 degrees with root0 ahead
            // gives -0.3.
            Assert.Equal(step, ragdoll.fixfootL.position.z, 4);
            Engine.Frames(48);
            // The right foot is still at zero 49 frames after the tilt and has taken the same step
            // by frame 51.
            Assert.Equal(0f, ragdoll.fixfootR.position.z);
            Engine.Frames(2);
            Assert.Equal(step, ragdoll.fixfootR.position.z, 4);
        }
    }

    [Fact]
    public void RagdollZoneFreesTheWristOnlyWithFixoffAndPushesHelijumperJumps()
    {
        sumodemo6d ragdoll = Balancer();
        // With upforce1 at 0, holding zone 1 alone keeps the wrist anchor active and leaves the
        // hip unpushed.
        ragdoll.upforce1 = 0;
        ragdoll.csuklofix = new GameObject("wrist anchor");
        TouchController ctrl = ragdoll.ctrl = Add<TouchController>("touch controls");
        Rigidbody hip = ragdoll.hipbone.GetComponent<Rigidbody>();
        ctrl.GetZone(1).Press();
        Engine.Frame();
        Assert.True(ragdoll.csuklofix.active);
        AssertNear(Vector3.zero, hip.lastForce);

        // Turning on fixoff and helijumper while zone 1 is held deactivates the wrist anchor and
        // pushes the hip within these ranges.
        ragdoll.fixoff = ragdoll.helijumper = true;
        Engine.Frame();
        Assert.False(ragdoll.csuklofix.active);
        AssertPush(hip, 1000, 2600, 2700, 4200);
        ctrl.GetZone(1).Release();

        // Jump and Jump2 each push the hip on the following frame, each within its own up and
        // forward range.
        ragdoll.Jump();
        Engine.Frame();
        AssertPush(hip, 22500, 33500, 33500, 42500);
        ragdoll.Jump2();
        Engine.Frame();
        AssertPush(hip, 63500, 80500, 7700, 15200);
    }

    [Fact]
    public void RiderFollowsTheVehicleRestartsAndLeapsOnce()
    {
        var rider = Add<sumokocsiban>("rider");
        Rigidbody hip = Body("hip", 90);
        rider.hipbone = hip.transform;
        Rigidbody vehicle = Body("vehicle");
        vehicle.velocity = new Vector3(5, 0, 2);
        rider.vehicle = vehicle.transform;
        TouchController ctrl = rider.ctrl = Add<TouchController>("touch controls");
        Transform[] anchors = { rider.fixHip = new GameObject("hip anchor").transform, rider.fixhandL = new GameObject("left hand anchor").transform, rider.fixfootR = new GameObject("right foot anchor").transform };
        // After one frame the hip's velocity matches the vehicle's (5, 0, 2).
        Engine.Frame();
        AssertNear(vehicle.velocity, hip.velocity);

        // Zone 1 loads sphystest4 on the press frame.
        ctrl.GetZone(1).Press();
        Engine.Frame();
        Assert.Equal("sphystest4", Application.loadedLevelName);
        ctrl.GetZone(1).Release();

        // Zone 3 deactivates all three anchors and pushes the hip once. The next frame records no
        // force, but the hip is still moving upward.
        ctrl.GetZone(3).Press();
        Engine.Frame();
        Assert.All(anchors, anchor => Assert.False(anchor.gameObject.active));
        AssertPush(hip, 52500, 58000, 92500, 110200);
        Engine.Frame();
        AssertNear(Vector3.zero, hip.lastForce);
        Assert.True(hip.velocity.y > 0);

        rider.Jump();
        Engine.Frame();
        AssertPush(hip, 87500, 93500, 73500, 82500);
    }

    [Fact]
    public void WaypointGizmosMarkTheObjectAndEachWaypoint()
    {
        var route = Add<DrawWaypointGizmos_Script>("route");
        // One sphere is drawn at the route's own position and then one at each child waypoint in
        // order, all with radius 1. The keys print with two decimals.
        route.transform.position = new Vector3(1, 2, 3);
        foreach (var at in new[] { new Vector3(4, 0, 0), new Vector3(0, 5, 6) })
        {
            var waypoint = new GameObject("waypoint");
            waypoint.transform.parent = route.transform;
            waypoint.transform.position = at;
        }
        Engine.DrawGizmos();
        Assert.Equal(new[] { "(1.00, 2.00, 3.00)", "(4.00, 0.00, 0.00)", "(0.00, 5.00, 6.00)" }, Gizmos.spheres.Select(s => s.Key.ToString()));
        Assert.All(Gizmos.spheres, s => Assert.Equal(1f, s.Value));
    }
}
