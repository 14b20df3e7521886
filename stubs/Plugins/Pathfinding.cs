// Stands in for the A* Pathfinding asset, of which the game only has `using` lines: declared in the same
// compilation, empty namespaces are enough for them (checked with the compiler), so no placeholder types.
namespace Pathfinding { }
namespace Pathfinding.Serialization.JsonFx { }
namespace Pathfinding.Ionic.Zip { }
