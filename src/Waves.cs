/*
 * Declares an empty MonoBehaviour, so attaching it adds no fields or per-frame behavior.
 */
using UnityEngine;

public class Waves : MonoBehaviour
{



}
