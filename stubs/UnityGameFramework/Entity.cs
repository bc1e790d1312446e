// Replacement for UnityGameFramework's entities: an entity is a prefab instance with a logic
// component of the type asked for; the entity component shows, hides, pools and updates them.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace UnityGameFramework.Runtime
{
    public abstract class EntityLogic : MonoBehaviour
    {
        public Entity Entity { get; internal set; }
        public int Id => Entity.Id;
        public Transform CachedTransform => transform;

        protected internal virtual void OnInit(object userData)
        {
        }

        protected internal virtual void OnShow(object userData)
        {
        }

        protected internal virtual void OnHide(object userData)
        {
        }

        protected internal virtual void OnUpdate(float elapseSeconds, float realElapseSeconds)
        {
        }
    }

    /// <summary>
    /// The entity itself, on the instance's root, holding its id, asset and logic.
    /// </summary>
    public sealed class Entity : MonoBehaviour
    {
        public int Id { get; internal set; }
        public string EntityAssetName { get; internal set; }
        public EntityLogic Logic { get; internal set; }
    }

    public sealed class EntityComponent : MonoBehaviour
    {
        private readonly Dictionary<int, Entity> m_Entities = new Dictionary<int, Entity>();
        private readonly List<Entity> m_Hidden = new List<Entity>();
        private int m_SerialId;

        public int GenerateSerialId() => ++m_SerialId;

        /// <summary>
        /// Shows an entity: a hidden one of the same asset and logic is reused, else the prefab is
        /// loaded and the logic initialized once.
        /// </summary>
        public void ShowEntity(int entityId, Type entityLogicType, string entityAssetName, object userData)
        {
            if (m_Entities.ContainsKey(entityId))
            {
                throw new InvalidOperationException("Entity id '" + entityId + "' is already shown.");
            }

            Entity entity = m_Hidden.FirstOrDefault(e => e.EntityAssetName == entityAssetName && e.Logic.GetType() == entityLogicType);
            bool isNew = entity == null;
            if (isNew)
            {
                // Loads and instantiates the prefab within this call, so OnInit and OnShow have
                // already run when ShowEntity returns; the real component loads the asset
                // asynchronously and shows the entity only after the load.
                GameObject instance = Prefabs.Instantiate(entityAssetName);
                entity = instance.AddComponent<Entity>();
                entity.EntityAssetName = entityAssetName;
                entity.Logic = (EntityLogic)instance.AddComponent(entityLogicType);
                entity.Logic.Entity = entity;
            }

            m_Hidden.Remove(entity);
            entity.Id = entityId;
            m_Entities.Add(entityId, entity);
            entity.gameObject.SetActive(true);
            // Writes a trace line to the engine log, which the real component does not do; tests
            // count these lines, such as those starting with entity show Bullet#.
            Engine.Trace("entity show " + entityAssetName + "#" + entityId);
            if (isNew)
            {
                entity.Logic.OnInit(userData);
            }

            entity.Logic.OnShow(userData);
        }

        public void HideEntity(int entityId)
        {
            if (!m_Entities.Remove(entityId, out Entity entity))
            {
                throw new InvalidOperationException("Entity id '" + entityId + "' is not shown.");
            }

            Engine.Trace("entity hide " + entity.EntityAssetName + "#" + entityId);
            entity.Logic.OnHide(null);
            entity.gameObject.SetActive(false);
            m_Hidden.Add(entity);
        }

        public bool HasEntity(int entityId) => m_Entities.ContainsKey(entityId);

        public Entity GetEntity(int entityId) => m_Entities.TryGetValue(entityId, out Entity entity) ? entity : null;

        public Entity[] GetAllLoadedEntities() => m_Entities.Values.ToArray();

        private void Update()
        {
            foreach (Entity entity in m_Entities.Values.ToArray())
            {
                if (HasEntity(entity.Id))
                {
                    entity.Logic.OnUpdate(Time.deltaTime, Engine.FrameTime);
                }
            }
        }
    }
}
