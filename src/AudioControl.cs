// SKELETON: compiles only; to be written for real (issue "The game's missing own classes").
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class AudioControl : MonoBehaviour {
  public void ChangeVolumnFX(float value) {}
  public void ChangeVolumnMusic(float value) {}
  public static AudioControl Instance;
  public void OnButton(int index = 0) {}
  public void OnFxSound(int index) {}
  public void OpenEnemyDie() {}
  public void OpenEnemyHit() {}
  public void OpenMusic(int index) {}
  public void OpenPlayerAttack(int index) {}
  void Awake() { Instance = this; DontDestroyOnLoad(gameObject); }
}
