// The host's builder of the targeting plug-in's demo scene.
using UnityEngine;
using static Example.Build;

namespace Example
{
    static class DemoScene
    {
        public static void Build()
        {
            NewScene();
            Go("Main Camera", null, 0, 20, 0, tag: "MainCamera").Add<Camera>();
        }
    }
}
