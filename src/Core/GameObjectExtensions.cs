/*
 * Helpers on GameObject and Component: finding or adding a component, adding a child object,
 * getting a required component, moving every renderer below an object onto one sorting layer, and
 * destroying every object in the scene, those kept across scene loads included.
 */
using UnityEngine;

namespace Belsavel.Core
{
    public static class GameObjectExtensions
    {
        public static T GetOrAddComponent<T>(this Component component) where T : Component
        {
            T found = component.GetComponent<T>();
            if (found == null)
            {
                found = component.gameObject.AddComponent<T>();
            }
            return found;
        }

        public static T GetOrAddComponent<T>(this GameObject gameObject) where T : Component
        {
            return gameObject.transform.GetOrAddComponent<T>();
        }

        /// <summary>The component the object must carry; a missing one is logged as an error.</summary>
        public static T GetRequiredComponent<T>(this GameObject gameObject) where T : Component
        {
            T found = gameObject.GetComponent<T>();
            if (found == null)
            {
                Debug.LogError(gameObject.name + " is missing its required " + typeof(T).Name);
            }
            return found;
        }

        public static void DestroyAllObjectsInScene()
        {
            foreach (GameObject gameObject in Object.FindObjectsOfType<GameObject>())
            {
                if (gameObject.transform.parent == null)
                {
                    Object.Destroy(gameObject);
                }
            }
        }

        public static GameObject AddChild(this Transform transform, string name)
        {
            GameObject child = new GameObject(name);
            child.transform.parent = transform;
            return child;
        }

        public static void SetSortingLayerInChildren(this GameObject gameObject, string sortingLayerName)
        {
            foreach (Renderer renderer in gameObject.GetComponentsInChildren<Renderer>())
            {
                renderer.sortingLayerName = sortingLayerName;
            }
        }
    }
}
