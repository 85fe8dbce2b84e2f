using UnityEngine;

namespace Belsavel.Core
{
    public class GUIUtils
    {
        /// <summary>
        /// used by GUI to resize whole window
        /// </summary>
        /// <param name="referenceResolution">Reference resolution.</param>
        public static void ScaleGUIMatrixWithReferenceResolution(Vector2 referenceResolution)
        {
            float scaleX = Screen.width / referenceResolution.x;
            float scaleY = Screen.height / referenceResolution.y;
            GUI.matrix = Matrix4x4.TRS(new Vector3(0.0f, 0.0f, 0.0f), Quaternion.identity, new Vector3(scaleX, scaleY, 1.0f));
        }
    }
}
