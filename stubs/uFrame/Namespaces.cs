// Stand-in for uFrame's MVVM and Services namespaces, which src only imports.
namespace uFrame.MVVM
{
    public interface IViewModel { }
}

namespace uFrame.Services
{
    public interface IEventAggregator { }
}
