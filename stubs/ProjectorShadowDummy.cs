// Stand-in for the shadow projector's marker component: it marks the child that receives the
// player's projected shadow and does nothing itself.
using UnityEngine;

public sealed class ProjectorShadowDummy : MonoBehaviour
{
}
