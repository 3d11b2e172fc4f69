// SKELETON: compiles only; to be written for real (issue "The game's missing own classes").
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CameraControl : MonoBehaviour {
  public static CameraControl Instance;
  public float MaxX;
  public void Shake(float time) {}
  public CameraState cameraState;
  public float minX;
  public enum CameraState { move }
  void Awake() { Instance = this; }
}
