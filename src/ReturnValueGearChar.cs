/*
 * The stats the equipped gear adds to the hero, summed by CreateGearControl.getValueGear.
 */
public class ReturnValueGearChar
{
    public float Damage;
    public float PerDamage;
    public float PerCrit;
    public float DamageCrit;
    public float DamageCritD;
    public float Healing;
    public float DamageSkill;
    public float DamageAfterSkill;
    public float DamageCombo;
    public float CoolDown;
    public float DamageBoss;
    public float Gold;
    public float Heal;
    public float PerHealth;
    public float Amor;
    public float PerAmor;
    public float Exp;
    public int TimeBonus;
}
