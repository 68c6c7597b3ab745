// Stand-in for two of Unity's Standard Assets packages: CrossPlatformInput (the input manager's
// axes and the on-screen stick) and ImageEffects (the blur on the camera, which draws nothing here).
using System;
using System.Collections.Generic;
using UnityEngine;

namespace UnityStandardAssets.CrossPlatformInput
{
    public static class CrossPlatformInputManager
    {
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        public static float GetAxis(string name) { return axes.TryGetValue(name, out float v) ? v : 0; }

        /// <summary>The on-screen stick, or the host holding it, sets an axis.</summary>
        public static void SetAxis(string name, float value) { axes[name] = value; }
    }

    public class Joystick : MonoBehaviour
    {
        /// <summary>How far the stick is pushed, 0..1.</summary>
        public float DistanceJoy
        {
            get
            {
                float h = CrossPlatformInputManager.GetAxis("Horizontal"), v = CrossPlatformInputManager.GetAxis("Vertical");
                return Mathf.Clamp01(Mathf.Sqrt(h * h + v * v));
            }
        }
    }
}

namespace UnityStandardAssets.ImageEffects
{
    public class BlurOptimized : MonoBehaviour
    {
        public float blurSize = 1;
    }
}
