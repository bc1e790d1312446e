/*
 * Floating pick-up placed at a spawn point; it bobs and spins on every update. When the player
 * touches it, a boss-skill effect is shown on the player, the property type is applied, and the
 * pick-up hides itself. Its Map child is put on the map layer and tracked by a MonsterMap, which
 * is reset on both show and hide.
 */
using GameFramework;
using GameFramework.DataTable;
using UnityEngine;

namespace ThreeKingdomsZhaoyun
{
    public class StageProperty : NormalEntityLogic
    {
        private StagePropertyData stagePropertyData;
        protected MonsterMap monsterMap;

        protected override void OnShow(object userData)
        {
            base.OnShow(userData);
            // userData must be a StagePropertyData; OnUpdate and OnTriggerEnter read it until
            // OnHide sets it to null.
            stagePropertyData = (StagePropertyData) userData;
            CachedTransform.position = BornPointUtility.GetPositionFromBornPoints();
            CachedTransform.Find("Map").gameObject.SetLayerRecursively(Constant.Layer.MapLayer);
            monsterMap = CachedTransform.Find("Map").gameObject.GetOrAddComponent<MonsterMap>();
            monsterMap.Reset();
            // The MonsterMap is reset first, then limited to a distance of 25.
            monsterMap.SetMaxDistance(25f);
        }

        protected override void OnHide(object userData)
        {
            if (monsterMap)
            {
                monsterMap.Reset();
            }

            monsterMap = null;
            base.OnHide(userData);

            stagePropertyData = null;
        }

        protected override void OnUpdate(float elapseSeconds, float realElapseSeconds)
        {
            base.OnUpdate(elapseSeconds, realElapseSeconds);

            // Motion is applied per update and not scaled by elapsed time. With MoveSpeed 1, it
            // moves up to 0.2 units along its own up axis each frame, following sin(Time.time),
            // and turns 10 degrees.
            CachedTransform.Translate(Vector3.up * Mathf.Sin(Time.time) * stagePropertyData.MoveSpeed * 0.2f);
            CachedTransform.Rotate(Vector3.up, stagePropertyData.MoveSpeed * 10f);
        }

        private void OnTriggerEnter(Collider co)
        {
            // Only objects tagged Player react. The effect row is read from the DRBossSkill table
            // by EffectId and shown as a boss skill parented to the player's animator transform.
            if (co.gameObject.tag == "Player")
            {
                Player player = co.gameObject.GetComponent<Player>();
                Transform parent = co.gameObject.GetComponentInChildren<Animator>().transform;
                var dataTable = GameEntry.DataTable.GetDataTable<DRBossSkill>();
                DRBossSkill drBossSkill = dataTable.GetDataRow(stagePropertyData.EffectId);
                BossSkillData bossSkillData = new BossSkillData(GameEntry.Entity.GenerateSerialId(), drBossSkill,
                    Vector3.zero)
                {
                    Parent = parent
                };
                GameEntry.Entity.ShowBossSkill(bossSkillData);
                if (player != null)
                {
                    player.AddProperty(stagePropertyData.StagePropertyType);
                }
                // Hides itself, so each pick-up applies only once.
                HideEntitySafe();
            }
        }
    }
}
