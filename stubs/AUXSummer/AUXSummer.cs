// Stand-in for the AUXSummer renderer parts: the scene's light list and the global values the shadow shader reads.
using System.Collections.Generic;
using UnityEngine;

namespace AUXSummer
{
    public class LightCenter
    {
        private static LightCenter instance;

        public static LightCenter Instance
        {
            get { return instance ?? (instance = new LightCenter()); }
        }

        public List<Light> Lights = new List<Light>();

        public void ClearLights()
        {
            Lights.Clear();
        }

        public void FillLights()
        {
            Lights.AddRange(UnityEngine.Object.FindObjectsOfType<Light>());
        }
    }

    public static class ShadowUtil
    {
        public static float GroundHeight;
        public static Vector3 LightPos;
        public static float Alpha;
        public static int Mode;

        public static void SetGlobalShadow(float groundHeight, Vector3 lightPos, float alpha, int mode)
        {
            GroundHeight = groundHeight;
            LightPos = lightPos;
            Alpha = alpha;
            Mode = mode;
        }
    }
}
