// Stand-in for UnityGameFramework.Runtime.UIComponent: UI groups, opening, closing and reusing forms.
using System.Collections.Generic;
using GameFramework.Resource;
using UnityEngine;

namespace UnityGameFramework.Runtime
{
    public sealed class UIComponent : GameFrameworkComponent
    {
        private sealed class UIGroup
        {
            public string Name;
            public int Depth;
            public readonly List<UIForm> Forms = new List<UIForm>(); // topmost first
        }

        private readonly List<UIGroup> m_Groups = new List<UIGroup>();
        private readonly Dictionary<string, GameObject> m_Templates = new Dictionary<string, GameObject>();
        private readonly List<UIForm> m_Free = new List<UIForm>();
        private readonly HashSet<int> m_Loading = new HashSet<int>();
        private readonly HashSet<int> m_ReleaseOnLoad = new HashSet<int>();
        private int m_Serial;

        public void AddUIGroup(string uiGroupName, int depth)
        {
            // Duplicate names are added here and GetGroup only ever finds the first; the framework
            // refuses a group name that already exists.
            m_Groups.Add(new UIGroup { Name = uiGroupName, Depth = depth });
        }

        /// <summary>
        /// Opens a form: a closed instance of the asset is reused, else the asset is loaded (once)
        /// and instantiated. Fires OpenUIFormSuccessEventArgs (or the failure) with userData.
        /// </summary>
        public int OpenUIForm(string uiFormAssetName, string uiGroupName, object userData)
        {
            int serialId = ++m_Serial;
            UIGroup group = GetGroup(uiGroupName);
            if (group == null)
            {
                // A missing group becomes a failure event here, where the framework throws an
                // exception.
                Fail(uiFormAssetName, string.Format("UI group '{0}' is not exist.", uiGroupName), userData);
                return serialId;
            }
            UIForm free = m_Free.Find(form => form.UIFormAssetName == uiFormAssetName);
            if (free != null)
            {
                m_Free.Remove(free);
                Open(free, serialId, group, false, userData);
                return serialId;
            }
            if (m_Templates.ContainsKey(uiFormAssetName))
            {
                Instantiate(m_Templates[uiFormAssetName], uiFormAssetName, serialId, group, userData);
                return serialId;
            }
            m_Loading.Add(serialId);
            GameEntry.GetComponent<ResourceComponent>().LoadAsset(uiFormAssetName, new LoadAssetCallbacks(
                (assetName, asset, duration, data) =>
                {
                    m_Loading.Remove(serialId);
                    m_Templates[uiFormAssetName] = (GameObject)asset;
                    if (!m_ReleaseOnLoad.Remove(serialId))
                    {
                        Instantiate((GameObject)asset, uiFormAssetName, serialId, group, userData);
                    }
                },
                (assetName, status, errorMessage, data) =>
                {
                    m_Loading.Remove(serialId);
                    m_ReleaseOnLoad.Remove(serialId);
                    Fail(uiFormAssetName, errorMessage, userData);
                }));
            return serialId;
        }

        public bool HasUIForm(int serialId)
        {
            return GetUIForm(serialId) != null;
        }

        public bool HasUIForm(string uiFormAssetName)
        {
            return GetUIForm(uiFormAssetName) != null;
        }

        public UIForm GetUIForm(int serialId)
        {
            foreach (UIForm form in GetAllLoadedUIForms())
            {
                if (form.SerialId == serialId)
                {
                    return form;
                }
            }
            return null;
        }

        public UIForm GetUIForm(string uiFormAssetName)
        {
            UIForm[] forms = GetUIForms(uiFormAssetName);
            return forms.Length > 0 ? forms[0] : null;
        }

        public UIForm[] GetUIForms(string uiFormAssetName)
        {
            return System.Array.FindAll(GetAllLoadedUIForms(), form => form.UIFormAssetName == uiFormAssetName);
        }

        /// <summary>Open forms, topmost first: higher group depth first, then later-opened first.</summary>
        public UIForm[] GetAllLoadedUIForms()
        {
            List<UIGroup> groups = new List<UIGroup>(m_Groups);
            groups.Sort((a, b) => b.Depth.CompareTo(a.Depth));
            List<UIForm> forms = new List<UIForm>();
            foreach (UIGroup group in groups)
            {
                forms.AddRange(group.Forms);
            }
            return forms.ToArray();
        }

        public void CloseUIForm(UIForm uiForm)
        {
            CloseUIForm(uiForm.SerialId);
        }

        /// <summary>OnClose, then the instance waits closed for the next open of its asset.</summary>
        public void CloseUIForm(int serialId)
        {
            if (m_Loading.Contains(serialId))
            {
                m_ReleaseOnLoad.Add(serialId);
                return;
            }
            UIForm form = GetUIForm(serialId);
            if (form == null)
            {
                // Only a warning here; the framework throws when the serial id is neither open nor
                // loading.
                Log.Warning("Can not find UI form '{0}'.", serialId);
                return;
            }
            UIGroup group = GetGroup(form.UIGroupName);
            group.Forms.Remove(form);
            form.Logic.OnClose(null);
            Refresh(group);
            // Closed instances are kept here for reuse without limit, where the framework's pool
            // releases them after their expire time; no close-complete event is fired either.
            m_Free.Add(form);
        }

        // Every open form, hidden ones too, each frame.
        internal void Tick(float elapseSeconds, float realElapseSeconds)
        {
            foreach (UIForm form in GetAllLoadedUIForms())
            {
                form.Logic.OnUpdate(elapseSeconds, realElapseSeconds);
            }
        }

        private void Instantiate(GameObject template, string uiFormAssetName, int serialId, UIGroup group, object userData)
        {
            GameObject instance = (GameObject)Object.Instantiate(template, transform);
            UIFormLogic logic = instance.GetComponent<UIFormLogic>();
            if (logic == null)
            {
                Object.Destroy(instance);
                Fail(uiFormAssetName, "UI form logic is invalid.", userData);
                return;
            }
            UIForm form = instance.AddComponent<UIForm>();
            form.UIFormAssetName = uiFormAssetName;
            form.Logic = logic;
            logic.UIForm = form;
            Open(form, serialId, group, true, userData);
        }

        private void Open(UIForm form, int serialId, UIGroup group, bool isNewInstance, object userData)
        {
            form.SerialId = serialId;
            form.UIGroupName = group.Name;
            if (isNewInstance)
            {
                form.Logic.OnInit(userData);
            }
            group.Forms.Insert(0, form);
            form.Logic.OnOpen(userData);
            Refresh(group);
            GameEntry.GetComponent<EventComponent>().Fire(this, new OpenUIFormSuccessEventArgs(form, userData));
        }

        /// <summary>
        /// Only depth changes are reported here; the framework's group refresh also pauses, covers,
        /// reveals, resumes and refocuses forms.
        /// </summary>
        private void Refresh(UIGroup group)
        {
            int depth = group.Forms.Count;
            foreach (UIForm form in group.Forms.ToArray())
            {
                form.Logic.OnDepthChanged(group.Depth, depth--);
            }
        }

        private void Fail(string uiFormAssetName, string errorMessage, object userData)
        {
            GameEntry.GetComponent<EventComponent>().Fire(this, new OpenUIFormFailureEventArgs(uiFormAssetName, errorMessage, userData));
        }

        private UIGroup GetGroup(string uiGroupName)
        {
            return m_Groups.Find(group => group.Name == uiGroupName);
        }
    }
}
