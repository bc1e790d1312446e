using System;
using GameFramework;
using GameFramework.Event;
using UnityGameFramework.Runtime;

namespace ThreeKingdomsZhaoyun
{
    /// <summary>
    /// 菜单流程：打开菜单界面，选择模式后开始一局
    /// </summary>
    public class ProcedureMenu
    {
        public GameMode CurrentGameMode { get; private set; }

        /// <summary>
        /// 本局已经结束；没有复活机会的死亡会连续发送两次游戏结束事件，只提示一次
        /// </summary>
        private bool isGameOver;

        private BattleForm battleForm;

        public void OnEnter()
        {
            GameEntry.Event.Subscribe(GameOverEventArgs.EventId, OnGameOver);
            GameEntry.Event.Subscribe(OpenUIFormSuccessEventArgs.EventId, OnOpenUiFormSuccess);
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
            isGameOver = false;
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

        private void OnGameOver(object sender, GameEventArgs e)
        {
            if (isGameOver)
            {
                return;
            }

            isGameOver = true;
            GameEntry.UI.OpenUIForm(UIFormId.TipsForm, this);
        }

        /// <summary>
        /// 只处理以本流程打开的界面：记下战斗界面，给结束提示界面填上再来一局和返回菜单
        /// </summary>
        private void OnOpenUiFormSuccess(object sender, GameEventArgs e)
        {
            OpenUIFormSuccessEventArgs ne = (OpenUIFormSuccessEventArgs)e;
            if (ne.UserData != this)
            {
                return;
            }

            if (ne.UIForm.Logic is BattleForm)
            {
                battleForm = (BattleForm)ne.UIForm.Logic;
            }
            else if (ne.UIForm.Logic is TipsForm)
            {
                ((TipsForm)ne.UIForm.Logic).Refresh("游戏结束！", "再来一局", RestartGame, "返回菜单", ReturnToMenu);
            }
        }

        /// <summary>
        /// 立即发送事件，新一局的玩家（可能是对象池里的同一个）不会收到
        /// </summary>
        private void RestartGame()
        {
            GameEntry.Event.FireNow(this, ReferencePool.Acquire<RestartGameEventArgs>());
            LeaveGame();
            StartGame();
        }

        private void ReturnToMenu()
        {
            GameEntry.Event.FireNow(this, ReferencePool.Acquire<ReturnToMenuEventArgs>());
            LeaveGame();
            GameEntry.UI.OpenUIForm(UIFormId.MenuForm, this);
        }

        /// <summary>
        /// 隐藏本局还显示着的实体（道具、自由人、特效、子弹），关闭战斗界面
        /// </summary>
        private void LeaveGame()
        {
            foreach (UnityGameFramework.Runtime.Entity entity in GameEntry.Entity.GetAllLoadedEntities())
            {
                GameEntry.Entity.HideEntity(entity.Id);
            }

            battleForm.Close(true);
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
