/*
 * Makes any SpriteRenderer, MeshRenderer, Light or CanvasGroup on this object pulse every frame.
 * Mathf.PingPong(Time.time * speed, 1) runs from 0 to 1 and back, so at speed 1 a full cycle takes
 * two seconds. Colours blend between the pairs shown, and alpha between 0.4 and 1.
 */
using UnityEngine;
public class flasher : MonoBehaviour
{
    public float speed;

    private void Update()
    {
        if (GetComponent<SpriteRenderer>())
        {
            // Reading .material gives this renderer its own material instance, so only this object
            // changes colour.
            GetComponent<SpriteRenderer>().material.color = Color.Lerp(Color.grey, Color.yellow, Mathf.PingPong(Time.time * this.speed, 1f));
        }
        if (GetComponent<MeshRenderer>())
        {
            GetComponent<MeshRenderer>().material.color = Color.Lerp(Color.red, Color.yellow, Mathf.PingPong(Time.time * this.speed, 1f));
        }
        if (GetComponent<Light>())
        {
            GetComponent<Light>().color = Color.Lerp(Color.red, Color.yellow, Mathf.PingPong(Time.time * this.speed, 1f));
        }
        if (GetComponent<CanvasGroup>())
        {
            GetComponent<CanvasGroup>().alpha = Mathf.Lerp(0.4f, 1f, Mathf.PingPong(Time.time * this.speed, 1f));
        }
    }
}
