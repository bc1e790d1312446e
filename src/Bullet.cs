/*
 * Moves a bullet along its forward axis every update at _speed per second. When it enters a
 * trigger, a TargetableObject hostile to the bullet's camp takes damage through AIUtility, with
 * the firing monster as source, and the bullet hides. A building-layer collider also hides it. Any
 * other contact leaves it flying.
 */
using UnityEngine;

namespace ThreeKingdomsZhaoyun
{
    /// <summary>
    /// 子弹：沿发射方向直线飞行，碰到敌对阵营的目标时由发射它的怪物造成伤害，碰到目标或地面后隐藏
    /// </summary>
    public class Bullet : NormalEntityLogic
    {
        /// <summary>
        /// 飞行速度，每秒
        /// </summary>
        [SerializeField]
        private float _speed = 30f;

        private BulletData bulletData;

        protected override void OnShow(object userData)
        {
            base.OnShow(userData);
            bulletData = (BulletData)userData;
        }

        protected override void OnUpdate(float elapseSeconds, float realElapseSeconds)
        {
            base.OnUpdate(elapseSeconds, realElapseSeconds);
            CachedTransform.position += CachedTransform.forward * _speed * elapseSeconds;
        }

        private void OnTriggerEnter(Collider co)
        {
            TargetableObject target = co.GetComponent<TargetableObject>();
            // A target that is not hostile falls through to the layer check, so bullets pass
            // through same-camp targets.
            if (target != null && AIUtility.GetRelation(bulletData.Camp, target.GetImpactData().Camp) == RelationType.Hostile)
            {
                AIUtility.MonsterHitPlayer(bulletData.Monster, target);
                HideEntitySafe();
            }
            else if (co.gameObject.layer == Constant.Layer.BuildingLayer)
            {
                HideEntitySafe();
            }
        }
    }
}
