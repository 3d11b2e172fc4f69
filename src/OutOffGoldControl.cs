// SKELETON: compiles only; to be written for real (issue "The game's missing own classes").
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class OutOffGoldControl : MonoBehaviour {
  public void InitGameObj(int index) {}
  public void NotNow() {}
}
