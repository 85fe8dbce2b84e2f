/*
 * Creates views by prefab name under the manager's object: an instance of the prefab from
 * Resources, or, for a view without its own prefab, the plainest form, an object named after the
 * prefab carrying the view component.
 */
using System;
using UnityEngine;

namespace Belsavel.UI
{
    public class ViewManager : MonoBehaviour
    {
        public void Create<T>(string prefabName, Action<T> created) where T : Component
        {
            GameObject prefab = Resources.Load<GameObject>(prefabName);
            GameObject view = prefab != null ? Instantiate(prefab) : new GameObject(prefabName);
            view.name = prefabName;
            view.transform.SetParent(transform, false);
            created(view.GetComponent<T>() ?? view.AddComponent<T>());
        }
    }
}
