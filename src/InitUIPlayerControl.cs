// SKELETON: compiles only; to be written for real (issue "The game's missing own classes").
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class InitUIPlayerControl : MonoBehaviour {
  public GameObject AutoPlayBt;
  public void ChangeMissionText(int typeMission, int count, int countMission) {}
  public void ChangeStageText(int current, int total) {}
  public void ChangeTextMission(int totalKill) {}
  public void ChangeTextTime(int time) {}
  public void ChangeTitleMap(string mapName) {}
  public static InitUIPlayerControl Instance;
  public void Inventory() {}
  public void LoseCall() {}
  public Text StartTower;
  public void Upgrade() {}
  public void WinCall() {}
  public Text _lvText;
  public HitTextControl hitTextControl;
  public LevelUpControl lvUp;
  public Animator mauAnimator;
  public NotiModeControl notisl;
  public OutOffGoldControl outof;
  public TextEndControl textAnim;
  void Awake() { Instance = this; }
}
