namespace Belsavel.Energy
{
	/// <summary>
	/// Where the energy rules come from: seconds per recovery step and energy gained per step.
	/// </summary>
	public interface IEnergyDataSource
	{
		int EnergyRecoveryTime();
		int EnergyIncrement();
	}
}
