/*
 * Keeps the meshes that MeshMergeComponents register for merging. A registered component is
 * merged until its merge is disabled; a merged component's own renderer is turned off, as the
 * merged mesh draws it, and turned on again when it leaves the merge.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Belsavel.Core.MeshMerge
{
    public class MeshMergeManager : Singleton<MeshMergeManager>
    {
        public static bool IsApplicationQuitting { get; private set; }

        readonly HashSet<MeshMergeComponent> _registered = new HashSet<MeshMergeComponent>();
        readonly HashSet<MeshMergeComponent> _merged = new HashSet<MeshMergeComponent>();

        void OnApplicationQuit()
        {
            IsApplicationQuitting = true;
        }

        public void Register(MeshMergeComponent component)
        {
            _registered.Add(component);
            ReenableMerge(component);
        }

        public void Unregister(MeshMergeComponent component)
        {
            DisableMerge(component);
            _registered.Remove(component);
        }

        public bool IsMerged(MeshMergeComponent component)
        {
            return _merged.Contains(component);
        }

        public void ReenableMerge(MeshMergeComponent component)
        {
            if (_registered.Contains(component) && _merged.Add(component))
            {
                SetOriginalRendererEnabled(component, false);
            }
        }

        public void DisableMerge(MeshMergeComponent component)
        {
            if (_merged.Remove(component))
            {
                SetOriginalRendererEnabled(component, true);
            }
        }

        static void SetOriginalRendererEnabled(MeshMergeComponent component, bool enabled)
        {
            if (component.OriginalMeshRenderer != null)
            {
                component.OriginalMeshRenderer.enabled = enabled;
            }
        }
    }
}
