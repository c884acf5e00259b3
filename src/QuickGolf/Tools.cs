using System;
using System.Collections;
using UnityEngine;

namespace QuickGolf
{
    /// <summary>
    /// Colour fades run as coroutines, and small extensions for colours, transforms and log text.
    /// </summary>
    public static class Tools
    {
        public static IEnumerator ChangeColor(Material material, Color color, float time)
        {
            return ChangeColor(() => material.color, c => material.color = c, color, time);
        }

        public static IEnumerator ChangeColor(TextMesh textMesh, Color color, float time)
        {
            return ChangeColor(() => textMesh.color, c => textMesh.color = c, color, time);
        }

        private static IEnumerator ChangeColor(Func<Color> get, Action<Color> set, Color color, float time)
        {
            var start = get();
            for (float t = 0; t < time; t += Time.deltaTime)
            {
                set(Color.Lerp(start, color, t / time));
                yield return null;
            }
            set(color);
        }

        public static Color SetAlpha(this Color color, float alpha)
        {
            color.a = alpha;
            return color;
        }

        /// <summary>
        /// Moves the transform to x and y and keeps its z.
        /// </summary>
        public static void SetPos2D(this Transform trans, Vector2 pos)
        {
            trans.position = new Vector3(pos.x, pos.y, trans.position.z);
        }

        public static string StrColored(this string str, DebugColors color)
        {
            return "<color=" + color + ">" + str + "</color>";
        }
    }
}
