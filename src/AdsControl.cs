// SKELETON: compiles only; to be written for real (issue "The game's missing own classes").
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class AdsControl : MonoBehaviour {
  public static AdsControl Instance;
  public void ShowAdUnit(int index) {}
  public void ShowReward(Action onRewarded, Action onOther = null) {}
  void Awake() { Instance = this; DontDestroyOnLoad(gameObject); }
}
