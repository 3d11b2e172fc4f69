// SKELETON: compiles only; to be written for real (issue "The game's missing own classes").
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SaveGame : MonoBehaviour {
  public static SaveGame Instance;
  public void LoadGame(PlayerInfoSave p) {}
  public void SaveGameCall() {}
  void Awake() { Instance = this; DontDestroyOnLoad(gameObject); }
}
