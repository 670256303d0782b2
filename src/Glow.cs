/*
 * Each frame, moves the attached renderer's material color back and forth between colorStart and
 * colorEnd.
 */
using UnityEngine;

public class Glow : MonoBehaviour {
    public Color colorStart = Color.red;
    public Color colorEnd = Color.green;
    public float duration = 1.0F;
    void Start() {
    }
    void Update() {
        // PingPong and the divisor share one length, so t stays in 0..1; with duration 1 and time
        // scale 1, time 1.5 gives t 0.5.
        float t = Mathf.PingPong(Time.time, duration * Time.timeScale) / (duration * Time.timeScale);
        renderer.material.color = Color.Lerp(colorStart, colorEnd, t);
    }
}
