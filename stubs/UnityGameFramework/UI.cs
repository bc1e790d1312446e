// Replacement for UnityGameFramework's UI: a form is a prefab instance whose logic component is
// part of the view; opening one loads it (or reuses a closed one), initializes it once, opens it
// and fires OpenUIFormSuccess; closing deactivates it; open forms are updated each frame.
using System;
using System.Collections.Generic;
using System.Linq;
using GameFramework;
using GameFramework.Event;
using UnityEngine;

namespace UnityGameFramework.Runtime
{
    public abstract class UIFormLogic : MonoBehaviour
    {
        public UIForm UIForm { get; internal set; }

        protected internal virtual void OnInit(object userData)
        {
        }

        protected internal virtual void OnOpen(object userData)
        {
        }

        protected internal virtual void OnClose(object userData)
        {
        }

        protected internal virtual void OnUpdate(float elapseSeconds, float realElapseSeconds)
        {
        }
    }

    public sealed class UIForm : MonoBehaviour
    {
        public int SerialId { get; internal set; }
        public string UIFormAssetName { get; internal set; }
        public UIFormLogic Logic { get; internal set; }
    }

    public sealed class OpenUIFormSuccessEventArgs : GameEventArgs
    {
        public static readonly int EventId = typeof(OpenUIFormSuccessEventArgs).GetHashCode();

        public override int Id => EventId;
        public UIForm UIForm { get; internal set; }
        public object UserData { get; internal set; }

        public override void Clear()
        {
            UIForm = null;
            UserData = null;
        }
    }

    public sealed class UIComponent : MonoBehaviour
    {
        private readonly List<UIForm> m_Open = new List<UIForm>();
        private readonly List<UIForm> m_Closed = new List<UIForm>();
        private int m_SerialId;

        public int OpenUIForm(string uiFormAssetName, object userData)
        {
            UIForm uiForm = m_Closed.FirstOrDefault(f => f.UIFormAssetName == uiFormAssetName);
            bool isNew = uiForm == null;
            if (isNew)
            {
                // Loads the prefab within this call, unlike the real component, which loads the
                // form asynchronously; here OnInit and OnOpen have run before OpenUIForm returns.
                GameObject instance = Prefabs.Instantiate(uiFormAssetName);
                uiForm = instance.AddComponent<UIForm>();
                uiForm.UIFormAssetName = uiFormAssetName;
                uiForm.Logic = instance.GetComponent<UIFormLogic>();
                uiForm.Logic.UIForm = uiForm;
            }

            m_Closed.Remove(uiForm);
            uiForm.SerialId = ++m_SerialId;
            m_Open.Add(uiForm);
            uiForm.gameObject.SetActive(true);
            Engine.Trace("form open " + uiFormAssetName);
            if (isNew)
            {
                uiForm.Logic.OnInit(userData);
            }

            uiForm.Logic.OnOpen(userData);
            var ne = ReferencePool.Acquire<OpenUIFormSuccessEventArgs>();
            ne.UIForm = uiForm;
            ne.UserData = userData;
            // The success event goes through Fire, so handlers only see it at the event
            // component's next Update, after the form has already opened.
            GetComponent<EventComponent>().Fire(this, ne);
            return uiForm.SerialId;
        }

        public void CloseUIForm(UIForm uiForm)
        {
            if (!m_Open.Remove(uiForm))
            {
                throw new InvalidOperationException("UI form '" + uiForm.UIFormAssetName + "' is not open.");
            }

            Engine.Trace("form close " + uiForm.UIFormAssetName);
            uiForm.Logic.OnClose(null);
            uiForm.gameObject.SetActive(false);
            m_Closed.Add(uiForm);
        }

        public UIForm[] GetAllLoadedUIForms() => m_Open.ToArray();

        private void Update()
        {
            foreach (UIForm uiForm in m_Open.ToArray())
            {
                uiForm.Logic.OnUpdate(Time.deltaTime, Engine.FrameTime);
            }
        }
    }
}
