// SKELETON: compiles only; to be written for real (issue "The game's missing own classes").
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class IapControl : MonoBehaviour {
  public void BuyProductID(string productId) {}
  public static IapControl Instance;
  public string getPrice(string productId) { return default;}
  void Awake() { Instance = this; DontDestroyOnLoad(gameObject); }
}
