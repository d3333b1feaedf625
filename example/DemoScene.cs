// The host's builder of the targeting plug-in's demo scene: a player hit by a growing shockwave,
// and a target that a tracker loses as it moves in and out of range.
using PathologicalGames;
using UnityEngine;
using static Example.Build;

namespace Example
{
    static class DemoScene
    {
        public static void Build()
        {
            NewScene();
            Go("Main Camera", null, 0, 50, 0, tag: "MainCamera").Add<Camera>(c => c.orthographicSize = 20);
            GameObject explosion = Go("Explosion", Prefabs);
            Go("Player", null).Add<DemoPlayer>(p => p.explosion = explosion.Add<ParticleSystem>(e => e.lifetime = 1));
            GameObject shockwave = Go("Shockwave", null);
            shockwave.Add<MeshRenderer>();
            shockwave.Add<EventTrigger>(t =>
            {
                t.endRange = new Vector3(10, 10, 10);
                t.duration = 2;
                t.eventInfoList.Add(new EventInfo { name = "Damage", value = 40 });
                t.eventInfoList.Add(new EventInfo { name = "Life", value = 10 });
            });
            shockwave.Add<GrowWithShockwave>(g => g.eventTrigger = shockwave.GetComponent<EventTrigger>());
            GameObject tracker = Go("Tracker", null, 20, 0, 0);
            tracker.Add<TargetTracker>(t => t.range = 8);
            tracker.Add<DemoAreaTargetTrackerOnNotDetected>();
            GameObject target = Go("Target", null, 20, 0, 5);
            target.Add<Targetable>();
            target.Add<MoveTargetDemo>();
        }
    }
}
