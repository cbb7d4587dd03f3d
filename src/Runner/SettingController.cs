/*
 * Keeps the settings view in step with three reactive model values, music, sound and language, and
 * writes button changes through to Logic.Setting. Opening the view copies the negated IsMusic and
 * IsSound flags and the language into the model, and each model change is forwarded to the view
 * once it exists. The language button cycles through the SettingConst.languageStr indexes, and
 * back pushes the start page.
 */
using System;
using Game;
using GameFramework.Event;
using UI.MVCFramework;
using UniRx;
using UnityEngine;

namespace Runner
{
    public class SettingController:ControllerBase
    {
        private SettingModel model;
        private SettingView view;
        
        public SettingController(SettingModel m)
        {
            model = m;
            this.OnEvent<SettingViewInitEvent>()
                .Subscribe(viewEvent =>
                {
                    view = (SettingView)viewEvent.View;
                    RegisterButtonListener();
                    // The view may initialize after the model already has values, so it is filled
                    // straight from Logic.Setting, with music and sound negated as in the open
                    // handler.
                    OnMusicChange(!Logic.Setting.IsMusic);
                    OnSoundChange(!Logic.Setting.IsSound);
                    OnLanguageChange(Logic.Setting.Language);
                }).AddTo(Disposer);

            // Changes that arrive before the view exists are dropped by the null checks in the
            // handlers.
            model.Music
                .Subscribe(OnMusicChange)
                .AddTo(Disposer);
            
            model.Sound
                .Subscribe(OnSoundChange)
                .AddTo(Disposer);
            
            model.Language
                .Subscribe(OnLanguageChange)
                .AddTo(Disposer);

            this.OnEvent<SettingViewOpenEvent>()
                .Subscribe(settingEvent =>
                {
                    if (settingEvent.IsOpen)
                    {
                        model.Music.Value = !Logic.Setting.IsMusic;
                        model.Sound.Value = !Logic.Setting.IsSound;
                        model.Language.Value = Logic.Setting.Language;
                    }
                    else
                    {
                        
                    }
                }).AddTo(Disposer);
            
        }

        private void RegisterButtonListener()
        {
            view.mMusicButton.onClick.AddListener(OnMusicButtonClick);
            view.mSoundButton.onClick.AddListener(OnSoundButtonClick);
            view.mLanguageButton.onClick.AddListener(OnLanguageButtonClick);
            view.mBackButton.onClick.AddListener(OnBackButtonClick);
        }

        private void UnRegisterButtonListener()
        {
            view.mMusicButton.onClick.RemoveListener(OnMusicButtonClick);
            view.mSoundButton.onClick.RemoveListener(OnSoundButtonClick);
            view.mLanguageButton.onClick.RemoveListener(OnLanguageButtonClick);
            view.mBackButton.onClick.RemoveListener(OnBackButtonClick);
        }

        private void OnMusicChange(bool isOn)
        {
            if (view != null)
            {
                view.OnMusicChange(isOn);
            }
        }

        private void OnSoundChange(bool isOn)
        {
            if (view != null)
            {
                view.OnSoundChange(isOn);
            }
            
        }

        private void OnLanguageChange(int language)
        {
            if (view != null)
            {
                view.OnLanguageChange(language);
            }
        }

        private void OnLanguageButtonClick()
        {
            if (view != null)
            {
                // Wraps to zero past the last language: with three entries, index 2 steps to 3,
                // which is over 2, so 0.
                int index = model.Language.Value + 1;
                if (index > SettingConst.languageStr.Length-1)
                {
                    index = 0;
                }
                model.Language.Value = index;
                Logic.Setting.SetLanguage(index);
            }
            
        }
        
        private void OnBackButtonClick()
        {
            if (!ButtonClickManager.CheckButtonClickEnable(view.mBackButton))
            {
                return;
            }
            // Back pushes a new start page context rather than calling Pop, so the page stack
            // grows by one.
            WindowManager.Instance.Push(new StartUIContext(),null);
        }

        private void OnSoundButtonClick()
        {
            // The model is flipped first, and its new value is what Logic.Setting stores.
            model.Sound.Value = !model.Sound.Value;
            Logic.Setting.SetSound(model.Sound.Value);
        }

        private void OnMusicButtonClick()
        {
            model.Music.Value = !model.Music.Value;
            Logic.Setting.SetMusic(model.Music.Value);
        }

        public override void Setup()
        {
        }
    }
}
