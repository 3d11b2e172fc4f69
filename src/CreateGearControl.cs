/*
 * Rolls new equipment pieces and reads them back for display and stat totals. CreateGear and the
 * CreateNew* methods build a fresh GearBase, usually choose a rarity tier from a 76/20/4 percent
 * roll, and pass it to CaculatorGear, which picks the image index, scales the base value and
 * upgrade speed, and appends one to three random bonus lines, all drawn from the tables in value.
 * The ShowInfo*Properties methods turn one bonus line into rich text, and getValueGear sums up to
 * five pieces into one ReturnValueGearChar. The Get*Char and Check* methods search static lists
 * held by AddGearControl, and other scripts reach this component through Instance, which Awake
 * sets.
 */
using UnityEngine;

/// <summary>
/// Keeps no state about individual pieces: the pieces live in the GearBase objects its methods
/// return and in AddGearControl's static lists, while this component holds the lookup tables.
/// </summary>
public class CreateGearControl : MonoBehaviour
{
    /// <summary>
    /// Static handle set in Awake. It is null until an Awake has run, and if several instances
    /// exist, the one whose Awake ran last wins. Unity does not fix the Awake order between
    /// scripts, so a caller reading Instance from its own Awake may still see null.
    /// </summary>
    public static CreateGearControl Instance;

    /// <summary>
    /// Stat tables indexed first by slot (weapon, helmet, body, ring, wing) and then by indexImage.
    /// Each entry gives DefaultValue and speedDefault as two-element ranges, plus a value list
    /// whose LimitValue ranges bound the bonus lines. The CreateNew* methods can produce indexImage
    /// values from 0 up to 10, so each slot's table needs entries through index 10, or the lookups
    /// in CaculatorGear go out of range.
    /// </summary>
    public ListValueGearProperties value;
    /// <summary>
    /// Per-slot name arrays. Being public, Unity serializes them, so they are filled in the
    /// Inspector.
    /// </summary>
    public string[] ListNameWeapon;
    public string[] ListNameHelmet;
    public string[] ListNameBody;
    public string[] ListNameRing;
    public string[] ListNameWing;
    /// <summary>
    /// Per-slot sprite arrays, serialized and filled in the Inspector like the name arrays above.
    /// </summary>
    public Sprite[] ListImgWeapon;
    public Sprite[] ListImgHelmet;
    public Sprite[] ListImgBody;
    public Sprite[] ListImgRing;
    public Sprite[] ListImgWing;

    void Awake()
    {
        // Runs before any Start of objects in the loaded scene, so scripts that use Instance from
        // Start or later find it set.
        Instance = this;
    }

    void Start()
    {

    }

