// Stand-in for the third-party touch-control library, which can't be had here. A TouchController
// holds the on-screen sticks and zones; Press and Release on them act as the player's finger.
using System.Collections.Generic;
using UnityEngine;

public class TouchController : MonoBehaviour
{
    readonly List<TouchStick> sticks = new List<TouchStick>();
    readonly List<TouchZone> zones = new List<TouchZone>();

    // The controller is laid out with as many sticks and zones as the scripts ask for.
    public TouchStick GetStick(int index)
    {
        while (sticks.Count <= index)
            sticks.Add(new TouchStick());
        return sticks[index];
    }

    public TouchZone GetZone(int index)
    {
        while (zones.Count <= index)
            zones.Add(new TouchZone());
        return zones[index];
    }
}

public class TouchStick
{
    bool held;
    Vector2 deflection;

    public bool Pressed() => held;

    // x and y, each -1 to 1.
    public Vector2 GetVec() => deflection;

    public void Press(Vector2 vec)
    {
        held = true;
        deflection = new Vector2(Mathf.Clamp(vec.x, -1, 1), Mathf.Clamp(vec.y, -1, 1));
    }

    public void Release()
    {
        held = false;
        deflection = new Vector2(0, 0);
    }
}

public class TouchZone
{
    bool held;
    int releasedAfterFrame = -1;
    public bool enabled { get; private set; } = true;
    public bool hidden { get; private set; }

    // A disabled zone reports nothing.
    public bool UniPressed() => enabled && held;

    // True in the one frame after the finger is let go.
    public bool JustUniReleased() => enabled && Time.frameCount == releasedAfterFrame + 1;

    public void Press() => held = true;

    public void Release()
    {
        held = false;
        releasedAfterFrame = Time.frameCount;
    }

    public void Disable() => enabled = false;
    public void Enable() => enabled = true;
    public void Hide() => hidden = true;
    public void Show() => hidden = false;
}
