/*
 * Ties a GameObject's mesh to MeshMergeManager over its lifetime: the first enable registers it,
 * later enables re-enable merging, disables turn merging off and destruction unregisters it. The
 * renderer and filter are captured in Awake, before the first OnEnable.
 */
using UnityEngine;

namespace Belsavel.Core.MeshMerge
{
    /// <summary>
    /// This is the attachable base class which can be derived from for Mesh Merge-able components.  
    /// If you derive from this, you will become mergeable as soon as you are Enabled.
    /// If you get enabled/disabled don't worry we cache the mesh data.
    /// </summary>
    public class MeshMergeComponent : MonoBehaviour 
    {
        public MeshRenderer OriginalMeshRenderer { get; private set; }
        public MeshFilter OriginalMeshFilter { get; private set; }
        public bool IsRegisteredForMerge { get; private set; }

        void Awake() 
        {
            // GetComponent returns null when the component is absent, so either property may be
            // null.
            OriginalMeshRenderer = gameObject.GetComponent<MeshRenderer>();
            OriginalMeshFilter = gameObject.GetComponent<MeshFilter>();
        }

        void OnEnable()
        {
            // Separates the first enable from later ones; the flag is only ever set to true, so
            // Register runs at most once per component.
            if (!IsRegisteredForMerge)
            {
                MeshMergeManager.Instance.Register(this);
                IsRegisteredForMerge = true;
            }
            else
            {
                MeshMergeManager.Instance.ReenableMerge(this);
            }
        }

        void OnDisable()
        {
            DisableMerge();
        }

        void OnDestroy()
        {
            // Only a component that registered is unregistered.
            if (IsRegisteredForMerge)
            {
                MeshMergeManager.Instance.Unregister(this);
            }
        }

        public bool IsMerged()
        {
            return MeshMergeManager.Instance.IsMerged(this);
        }

        public void DisableMerge() 
        {
            // Skipped while MeshMergeManager reports the application is quitting, because
            // OnDisable also runs during shutdown.
            if (IsRegisteredForMerge && !MeshMergeManager.IsApplicationQuitting)
            {
                MeshMergeManager.Instance.DisableMerge(this);
            }
        }

        public void ReenableMerge()
        {
            if (IsRegisteredForMerge)
            {
                MeshMergeManager.Instance.ReenableMerge(this);
            }
        }
    }
}
