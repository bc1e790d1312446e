/*
 * Turns battle-screen taps into game events. Attack and jump fire on every tap. Each skill button
 * fires only while its SkillCd is not cooling, and it starts that cooldown first. Both cooldowns
 * are reset each time the form opens and are advanced only by this form's update.
 */
using GameFramework;
using UnityEngine;

namespace ThreeKingdomsZhaoyun
{
    /// <summary>
    /// 战斗界面：攻击、跳跃和两个技能按钮，摇杆 Joystick 和跳跃按钮 JumpBtn 在界面上
    /// </summary>
    public class BattleForm : UGuiForm
    {
        [SerializeField]
        private SkillCd _skill1Cd;
        [SerializeField]
        private SkillCd _skill2Cd;

        protected override void OnOpen(object userData)
        {
            base.OnOpen(userData);
            _skill1Cd.Reset();
            _skill2Cd.Reset();
        }

        protected override void OnUpdate(float elapseSeconds, float realElapseSeconds)
        {
            base.OnUpdate(elapseSeconds, realElapseSeconds);
            // The cooldowns move forward only through this update, never on their own.
            _skill1Cd.OnUpdate();
            _skill2Cd.OnUpdate();
        }

        public void OnAttackBtnClick()
        {
            GameEntry.Event.Fire(this, ReferencePool.Acquire<PlayerAttack1EventArgs>());
        }

        public void OnJumpBtnClick()
        {
            GameEntry.Event.Fire(this, ReferencePool.Acquire<PlayerJumpEventArgs>());
        }

        /// <summary>
        /// 技能冷却中点击无效
        /// </summary>
        public void OnSkill1BtnClick()
        {
            if (!_skill1Cd.IsSkillCool)
            {
                // Starts this skill's cooldown, then fires the skill event. A tap while
                // IsSkillCool is true does neither.
                _skill1Cd.OnBtnClick();
                GameEntry.Event.Fire(this, ReferencePool.Acquire<PlayerSkill1EventArgs>());
            }
        }

        public void OnSkill2BtnClick()
        {
            if (!_skill2Cd.IsSkillCool)
            {
                _skill2Cd.OnBtnClick();
                GameEntry.Event.Fire(this, ReferencePool.Acquire<PlayerSkill2EventArgs>());
            }
        }
    }
}
