// Namespaces the files import and that hold nothing they use.
namespace GameDataTable { }
namespace BattleFramework.Model { }
