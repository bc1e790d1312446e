// Replacement for UnityGameFramework's data node, data table and setting components and the
// VarInt and VarString variables. Settings are saved to a file (Settings.dat) under the
// persistent data path and read back on the next start.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using GameFramework.DataTable;
using UnityEngine;

namespace UnityGameFramework.Runtime
{
    public sealed class VarInt
    {
        public int Value;

        public static implicit operator VarInt(int value) => new VarInt { Value = value };
        public static implicit operator int(VarInt value) => value.Value;
    }

    public sealed class VarString
    {
        public string Value;

        public static implicit operator VarString(string value) => new VarString { Value = value };
        public static implicit operator string(VarString value) => value.Value;
    }

    public sealed class DataNodeComponent : MonoBehaviour
    {
        private readonly Dictionary<string, object> m_Nodes = new Dictionary<string, object>();

        public T GetData<T>(string path) where T : class => m_Nodes.TryGetValue(path, out object data) ? data as T : null;

        public void SetData<T>(string path, T data) where T : class
        {
            m_Nodes[path] = data;
        }
    }

    public sealed class DataTableComponent : MonoBehaviour
    {
        private readonly Dictionary<Type, object> m_DataTables = new Dictionary<Type, object>();

        /// <summary>
        /// Makes a table from text: one row a line; empty lines and lines starting with '#' are
        /// skipped.
        /// </summary>
        public void CreateDataTable<T>(string content) where T : class, IDataRow, new()
        {
            var dataTable = new DataTable<T>();
            foreach (string line in content.Split('\n').Select(l => l.TrimEnd('\r')).Where(l => l.Trim().Length > 0 && !l.StartsWith("#")))
            {
                var row = new T();
                if (!row.ParseDataRow(line, null))
                {
                    throw new FormatException("Can not parse data row '" + line + "'.");
                }

                dataTable.Rows[row.Id] = row;
            }

            m_DataTables[typeof(T)] = dataTable;
        }

        public IDataTable<T> GetDataTable<T>() where T : IDataRow
        {
            return m_DataTables.TryGetValue(typeof(T), out object dataTable) ? (IDataTable<T>)dataTable : null;
        }

        private sealed class DataTable<T> : IDataTable<T> where T : IDataRow
        {
            public readonly Dictionary<int, T> Rows = new Dictionary<int, T>();

            public T GetDataRow(int id) => Rows.TryGetValue(id, out T row) ? row : default;
        }
    }

    public sealed class SettingComponent : MonoBehaviour
    {
        private readonly Dictionary<string, string> m_Settings = new Dictionary<string, string>();

        private static string FilePath => Path.Combine(Application.persistentDataPath, "Settings.dat");

        private void Awake()
        {
            if (File.Exists(FilePath))
            {
                foreach (string[] pair in File.ReadAllLines(FilePath).Select(l => l.Split('\t')).Where(p => p.Length == 2))
                {
                    m_Settings[pair[0]] = pair[1];
                }
            }
        }

        public bool GetBool(string settingName, bool defaultValue)
        {
            return m_Settings.TryGetValue(settingName, out string value) ? bool.Parse(value) : defaultValue;
        }

        public void SetBool(string settingName, bool value)
        {
            m_Settings[settingName] = value.ToString();
        }

        public void Save()
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllLines(FilePath, m_Settings.Select(p => p.Key + "\t" + p.Value));
        }
    }
}
