// SKELETON: compiles only; to be written for real (issue "The game's missing own classes").
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Fbcontrol : MonoBehaviour {
  public bool CheckLogin() { return default;}
  public void FbLogin() {}
  public void FbLogout() {}
  public static Fbcontrol Instance;
  public void ShareFb() {}
  void Awake() { Instance = this; DontDestroyOnLoad(gameObject); }
}
