/*
 * The player as the cloud save keeps it.
 */
using System;

[Serializable]
public class PlayerInfoSave
{
    public int levelnv;
    public string name;
    public float gem;
    public float gold;
}
