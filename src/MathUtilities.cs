/*
 * Easing helpers that reshape a 0–1 value before lerping: Sinerp eases out, Coserp eases in, and
 * CoSinLerp eases both ends.
 */
using UnityEngine;

namespace ThreeKingdomsZhaoyun
{
    public static class MathUtilities
    {
        public static float Sinerp(float start, float end, float value)
        {
            return Mathf.Lerp(start, end, Mathf.Sin(value * Mathf.PI * 0.5f));//正弦
        }
        public static float Coserp(float start, float end, float value)
        {
            return Mathf.Lerp(start, end, 1f - Mathf.Cos(value * Mathf.PI * 0.5f));//余弦
        }
        public static float CoSinLerp(float start, float end, float value)
        {
            // Smoothstep curve 3v²−2v³: for example 0.25 maps to 0.15625, and 0.5 stays 0.5.
            return Mathf.Lerp(start, end, value * value * (3f - 2f * value));//立体css3动画缓动
        }
    }
}
