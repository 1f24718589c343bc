/*
 * One entry per game: its scene build index and which control symbols GameManager shows for it.
 */
using System;
using UnityEngine;

[Serializable]
public struct LevelInfo
{
    public int buildIndex;
    public bool spaceRequired;
    public bool arrowsRequired;
    public bool mouseRequired;
}
