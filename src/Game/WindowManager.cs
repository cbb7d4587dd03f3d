/*
 * Tracks forms opened through the framework's UI component and presents them as a page stack,
 * message boxes, tips, a loading screen and a background page. Each open request carries a
 * WindowData whose behavior model tells OnOpenSuccess how to record the result: a pushed page, a
 * message box serial id, the loading serial id or a finished preload. _uiFormLogicDict maps asset
 * names to contexts, and it is what lets Push and ShowMessageBox reuse a form that is already open
 * instead of opening another. Pages are hidden rather than closed, by CloseUI draining
 * _waitToCloseStack, so earlier pages stay loaded for Pop.
 */
using UnityEngine;
using UnityGameFramework.Runtime;
using GameFramework.Event;
using System.Collections.Generic;
using System;

namespace Game
{
    public class WindowManager
    {
        /// <summary>
        /// Pages in display order with the current page on top; Pop never takes it below one entry.
        /// </summary>
        protected Stack<UIContext> _contextStack;
        /// <summary>
        /// Contexts from Push whose forms are still opening. Each UIModel success or failure pops
        /// the most recent one, so a request is matched to a form by order alone.
        /// </summary>
        protected Stack<UIContext> _waitToAddStack;
        /// <summary>
        /// Pages queued to be hidden; CloseUI empties it after the new top page has been pushed.
        /// </summary>
        protected Stack<UIContext> _waitToCloseStack;
        /// <summary>
        /// Serial ids of message boxes shown so far, read by HasOpenedMessageBox and closed by
        /// Clear.
        /// </summary>
        protected List<int> _boxSerialIds;
        /// <summary>
        /// An entry is made as soon as a form is requested or preloaded; after a successful open
        /// the context's SerialID points at the live form.
        /// </summary>
        private Dictionary<string, UIContext> _uiFormLogicDict = new Dictionary<string, UIContext>();
        /// <summary>
        /// Preload requests not yet answered, keyed by context name; the preload-done event fires
        /// once it is empty.
        /// </summary>
        protected Dictionary<string, UIContext> _preloadTag = new Dictionary<string, UIContext>();
        protected string _formGroupName = GameConst.UI;
        protected string _messageGroupName = GameConst.Pop;
        /// <summary>
        /// Set by ShowLoading before the open so that OnOpenSuccess can store the loading form's
        /// serial id in it.
        /// </summary>
        protected UIContext _loadingContext;
        private static WindowManager instance;

        /// <summary>
        /// Subscribes to the framework's open success and failure events, so the first Instance
        /// access needs GameEntry.Event to exist already.
        /// </summary>
        protected WindowManager()
        {
            _contextStack = new Stack<UIContext>(10);
            _waitToAddStack = new Stack<UIContext>(10);
            _waitToCloseStack = new Stack<UIContext>(10);
            _boxSerialIds = new List<int>();
            GameEntry.Event.Subscribe(OpenUIFormSuccessEventArgs.EventId, OnOpenSuccess);
            GameEntry.Event.Subscribe(OpenUIFormFailureEventArgs.EventId, OnOpenUIFail);
        }

