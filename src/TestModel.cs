using UniRx;
using UI.MVCFramework;

/// <summary>
/// Test model: the money TestController shows and adds to.
/// </summary>
public class TestModel : ModelBase
{
	public ReactiveProperty<double> Money;

	public override void Setup()
	{
		Money = new ReactiveProperty<double>().AddTo(Disposer);
	}
}
