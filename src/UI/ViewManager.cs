/*
 * Creates views by prefab name. A view's prefab is its plainest form: an object named after the
 * prefab carrying the view component, under the manager's object.
 */
using System;
using UnityEngine;

namespace Belsavel.UI
{
    public class ViewManager : MonoBehaviour
    {
        public void Create<T>(string prefabName, Action<T> created) where T : Component
        {
            GameObject view = new GameObject(prefabName);
            view.transform.SetParent(transform, false);
            created(view.AddComponent<T>());
        }
    }
}