        /// <summary>
        /// Creates the manager on first access and returns that same instance afterwards.
        /// </summary>
        public static WindowManager Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new WindowManager();
                }
                return instance;
            }
        }

        /// <summary>
        /// Registers the context both as a preload tag, removed when its open succeeds, and in
        /// _uiFormLogicDict. A form already registered there is loaded, so it gets no tag.
        /// </summary>
        public void AddPreloadTag(UIContext context)
        {
            string uiName = Utility.Asset.GetUIFormAsset(context.Name);
            if (_uiFormLogicDict.ContainsKey(uiName))
            {
                return;
            }
            _preloadTag.Add(context.Name, context);
            AddToPreload(context);
        }

        /// <summary>
        /// UI_Form contexts load into "ui" and UI_Message into "pop"; other formats are not
        /// requested. With no tags the completion event fires at once.
        /// </summary>
        public void StartPreloadUI()
        {
            if (_preloadTag.Count > 0)
            {
                foreach (var item in _preloadTag)
                {
                    UIContext context = item.Value;
                    if (context.Format == UIContext.UIFormat.UI_Form)
                    {
                        PreLoadUIForm(context);
                    }
                    else if(context.Format == UIContext.UIFormat.UI_Message)
                    {
                        PreLoadMessageBox(context);
                    }
                }
            }
            else
            {
                UpdatePreload();
            }
        }

        /// <summary>
        /// PreloadModel with the context as user data makes OnOpenSuccess remove the tag and skip
        /// OnShowUI, so the form loads without being shown.
        /// </summary>
        private void PreLoadUIForm(UIContext context)
        {
            GameEntry.UI.OpenUIForm(Utility.Asset.GetUIFormAsset(context.Name), GameConst.UI, 
                new WindowData(BehaviorModel.PreloadModel, context));
        }

        /// <summary>
        /// Same as PreLoadUIForm, but in the Pop group that ShowMessageBox also uses.
        /// </summary>
        private void PreLoadMessageBox(UIContext context)
        {
            GameEntry.UI.OpenUIForm(Utility.Asset.GetUIFormAsset(context.Name), GameConst.Pop, 
                new WindowData(BehaviorModel.PreloadModel, context));
        }

        /// <summary>
        /// True as soon as a form is requested, even before it has opened; Push and ShowMessageBox
        /// also check HasUIForm on the stored serial id.
        /// </summary>
        private bool IsPreload(string uiAssetName)
        {
            return _uiFormLogicDict.ContainsKey(uiAssetName);
        }

        private void AddToPreload(UIContext context)
        {
            string uiAssetName = Utility.Asset.GetUIFormAsset(context.Name);
            if (!_uiFormLogicDict.ContainsKey(uiAssetName))
            {
                _uiFormLogicDict.Add(uiAssetName, context);
            }
        }

        /// <summary>
        /// Called after each preload success or failure and when no tags existed, so the event
        /// fires exactly when the last tag goes.
        /// </summary>
        private void UpdatePreload()
        {
            if (_preloadTag.Count < 1)
            {
                GameEntry.Event.Fire(null, new GamePreloadUIEventArgs(true));
            }
        }

        /// <summary>
        /// Closes each registered form by its recorded serial id and forgets all of them, so a
        /// later Push or ShowMessageBox opens those forms again.
        /// </summary>
        public void ClearPreload()
        {
            if (_uiFormLogicDict.Count > 0)
            {
                foreach (var item in _uiFormLogicDict)
                {
                    GameEntry.UI.CloseUIForm(item.Value.SerialID);
                }
                _uiFormLogicDict.Clear();
            }
        }

        /// <summary>
        /// Only moves the form to the hide layer: it stays open and registered, so ShowUI can show
        /// it again without reloading. The serial id must name a live form.
        /// </summary>
        private void TemporaryUIClose(UIContext context)
        {
            UIForm form = GameEntry.UI.GetUIForm(context.SerialID);
            ((UGuiFormLogic)form.Logic).ChangeToHideLayer();
        }

        /// <summary>
        /// 显示UI页面
        /// </summary>
        private int ShowUI(string uiAssetName, object userData)
        {
            // Indexes by asset name, so callers check IsPreload first. Only UI_Form contexts
            // change the page stack; the old top is queued and hidden by CloseUI before the new
            // page shows.
            UIContext context = _uiFormLogicDict[uiAssetName];
            // The form is fetched before CloseUI runs. For a message box the stacks are left
            // alone, but CloseUI still hides anything already queued.
            UIForm uiForm = GameEntry.UI.GetUIForm(context.SerialID);
            if (context.Format == UIContext.UIFormat.UI_Form)
            {
                if (_contextStack.Count > 0)
                {
                    UIContext prevContext = _contextStack.Peek();
                    _waitToCloseStack.Push(prevContext);
                }
                _contextStack.Push(context);
            }
            CloseUI();
            ((UGuiFormLogic)uiForm.Logic).OnShowUI(userData);
            // Returned so that ShowMessageBox can record the box it showed.
            return context.SerialID;
        }

        /// <summary>
        /// 显示一个新页面，隐藏此页面
        /// </summary>
        public virtual void Push(UIContext nextContext,object userData)
        {
            // Loaded forms are shown straight away; otherwise, and while a registered form is
            // still opening, the context waits in _waitToAddStack until OnOpenSuccess assigns its
            // serial id and pushes it as the new top.
            string uiAssetName = Utility.Asset.GetUIFormAsset(nextContext.Name);
            // Both checks are needed, because the registration exists from the moment of the
            // request, before any form does.
            if (IsPreload(uiAssetName) && GameEntry.UI.HasUIForm(_uiFormLogicDict[uiAssetName].SerialID))
            {
                ShowUI(uiAssetName, new WindowData(BehaviorModel.UIModel,userData));
            }
            else
            {
                _waitToAddStack.Push(nextContext);
                GameEntry.UI.OpenUIForm(uiAssetName, _formGroupName,
                    new WindowData(BehaviorModel.UIModel, userData));
                // AddToPreload keeps an existing entry, so a form that was closed and is opened
                // again keeps its first context, and OnOpenSuccess writes the new serial id into
                // it.
                AddToPreload(nextContext);
            }
        }

        /// <summary>
        /// 返回上一个页面
        /// </summary>
        public void Pop()
        {
            if(_contextStack.Count < 2)
            {
                return;
            }
            // The current page is queued for hiding and the page below it is taken off and shown
            // again through Push, which puts it back on top. The first page is never popped.
            _waitToCloseStack.Push(_contextStack.Pop());
            // Example: with pages A, B, C, C is queued to hide and B is handed to Push; ShowUI
            // then queues A, pushes B and hides A and C, leaving A, B with B shown.
            UIContext context = _contextStack.Pop();
            //打开前一个页面
            Push(context, null);
        }

        /// <summary>
        /// 显示消息提示框
        /// </summary>
        public void ShowMessageBox(UIContext context,object userData)
        {
            string uiAssetName = Utility.Asset.GetUIFormAsset(context.Name);
            // A box that is already loaded is shown through ShowUI and its id recorded here; a new
            // box has its id recorded by OnOpenSuccess under MessageBoxModel.
            if (IsPreload(uiAssetName) && GameEntry.UI.HasUIForm(_uiFormLogicDict[uiAssetName].SerialID))
            {
                int serialID = ShowUI(uiAssetName, new WindowData(BehaviorModel.MessageBoxModel, userData));
                _boxSerialIds.Add(serialID);
            }
            else
            {
                GameEntry.UI.OpenUIForm(uiAssetName, GameConst.Pop,
                    new WindowData(BehaviorModel.MessageBoxModel, userData));
                AddToPreload(context);
            }
        }

        /// <summary>
        /// 关闭提示框
        /// </summary>
        public void CloseMessageBox(string uiName)
        {
            // The box is only hidden, so a later ShowMessageBox reuses it. The name must be
            // registered or the dictionary indexer throws KeyNotFoundException.
            string uiAssetName = Utility.Asset.GetUIFormAsset(uiName);
            UIContext context = _uiFormLogicDict[uiAssetName];
            TemporaryUIClose(context);
            // List.Remove drops only the first matching id, so a box shown twice still leaves one
            // entry.
            _boxSerialIds.Remove(context.SerialID);
        }

        /// <summary>
        /// 是否有已打开的提示框
        /// </summary>
        public bool HasOpenedMessageBox()
        {
            return _boxSerialIds != null && _boxSerialIds.Count > 0;
        }

        /// <summary>
        /// 显示提示窗口
        /// </summary>
        public void ShowTip(UIContext context,object data)
        {
            // Tips are opened fresh each time in the Msg group and are never registered, so
            // several can be open at once and are closed outright rather than hidden.
            GameEntry.UI.OpenUIForm(Utility.Asset.GetUIFormAsset(context.Name), GameConst.Msg,
                    new WindowData(BehaviorModel.TipModel, data));
        }

        /// <summary>
        /// 关闭提示窗口
        /// </summary>
        public void CloseTip(UGuiFormLogic logic)
        {
            GameEntry.UI.CloseUIForm(logic.UIForm.SerialId);
        }

        /// <summary>
        /// 关闭所有提示窗口
        /// </summary>
        public void CloseAllTip()
        {
            // Collects every open instance of the tip message asset; tips opened by ShowTip under
            // other asset names stay open.
            UIForm[] TipForms = GameEntry.UI.GetUIForms(Utility.Asset.GetUIFormAsset(UINameConst.TipMessageUI));
            if(TipForms != null)
            {
                for (int i = 0; i < TipForms.Length; i++)
                {
                    GameEntry.UI.CloseUIForm(TipForms[i]);
                }
            }
        }

        /// <summary>
        /// Only one loading context is kept, and OnOpenSuccess writes the opened form's serial id
        /// into it for CloseLoading.
        /// </summary>
        public void ShowLoading(UIContext context,object userData)
        {
            _loadingContext = context;
            GameEntry.UI.OpenUIForm(Utility.Asset.GetUIFormAsset(context.Name), GameConst.Loading,
                    new WindowData(BehaviorModel.LoadingModel, userData));
        }

        public void CloseLoading()
        {
            // Without an earlier ShowLoading there is no context and nothing to close.
            if (_loadingContext == null)
            {
                return;
            }
            GameEntry.UI.CloseUIForm(_loadingContext.SerialID);
        }

        /// <summary>
        /// On first use the ProcedureState itself is the user data, not a WindowData, so
        /// OnOpenSuccess returns early for this form; later calls pass the state to OnShowUI
        /// directly.
        /// </summary>
        public void ShowBackGroundUI(ProcedureState state)
        {
            string uiAssetName = Utility.Asset.GetUIFormAsset(UINameConst.BackgroundUI);
            bool isHave = GameEntry.UI.HasUIForm(uiAssetName);
            if (isHave == false)
            {
                GameEntry.UI.OpenUIForm(uiAssetName, GameConst.UI, state);
            }
            else
            {
                UIForm form = GameEntry.UI.GetUIForm(uiAssetName);
                ((UGuiFormLogic)form.Logic).OnShowUI(state);
            }
        }

        /// <summary>
        /// Hides the background form if it is open; it stays loaded for the next ShowBackGroundUI.
        /// </summary>
        public void CloseBackGroundUI()
        {
            string uiAssetName = Utility.Asset.GetUIFormAsset(UINameConst.BackgroundUI);
            bool isHave = GameEntry.UI.HasUIForm(uiAssetName);
            if (isHave == true)
            {
                UIForm form = GameEntry.UI.GetUIForm(uiAssetName);
                ((UGuiFormLogic)form.Logic).ChangeToHideLayer();
            }
        }

        protected virtual void OnOpenSuccess(object sender, GameEventArgs e)
        {
            OpenUIFormSuccessEventArgs args = e as OpenUIFormSuccessEventArgs;
            if (args == null)
            {
                return;
            }
            // Only opens started with a WindowData are handled here; the background page's open
            // stops at this check.
            WindowData data = args.UserData as WindowData;
            if (data == null)
            {
                return;
            }
            // 页面打开成功后，关闭上一个页面
            switch (data.model)
            {
                case global::BehaviorModel.UIModel:
                    if (_contextStack.Count > 0)
                    {
                        UIContext prevContext = _contextStack.Peek();
                        _waitToCloseStack.Push(prevContext);
                    }
                    // Returning here also skips the serial id update and OnShowUI below, while the
                    // top page stays queued for hiding.
                    if (_waitToAddStack.Count == 0)
                    {
                        return;
                    }
                    // Takes the most recently queued push, gives it this form's serial id and
                    // makes it the new top before the old top is hidden.
                    UIContext context = _waitToAddStack.Pop();
                    context.SerialID = args.UIForm.SerialId;
                    _contextStack.Push(context);
                    CloseUI();
                    break;
                case global::BehaviorModel.MessageBoxModel:
                    // Records message boxes that ShowMessageBox had to open fresh.
                    _boxSerialIds.Add(args.UIForm.SerialId);
                    break;
                case global::BehaviorModel.TipModel:
                    break;
                case global::BehaviorModel.LoadingModel:
                    // Relies on ShowLoading having set _loadingContext before the open.
                    _loadingContext.SerialID = args.UIForm.SerialId;
                    break;
                case global::BehaviorModel.PreloadModel:
                    // Removal is guarded by ContainsKey, so an unknown or already removed name
                    // does nothing.
                    UIContext preloadContext = data.UserData as UIContext;
                    if (_preloadTag.ContainsKey(preloadContext.Name))
                    {
                        _preloadTag.Remove(preloadContext.Name);
                    }
                    UpdatePreload();
                    break;
            }
            // Each registered form gets the live serial id here, pages, boxes and preloads alike,
            // which the later HasUIForm checks rely on.
            if (IsPreload(args.UIForm.UIFormAssetName))
            {
                UIContext context = _uiFormLogicDict[args.UIForm.UIFormAssetName];
                context.SerialID = args.UIForm.SerialId;
            }
            // Preloaded forms stay open without being shown; every other model gets the whole
            // WindowData.
            if (data.model != global::BehaviorModel.PreloadModel)
            {
                ((UGuiFormLogic)args.UIForm.Logic).OnShowUI(data);
            }
        }

        private void OnOpenUIFail(object sender, GameEventArgs e)
        {
            OpenUIFormFailureEventArgs eventArgs = e as OpenUIFormFailureEventArgs;
            // Open failures are reported to GameEntry.Sdk as exceptions. What the open left
            // pending is dropped: a registration with no live form, a queued push, a preload tag.
            GameEntry.Sdk.SendException(eventArgs.ErrorMessage);
            WindowData data = eventArgs.UserData as WindowData;
            // The background page's open carries a ProcedureState, so it stops here after the
            // report.
            if (data == null)
            {
                return;
            }
            // The registration is dropped only when its serial id names no open form, so a form
            // that opened earlier keeps its entry.
            if (IsPreload(eventArgs.UIFormAssetName) && !GameEntry.UI.HasUIForm(_uiFormLogicDict[eventArgs.UIFormAssetName].SerialID))
            {
                _uiFormLogicDict.Remove(eventArgs.UIFormAssetName);
            }
            if (data.model == global::BehaviorModel.UIModel && _waitToAddStack.Count > 0)
            {
                _waitToAddStack.Pop();
            }
            else if (data.model == global::BehaviorModel.PreloadModel)
            {
                _preloadTag.Remove(((UIContext)data.UserData).Name);
                UpdatePreload();
            }
        }

        /// <summary>
        /// Hides every queued page, most recently queued first, and leaves the queue empty.
        /// </summary>
        private void CloseUI()
        {
            while(_waitToCloseStack.Count > 0)
            {
                UIContext context = _waitToCloseStack.Pop();
                TemporaryUIClose(context);
            }
        }

        /// <summary>
        /// Hides each registered form, pages and boxes alike, without changing the stacks or
        /// _boxSerialIds.
        /// </summary>
        public void TemporaryCloseAll()
        {
            foreach (var item in _uiFormLogicDict)
            {
                TemporaryUIClose(item.Value);
            }
        }

        /// <summary>
        /// Closes, rather than hides, each form the three stacks and the box list still track, then
        /// empties them. Registrations and preload tags are kept, so a later Push finds a
        /// registered but missing form and opens it again.
        /// </summary>
        public void Clear()
        {
            while (_waitToAddStack.Count > 0)
            {
                UIContext context = _waitToAddStack.Pop();
                if (GameEntry.UI.HasUIForm(context.SerialID))
                {
                    GameEntry.UI.CloseUIForm(context.SerialID);
                }
            }
            _waitToAddStack.Clear();
            while (_contextStack.Count > 0)
            {
                UIContext context = _contextStack.Pop();
                if (GameEntry.UI.HasUIForm(context.SerialID))
                {
                    GameEntry.UI.CloseUIForm(context.SerialID);
                }
            }
            _contextStack.Clear();
            while (_waitToCloseStack.Count > 0)
            {
                UIContext context = _waitToCloseStack.Pop();
                if (GameEntry.UI.HasUIForm(context.SerialID))
                {
                    GameEntry.UI.CloseUIForm(context.SerialID);
                }
            }
            _waitToCloseStack.Clear();
            for (int i = 0; i < _boxSerialIds.Count; i++)
            {
                if(GameEntry.UI.HasUIForm(_boxSerialIds[i]))
                {
                    GameEntry.UI.CloseUIForm(_boxSerialIds[i]);
                }
            }
            _boxSerialIds.Clear();
        }
    }
}
