/*
 * JSON table shapes read by JsonUtility: rows of string arrays.
 */
using System;
using UnityEngine;
[Serializable]
public class GameDatas
{
    public GameData[] Infos;
}

[Serializable]
public class GameData
{
    public string[] Texts;
}
