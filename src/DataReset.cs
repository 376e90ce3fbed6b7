/*
 * Puts the shared GameData2 state back to its starting values when this object starts: stage,
 * character and fill indices 1, progress, timers and scores 0, and every step choice 1.
 */
using UnityEngine;

/// <summary>
/// File name : DataReset.cs
/// 数据重置
/// </summary>
public class DataReset : MonoBehaviour {

    void Start () {
        GameData2.CurrentStageIndex = 1;
        GameData2.CurrentCharactorIndex = 1;
        GameData2.CurrentProgressIndex = 0;
        GameData2.FillIndex = 1;

        GameData2.FriedTimePass = 0;

        GameData2.SecondsPassed = 0;
        GameData2.Score = 0;
        GameData2.Piece1Score = 0;
        GameData2.Piece2Score = 0;
        GameData2.Piece3Score = 0;

        GameData2.Step1Choice = 1;
        GameData2.Step2Choice = 1;
        GameData2.Step3Choice = 1;
        GameData2.Step4Choice = 1;
    }

    void Awake()
    {
        // Removes every object tagged Alien already in the scene, before any Start runs.
        GameObject[] gos = GameObject.FindGameObjectsWithTag("Alien");
        foreach (GameObject go in gos) {
            Destroy(go);
        }
    }

    void Update () {
		
	}
}
