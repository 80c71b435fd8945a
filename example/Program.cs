// Does the engine's part for one level: builds what its scene would hold, then plays frames while
// the player holds the thrust stick down, then pushes it up.
using System;
using UnityEngine;

/// <summary>
/// Only the engine's side of a level is played here; the helicopter script's own code decides the
/// forces and the status text.
/// </summary>
class Program
{
    /// <summary>
    /// Setting the parent keeps the rotor's world position, so each rotor stays at the world
    /// origin, which is ten units below the helicopter in its local space. The renderer gives the
    /// script a material to set on that rotor.
    /// </summary>
    static Transform Rotor(string name, GameObject heli)
    {
        var rotor = new GameObject(name);
        rotor.AddComponent<Renderer>();
        rotor.transform.parent = heli.transform;
        return rotor.transform;
    }

    static void Main()
    {
        var ground = new GameObject("ground");
        ground.tag = "Dusty";
        ground.AddComponent<Collider>();
        var dust = new GameObject("dust");
        dust.AddComponent<ParticleEmitter>();

        var heliObject = new GameObject("heli");
        heliObject.transform.position = new Vector3(0, 10, 0);
        var heli = heliObject.AddComponent<Heli_android2>();
        heli.heli = heliObject;
        heli.mainRotor = Rotor("main rotor", heliObject);
        heli.rRotor = Rotor("tail rotor", heliObject);
        heli.groundDustEffect = dust.transform;
        heli.ctrl = new GameObject("touch controls").AddComponent<TouchController>();
        var status = new GameObject("status").AddComponent<GUIText>();

        // GetStick adds sticks up to the index it is given, so this is the same stick the script
        // reads. A y of -1 holds it down, which the tests show gives full rotor power.
        TouchStick thrust = heli.ctrl.GetStick(Heli_android2.STICK_FIRE);
        thrust.Press(new Vector2(0, -1));
        for (int frame = 1; frame <= 150; frame++)
        {
            if (frame == 76)
                thrust.Press(new Vector2(0, 1));
            Engine.Frame();
            // 25 frames of 0.02 s make half a second, so six lines print, the first at t=0.5s.
            // Frames up to 75 are labelled down, because the stick is pushed up before frame 76
            // plays.
            if (frame % 25 == 0)
            {
                heli.GetStatus(status);
                Console.WriteLine("t=" + Time.time.ToString("f1") + "s " + (frame <= 75 ? "down " : "up   ") + status.text.Replace("\n", ", "));
            }
        }
    }
}
