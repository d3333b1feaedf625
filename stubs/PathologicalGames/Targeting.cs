// Stand-in for the PathologicalGames targeting plug-in, as its demo scripts use it: targets that
// are hit by a growing event trigger, and a tracker that reports a target leaving its range.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace PathologicalGames
{
    public struct Target
    {
        public readonly Targetable targetable;
        public Target(Targetable targetable) { this.targetable = targetable; }
        public override string ToString() { return targetable.name; }
    }

    public class EventInfo
    {
        public string name;
        public float value;
    }

    public class EventInfoList : List<EventInfo>
    {
    }

    public class Targetable : MonoBehaviour
    {
        public delegate void OnHitDelegate(EventInfoList infoList, Target target);
        OnHitDelegate onHit;

        public void AddOnHitDelegate(OnHitDelegate del) { onHit += del; }

        internal void Hit(EventInfoList infoList) { if (onHit != null) onHit(infoList, new Target(this)); }
    }

    /// <summary>Its range grows from zero to endRange over duration, hitting each target inside
    /// once per pass with its infos, then starts over.</summary>
    public class EventTrigger : MonoBehaviour
    {
        public Vector3 range;
        public Vector3 endRange = Vector3.one;
        public float duration = 1;
        public EventInfoList eventInfoList = new EventInfoList();
        float elapsed;
        readonly List<Targetable> hit = new List<Targetable>();

        void Update()
        {
            elapsed += Time.deltaTime;
            if (elapsed > duration)
            {
                elapsed = 0;
                hit.Clear();
            }
            range = endRange * (elapsed / duration);
            foreach (Targetable t in FindObjectsOfType<Targetable>())
                if (!hit.Contains(t) && Vector3.Distance(t.transform.position, transform.position) <= range.x)
                {
                    hit.Add(t);
                    t.Hit(eventInfoList);
                }
        }
    }

    /// <summary>Calls its not-detected delegates when a target it saw leaves its range.</summary>
    public class TargetTracker : MonoBehaviour
    {
        public delegate void OnNotDetectedDelegate(TargetTracker source, Target target);
        public float range = 10;
        OnNotDetectedDelegate onNotDetected;
        List<Targetable> seen = new List<Targetable>();

        public void AddOnNotDetectedDelegate(OnNotDetectedDelegate del) { onNotDetected += del; }

        public void RemoveOnNotDetectedDelegate(OnNotDetectedDelegate del) { onNotDetected -= del; }

        void Update()
        {
            List<Targetable> inRange = FindObjectsOfType<Targetable>()
                .Where(t => Vector3.Distance(t.transform.position, transform.position) <= range).ToList();
            foreach (Targetable lost in seen.Except(inRange))
                if (onNotDetected != null) onNotDetected(this, new Target(lost));
            seen = inRange;
        }

        public override string ToString() { return name; }
    }
}
