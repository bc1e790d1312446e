/*
 * Starts the game. Awake adds the components and exposes each through a static property, then
 * loads config into the data node. It then builds the effect and skill tables from text files next
 * to the program, and finally enters the menu procedure. The order inside Awake matters:
 * LoadConfig writes to DataNode, and the menu is entered only after every component, config value
 * and table exists.
 */
using System;
using System.IO;
using PublicComponentCenter;
using UnityEngine;
using UnityGameFramework.Runtime;

namespace ThreeKingdomsZhaoyun
{
    /// <summary>
    /// 游戏入口：引擎在启动场景上启动它，它创建各组件，读取配置和数据表，进入菜单流程
    /// </summary>
    public class GameEntry : MonoBehaviour
    {
        /// <summary>
        /// These statics are assigned only in Awake and are null before it. A second GameEntry
        /// would replace them.
        /// </summary>
        public static EventComponent Event { get; private set; }

        public static UIComponent UI { get; private set; }

        public static EntityComponent Entity { get; private set; }

        public static DataNodeComponent DataNode { get; private set; }

        public static DataTableComponent DataTable { get; private set; }

        public static SettingComponent Setting { get; private set; }

        public static SoundComponent Sound { get; private set; }

        public static FsmComponent Fsm { get; private set; }

        public static AdComponent Ad { get; private set; }

        public static PlatformComponent Platform { get; private set; }

        private void Awake()
        {
            Views.Register();
            Event = gameObject.AddComponent<EventComponent>();
            UI = gameObject.AddComponent<UIComponent>();
            Entity = gameObject.AddComponent<EntityComponent>();
            DataNode = gameObject.AddComponent<DataNodeComponent>();
            DataTable = gameObject.AddComponent<DataTableComponent>();
            // 设置组件启动时读回上次保存的设置
            Setting = gameObject.AddComponent<SettingComponent>();
            Sound = gameObject.AddComponent<SoundComponent>();
            Fsm = gameObject.AddComponent<FsmComponent>();
            Ad = gameObject.AddComponent<AdComponent>();
            Platform = gameObject.AddComponent<PlatformComponent>();
            gameObject.AddComponent<NativeMsgReceiver>();
            // Needs DataNode assigned above. Values read later, such as Setting.AppPlatform in
            // PlatformComponent, exist only after this call.
            LoadConfig();
            // Reads whole files from the program's base directory. A missing file throws and stops
            // the rest of Awake.
            DataTable.CreateDataTable<DREffect>(File.ReadAllText(GetDataPath("Effect.txt")));
            DataTable.CreateDataTable<DRBossSkill>(File.ReadAllText(GetDataPath("BossSkill.txt")));
            // Entered last, once every component, config value and table is in place.
            new ProcedureMenu().OnEnter();
        }

        /// <summary>
        /// 读取配置到数据结点，每行：名字、类型（int 或 string）、值
        /// </summary>
        private static void LoadConfig()
        {
            foreach (string line in File.ReadAllLines(GetDataPath("Config.txt")))
            {
                string[] columns = line.Split('\t');
                // Skips comment lines and lines with fewer than three tab-separated columns; any
                // extra columns are ignored.
                if (line.StartsWith("#") || columns.Length < 3)
                {
                    continue;
                }

                // Any type other than "int" is stored as a string. For example,
                // "Setting.AppPlatform\tint\t2" stores 2 as VarInt, while "Name\tstring\tx" stores
                // "x".
                if (columns[1] == "int")
                {
                    // int.Parse throws on a non-numeric value, which ends LoadConfig and Awake.
                    DataNode.SetData<VarInt>(columns[0], int.Parse(columns[2]));
                }
                else
                {
                    DataNode.SetData<VarString>(columns[0], columns[2]);
                }
            }
        }

        private static string GetDataPath(string fileName)
        {
            // Data files are looked up in the running program's directory, not in Unity's
            // streaming or persistent paths.
            return Path.Combine(AppContext.BaseDirectory, fileName);
        }
    }
}
