// The host's builder of the level scenes (build index 1 to 3).
using UnityEngine;
using static Example.Build;

namespace Example
{
    static class LevelScene
    {
        public static void Build(int index)
        {
            NewScene();
            Go("Main Camera", null, 0, 20, 0, tag: "MainCamera").Add<Camera>();
            Label("Level", Go("Canvas", null).transform, "level " + index);
        }
    }
}
