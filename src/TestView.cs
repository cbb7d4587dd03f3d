using TMPro;
using UI.MVCFramework;
using UnityEngine.UI;

public class TestViewCreatedEvent
{
	public TestView View;
	public TestViewCreatedEvent(TestView view)
	{
		View = view;
	}
}

public class TestViewInitEvent
{
}

/// <summary>
/// Test view: a money text and two buttons, announced to TestController once loaded.
/// </summary>
public class TestView : ViewBase
{
	public Button GainButton;
	public Button GoButton;
	public TextMeshProUGUI MoneyText;

	public double MoneyNum
	{
		set { MoneyText.text = value.ToString(); }
	}

	public override void KernelLoaded()
	{
		base.KernelLoaded();
		Publish(new TestViewCreatedEvent(this));
		Publish(new TestViewInitEvent());
	}
}
