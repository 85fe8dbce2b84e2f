/*
 * Contract for models that GameContextController.RegisterModel stores and hands itself to.
 */
namespace Belsavel.Core.GameContext
{
	public interface IGameContextModel
	{
		void InitGameContextModel(GameContextController gcController);
	}
}
