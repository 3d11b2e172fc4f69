// SKELETON: compiles only; to be written for real (issue "The game's missing own classes").
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DailyBonusControl : MonoBehaviour {
  public void Active() {}
  public static DailyBonusControl Instance;
  public void checkStart() {}
  public int indextime;
  void Awake() { Instance = this; }
}
