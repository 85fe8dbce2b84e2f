/*
 * Namespaces of the cell board framework that OrderManager imports; it uses no type from them yet.
 */
namespace Belsavel.Cellshock { }
namespace Belsavel.Cellshock.CellTest { }
namespace Belsavel.Cellshock.CellBoard.Actions { }
namespace Belsavel.Core.Events { }
