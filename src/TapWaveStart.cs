/*
 * Gives its Wave to the MarcerWave on the same object in Start, and calls that wave's StartGame
 * when Tap runs.
 */
using UnityEngine;

public class TapWaveStart : MonoBehaviour
{
    public Wave wave;

    void Start()
    {
        GetComponent<MarcerWave>().wave = wave;
    }

    public void Tap()
    {
        wave.StartGame();
    }
}
