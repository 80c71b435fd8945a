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

    protected static Vector2 Vec(float x, float y) => new Vector2(x, y);
}
