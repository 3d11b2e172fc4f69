// SKELETON: compiles only; to be written for real (issue "The game's missing own classes").
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class goldControl : MonoBehaviour {
  public void Des() {}
  public void Init(float gold, Vector3 pos) {}
}
