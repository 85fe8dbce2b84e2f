/*
 * After half a second of game time, each frame tints the material light blue and lowers its alpha
 * by twice the frame time.
 */
using UnityEngine;

public class AlphaFade : MonoBehaviour
{
    Material _material;
// Use this for initialization
	void Start ()
	 {
	   _material = GetComponent<Renderer>().material;
	 }
	
	// Update is called once per frame
	 void Update () 
	{
       if (Time.time >=0.5f) 
     {
     Color c = _material.color;
     c.r = 0.6f;
     c.g = 0.75f;
     c.b = 1f;
     c.a -= Time.deltaTime*2;
     GetComponent<Renderer>().material.color = c;
     // Scale grows linearly with total game time, e.g. 0.75 at half a second and 1.5 at one
     // second, while z stays 0.
     transform.localScale = new Vector3(1.5f, 1.5f, 0) * Time.time;
     }
  }
}
