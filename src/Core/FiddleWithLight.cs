/*
 * Every frame, ping-pongs a value between 0 and 1 and uses it to blend a light's colour between
 * two serialized colours and to rotate the light. It needs a Light on the same GameObject, fetched
 * once in Awake.
 */
using UnityEngine;

namespace Belsavel.Core
{
    public class FiddleWithLight : MonoBehaviour 
    {
        const float PI = 3.14159F;

        [SerializeField] private Color  color1;
        [SerializeField] private Color  color2;
        [SerializeField] private Vector3 angle1;
        [SerializeField] private Vector3 angle2;

        private Light                   _lightRef;
        private float                   interp = 0.0F;
        private bool                    up = true;

        void Awake()
        {
            _lightRef = gameObject.GetComponent<Light>();
        }

        /// <summary>
        /// Steps 0.008 per frame, so a sweep from 0 to 1 takes roughly 125 frames; speed depends on
        /// frame rate, not time.
        /// </summary>
        void Update () 
        {
            // interp tween between 0 and 1
            if (up)
                interp += 0.008F;
            else
                interp -= 0.008F;

            // Direction flips only after a bound is passed, so interp can slightly exceed 1 or
            // fall below 0; Mathf.Lerp clamps its parameter, keeping the colour between the two
            // settings.
            if (interp > 1F && up == true)
            {
                up = false;
            }
            else
                if (interp < 0F && up == false)
            {
                up = true;
            }

            // Fiddle with color
            Color c = new Color();
            c.r = Mathf.Lerp(color1.r, color2.r, interp);
            c.g = Mathf.Lerp(color1.g, color2.g, interp);
            c.b = Mathf.Lerp(color1.b, color2.b, interp);
            _lightRef.color = c;

            // Fiddle with angle
            if (up)
                _lightRef.transform.Rotate(interp * 0.2F, interp * 0.4F, interp * 0.4F);
            else
                _lightRef.transform.Rotate(-interp * 0.2F, -interp * 0.4F, -interp * 0.4F);
        }
    }
}
