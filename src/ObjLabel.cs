/*
 * Draws a fixed text label near this object's screen position on every GUI pass.
 */
using Ionic.Zip;

using UnityEngine;


public class ObjLabel : MonoBehaviour
{
    GUIStyle centeredStyle;

    void Start()
    {
        
    }

    void Update()
    {
    }

    void OnGUI()
    {
        Vector3 loc = Camera.main.WorldToScreenPoint(transform.position);
        // Screen y is flipped because GUI coordinates start at the top; the box sits 50 left of
        // and 100 above the point.
        GUI.Label(new Rect(loc.x - 50f, Screen.height - loc.y - 100f, 100, 100), "1" + " - " + "La");
    }

}
