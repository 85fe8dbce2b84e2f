/*
 * The player's energy, kept in the user info. Each EnergyRecoveryTime seconds of play adds
 * EnergyIncrement from the data source.
 */
using UnityEngine;
using Belsavel.Core;
using Belsavel.Core.GameContext;

namespace Belsavel.Energy
{
	public class EnergyManager : GameContextModel<IUserInfoMessage, EnergyManager>, IEnergyManager
	{
		public IEnergyDataSource dataSource;

		float _secondsSinceRecovery;

		public int Energy
		{
			get { return Data.UserInfo.energy; }
		}

		/// <summary>
		/// Unless allowNegative, the energy stops at zero.
		/// </summary>
		public void AddToEnergy(int amount, bool allowNegative)
		{
			int energy = Data.UserInfo.energy + amount;
			Data.UserInfo.energy = allowNegative ? energy : Mathf.Max(0, energy);
		}

		void Update()
		{
			if (dataSource == null || Data == null || dataSource.EnergyRecoveryTime() <= 0)
			{
				return;
			}
			_secondsSinceRecovery += Time.deltaTime;
			if (_secondsSinceRecovery >= dataSource.EnergyRecoveryTime())
			{
				_secondsSinceRecovery -= dataSource.EnergyRecoveryTime();
				AddToEnergy(dataSource.EnergyIncrement(), false);
			}
		}
	}
}
