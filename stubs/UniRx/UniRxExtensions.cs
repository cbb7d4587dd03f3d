// Stand-in for UniRx's extension methods Subscribe(Action<T>), AddTo and BindToOnClick. They sit in
// the global namespace: some game files call them without "using UniRx;".
using System;
using UniRx;
using UnityEngine.Events;
using UnityEngine.UI;

public static class UniRxExtensions
{
    public static IDisposable Subscribe<T>(this IObservable<T> source, Action<T> onNext)
    {
        return source.Subscribe(new ActionObserver<T>(onNext));
    }

    public static T AddTo<T>(this T disposable, CompositeDisposable container) where T : IDisposable
    {
        container.Add(disposable);
        return disposable;
    }

    /// <summary>A click executes the command; each execution calls onClick.</summary>
    public static IDisposable BindToOnClick(this ReactiveCommand command, Button button, Action<Unit> onClick)
    {
        UnityAction execute = command.Execute;
        button.onClick.AddListener(execute);
        IDisposable subscription = command.Subscribe(onClick);
        return new Subscription(() =>
        {
            button.onClick.RemoveListener(execute);
            subscription.Dispose();
        });
    }
}
