/*
 * Namespaces of the framework that OrderManager and the special and popcorn tiles import; they use
 * no type from them yet.
 */
namespace Belsavel.Cellshock { }
namespace Belsavel.Cellshock.CellTest { }
namespace Belsavel.Cellshock.CellBoard.Actions { }
namespace Belsavel.Core.Events { }
namespace Belsavel.Core.Assets { }
