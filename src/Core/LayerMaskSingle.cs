using UnityEngine;

namespace Belsavel.Core
{
    /// <summary>
    /// Simple container class so that LayerMasks can be used in Object fields
    /// in custom inspectors, rather than only inside MonoBehaviours themselves.
    /// </summary>
    [System.Serializable]
    public class LayerMaskSingle {
        public string layerName = "Default";

        public int valueIndex {
            get
            {
                return LayerMask.NameToLayer( layerName );
            }
        }

        public int value {
            get
            {
                return 1 << valueIndex;
            }
        }
    }
}
