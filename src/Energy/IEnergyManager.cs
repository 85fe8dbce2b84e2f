/*
 * Lets other code change the player's energy without depending on EnergyManager.
 */
namespace Belsavel.Energy
{
	public interface IEnergyManager
	{
		void AddToEnergy(int amount, bool allowNegative);
	}
}
