// SKELETON: compiles only; to be written for real (issue "The game's missing own classes").
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class FireBaseControl : MonoBehaviour {
  public static FireBaseControl Instance;
  public void LogEvent(string name) {}
  public void LogEventAds(string name) {}
  public void SetUserProperties(string name, string value) {}
  void Awake() { Instance = this; DontDestroyOnLoad(gameObject); }
}
