// Stand-in for the ControlFreak2 touch-input plug-in: axes hold what the host set.
using System.Collections.Generic;

namespace ControlFreak2
{
    public static class CF2Input
    {
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        public static float GetAxis(string name) => axes.TryGetValue(name, out float value) ? value : 0f;
        /// <summary>Stand-in only: the host's touch or drag sets an axis.</summary>
        public static void SetAxis(string name, float value) => axes[name] = value;
    }
}
