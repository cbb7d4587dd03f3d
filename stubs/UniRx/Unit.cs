// Stand-in for UniRx.Unit: the value of a ReactiveCommand with no argument.
namespace UniRx
{
    public struct Unit
    {
        public static readonly Unit Default = new Unit();
    }
}
