/*
 * Put on a view to make the Android back button do nothing while it is shown.
 */
using UnityEngine;

namespace Belsavel.UI
{
    public class AndroidBackNoOpBehavior : MonoBehaviour
    {
    }
}
