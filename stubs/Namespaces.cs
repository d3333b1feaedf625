// Stand-ins for DG.Tweening, Pathfinding and EasyMobile: the game's files name these namespaces
// in their using lines and use nothing from them. An empty namespace exists only in the assembly
// that declares it, so src/Game.csproj compiles this file.
namespace DG.Tweening { }
namespace Pathfinding { }
namespace EasyMobile { }
