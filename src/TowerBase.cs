// SKELETON: compiles only; to be written for real (issue "The game's missing own classes").
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TowerBase : MonoBehaviour {
  public static TowerBase Instance;
  public void SaveDatatower() {}
  public BaseRewardedEndGame[] easyReward;
  public BaseRewardedEndGame[] godReward;
  public BaseRewardedEndGame[] hadReward;
  public BaseRewardedEndGame[] hellgateReward;
  public ListItemTower listItemTower;
  public BaseRewardedEndGame[] normalReward;
  void Awake() { Instance = this; }
}