    //   0:weapon
    // 1:Helmet
    // 2:body
    // 3:ring
    // 4:wing
    public GearBase GetWeaponChar()
    {
        // Returns the first weapon in AddGearControl's weapon list whose isSelect flag is set,
        // scanning from index 0. If several are flagged, the later ones are ignored.
        int i;
        for (i = 0; i < AddGearControl.listweapon.listweapon.Count; i++)
        {
            if (AddGearControl.listweapon.listweapon[i].isSelect == true)
            {
                return AddGearControl.listweapon.listweapon[i];
            }
        }
        // An empty list or no flagged entry gives null. getValueGear accepts null for any slot and
        // skips it, so this result can be passed straight in.
        return null;
    }
    public GearBase GetHelmetChar()
    {
        // Same first-selected search as GetWeaponChar, over the helmet list; null when none is
        // flagged.
        int i;
        for (i = 0; i < AddGearControl.listhelmet.listhelmet.Count; i++)
        {
            if (AddGearControl.listhelmet.listhelmet[i].isSelect == true)
            {
                return AddGearControl.listhelmet.listhelmet[i];
            }
        }
        return null;
    }
    public GearBase GetBodyChar()
    {
        // Same first-selected search over the body list.
        int i;
        for (i = 0; i < AddGearControl.listbody.listbody.Count; i++)
        {
            if (AddGearControl.listbody.listbody[i].isSelect == true)
            {
                return AddGearControl.listbody.listbody[i];
            }
        }
        return null;
    }
    public GearBase GetRingChar()
    {
        // Same first-selected search over the ring list.
        int i;
        for (i = 0; i < AddGearControl.listring.listring.Count; i++)
        {
            if (AddGearControl.listring.listring[i].isSelect == true)
            {
                return AddGearControl.listring.listring[i];
            }
        }
        return null;
    }
    public GearBase GetWingChar()
    {
        // Same first-selected search over the wing list.
        int i;
        for (i = 0; i < AddGearControl.listwing.listwing.Count; i++)
        {
            if (AddGearControl.listwing.listwing[i].isSelect == true)
            {
                return AddGearControl.listwing.listwing[i];
            }
        }
        return null;
    }
    /// <summary>
    /// Builds a piece of a given slot and image index with no spread over images. imageIndex is
    /// passed as both ends of the range, so CaculatorGear's weighted pick always lands on it.
    /// rndValue chooses the rarity tier, and its default 101 means roll one. level goes to
    /// levelGear.
    /// </summary>
    public GearBase CreateGear(int imageIndex, int typeGear, int rndValue = 101, int level = 0) // 0:weapon,1:Helmet,2:body,3:ring,4:wing
    {
        GearBase g = new GearBase();
        g.TypeGear = typeGear;
        g.levelGear = level;
        // A new piece has no upgrade; getValueGear adds valueUpgrade to OriValue, so this starts
        // the total at the rolled base.
        g.valueUpgrade = 0;
        // 101 cannot come from the roll below, which yields 0 to 99, so it works as a "not given"
        // marker. Any other number a caller passes fixes the tier; for example, 80 always gives
        // the 20 percent tier.
        if (rndValue == 101)
        {
            // Integer Random.Range excludes the upper bound, giving 100 equally likely values from
            // 0 to 99.
            rndValue = Random.Range(0, 100);
        }
        // Values 0 to 75 are 76 of the 100 outcomes, so this tier is hit 76 percent of the time,
        // and that figure is stored as TypeRate. Its scale range is the default 0 to 1, the lowest
        // third of each table span.
        if (rndValue < 76)
        {
            CaculatorGear(g, 76, imageIndex, imageIndex);
        }
        else if (rndValue < 96)
        {
            // Values 76 to 95 are 20 outcomes. The scale range 1 to 2 puts values in the middle
            // third of each table span.
            CaculatorGear(g, 20, imageIndex, imageIndex, 1, 2);
        }
        else
        {
            // Values 96 to 99 are the remaining 4 outcomes, with scale 2 to 3, the top third of
            // each span.
            CaculatorGear(g, 4, imageIndex, imageIndex, 2, 3);
        }
        return g;
    }
    public GearBase CreateFirstGear()
    {
        // Fixed starting piece: slot 0 (weapon), image index 1, and rndValue 70. Since 70 is below
        // 76, it always gets the common tier with a random scale from 0 to 1.
        return CreateGear(1, 0,70);
    }
    /// <summary>
    /// Rolls a weapon for a map mode and map index. The mode picks a block of image indexes, and
    /// indexmap, in bands of ten up to 30, shifts the block up one image per band. Within a band,
    /// rarer tiers drop the top images from the range while raising the scale, so they give
    /// stronger values on lower-index images. An unknown mode returns null.
    /// </summary>
    public GearBase CreateNewWeapon(string modemap, int indexmap)
    {
        switch (modemap)
        {
            // Easy skips the tier roll: always the 76 tier with scale 0 to 1, image picked from 0
            // to 3, whatever indexmap is.
            case "easy":
                {
                    GearBase g = new GearBase();
                    g.TypeGear = 0;
                    g.levelGear = 0;
                    g.valueUpgrade = 0;
                    CaculatorGear(g, 76, 0, 3);
                    return g;
                }
            // Normal, hard, god and hellgate all use the same three-band, three-tier layout and
            // differ only in their base image.
            case "normal":
                {
                    GearBase g = new GearBase();
                    g.TypeGear = 0;
                    g.levelGear = 0;
                    g.valueUpgrade = 0;
                    // indexmap up to 10, including zero and negatives, uses base image 0.
                    if (indexmap <= 10)
                    {
                        // Same 76/20/4 split as CreateGear: 0 to 75, 76 to 95, 96 to 99.
                        int rndValue = Random.Range(0, 100);
                        if (rndValue < 76)
                        {
                            // Common tier: four images, 0 to 3. CaculatorGear weights them
                            // 27:9:3:1, so image 0 comes out 27 times in 40.
                            CaculatorGear(g, 76, 0, 3);
                        }
                        else if (rndValue < 96)
                        {
                            // Rare tier: one image fewer (0 to 2, weights 9:3:1), and scale 1 to
                            // 2.
                            CaculatorGear(g, 20, 0, 2, 1, 2);
                        }
                        else
                        {
                            // Epic tier: images 0 to 1 (weights 3:1), with scale 2 to 3.
                            CaculatorGear(g, 4, 0, 1, 2, 3);
                        }
                    }
                    else if (indexmap <= 20)
                    {
                        int rndValue = Random.Range(0, 100);
                        if (rndValue < 76)
                        {
                            // Band 11 to 20 shifts every range up by one image: common 1 to 4,
                            // rare 1 to 3, epic 1 to 2.
                            CaculatorGear(g, 76, 1, 4);
                        }
                        else if (rndValue < 96)
                        {
                            CaculatorGear(g, 20, 1, 3, 1, 2);
                        }
                        else
                        {
                            CaculatorGear(g, 4, 1, 2, 2, 3);
                        }
                    }
                    else if (indexmap <= 30)
                    {
                        int rndValue = Random.Range(0, 100);
                        if (rndValue < 76)
                        {
                            // Band 21 to 30 shifts by two: common 2 to 5.
                            CaculatorGear(g, 76, 2, 5);
                        }
                        else if (rndValue < 96)
                        {
                            CaculatorGear(g, 20, 2, 4, 1, 2);
                        }
                        else
                        {
                            CaculatorGear(g, 4, 2, 3, 2, 3);
                        }
                    }
                    // An indexmap above 30 matches no band, so g is returned with only TypeGear,
                    // levelGear and valueUpgrade set, and CaculatorGear never runs.
                    return g;
                }
            case "hard":
                {
                    GearBase g = new GearBase();
                    g.TypeGear = 0;
                    g.levelGear = 0;
                    g.valueUpgrade = 0;
                    // Hard starts three images above normal: bases 3, 4 and 5 for the three bands.
                    if (indexmap <= 10)
                    {
                        int rndValue = Random.Range(0, 100);
                        if (rndValue < 76)
                        {
                            CaculatorGear(g, 76, 3, 6);
                        }
                        else if (rndValue < 96)
                        {
                            CaculatorGear(g, 20, 3, 5, 1, 2);
                        }
                        else
                        {
                            CaculatorGear(g, 4, 3, 4, 2, 3);
                        }
                    }
                    else if (indexmap <= 20)
                    {
                        int rndValue = Random.Range(0, 100);
                        if (rndValue < 76)
                        {
                            // Second hard band: common 4 to 7, rare 4 to 6, epic 4 to 5.
                            CaculatorGear(g, 76, 4, 7);
                        }
                        else if (rndValue < 96)
                        {
                            CaculatorGear(g, 20, 4, 6, 1, 2);
                        }
                        else
                        {
                            CaculatorGear(g, 4, 4, 5, 2, 3);
                        }
                    }
                    else if (indexmap <= 30)
                    {
                        int rndValue = Random.Range(0, 100);
                        if (rndValue < 76)
                        {
                            // Third hard band: common 5 to 8.
                            CaculatorGear(g, 76, 5, 8);
                        }
                        else if (rndValue < 96)
                        {
                            CaculatorGear(g, 20, 5, 7, 1, 2);
                        }
                        else
                        {
                            CaculatorGear(g, 4, 5, 6, 2, 3);
                        }
                    }
                    return g;
                }
            // God uses bases 6, 7 and 8.
            case "god":
                {
                    GearBase g = new GearBase();
                    g.TypeGear = 0;
                    g.levelGear = 0;
                    g.valueUpgrade = 0;
                    if (indexmap <= 10)
                    {
                        int rndValue = Random.Range(0, 100);
                        if (rndValue < 76)
                        {
                            // First god band: common 6 to 9, with image 6 taking 27 of 40 weight.
                            CaculatorGear(g, 76, 6, 9);
                        }
                        else if (rndValue < 96)
                        {
                            CaculatorGear(g, 20, 6, 8, 1, 2);
                        }
                        else
                        {
                            CaculatorGear(g, 4, 6, 7, 2, 3);
                        }
                    }
                    else if (indexmap <= 20)
                    {
                        int rndValue = Random.Range(0, 100);
                        if (rndValue < 76)
                        {
                            CaculatorGear(g, 76, 7, 10);
                        }
                        else if (rndValue < 96)
                        {
                            CaculatorGear(g, 20, 7, 9, 1, 2);
                        }
                        else
                        {
                            CaculatorGear(g, 4, 7, 8, 2, 3);
                        }
                    }
                    else if (indexmap <= 30)
                    {
                        int rndValue = Random.Range(0, 100);
                        if (rndValue < 76)
                        {
                            // The top band is capped at image 10: common spans 8 to 10, three
                            // images weighted 9:3:1, instead of four.
                            CaculatorGear(g, 76, 8, 10);
                        }
                        else if (rndValue < 96)
                        {
                            CaculatorGear(g, 20, 8, 9, 1, 2);
                        }
                        else
                        {
                            // Epic in the top band has equal ends, so r is 0 and image 8 is fixed.
                            CaculatorGear(g, 4, 8, 8, 2, 3);
                        }
                    }
                    return g;
                }
            // Hellgate uses exactly the same ranges and tiers as god for weapons.
            case "hellgate":
                {
                    GearBase g = new GearBase();
                    g.TypeGear = 0;
                    g.levelGear = 0;
                    g.valueUpgrade = 0;
                    if (indexmap <= 10)
                    {
                        int rndValue = Random.Range(0, 100);
                        if (rndValue < 76)
                        {
                            CaculatorGear(g, 76, 6, 9);
                        }
                        else if (rndValue < 96)
                        {
                            CaculatorGear(g, 20, 6, 8, 1, 2);
                        }
                        else
                        {
                            CaculatorGear(g, 4, 6, 7, 2, 3);
                        }
                    }
                    else if (indexmap <= 20)
                    {
                        int rndValue = Random.Range(0, 100);
                        if (rndValue < 76)
                        {
                            CaculatorGear(g, 76, 7, 10);
                        }
                        else if (rndValue < 96)
                        {
                            CaculatorGear(g, 20, 7, 9, 1, 2);
                        }
                        else
                        {
                            CaculatorGear(g, 4, 7, 8, 2, 3);
                        }
                    }
                    else if (indexmap <= 30)
                    {
                        int rndValue = Random.Range(0, 100);
                        if (rndValue < 76)
                        {
                            CaculatorGear(g, 76, 8, 10);
                        }
                        else if (rndValue < 96)
                        {
                            CaculatorGear(g, 20, 8, 9, 1, 2);
                        }
                        else
                        {
                            CaculatorGear(g, 4, 8, 8, 2, 3);
                        }
                    }
                    return g;
                }
        }
        // Reached only when modemap matches none of the five cases. The string comparison is exact
        // and case-sensitive.
        return null;
    }
    /// <summary>
    /// Helmet counterpart of CreateNewWeapon: TypeGear 1, with the same mode and band ranges, so
    /// the same CaculatorGear draw decides the image. The helmet table in value then supplies its
    /// numbers.
    /// </summary>
    public GearBase CreateNewHelmet(string modemap, int indexmap)
    {
        switch (modemap)
        {
            case "easy":
                {
                    GearBase g = new GearBase();
                    g.TypeGear = 1;
                    g.levelGear = 0;
                    g.valueUpgrade = 0;
                    // As for weapons, easy always uses the common tier over images 0 to 3.
                    CaculatorGear(g, 76, 0, 3);
                    return g;
                }
            case "normal":
                {
                    GearBase g = new GearBase();
                    g.TypeGear = 1;
                    g.levelGear = 0;
                    g.valueUpgrade = 0;
                    // Bands of ten on indexmap, bases 0, 1 and 2, as in CreateNewWeapon.
                    if (indexmap <= 10)
                    {
                        int rndValue = Random.Range(0, 100);
                        if (rndValue < 76)
                        {
                            CaculatorGear(g, 76, 0, 3);
                        }
                        else if (rndValue < 96)
                        {
                            CaculatorGear(g, 20, 0, 2, 1, 2);
                        }
                        else
                        {
                            CaculatorGear(g, 4, 0, 1, 2, 3);
                        }
                    }
                    else if (indexmap <= 20)
                    {
                        int rndValue = Random.Range(0, 100);
                        if (rndValue < 76)
                        {
                            CaculatorGear(g, 76, 1, 4);
                        }
                        else if (rndValue < 96)
                        {
                            CaculatorGear(g, 20, 1, 3, 1, 2);
                        }
                        else
                        {
                            CaculatorGear(g, 4, 1, 2, 2, 3);
                        }
                    }
                    else if (indexmap <= 30)
                    {
                        int rndValue = Random.Range(0, 100);
                        if (rndValue < 76)
                        {
                            CaculatorGear(g, 76, 2, 5);
                        }
                        else if (rndValue < 96)
                        {
                            CaculatorGear(g, 20, 2, 4, 1, 2);
                        }
                        else
                        {
                            CaculatorGear(g, 4, 2, 3, 2, 3);
                        }
                    }
                    // Past 30, the helmet is returned without CaculatorGear having set its image
                    // or values.
                    return g;
                }
            case "hard":
                {
                    GearBase g = new GearBase();
                    g.TypeGear = 1;
                    g.levelGear = 0;
                    g.valueUpgrade = 0;
                    if (indexmap <= 10)
                    {
                        int rndValue = Random.Range(0, 100);
                        if (rndValue < 76)
                        {
                            CaculatorGear(g, 76, 3, 6);
                        }
                        else if (rndValue < 96)
                        {
                            CaculatorGear(g, 20, 3, 5, 1, 2);
                        }
                        else
                        {
                            CaculatorGear(g, 4, 3, 4, 2, 3);
                        }
                    }
                    else if (indexmap <= 20)
                    {
                        int rndValue = Random.Range(0, 100);
                        if (rndValue < 76)
                        {
                            CaculatorGear(g, 76, 4, 7);
                        }
                        else if (rndValue < 96)
                        {
                            CaculatorGear(g, 20, 4, 6, 1, 2);
                        }
                        else
                        {
                            CaculatorGear(g, 4, 4, 5, 2, 3);
                        }
                    }
                    else if (indexmap <= 30)
                    {
                        int rndValue = Random.Range(0, 100);
                        if (rndValue < 76)
                        {
                            CaculatorGear(g, 76, 5, 8);
                        }
                        else if (rndValue < 96)
                        {
                            CaculatorGear(g, 20, 5, 7, 1, 2);
                        }
                        else
                        {
                            CaculatorGear(g, 4, 5, 6, 2, 3);
                        }
                    }
                    return g;
                }
            // God and hellgate use bases 6, 7 and 8 here too.
            case "god":
                {
                    GearBase g = new GearBase();
                    g.TypeGear = 1;
                    g.levelGear = 0;
                    g.valueUpgrade = 0;
                    if (indexmap <= 10)
                    {
                        int rndValue = Random.Range(0, 100);
                        if (rndValue < 76)
                        {
                            CaculatorGear(g, 76, 6, 9);
                        }
                        else if (rndValue < 96)
                        {
                            CaculatorGear(g, 20, 6, 8, 1, 2);
                        }
                        else
                        {
                            CaculatorGear(g, 4, 6, 7, 2, 3);
                        }
                    }
                    else if (indexmap <= 20)
                    {
                        int rndValue = Random.Range(0, 100);
                        if (rndValue < 76)
                        {
                            CaculatorGear(g, 76, 7, 10);
                        }
                        else if (rndValue < 96)
                        {
                            CaculatorGear(g, 20, 7, 9, 1, 2);
                        }
                        else
                        {
                            CaculatorGear(g, 4, 7, 8, 2, 3);
                        }
                    }
                    else if (indexmap <= 30)
                    {
                        int rndValue = Random.Range(0, 100);
                        if (rndValue < 76)
                        {
                            CaculatorGear(g, 76, 8, 10);
                        }
                        else if (rndValue < 96)
                        {
                            CaculatorGear(g, 20, 8, 9, 1, 2);
                        }
                        else
                        {
                            CaculatorGear(g, 4, 8, 0, 2, 3);
                        }
                    }
                    return g;
                }
            case "hellgate":
                {
                    GearBase g = new GearBase();
                    g.TypeGear = 1;
                    g.levelGear = 0;
                    g.valueUpgrade = 0;
                    if (indexmap <= 10)
                    {
                        int rndValue = Random.Range(0, 100);
                        if (rndValue < 76)
                        {
                            CaculatorGear(g, 76, 6, 9);
                        }
                        else if (rndValue < 96)
                        {
                            CaculatorGear(g, 20, 6, 8, 1, 2);
                        }
                        else
                        {
                            CaculatorGear(g, 4, 6, 7, 2, 3);
                        }
                    }
                    else if (indexmap <= 20)
                    {
                        int rndValue = Random.Range(0, 100);
                        if (rndValue < 76)
                        {
                            CaculatorGear(g, 76, 7, 10);
                        }
                        else if (rndValue < 96)
                        {
                            CaculatorGear(g, 20, 7, 9, 1, 2);
                        }
                        else
                        {
                            CaculatorGear(g, 4, 7, 8, 2, 3);
                        }
                    }
                    else if (indexmap <= 30)
                    {
                        int rndValue = Random.Range(0, 100);
                        if (rndValue < 76)
                        {
                            CaculatorGear(g, 76, 8, 10);
                        }
                        else if (rndValue < 96)
                        {
                            CaculatorGear(g, 20, 8, 9, 1, 2);
                        }
                        else
                        {
                            CaculatorGear(g, 4, 8, 0, 2, 3);
                        }
                    }
                    return g;
                }
        }
        // Null for an unrecognised mode, as with weapons.
        return null;
    }
    /// <summary>
    /// Body armour version, TypeGear 2. Its mode and band ranges match CreateNewWeapon case for
    /// case, including the fixed image 8 for the top-band epic tier in god and hellgate.
    /// </summary>
    public GearBase CreateNewBody(string modemap, int indexmap)
    {
        switch (modemap)
        {
            case "easy":
                {
                    GearBase g = new GearBase();
                    g.TypeGear = 2;
                    g.levelGear = 0;
                    g.valueUpgrade = 0;
                    // Easy body armour: common tier, images 0 to 3, scale 0 to 1.
                    CaculatorGear(g, 76, 0, 3);
                    return g;
                }
            case "normal":
                {
                    GearBase g = new GearBase();
                    g.TypeGear = 2;
                    g.levelGear = 0;
                    g.valueUpgrade = 0;
                    // Normal bands use bases 0, 1 and 2.
                    if (indexmap <= 10)
                    {
                        int rndValue = Random.Range(0, 100);
                        if (rndValue < 76)
                        {
                            CaculatorGear(g, 76, 0, 3);
                        }
                        else if (rndValue < 96)
                        {
                            CaculatorGear(g, 20, 0, 2, 1, 2);
                        }
                        else
                        {
                            CaculatorGear(g, 4, 0, 1, 2, 3);
                        }
                    }
                    else if (indexmap <= 20)
                    {
                        int rndValue = Random.Range(0, 100);
                        if (rndValue < 76)
                        {
                            CaculatorGear(g, 76, 1, 4);
                        }
                        else if (rndValue < 96)
                        {
                            CaculatorGear(g, 20, 1, 3, 1, 2);
                        }
                        else
                        {
                            CaculatorGear(g, 4, 1, 2, 2, 3);
                        }
                    }
                    else if (indexmap <= 30)
                    {
                        int rndValue = Random.Range(0, 100);
                        if (rndValue < 76)
                        {
                            CaculatorGear(g, 76, 2, 5);
                        }
                        else if (rndValue < 96)
                        {
                            CaculatorGear(g, 20, 2, 4, 1, 2);
                        }
                        else
                        {
                            CaculatorGear(g, 4, 2, 3, 2, 3);
                        }
                    }
                    return g;
                }
            case "hard":
                {
                    GearBase g = new GearBase();
                    g.TypeGear = 2;
                    g.levelGear = 0;
                    g.valueUpgrade = 0;
                    if (indexmap <= 10)
                    {
                        int rndValue = Random.Range(0, 100);
                        if (rndValue < 76)
                        {
                            CaculatorGear(g, 76, 3, 6);
                        }
                        else if (rndValue < 96)
                        {
                            CaculatorGear(g, 20, 3, 5, 1, 2);
                        }
                        else
                        {
                            CaculatorGear(g, 4, 3, 4, 2, 3);
                        }
                    }
                    else if (indexmap <= 20)
                    {
                        int rndValue = Random.Range(0, 100);
                        if (rndValue < 76)
                        {
                            CaculatorGear(g, 76, 4, 7);
                        }
                        else if (rndValue < 96)
                        {
                            CaculatorGear(g, 20, 4, 6, 1, 2);
                        }
                        else
                        {
                            CaculatorGear(g, 4, 4, 5, 2, 3);
                        }
                    }
                    else if (indexmap <= 30)
                    {
                        int rndValue = Random.Range(0, 100);
                        if (rndValue < 76)
                        {
                            CaculatorGear(g, 76, 5, 8);
                        }
                        else if (rndValue < 96)
                        {
                            CaculatorGear(g, 20, 5, 7, 1, 2);
                        }
                        else
                        {
                            CaculatorGear(g, 4, 5, 6, 2, 3);
                        }
                    }
                    return g;
                }
            case "god":
                {
                    GearBase g = new GearBase();
                    g.TypeGear = 2;
                    g.levelGear = 0;
                    g.valueUpgrade = 0;
                    if (indexmap <= 10)
                    {
                        int rndValue = Random.Range(0, 100);
                        if (rndValue < 76)
                        {
                            CaculatorGear(g, 76, 6, 9);
                        }
                        else if (rndValue < 96)
                        {
                            CaculatorGear(g, 20, 6, 8, 1, 2);
                        }
                        else
                        {
                            CaculatorGear(g, 4, 6, 7, 2, 3);
                        }
                    }
                    else if (indexmap <= 20)
                    {
                        int rndValue = Random.Range(0, 100);
                        if (rndValue < 76)
                        {
                            CaculatorGear(g, 76, 7, 10);
                        }
                        else if (rndValue < 96)
                        {
                            CaculatorGear(g, 20, 7, 9, 1, 2);
                        }
                        else
                        {
                            CaculatorGear(g, 4, 7, 8, 2, 3);
                        }
                    }
                    else if (indexmap <= 30)
                    {
                        int rndValue = Random.Range(0, 100);
                        if (rndValue < 76)
                        {
                            CaculatorGear(g, 76, 8, 10);
                        }
                        else if (rndValue < 96)
                        {
                            CaculatorGear(g, 20, 8, 9, 1, 2);
                        }
                        else
                        {
                            // Equal ends, so the epic top-band body is always image 8.
                            CaculatorGear(g, 4, 8, 8, 2, 3);
                        }
                    }
                    return g;
                }
            case "hellgate":
                {
                    GearBase g = new GearBase();
                    g.TypeGear = 2;
                    g.levelGear = 0;
                    g.valueUpgrade = 0;
                    if (indexmap <= 10)
                    {
                        int rndValue = Random.Range(0, 100);
                        if (rndValue < 76)
                        {
                            CaculatorGear(g, 76, 6, 9);
                        }
                        else if (rndValue < 96)
                        {
                            CaculatorGear(g, 20, 6, 8, 1, 2);
                        }
                        else
                        {
                            CaculatorGear(g, 4, 6, 7, 2, 3);
                        }
                    }
                    else if (indexmap <= 20)
                    {
                        int rndValue = Random.Range(0, 100);
                        if (rndValue < 76)
                        {
                            CaculatorGear(g, 76, 7, 10);
                        }
                        else if (rndValue < 96)
                        {
                            CaculatorGear(g, 20, 7, 9, 1, 2);
                        }
                        else
                        {
                            CaculatorGear(g, 4, 7, 8, 2, 3);
                        }
                    }
                    else if (indexmap <= 30)
                    {
                        int rndValue = Random.Range(0, 100);
                        if (rndValue < 76)
                        {
                            CaculatorGear(g, 76, 8, 10);
                        }
                        else if (rndValue < 96)
                        {
                            CaculatorGear(g, 20, 8, 9, 1, 2);
                        }
                        else
                        {
                            CaculatorGear(g, 4, 8, 8, 2, 3);
                        }
                    }
                    return g;
                }
        }
        // Null for an unrecognised mode.
        return null;
    }
    /// <summary>
    /// Ring version, TypeGear 3, with the same ranges as CreateNewWeapon. No CreateNew method here
    /// rolls wings: TypeGear 4 pieces in this class come only from CreateGear.
    /// </summary>
    public GearBase CreateNewRing(string modemap, int indexmap)
    {
        switch (modemap)
        {
            case "easy":
                {
                    GearBase g = new GearBase();
                    g.TypeGear = 3;
                    g.levelGear = 0;
                    g.valueUpgrade = 0;
                    // Easy ring: common tier over images 0 to 3.
                    CaculatorGear(g, 76, 0, 3);
                    return g;
                }
            case "normal":
                {
                    GearBase g = new GearBase();
                    g.TypeGear = 3;
                    g.levelGear = 0;
                    g.valueUpgrade = 0;
                    if (indexmap <= 10)
                    {
                        int rndValue = Random.Range(0, 100);
                        if (rndValue < 76)
                        {
                            CaculatorGear(g, 76, 0, 3);
                        }
                        else if (rndValue < 96)
                        {
                            CaculatorGear(g, 20, 0, 2, 1, 2);
                        }
                        else
                        {
                            CaculatorGear(g, 4, 0, 1, 2, 3);
                        }
                    }
                    else if (indexmap <= 20)
                    {
                        int rndValue = Random.Range(0, 100);
                        if (rndValue < 76)
                        {
                            CaculatorGear(g, 76, 1, 4);
                        }
                        else if (rndValue < 96)
                        {
                            CaculatorGear(g, 20, 1, 3, 1, 2);
                        }
                        else
                        {
                            CaculatorGear(g, 4, 1, 2, 2, 3);
                        }
                    }
                    else if (indexmap <= 30)
                    {
                        int rndValue = Random.Range(0, 100);
                        if (rndValue < 76)
                        {
                            CaculatorGear(g, 76, 2, 5);
                        }
                        else if (rndValue < 96)
                        {
                            CaculatorGear(g, 20, 2, 4, 1, 2);
                        }
                        else
                        {
                            CaculatorGear(g, 4, 2, 3, 2, 3);
                        }
                    }
                    return g;
                }
            case "hard":
                {
                    GearBase g = new GearBase();
                    g.TypeGear = 3;
                    g.levelGear = 0;
                    g.valueUpgrade = 0;
                    if (indexmap <= 10)
                    {
                        int rndValue = Random.Range(0, 100);
                        if (rndValue < 76)
                        {
                            CaculatorGear(g, 76, 3, 6);
                        }
                        else if (rndValue < 96)
                        {
                            CaculatorGear(g, 20, 3, 5, 1, 2);
                        }
                        else
                        {
                            CaculatorGear(g, 4, 3, 4, 2, 3);
                        }
                    }
                    else if (indexmap <= 20)
                    {
                        int rndValue = Random.Range(0, 100);
                        if (rndValue < 76)
                        {
                            CaculatorGear(g, 76, 4, 7);
                        }
                        else if (rndValue < 96)
                        {
                            CaculatorGear(g, 20, 4, 6, 1, 2);
                        }
                        else
                        {
                            CaculatorGear(g, 4, 4, 5, 2, 3);
                        }
                    }
                    else if (indexmap <= 30)
                    {
                        int rndValue = Random.Range(0, 100);
                        if (rndValue < 76)
                        {
                            CaculatorGear(g, 76, 5, 8);
                        }
                        else if (rndValue < 96)
                        {
                            CaculatorGear(g, 20, 5, 7, 1, 2);
                        }
                        else
                        {
                            CaculatorGear(g, 4, 5, 6, 2, 3);
                        }
                    }
                    return g;
                }
            case "god":
                {
                    GearBase g = new GearBase();
                    g.TypeGear = 3;
                    g.levelGear = 0;
                    g.valueUpgrade = 0;
                    if (indexmap <= 10)
                    {
                        int rndValue = Random.Range(0, 100);
                        if (rndValue < 76)
                        {
                            CaculatorGear(g, 76, 6, 9);
                        }
                        else if (rndValue < 96)
                        {
                            CaculatorGear(g, 20, 6, 8, 1, 2);
                        }
                        else
                        {
                            CaculatorGear(g, 4, 6, 7, 2, 3);
                        }
                    }
                    else if (indexmap <= 20)
                    {
                        int rndValue = Random.Range(0, 100);
                        if (rndValue < 76)
                        {
                            CaculatorGear(g, 76, 7, 10);
                        }
                        else if (rndValue < 96)
                        {
                            CaculatorGear(g, 20, 7, 9, 1, 2);
                        }
                        else
                        {
                            CaculatorGear(g, 4, 7, 8, 2, 3);
                        }
                    }
                    else if (indexmap <= 30)
                    {
                        int rndValue = Random.Range(0, 100);
                        if (rndValue < 76)
                        {
                            // Top god band for rings: common 8 to 10, weighted 9:3:1.
                            CaculatorGear(g, 76, 8, 10);
                        }
                        else if (rndValue < 96)
                        {
                            CaculatorGear(g, 20, 8, 9, 1, 2);
                        }
                        else
                        {
                            CaculatorGear(g, 4, 8, 8, 2, 3);
                        }
                    }
                    return g;
                }
            case "hellgate":
                {
                    GearBase g = new GearBase();
                    g.TypeGear = 3;
                    g.levelGear = 0;
                    g.valueUpgrade = 0;
                    if (indexmap <= 10)
                    {
                        int rndValue = Random.Range(0, 100);
                        if (rndValue < 76)
                        {
                            CaculatorGear(g, 76, 6, 9);
                        }
                        else if (rndValue < 96)
                        {
                            CaculatorGear(g, 20, 6, 8, 1, 2);
                        }
                        else
                        {
                            CaculatorGear(g, 4, 6, 7, 2, 3);
                        }
                    }
                    else if (indexmap <= 20)
                    {
                        int rndValue = Random.Range(0, 100);
                        if (rndValue < 76)
                        {
                            CaculatorGear(g, 76, 7, 10);
                        }
                        else if (rndValue < 96)
                        {
                            CaculatorGear(g, 20, 7, 9, 1, 2);
                        }
                        else
                        {
                            CaculatorGear(g, 4, 7, 8, 2, 3);
                        }
                    }
                    else if (indexmap <= 30)
                    {
                        int rndValue = Random.Range(0, 100);
                        if (rndValue < 76)
                        {
                            CaculatorGear(g, 76, 8, 10);
                        }
                        else if (rndValue < 96)
                        {
                            CaculatorGear(g, 20, 8, 9, 1, 2);
                        }
                        else
                        {
                            CaculatorGear(g, 4, 8, 8, 2, 3);
                        }
                    }
                    return g;
                }
        }
        // Null for an unrecognised mode.
        return null;
    }
    /// <summary>
    /// Fills a fresh GearBase. It records the tier percentage, picks indexImage from indeximg1 to
    /// indeximg2 with weights falling by a factor of three per step, and rolls OriValue,
    /// speedUpgrade and one to three bonus lines from the slot's table in value. scalevl1 to
    /// scalevl2 is the tier's slice of 0 to 3, and dividing by 3 later turns it into a fraction of
    /// each table span. Bonus lines are appended, so calling this twice on one piece would add a
    /// second set.
    /// </summary>
    void CaculatorGear(GearBase g, float typeRate, int indeximg1, int indeximg2, float scalevl1 = 0, float scalevl2 = 1)
    {
        // TypeRate holds the tier's percentage chance: 76, 20 or 4 as passed by the callers.
        g.TypeRate = typeRate;
        // r is the number of steps above indeximg1; for a range of 0 to 3, it is 3.
        float r = indeximg2 - indeximg1;
        float n = 0;
        // n becomes the total weight 3^0 + … + 3^r: 1+3+9+27 = 40 for r = 3, and 1 when both ends
        // are equal.
        for (int i = 0; i <= r; i++)
        {
            n += Mathf.Pow(3, i);
        }
        // Float Random.Range includes both ends, so rateArmeChar lies in 0 to n inclusive.
        float rateArmeChar = (Random.Range(0f, 100f) * n) / 100f;
        // n is reused to hold the chosen offset. It stays 0 if the loop below does not run.
        n = 0;
        for (int i = 0; i <= r; i++)
        {
            // Offset i owns a slice of width 3^(r-i), largest first. With r = 3 and rateArmeChar
            // 32: 32 > 27, so 27 is taken off, leaving 5; 5 <= 9, so offset 1 is chosen. The top
            // value, 40, walks down to 1 and picks offset 3.
            if (rateArmeChar <= Mathf.Pow(3, r - i))
            {
                n = i;
                // Stopping here keeps the first slice that fits; later iterations would otherwise
                // overwrite n.
                break;
            }
            // Not in this slice: remove its width and test the next, smaller one.
            rateArmeChar -= Mathf.Pow(3, r - i);
        }
        // Offset added to the low end. RoundToInt only converts the whole-number float to int.
        g.indexImage = indeximg1 + Mathf.RoundToInt(n);
        //-----------------------------------
        int rateBonus;
        // 0 to 11: six values give one bonus line (50 percent), four give two (about 33 percent),
        // and two give three (about 17 percent).
        rateBonus = Random.Range(0, 12);// rate line
        if (rateBonus < 6)
        {
            rateBonus = 1;
        }
        else if (rateBonus < 10)
        {
            rateBonus = 2;
        }
        else
        {
            rateBonus = 3;
        }
        //----- Rate sharp
        float tempVal;
        // One scale draw in the tier's range drives both the base value and the upgrade speed;
        // each bonus line draws its own below.
        tempVal = Random.Range(scalevl1, scalevl2);

        // Kept on the piece as the raw 0-to-3 figure, before the division by 3.
        g.defaultScale = tempVal;
        // Each case does the same work against its own slot table. A TypeGear outside 0 to 4
        // matches none, leaving only TypeRate, indexImage and defaultScale set.
        switch (g.TypeGear)
        {
            case 0:
                // Base value = low end + span × scale / 3. With DefaultValue 10 and 40 and scale
                // 1.5: 10 + 30 × 0.5 = 25. Mathf.Abs makes the span positive, so the value grows
                // upward from DefaultValue[0] even if the pair is stored high-first.
                g.OriValue = value.weapon[g.indexImage].DefaultValue[0] + Mathf.Abs(value.weapon[g.indexImage].DefaultValue[1] - value.weapon[g.indexImage].DefaultValue[0]) * tempVal / 3;
                // Formatting with "F" and parsing back rounds to the culture's default fixed-point
                // decimals (two in common cultures). Both calls use the current culture, so the
                // number format matches on both sides.
                g.OriValue = float.Parse(g.OriValue.ToString("F"));
                // Upgrade speed uses the same formula and the same scale, so a piece rolled high
                // in its tier also gets a speed high in its speedDefault span.
                g.speedUpgrade = value.weapon[g.indexImage].speedDefault[0] + Mathf.Abs(value.weapon[g.indexImage].speedDefault[1] - value.weapon[g.indexImage].speedDefault[0]) * tempVal / 3;
                g.speedUpgrade = float.Parse(g.speedUpgrade.ToString("F"));
                // Each iteration picks a property independently, so the same property can appear
                // more than once; getValueGear adds duplicates together.
                for (int i = 0; i < rateBonus; i++)
                {
                    // random index bonus
                    int rndTempBonus = Random.Range(0, value.weapon[g.indexImage].value.Count);
                    // tl is the table entry for this image; its value list both sets the range for
                    // the code draw above and holds the LimitValue bounds.
                    var tl = value.weapon[g.indexImage];
                    // indexProperties and valueProperties are parallel: entry k of one belongs
                    // with entry k of the other, which the ShowInfo methods and getValueGear rely
                    // on.
                    g.indexProperties.Add(rndTempBonus);
                    // Bonus = LimitValue low + span × a fresh scale / 3. In the rare tier (scale 1
                    // to 2), a line with limits 0 and 9 lands between 3 and 6 before rounding.
                    float rndValBonus = tl.value[rndTempBonus].LimitValue[0] + Mathf.Abs(tl.value[rndTempBonus].LimitValue[1] - tl.value[rndTempBonus].LimitValue[0]) * Random.Range(scalevl1, scalevl2) / 3;
                    // Rounded the same way as the base value.
                    rndValBonus = float.Parse(rndValBonus.ToString("F"));
                    // Added at the same position as its code, keeping the two lists in step.
                    g.valueProperties.Add(rndValBonus);
                }

                break;
            case 1:
                // Helmet branch: the same steps over value.helmet.
                g.OriValue = value.helmet[g.indexImage].DefaultValue[0] + Mathf.Abs(value.helmet[g.indexImage].DefaultValue[1] - value.helmet[g.indexImage].DefaultValue[0]) * tempVal / 3;
                g.OriValue = float.Parse(g.OriValue.ToString("F"));

                g.speedUpgrade = value.helmet[g.indexImage].speedDefault[0] + Mathf.Abs(value.helmet[g.indexImage].speedDefault[1] - value.helmet[g.indexImage].speedDefault[0]) * tempVal / 3;
                g.speedUpgrade = float.Parse(g.speedUpgrade.ToString("F"));
                for (int i = 0; i < rateBonus; i++)
                {
                    // random index bonus
                    int rndTempBonus = Random.Range(0, value.helmet[g.indexImage].value.Count);
                    var tl = value.helmet[g.indexImage];
                    g.indexProperties.Add(rndTempBonus);
                    float rndValBonus = tl.value[rndTempBonus].LimitValue[0] + Mathf.Abs(tl.value[rndTempBonus].LimitValue[1] - tl.value[rndTempBonus].LimitValue[0]) * Random.Range(scalevl1, scalevl2) / 3;
                    rndValBonus = float.Parse(rndValBonus.ToString("F"));
                    g.valueProperties.Add(rndValBonus);
                }
                break;
            case 2:
                // Body branch, using value.body.
                g.OriValue = value.body[g.indexImage].DefaultValue[0] + Mathf.Abs(value.body[g.indexImage].DefaultValue[1] - value.body[g.indexImage].DefaultValue[0]) * tempVal / 3;
                g.OriValue = float.Parse(g.OriValue.ToString("F"));

                g.speedUpgrade = value.body[g.indexImage].speedDefault[0] + Mathf.Abs(value.body[g.indexImage].speedDefault[1] - value.body[g.indexImage].speedDefault[0]) * tempVal / 3;
                g.speedUpgrade = float.Parse(g.speedUpgrade.ToString("F"));
                for (int i = 0; i < rateBonus; i++)
                {
                    // random index bonus
                    int rndTempBonus = Random.Range(0, value.body[g.indexImage].value.Count);
                    var tl = value.body[g.indexImage];
                    g.indexProperties.Add(rndTempBonus);
                    float rndValBonus = tl.value[rndTempBonus].LimitValue[0] + Mathf.Abs(tl.value[rndTempBonus].LimitValue[1] - tl.value[rndTempBonus].LimitValue[0]) * Random.Range(scalevl1, scalevl2) / 3;
                    rndValBonus = float.Parse(rndValBonus.ToString("F"));
                    g.valueProperties.Add(rndValBonus);
                }
                break;
            case 3:
                // Ring branch, using value.ring.
                g.OriValue = value.ring[g.indexImage].DefaultValue[0] + Mathf.Abs(value.ring[g.indexImage].DefaultValue[1] - value.ring[g.indexImage].DefaultValue[0]) * tempVal / 3;
                g.OriValue = float.Parse(g.OriValue.ToString("F"));

                g.speedUpgrade = value.ring[g.indexImage].speedDefault[0] + Mathf.Abs(value.ring[g.indexImage].speedDefault[1] - value.ring[g.indexImage].speedDefault[0]) * tempVal / 3;
                g.speedUpgrade = float.Parse(g.speedUpgrade.ToString("F"));
                for (int i = 0; i < rateBonus; i++)
                {
                    // random index bonus
                    int rndTempBonus = Random.Range(0, value.ring[g.indexImage].value.Count);
                    var tl = value.ring[g.indexImage];
                    g.indexProperties.Add(rndTempBonus);
                    float rndValBonus = tl.value[rndTempBonus].LimitValue[0] + Mathf.Abs(tl.value[rndTempBonus].LimitValue[1] - tl.value[rndTempBonus].LimitValue[0]) * Random.Range(scalevl1, scalevl2) / 3;
                    rndValBonus = float.Parse(rndValBonus.ToString("F"));
                    g.valueProperties.Add(rndValBonus);
                }
                break;
            case 4:
                // Wing branch, using value.wing.
                g.OriValue = value.wing[g.indexImage].DefaultValue[0] + Mathf.Abs(value.wing[g.indexImage].DefaultValue[1] - value.wing[g.indexImage].DefaultValue[0]) * tempVal / 3;
                g.OriValue = float.Parse(g.OriValue.ToString("F"));

                g.speedUpgrade = value.wing[g.indexImage].speedDefault[0] + Mathf.Abs(value.wing[g.indexImage].speedDefault[1] - value.wing[g.indexImage].speedDefault[0]) * tempVal / 3;
                g.speedUpgrade = float.Parse(g.speedUpgrade.ToString("F"));
                for (int i = 0; i < rateBonus; i++)
                {
                    // random index bonus
                    int rndTempBonus = Random.Range(0, value.wing[g.indexImage].value.Count);
                    var tl = value.wing[g.indexImage];
                    g.indexProperties.Add(rndTempBonus);
                    float rndValBonus = tl.value[rndTempBonus].LimitValue[0] + Mathf.Abs(tl.value[rndTempBonus].LimitValue[1] - tl.value[rndTempBonus].LimitValue[0]) * Random.Range(scalevl1, scalevl2) / 3;
                    rndValBonus = float.Parse(rndValBonus.ToString("F"));
                    g.valueProperties.Add(rndValBonus);
                }
                break;
        }
    }
    /// <summary>
    /// Formats one weapon bonus line as rich text: a label, the rolled value, then, inside a green
    /// color tag, the LimitValue range of that property for the piece's image. index must be valid
    /// for both parallel lists; the code stored at that position picks the label and the table
    /// entry. Codes 0 to 10 follow the same stat order as getValueGear.
    /// </summary>
    public string ShowInfoWeaponProperties(GearBase g, int index)
    {
        switch (g.indexProperties[index])
        {
            // Code 0 is shown as a flat number and code 1 as a percent; getValueGear sends them to
            // Damage and PerDamage respectively.
            case 0: return "伤害: " + g.valueProperties[index] + "<color=green> (" + value.weapon[g.indexImage].value[0].LimitValue[0] + "-" + value.weapon[g.indexImage].value[0].LimitValue[1] + ")  </color>";
            // The range shown is the table's full LimitValue span for the image, not the tier's
            // slice, so a rolled line can be compared with the whole possible span.
            case 1: return "伤害: " + g.valueProperties[index] + " %  <color=green > (" + value.weapon[g.indexImage].value[1].LimitValue[0] + "-" + value.weapon[g.indexImage].value[1].LimitValue[1] + " %)</color>";
            case 2: return "暴击率: " + g.valueProperties[index] + " %  <color=green> (" + value.weapon[g.indexImage].value[2].LimitValue[0] + "-" + value.weapon[g.indexImage].value[2].LimitValue[1] + " %)  </color>";
            case 3: return "暴击伤害: " + g.valueProperties[index] + " %  <color=green> (" + value.weapon[g.indexImage].value[3].LimitValue[0] + "-" + value.weapon[g.indexImage].value[3].LimitValue[1] + " %)  </color>";
            case 4: return "生命偷取: " + g.valueProperties[index] + "<color=green> (" + value.weapon[g.indexImage].value[4].LimitValue[0] + "-" + value.weapon[g.indexImage].value[4].LimitValue[1] + ")</color>";
            case 5: return "技能伤害: " + g.valueProperties[index] + " %  <color=green> (" + value.weapon[g.indexImage].value[5].LimitValue[0] + "-" + value.weapon[g.indexImage].value[5].LimitValue[1] + " %)  </color>";
            case 6: return "技能附加伤害: " + g.valueProperties[index] + " %  <color=green> (" + value.weapon[g.indexImage].value[6].LimitValue[0] + "-" + value.weapon[g.indexImage].value[6].LimitValue[1] + " %)  </color>";
            // The stack note is appended after the closing color tag, so it is not green.
            case 7: return "普攻附加伤害: " + g.valueProperties[index] + " %  <color=green> (" + value.weapon[g.indexImage].value[7].LimitValue[0] + "-" + value.weapon[g.indexImage].value[7].LimitValue[1] + " %)  </color> (max: 15 stacks)";
            case 8: return "冷却缩减: " + g.valueProperties[index] + " %  <color=green> (" + value.weapon[g.indexImage].value[8].LimitValue[0] + "-" + value.weapon[g.indexImage].value[8].LimitValue[1] + " %)  </color>";
            case 9: return "领主伤害: " + g.valueProperties[index] + " %  <color=green> (" + value.weapon[g.indexImage].value[9].LimitValue[0] + "-" + value.weapon[g.indexImage].value[9].LimitValue[1] + " %)  </color>";
            case 10: return "金币加成: " + g.valueProperties[index] + " %  <color=green> (" + value.weapon[g.indexImage].value[10].LimitValue[0] + "-" + value.weapon[g.indexImage].value[10].LimitValue[1] + " % ) </color>";
        }
        // Empty string for codes outside 0 to 10.
        return string.Empty;
    }
    /// <summary>
    /// Helmet lines use codes 0 to 4: paired percent and flat entries for health and armour, plus a
    /// gold line, in the order getValueGear reads them (0 PerHealth, 1 Heal, 2 PerAmor, 3 Amor, 4
    /// Gold).
    /// </summary>
    public string ShowInfoHelmetProperties(GearBase g, int index)
    {
        switch (g.indexProperties[index])
        {
            case 0: return "生命: " + g.valueProperties[index] + " %  <color=green> (" + value.helmet[g.indexImage].value[0].LimitValue[0] + "-" + value.helmet[g.indexImage].value[0].LimitValue[1] + " % ) </color>";
            case 1: return "生命: " + g.valueProperties[index] + "<color=green> (" + value.helmet[g.indexImage].value[1].LimitValue[0] + "-" + value.helmet[g.indexImage].value[1].LimitValue[1] + ")</color>";
            case 2: return "护甲: " + g.valueProperties[index] + " %  <color=green> (" + value.helmet[g.indexImage].value[2].LimitValue[0] + "-" + value.helmet[g.indexImage].value[2].LimitValue[1] + " %)  </color>";
            case 3: return "护甲: " + g.valueProperties[index] + " <color=green> (" + value.helmet[g.indexImage].value[3].LimitValue[0] + "-" + value.helmet[g.indexImage].value[3].LimitValue[1] + ")</color>";
            case 4: return "金币加成: " + g.valueProperties[index] + " % <color=green> (" + value.helmet[g.indexImage].value[4].LimitValue[0] + "-" + value.helmet[g.indexImage].value[4].LimitValue[1] + " %)</color>";
        }
        // Empty string for codes outside 0 to 4.
        return string.Empty;
    }
    /// <summary>
    /// Body lines use the same five codes and labels as helmets, but their ranges come from
    /// value.body.
    /// </summary>
    public string ShowInfoBodyProperties(GearBase g, int index)
    {
        switch (g.indexProperties[index])
        {
            case 0: return "生命: " + g.valueProperties[index] + " %  <color=green> (" + value.body[g.indexImage].value[0].LimitValue[0] + "-" + value.body[g.indexImage].value[0].LimitValue[1] + " %)  </color>";
            case 1: return "生命: " + g.valueProperties[index] + "<color=green> (" + value.body[g.indexImage].value[1].LimitValue[0] + "-" + value.body[g.indexImage].value[1].LimitValue[1] + ")</color>";
            case 2: return "护甲: " + g.valueProperties[index] + " %  <color=green> (" + value.body[g.indexImage].value[2].LimitValue[0] + "-" + value.body[g.indexImage].value[2].LimitValue[1] + " %)  </color>";
            case 3: return "护甲: " + g.valueProperties[index] + " <color=green> (" + value.body[g.indexImage].value[3].LimitValue[0] + "-" + value.body[g.indexImage].value[3].LimitValue[1] + ")  </color>";
            case 4: return "金币加成: " + g.valueProperties[index] + " % <color=green> (" + value.body[g.indexImage].value[4].LimitValue[0] + "-" + value.body[g.indexImage].value[4].LimitValue[1] + " %)</color>";
        }
        return string.Empty;
    }
    /// <summary>
    /// Ring lines use codes 0 to 8, matching the ring switch in getValueGear.
    /// </summary>
    public string ShowInfoRingProperties(GearBase g, int index)
    {
        switch (g.indexProperties[index])
        {
            case 0: return "暴击率: " + g.valueProperties[index] + " %  <color=green> (" + value.ring[g.indexImage].value[0].LimitValue[0] + "-" + value.ring[g.indexImage].value[0].LimitValue[1] + " %)  </color>";
            case 1: return "暴击伤害: " + g.valueProperties[index] + " %  <color=green> (" + value.ring[g.indexImage].value[1].LimitValue[0] + "-" + value.ring[g.indexImage].value[1].LimitValue[1] + " %)  </color>";
            case 2: return "金币加成: " + g.valueProperties[index] + " % <color=green> (" + value.ring[g.indexImage].value[2].LimitValue[0] + "-" + value.ring[g.indexImage].value[2].LimitValue[1] + " %)</color>";
            // Shown with an s suffix and keeps its decimals here, while getValueGear truncates it
            // to a whole number when adding to TimeBonus.
            case 3: return "游戏时间: " + g.valueProperties[index] + "s <color=green> (" + value.ring[g.indexImage].value[3].LimitValue[0] + "-" + value.ring[g.indexImage].value[3].LimitValue[1] + "s)  </color>";
            case 4: return "生命: " + g.valueProperties[index] + "<color=green> (" + value.ring[g.indexImage].value[4].LimitValue[0] + "-" + value.ring[g.indexImage].value[4].LimitValue[1] + ")  </color>";
            case 5: return "生命: " + g.valueProperties[index] + " %  <color=green> (" + value.ring[g.indexImage].value[5].LimitValue[0] + "-" + value.ring[g.indexImage].value[5].LimitValue[1] + " %)</color>";
            case 6: return "护甲: " + g.valueProperties[index] + "<color=green> (" + value.ring[g.indexImage].value[6].LimitValue[0] + "-" + value.ring[g.indexImage].value[6].LimitValue[1] + ")  </color>";
            case 7: return "护甲: " + g.valueProperties[index] + " % <color=green> (" + value.ring[g.indexImage].value[7].LimitValue[0] + "-" + value.ring[g.indexImage].value[7].LimitValue[1] + " %)  </color>";
            case 8: return "经验加成: " + g.valueProperties[index] + "% <color=green> (" + value.ring[g.indexImage].value[8].LimitValue[0] + "-" + value.ring[g.indexImage].value[8].LimitValue[1] + "%)  </color>";
        }
        return string.Empty;
    }
    /// <summary>
    /// Wing lines use the same nine codes and labels as rings, reading ranges from value.wing.
    /// </summary>
    public string ShowInfoWingProperties(GearBase g, int index)
    {
        switch (g.indexProperties[index])
        {
            case 0: return "暴击率: " + g.valueProperties[index] + " %  <color=green> (" + value.wing[g.indexImage].value[0].LimitValue[0] + "-" + value.wing[g.indexImage].value[0].LimitValue[1] + " %)  </color>";
            case 1: return "暴击伤害: " + g.valueProperties[index] + " %  <color=green> (" + value.wing[g.indexImage].value[1].LimitValue[0] + "-" + value.wing[g.indexImage].value[1].LimitValue[1] + " %)  </color>";
            case 2: return "金币加成: " + g.valueProperties[index] + " % <color=green> (" + value.wing[g.indexImage].value[2].LimitValue[0] + "-" + value.wing[g.indexImage].value[2].LimitValue[1] + " %)</color>";
            case 3: return "游戏时间: " + g.valueProperties[index] + "s <color=green> (" + value.wing[g.indexImage].value[3].LimitValue[0] + "-" + value.wing[g.indexImage].value[3].LimitValue[1] + "s)  </color>";
            case 4: return "生命: " + g.valueProperties[index] + "<color=green> (" + value.wing[g.indexImage].value[4].LimitValue[0] + "-" + value.wing[g.indexImage].value[4].LimitValue[1] + ")  </color>";
            case 5: return "生命: " + g.valueProperties[index] + " %  <color=green> (" + value.wing[g.indexImage].value[5].LimitValue[0] + "-" + value.wing[g.indexImage].value[5].LimitValue[1] + " %)</color>";
            case 6: return "护甲: " + g.valueProperties[index] + "<color=green> (" + value.wing[g.indexImage].value[6].LimitValue[0] + "-" + value.wing[g.indexImage].value[6].LimitValue[1] + ")  </color>";
            case 7: return "护甲: " + g.valueProperties[index] + " % <color=green> (" + value.wing[g.indexImage].value[7].LimitValue[0] + "-" + value.wing[g.indexImage].value[7].LimitValue[1] + " %)  </color>";
            case 8: return "经验加成: " + g.valueProperties[index] + "% <color=green> (" + value.wing[g.indexImage].value[8].LimitValue[0] + "-" + value.wing[g.indexImage].value[8].LimitValue[1] + "%)  </color>";
        }
        // Empty string for codes outside 0 to 8.
        return string.Empty;
    }
    /// <summary>
    /// True if any owned weapon's image falls in group value, where groups are blocks of four
    /// images. indexImage / 4 is integer division, so images 0 to 3 give 0, 4 to 7 give 1, and 8 to
    /// 10 give 2. Inside this method, the int parameter value hides the value field. An empty list
    /// gives false.
    /// </summary>
    public bool CheckWeapon(int value)
    {
        for (int i = 0; i < AddGearControl.listweapon.listweapon.Count; i++)
        {
            if (AddGearControl.listweapon.listweapon[i].indexImage / 4 == value)
                return true;
        }
        return false;
    }
    /// <summary>
    /// Same four-image grouping test over the helmet list.
    /// </summary>
    public bool CheckHelmet(int value)
    {
        for (int i = 0; i < AddGearControl.listhelmet.listhelmet.Count; i++)
        {
            if (AddGearControl.listhelmet.listhelmet[i].indexImage / 4 == value)
                return true;
        }
        return false;
    }
    /// <summary>
    /// Same four-image grouping test over the body list.
    /// </summary>
    public bool CheckArmor(int value)
    {
        for (int i = 0; i < AddGearControl.listbody.listbody.Count; i++)
        {
            if (AddGearControl.listbody.listbody[i].indexImage / 4 == value)
                return true;
        }
        return false;
    }
    /// <summary>
    /// Sums up to five equipped pieces into one ReturnValueGearChar; any argument may be null and
    /// is then skipped. Each piece adds OriValue + valueUpgrade to one stat chosen by its slot,
    /// then each bonus line adds its value to the stat named by its code. Duplicate codes add up,
    /// and unknown codes are ignored.
    /// </summary>
    public ReturnValueGearChar getValueGear(GearBase gWeapon, GearBase gHelmet, GearBase gBody, GearBase gRing, GearBase gWing)
    {
        // Starts from a fresh result on each call, so totals do not carry over between calls.
        ReturnValueGearChar returnValueGearChar = new ReturnValueGearChar();

        if (gWeapon != null)
        {
            // The weapon's base value counts as flat damage; its code-0 bonus lines add to the
            // same total.
            returnValueGearChar.Damage += gWeapon.OriValue + gWeapon.valueUpgrade;
            for (int i = 0; i < gWeapon.indexProperties.Count; i++)
            {
                // Case order has no effect; codes map as labelled in ShowInfoWeaponProperties.
                switch (gWeapon.indexProperties[i])
                {
                    case 10: returnValueGearChar.Gold += gWeapon.valueProperties[i]; break;
                    case 0: returnValueGearChar.Damage += gWeapon.valueProperties[i]; break;
                    case 1: returnValueGearChar.PerDamage += gWeapon.valueProperties[i]; break;
                    case 2: returnValueGearChar.PerCrit += gWeapon.valueProperties[i]; break;
                    case 3: returnValueGearChar.DamageCrit += gWeapon.valueProperties[i]; break;
                    case 4: returnValueGearChar.Healing += gWeapon.valueProperties[i]; break;
                    case 5: returnValueGearChar.DamageSkill += gWeapon.valueProperties[i]; break;
                    case 6: returnValueGearChar.DamageAfterSkill += gWeapon.valueProperties[i]; break;
                    case 7: returnValueGearChar.DamageCombo += gWeapon.valueProperties[i]; break;
                    case 8: returnValueGearChar.CoolDown += gWeapon.valueProperties[i]; break;
                    case 9: returnValueGearChar.DamageBoss += gWeapon.valueProperties[i]; break;
                }
            }
        }
        if (gHelmet != null)
        {
            // A helmet's base value goes to Heal, the same total fed by its code-1 lines and by
            // the flat health lines of body, ring and wing.
            returnValueGearChar.Heal += gHelmet.OriValue + gHelmet.valueUpgrade;
            for (int i = 0; i < gHelmet.indexProperties.Count; i++)
            {
                switch (gHelmet.indexProperties[i])
                {
                    case 4: returnValueGearChar.Gold += gHelmet.valueProperties[i]; break;
                    case 0: returnValueGearChar.PerHealth += gHelmet.valueProperties[i]; break;
                    case 1: returnValueGearChar.Heal += gHelmet.valueProperties[i]; break;
                    case 2: returnValueGearChar.PerAmor += gHelmet.valueProperties[i]; break;
                    case 3: returnValueGearChar.Amor += gHelmet.valueProperties[i]; break;
                }
            }
        }
        if (gBody != null)
        {
            // A body piece's base value goes to Amor, alongside flat armour lines from every slot
            // but the weapon.
            returnValueGearChar.Amor += gBody.OriValue + gBody.valueUpgrade;
            for (int i = 0; i < gBody.indexProperties.Count; i++)
            {
                switch (gBody.indexProperties[i])
                {
                    case 4: returnValueGearChar.Gold += gBody.valueProperties[i]; break;
                    case 0: returnValueGearChar.PerHealth += gBody.valueProperties[i]; break;
                    case 1: returnValueGearChar.Heal += gBody.valueProperties[i]; break;
                    case 2: returnValueGearChar.PerAmor += gBody.valueProperties[i]; break;
                    case 3: returnValueGearChar.Amor += gBody.valueProperties[i]; break;
                }
            }
        }
        if (gRing != null)
        {
            // A ring's base value goes to DamageCritD, a field no bonus line touches; crit damage
            // bonus lines go to DamageCrit instead.
            returnValueGearChar.DamageCritD += gRing.OriValue + gRing.valueUpgrade;
            for (int i = 0; i < gRing.indexProperties.Count; i++)
            {
                switch (gRing.indexProperties[i])
                {
                    case 8: returnValueGearChar.Exp += gRing.valueProperties[i]; break;
                    case 0: returnValueGearChar.PerCrit += gRing.valueProperties[i]; break;
                    case 1: returnValueGearChar.DamageCrit += gRing.valueProperties[i]; break;
                    case 2: returnValueGearChar.Gold += gRing.valueProperties[i]; break;
                    // Each line is truncated to int separately, so lines of 2.7 and 3.6 add 5, not
                    // 6.
                    case 3: returnValueGearChar.TimeBonus += (int)gRing.valueProperties[i]; break;
                    case 4: returnValueGearChar.Heal += gRing.valueProperties[i]; break;
                    case 5: returnValueGearChar.PerHealth += gRing.valueProperties[i]; break;
                    case 6: returnValueGearChar.Amor += gRing.valueProperties[i]; break;
                    case 7: returnValueGearChar.PerAmor += gRing.valueProperties[i]; break;
                }
            }
        }
        if (gWing != null)
        {
            // Wings add their base value to Damage, like weapons, while their bonus codes map
            // exactly like a ring's.
            returnValueGearChar.Damage += gWing.OriValue + gWing.valueUpgrade;
            for (int i = 0; i < gWing.indexProperties.Count; i++)
            {
                switch (gWing.indexProperties[i])
                {
                    case 8: returnValueGearChar.Exp += gWing.valueProperties[i]; break;
                    case 0: returnValueGearChar.PerCrit += gWing.valueProperties[i]; break;
                    case 1: returnValueGearChar.DamageCrit += gWing.valueProperties[i]; break;
                    case 2: returnValueGearChar.Gold += gWing.valueProperties[i]; break;
                    case 3: returnValueGearChar.TimeBonus += (int)gWing.valueProperties[i]; break;
                    case 4: returnValueGearChar.Heal += gWing.valueProperties[i]; break;
                    case 5: returnValueGearChar.PerHealth += gWing.valueProperties[i]; break;
                    case 6: returnValueGearChar.Amor += gWing.valueProperties[i]; break;
                    case 7: returnValueGearChar.PerAmor += gWing.valueProperties[i]; break;
                }
            }
        }
        // Fields no piece touched keep whatever value a new ReturnValueGearChar starts with.
        return returnValueGearChar;

    }
}
