/*
 * Each frame writes WaveManager.wavepassed and the number of entries in AllWaves into the first
 * two texts, so waveText needs at least two elements.
 */
using System;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class WavesBar : MonoBehaviour
{
    public Text[] waveText;
    WaveManager waves;

    void Awake()
    {
        waves = FindObjectOfType<WaveManager>();
    }

    void Update()
    {
        waveText[0].text = Convert.ToString(waves.wavepassed);
        waveText[1].text = Convert.ToString(waves.AllWaves.Count);
    }
}
