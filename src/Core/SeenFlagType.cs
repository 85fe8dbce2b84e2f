/*
 * A closed set of seen-flag string prefixes. The private constructor allows only the two static
 * instances, and ToString returns the prefix, such as "seenItem_".
 */
using UnityEngine;

namespace Belsavel.Core
{
    public class SeenFlagType
    {
        public static readonly SeenFlagType Item = new SeenFlagType("seenItem_");
        public static readonly SeenFlagType Quest = new SeenFlagType("seenQuest_");
        
        private readonly string _name;
        
        private SeenFlagType(string name)
        {
            this._name = name;
        }
        
        public override string ToString()
        {
            return this._name;
        }
    }
}
