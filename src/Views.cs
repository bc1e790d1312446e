using System;
using UnityEngine;
using UnityEngine.UI;

namespace ThreeKingdomsZhaoyun
{
    /// <summary>
    /// 预制体：按资源名登记界面和实体的物体树、组件和序列化引用；美术资源都是空白占位图
    /// </summary>
    public static class Views
    {
        public static void Register()
        {
            Prefabs.Register("MenuForm", MenuFormView);
            Prefabs.Register("TipsForm", TipsFormView);
            Prefabs.Register("TipsSmallForm", TipsSmallFormView);
            Prefabs.Register("LevelForm", () => Node("LevelForm", null, typeof(LevelForm)));
            Prefabs.Register("BattleForm", BattleFormView);
            Prefabs.Register("Player", PlayerView);
            Prefabs.Register("GroundMonster", () => MonsterView("GroundMonster"));
            Prefabs.Register("AircraftMonster", AircraftView);
            Prefabs.Register("StageProperty", StagePropertyView);
            Prefabs.Register("FreeMan", FreeManView);
            Prefabs.Register("Bullet", BulletView);
            foreach (string effect in new[] { "HitEffect", "ThunderSkill", "FrostSkill" })
            {
                Prefabs.Register(effect, () => Node(effect, null, typeof(ParticleSystem)));
            }
        }

        private static GameObject Node(string name, GameObject parent, params Type[] components)
        {
            GameObject node = new GameObject(name);
            if (parent != null)
            {
                node.transform.SetParent(parent.transform, false);
            }

            foreach (Type component in components)
            {
                node.AddComponent(component);
            }

            return node;
        }

        private static T Add<T>(string name, GameObject parent) where T : Component
        {
            return Node(name, parent).AddComponent<T>();
        }

        private static Sprite[] Sprites(params string[] names)
        {
            return Array.ConvertAll(names, name => new Sprite(name));
        }

        private static GameObject MenuFormView()
        {
            GameObject root = Node("MenuForm", null);
            MenuForm form = root.AddComponent<MenuForm>();
            form.Sprites = Sprites("music_on", "music_off");
            form.MusicImage = Add<Image>("MusicBtn", root);
            form.ExitGameBtn = Node("ExitGameBtn", root);
            Image title = Add<Image>("Title", root);
            title.sprite = new Sprite("title");
            Prefabs.Set(form, "_titleImage", title);
            Prefabs.Set(form, "_titleSprites", Sprites("title_0", "title_1"));
            GameObject gifts = Node("Gifts", root);
            gifts.SetActive(false);
            Prefabs.Set(form, "GiftsGo", gifts);
            Prefabs.Set(form, "giftContentImage", Add<Image>("GiftContent", gifts));
            Prefabs.Set(form, "giftSprites", Sprites("gift_1", "gift_2", "gift_3"));
            Prefabs.Set(form, "giftText", Add<Text>("GiftText", gifts));
            GameObject startGifts = Node("StartGiftsBtn", root);
            startGifts.SetActive(false);
            Prefabs.Set(form, "startGiftsGo", startGifts);
            return root;
        }

        private static GameObject TipsFormView()
        {
            GameObject root = Node("TipsForm", null);
            TipsForm form = root.AddComponent<TipsForm>();
            Prefabs.Set(form, "_tipsText", Add<Text>("Tips", root));
            Prefabs.Set(form, "_sureButtonText", Add<Text>("Text", Node("SureBtn", root)));
            Prefabs.Set(form, "_cancelButtonText", Add<Text>("Text", Node("CancelBtn", root)));
            return root;
        }

        private static GameObject TipsSmallFormView()
        {
            GameObject root = Node("TipsSmallForm", null);
            TipsSmallForm form = root.AddComponent<TipsSmallForm>();
            Prefabs.Set(form, "_tipsText", Add<Text>("Tips", root));
            Prefabs.Set(form, "_sureButtonText", Add<Text>("Text", Node("SureBtn", root)));
            Node("CancelBtn", root);
            return root;
        }

        private static GameObject BattleFormView()
        {
            GameObject root = Node("BattleForm", null);
            BattleForm form = root.AddComponent<BattleForm>();
            Add<ETCJoystick>("Joystick", root);
            Add<ETCButton>("JumpBtn", root);
            Node("AttackBtn", root);
            Prefabs.Set(form, "_skill1Cd", SkillButtonView("Skill1Btn", root));
            Prefabs.Set(form, "_skill2Cd", SkillButtonView("Skill2Btn", root));
            return root;
        }

        /// <summary>
        /// 技能按钮上的冷却蒙版：自身的图片、文字子物体和带动画的 Effect 子物体
        /// </summary>
        private static SkillCd SkillButtonView(string name, GameObject parent)
        {
            GameObject mask = Node("SkillCd", Node(name, parent), typeof(Image));
            Add<Text>("Text", mask);
            Add<Animator>("Effect", mask);
            return mask.AddComponent<SkillCd>();
        }

        private static GameObject PlayerView()
        {
            GameObject root = Node("Player", null, typeof(CharacterController));
            root.tag = "Player";
            Node("Model", root, typeof(Animator), typeof(Renderer));
            Node("Shadow", root, typeof(ProjectorShadowDummy));
            return root;
        }

        private static GameObject MonsterView(string name)
        {
            GameObject root = Node(name, null, typeof(CapsuleCollider), typeof(Rigidbody));
            Node("Model", root, typeof(Animator), typeof(Renderer));
            Node("MonsterMap", root);
            return root;
        }

        /// <summary>
        /// 飞行器不受重力，机头两侧各一个武器点，靠近瞄准线
        /// </summary>
        private static GameObject AircraftView()
        {
            GameObject root = MonsterView("AircraftMonster");
            root.GetComponent<Rigidbody>().isKinematic = true;
            Node("WeaponPointLeft", root, typeof(WeaponPoint)).transform.localPosition = new Vector3(-0.3f, 0f, 1f);
            Node("WeaponPointRight", root, typeof(WeaponPoint)).transform.localPosition = new Vector3(0.3f, 0f, 1f);
            return root;
        }

        /// <summary>
        /// 子弹带一个小的触发碰撞体
        /// </summary>
        private static GameObject BulletView()
        {
            GameObject root = Node("Bullet", null, typeof(ParticleSystem));
            BoxCollider trigger = root.AddComponent<BoxCollider>();
            trigger.isTrigger = true;
            trigger.size = Vector3.one * 0.2f;
            return root;
        }

        private static GameObject StagePropertyView()
        {
            GameObject root = Node("StageProperty", null, typeof(Renderer));
            BoxCollider trigger = root.AddComponent<BoxCollider>();
            trigger.isTrigger = true;
            trigger.center = new Vector3(0f, 1f, 0f);
            trigger.size = new Vector3(1f, 2f, 1f);
            Node("Map", root);
            return root;
        }

        private static GameObject FreeManView()
        {
            GameObject root = Node("FreeMan", null, typeof(CapsuleCollider), typeof(Renderer));
            root.layer = Constant.Layer.FreeManLayer;
            return root;
        }
    }
}
