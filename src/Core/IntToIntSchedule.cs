using System.Collections.Generic;
using UnityEngine;

namespace Belsavel.Core
{

/// <summary>
/// Stores a sequence of (integer. integer value) pairs, under where call UpdateToNextLevel(), each level have a corespond value.
/// For example, if you have a dictionary:
///    <code>
///     var dict = new Dictionary<int, int>(){
///            {1, 100},
///            {3, 200},
///            {5, 400},
///            {8, 1000} };
///    new IntToIntSchedule(dict)
///     {ressource generate speed, energy add speed, exp gain, drop rate}
///     </code>
///    put this data into a IntToIntSchedule and call GetCurrentValue(2) you will get 100.
///
/// In above example, Level1 will have a value '100', call UpdateToNextLevel() again, will get '200'.
/// </summary>
    public class IntToIntSchedule
    {private SortedDictionary<int,int> _scheduleData;

        /// <summary>
        /// constructor fot IntToIntSchedule. The param returns which kind of value will be chancged after using UpdateLevel().
		///for example {ressourceSpeed, energySpeed, expain, dropRate} reads from GDD. Core-2.4
        /// </summary>
		///<param name ="scheduleData"> A dictionary of some productivity variance. For current design {ressource generate speed, energy add speed, exp gain, drop rate}. </param>
        public IntToIntSchedule(Dictionary<int, int> scheduleData = null)
        {
            _scheduleData = scheduleData != null ? new SortedDictionary<int, int>(scheduleData) : null;
        }

		///<summary> GetCurrentValue return the corresponding value with the current game level.</summary>
		///<param name="currentStep">player current game level to get the corresponding data</param>
		///<returns>returns corresponding value</returns>
        public int GetCurrentValue(int currentStep, int defaultValue = 0)
        {
            var value = defaultValue;

            if (_scheduleData != null)
            {
                foreach(var entry in _scheduleData)
                {
                    if (currentStep < entry.Key)
                    {
                        break;
                    }
                    value = entry.Value;
                }
            }

            return value;
        }
    }
}
