// SKELETON: compiles only; to be written for real (issue "The game's missing own classes").
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class EndLessMode : MonoBehaviour {
  public void CreateGame() {}
  public static EndLessMode Instance;
  public void RemoveEnemy(GameObject enemy) {}
  void Awake() { Instance = this; }
}
