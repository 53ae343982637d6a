// Stand-in for ProCamera2D's shake extension: a singleton holding shake presets; Shake only records the last preset, the camera does not move.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Com.LuisPedroFonseca.ProCamera2D
{
    [Serializable]
    public class ShakePreset
    {
        public string name = "Default";
        public Vector2 Strength = new Vector2(10f, 10f);
        public float Duration = 0.5f;
    }

    public class ProCamera2DShake : MonoBehaviour
    {
        static ProCamera2DShake instance;

        public List<ShakePreset> ShakePresets = new List<ShakePreset>();
        public ShakePreset LastShake { get; private set; }

        public static ProCamera2DShake Instance
        {
            get
            {
                if (instance == null) instance = FindLive() ?? new GameObject("ProCamera2DShake").AddComponent<ProCamera2DShake>();
                if (instance.ShakePresets.Count == 0) instance.ShakePresets.Add(new ShakePreset());
                return instance;
            }
        }

        static ProCamera2DShake FindLive()
        {
            foreach (var go in Engine.AllLive())
            {
                var shake = go.GetComponent<ProCamera2DShake>();
                if (shake != null) return shake;
            }
            return null;
        }

        public void Shake(ShakePreset preset)
        {
            LastShake = preset;
        }
    }
}
