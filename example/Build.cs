// The host's helpers for laying out scenes in code, as the editor would: objects, components with
// their fields set, labels, buttons with their listeners, and the inactive holder of prefabs.
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Example
{
    static class Build
    {
        /// <summary>The current scene's prefabs live under this inactive holder.</summary>
        public static Transform Prefabs;

        public static void NewScene()
        {
            Prefabs = Go("Prefabs", null, active: false).transform;
        }

        public static GameObject Go(string name, Transform parent, float x = 0, float y = 0, float z = 0, bool active = true, string tag = null)
        {
            var go = new GameObject(name);
            if (parent != null) go.transform.SetParent(parent);
            go.transform.localPosition = new Vector3(x, y, z);
            if (tag != null) go.tag = tag;
            if (!active) go.SetActive(false);
            return go;
        }

        public static T Add<T>(this GameObject go, Action<T> set = null) where T : Component
        {
            T c = go.AddComponent<T>();
            if (set != null) set(c);
            return c;
        }

        public static Text Label(string name, Transform parent, string text = "", float x = 0, float y = 0, bool active = true)
        {
            return Go(name, parent, x, y, active: active).Add<Text>(t => t.text = text);
        }

        public static GameObject Button(string name, Transform parent, float x, float y, params UnityAction[] calls)
        {
            GameObject go = Go(name, parent, x, y);
            go.Add<Image>();
            Button b = go.Add<Button>();
            foreach (UnityAction call in calls) b.onClick.AddListener(call);
            return go;
        }

        /// <summary>An object with a MoveUI panel, so that it slides in when shown.</summary>
        public static GameObject Panel(string name, Transform parent, bool active = false)
        {
            GameObject go = Go(name, parent, active: active);
            go.Add<MoveUI>();
            return go;
        }

        public static void Clips(this GameObject go, params AnimationClip[] clips)
        {
            (go.GetComponent<Animator>() ?? go.Add<Animator>()).clips.AddRange(clips);
        }
    }
}
