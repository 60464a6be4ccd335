/*
 * Plain data component holding a level number, a finished flag and a medal value.
 */
using UnityEngine;

public class LevelPassed : MonoBehaviour
{
    public int level;
    public bool isFinished;
    public int medalWon;
}
