/*
 * Pause stops all four sound sources; Resume restarts only the engine, so skid and crash stay
 * silent.
 */
using UnityEngine;

public class AudioController : MonoBehaviour {

    public AudioSource engine;
    public AudioSource skid;
    public AudioSource crash;
    public AudioSource crashEnemy;

    public void Pause() {
        engine.Stop();
        skid.Stop();
        crash.Stop();
        crashEnemy.Stop();
    }

    public void Resume() {
        engine.Play();
    }

}
