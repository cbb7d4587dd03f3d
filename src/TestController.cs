/*
 * Test controller that links a money model to a test view. The constructor subscribes to the
 * view's creation and init events and to the model's Money value. Once the view arrives, its
 * buttons are bound and a battle node is instantiated. Pressing the gain button adds 50, and the
 * Money subscription pushes each new value to the view.
 */
using System;
using UnityEngine;
using UniRx;
using BattleFramework;
using static BattleFramework.GameBattleResource;
using UI.MVCFramework;

public class TestController : ControllerBase
{
	// 定义测试使用到一个按钮commad, 对应的是一个事件, 事件本身没有写入参, 所以这里使用ReactiveCommand
	public ReactiveCommand AddMoney;
	public ReactiveCommand GoUI;
	// 声明需要使用到的model
	private TestModel _testModel;
	
	private TestView _testView;
    private GameObject _battleGameobject;
	
	public TestController(TestModel model)
	{
		_testModel = model;
		
		// 监听对应View是否被激活
		this.OnEvent<TestViewCreatedEvent>().Subscribe(evt =>
		{
			_testView = evt.View;
			
			SetupView();
		}).AddTo(Disposer);
		
		// 监听View被初始化
		this.OnEvent<TestViewInitEvent>().Subscribe(e => { InitView(); }).AddTo(Disposer);
		
		AddMoney = new ReactiveCommand().AddTo(Disposer);
		
		_testModel.Money.Subscribe(ShowMoney).AddTo(Disposer);
		GoUI = new ReactiveCommand().AddTo(Disposer);
	}
	
	private void ShowMoney(double money)
	{
		// Unity's object bool test skips the update until a view has arrived, and also once that
		// view has been destroyed.
		if (_testView)
		{
			_testView.MoneyNum = money;
		}
	}
	
	private void SetupView()
	{
		// 当按钮AddMoney按下时，将money+50
		AddMoney.BindToOnClick(_testView.GainButton, _ => { GainMoney(); }).AddTo(Disposer);
		GoUI.BindToOnClick(_testView.GoButton, _unit => { OnGoUIButtonClick(); }).AddTo(Disposer);
		// Runs once for each view-created event, binding the buttons and instantiating a battle
		// node each time.
		CraeteBattle();
    }

    private void CraeteBattle()
    {
        UnityEngine.Object obj=BattleResource.GetAsset(BattleConst.PrefebBattleNode);
        _battleGameobject = UnityEngine.Object.Instantiate(obj) as GameObject;
    }
	
	
	private void GainMoney()
	{
		_testModel.Money.Value += 50;
	}
	
	private void OnGoUIButtonClick()
	{
		 // Sends the current Money value to the view again.
		 InitView();
	}
	
	public override void Setup()
	{
		
	}
	
	public void InitView()
	{
		// 初始化view, 将model中的数据显示到相对应的UI上
		ShowMoney(_testModel.Money.Value);
	}
}
