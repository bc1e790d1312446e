using System;
using UnityGameFramework.Runtime;

namespace ThreeKingdomsZhaoyun
{
    /// <summary>
    /// 菜单流程：打开菜单界面，选择模式后开始一局
    /// </summary>
    public class ProcedureMenu
    {
        public GameMode CurrentGameMode { get; private set; }

        public void OnEnter()
        {
            GameEntry.UI.OpenUIForm(UIFormId.MenuForm, this);
        }

        public void SetCurrentGameMode(GameMode gameMode)
        {
            CurrentGameMode = gameMode;
        }

        /// <summary>
        /// 开始一局：玩家、本关的地面怪物和飞行器、破防和减速两个道具、一个自由人，然后打开战斗界面
        /// </summary>
        public void StartGame()
        {
            BornPointUtility.Init();
            int playerId = GameEntry.Entity.GenerateSerialId();
            // 怪物根据这个编号找到玩家
            GameEntry.DataNode.SetData<VarInt>("PlayerId", playerId);
            GameEntry.Entity.ShowEntity(playerId, typeof(Player), "Player", new PlayerData(playerId, 1)
            {
                Position = BornPointUtility.GetPositionFromBornPoints(),
                HP = 100,
                MaxHP = 100,
                AttackPower = 30,
                Defense = 10,
                MoveSpeed = 5f,
                RotateSpeed = 120f,
            });
            ShowMonster(typeof(GroundMonster), new MonsterData(GameEntry.Entity.GenerateSerialId(), 2)
            {
                Position = BornPointUtility.GetPositionFromBornPoints(),
                Name = "枪兵",
                HeadName = "Qiang1",
                Incubator = "Qiang1",
                HP = 100,
                MaxHP = 100,
                AttackPower = 25,
                Defense = 12,
                AttackCd = 2f,
                AttackDistance = 2f,
                ViewableRange = 10f,
                PatrolMinDeviation = 1f,
                ActiveRange = 8f,
                MoveSpeed = 20f,
            });
            ShowMonster(typeof(AircraftMonster), new MonsterData(GameEntry.Entity.GenerateSerialId(), 3)
            {
                Name = "飞艇",
                HeadName = "Aircraft",
                Incubator = "Aircraft",
                HP = 60,
                MaxHP = 60,
                AttackPower = 20,
                Defense = 5,
                AttackCd = 3f,
                AttackDistance = 80f,
                ViewableRange = 400f,
                MoveSpeed = 300f,
            });
            ShowStageProperty(1, StagePropertyType.IgnoreDefense);
            ShowStageProperty(2, StagePropertyType.SlowDown);
            int freeManId = GameEntry.Entity.GenerateSerialId();
            GameEntry.Entity.ShowEntity(freeManId, typeof(FreeMan), "FreeMan", new EntityData(freeManId, 5)
            {
                Position = BornPointUtility.GetPositionFromBornPoints(),
            });
            UiToolTipUtility.CurrentLevelEnemyCount = 2;
            GameEntry.Platform.SetReLifeState(true);
            GameEntry.UI.OpenUIForm(UIFormId.BattleForm, this);
        }

        private static void ShowStageProperty(int effectId, StagePropertyType stagePropertyType)
        {
            int stagePropertyId = GameEntry.Entity.GenerateSerialId();
            GameEntry.Entity.ShowEntity(stagePropertyId, typeof(StageProperty), "StageProperty", new StagePropertyData(stagePropertyId, 4)
            {
                MoveSpeed = 0.05f,
                EffectId = effectId,
                StagePropertyType = stagePropertyType,
            });
        }

        private static void ShowMonster(Type monsterType, MonsterData monsterData)
        {
            GameEntry.Entity.ShowEntity(monsterData.Id, monsterType, monsterType.Name, monsterData);
        }
    }
}
