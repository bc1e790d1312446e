/*
 * Drives a skill button's cooldown display. OnBtnClick starts the countdown unless one is already
 * running. OnUpdate, which the owner must call each frame, counts down, updates the radial fill
 * and the number, and on reaching zero plays the ready animation and hides the text. Reset clears
 * the display without playing that animation.
 */
using UnityEngine;
using UnityEngine.UI;

namespace ThreeKingdomsZhaoyun
{
    //用来控制技能Cd的
    public class SkillCd : MonoBehaviour
    {
        [SerializeField]
        private Image _skillCdImage;//动态的技能Cd图片
        [SerializeField]
        private Text _skillCdText;//文本输入
        [SerializeField]
        private Animator _skillCdCompleteImage;//Cd完成后蒙版的动画
        [SerializeField]
        private float _skillCdTime = 8;

        public float SkillCdTimer
        {
            get;
            private set;
        }

        // 是否正在Cd
        public bool IsSkillCool
        {
            get;
            private set;
        }

        private void Awake()
        {
            // Awake replaces any inspector references with components found on this object and its
            // children; a child named "Effect" with an Animator must exist.
            _skillCdImage = GetComponent<Image>();
            _skillCdText = transform.GetComponentInChildren<Text>();
            _skillCdCompleteImage = transform.Find("Effect").GetComponent<Animator>();
        }


        /// <summary>
        /// This is not Unity's Update, so the countdown advances only when the owner calls it.
        /// </summary>
        public void OnUpdate()
        {
            if (IsSkillCool)
            {
                SkillCdTimer -= Time.deltaTime;//时间减减
                // Example: an 8-second cooldown with 2 seconds elapsed gives a fill of 6/8 = 0.75.
                _skillCdImage.fillAmount = SkillCdTimer / _skillCdTime;//动态的技能Cd图片
                _skillCdText.text = SkillCdTimer.ToString("0.0");

                if (SkillCdTimer <= 0)
                {
                    _skillCdCompleteImage.Play("SkillBtnEffect");//外层图片的动画
                    _skillCdImage.raycastTarget = false;
                    _skillCdText.enabled = false;//文本取消掉，
                    // Clearing the flag ends the countdown and lets the next click start a new
                    // one.
                    IsSkillCool = false;
                }
            }

        }

        //检测按钮是否被点击
        public void OnBtnClick()
        {
            if (IsSkillCool)
            {
                return;//不能点击多次
            }
            // Each click restarts from the full cooldown length, with the fill at 1.
            SkillCdTimer = _skillCdTime;//开始倒计时
            // While cooling, the image receives raycasts.
            _skillCdImage.raycastTarget = true;//可以被射线检测到
            _skillCdImage.fillAmount = 1;//进度条满值
            IsSkillCool = true;//进入Cd
            _skillCdText.enabled = true;//文本框出现
            _skillCdText.text = _skillCdTime.ToString("0.0");
        }

        public void Reset()
        {
            _skillCdImage.fillAmount = 0;
            _skillCdImage.raycastTarget = false;
            _skillCdText.enabled = false;
            IsSkillCool = false;
        }
    }
}
