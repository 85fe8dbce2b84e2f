/*
 * A text label whose string is shown by the Text on the same object.
 */
using UnityEngine;
using UnityEngine.UI;
using Belsavel.Core;

namespace Belsavel.UI
{
    public class FontController : MonoBehaviour
    {
        public string text
        {
            get { return this.GetOrAddComponent<Text>().text; }
            set { this.GetOrAddComponent<Text>().text = value; }
        }
    }
}
