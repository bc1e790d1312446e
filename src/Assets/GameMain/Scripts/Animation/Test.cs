/*
 * Declares an empty internal class Test with no members.
 */
using UnityEngine;

namespace Assets.GameMain.Scripts.Animation
{
    class Test
    {
    }
}
