using System.Linq;
using UnityEngine;
using Xunit;

// The engine's state is static: the tests run one at a time, each in a fresh scene.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class Scene
{
    protected Scene()
    {
        Engine.Reset();
    }

    protected static T Add<T>(string name) where T : Component => new GameObject(name).AddComponent<T>();

    // The player's finger on a zone: down for one frame, let go in the next.
    protected static void Tap(TouchZone zone)
    {
        zone.Press();
        Engine.Frame();
        zone.Release();
        Engine.Frame();
    }

    protected static GameObject[] Cameras(int count) => Enumerable.Range(0, count).Select(i => new GameObject("camera " + i)).ToArray();

    protected static bool[] Active(GameObject[] cams) => cams.Select(cam => cam.active).ToArray();

    protected static void AssertNear(Vector3 expected, Vector3 actual) =>
        Assert.True((expected - actual).magnitude < 0.01f, "expected " + expected + ", got " + actual);

    protected static Vector2 Vec(float x, float y) => new Vector2(x, y);
}
