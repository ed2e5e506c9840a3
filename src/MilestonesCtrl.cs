using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using TMPro;

/// <summary>
/// Each threshold in a fixed, ascending ladder of star counts gives a storage item the first time
/// the player's stars reach it. The ladder is walked one step at a time from the last saved step.
/// At levels above 10 only every third step gives an item.
/// </summary>
public class MilestonesCtrl : MonoBehaviour {
    public static MilestonesCtrl instance;
    /// <summary>
    /// The list is ordered by ascending stars, and the walk relies on that order. The list index
    /// doubles as the step number saved in lastGoodAwarderAt. Inserting, removing or reordering
    /// entries shifts what a saved index points at. The list is rebuilt from scratch in Start, so
    /// the passed flags on its entries start false every run.
    /// </summary>
    [HideInInspector] public List<Milestone> milestones = new List<Milestone>();
    DataCtrl data;
    /// <summary>
    /// This is the position in milestones that the running walk will check next. It is shared
    /// between CheckMilestones and the coroutine chain, so only one walk may run at a time.
    /// </summary>
    int coroutineIndex;
    /// <summary>
    /// This holds the handle of the most recent link in the coroutine chain. It is null only before
    /// the first CheckMilestones call.
    /// </summary>
    Coroutine checkMilestonesCoroutine;
    /// <summary>
    /// This is the spacing of rewarded steps above level 10: a step pays out when its index divided
    /// by this value leaves no remainder. It must not be 0, or the modulo throws. With 1, every
    /// threshold pays out at every level.
    /// </summary>
    int goodsRewardFrequency = 3;
    /// <summary>
    /// Only the first instance is registered. Later instances keep running, but instance does not
    /// point at them.
    /// </summary>
    private void Awake() {
        if (instance == null) {
            instance = this;
        }
    }
    /// <summary>
    /// The ladder is built here and the walk index starts at 0. A CheckMilestones call that runs
    /// before this Start finds an empty list, and its walk ends without awarding anything.
    /// </summary>
    void Start() {
        coroutineIndex = 0;
        AddStorageCapacityMilestones();
    }
    /// <summary>
    /// This fills milestones once per Start. Calling it again would append a second copy of the
    /// ladder after the first.
    /// </summary>
    void AddStorageCapacityMilestones() {
        AddMilestones();
    }
    void AddMilestones()
    {
        // The first nine steps have fixed thresholds and item ids. The gaps are 45 stars up to
        // 210, then 60 to 270, then 105 each up to 795. Ids repeat freely, and the same id may
        // appear at neighbouring steps.
        Milestone m1 = new Milestone { stars = 120, id = 70 };
        milestones.Add(m1);
        Milestone m2 = new Milestone { stars = 165, id = 71 };
        milestones.Add(m2);
        Milestone m3 = new Milestone { stars = 210, id = 72 };
        milestones.Add(m3);
        Milestone m4 = new Milestone { stars = 270, id = 72 };
        milestones.Add(m4);
        Milestone m5 = new Milestone { stars = 375, id = 71 };
        milestones.Add(m5);
        Milestone m6 = new Milestone { stars = 480, id = 72 };
        milestones.Add(m6);
        Milestone m7 = new Milestone { stars = 585, id = 70 };
        milestones.Add(m7);
        Milestone m8 = new Milestone { stars = 690, id = 71 };
        milestones.Add(m8);
        Milestone m9 = new Milestone { stars = 795, id = 70 };
        milestones.Add(m9);
        // From here on, the item id of each step is drawn again every time the list is built. The
        // item given for a step can therefore differ between runs. The gaps also change: from 795
        // to 1017 is 222 stars. This first drawn band has 9 entries, 1017 to 2795, each about 222
        // stars apart.
        Milestone m10 = new Milestone { stars = 1017, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m10);
        Milestone m11 = new Milestone { stars = 1239, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m11);
        Milestone m12 = new Milestone { stars = 1462, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m12);
        Milestone m13 = new Milestone { stars = 1684, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m13);
        Milestone m14 = new Milestone { stars = 1906, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m14);
        Milestone m15 = new Milestone { stars = 2128, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m15);
        Milestone m16 = new Milestone { stars = 2351, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m16);
        Milestone m17 = new Milestone { stars = 2573, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m17);
        Milestone m18 = new Milestone { stars = 2795, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m18);
        // A new band starts here. There are 12 entries from 3187 to 7495, spaced about 392 stars.
        // Each later band has 3 more entries than the one before and a gap about 220 stars wider.
        // Each band also begins at an index that is a multiple of 3. A band of 3k entries
        // therefore holds exactly k steps that pay out above level 10, starting with its first
        // entry.
        Milestone m19 = new Milestone { stars = 3187, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m19);
        Milestone m20 = new Milestone { stars = 3578, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m20);
        Milestone m21 = new Milestone { stars = 3970, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m21);
        Milestone m22 = new Milestone { stars = 4362, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m22);
        Milestone m23 = new Milestone { stars = 4753, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m23);
        Milestone m24 = new Milestone { stars = 5145, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m24);
        Milestone m25 = new Milestone { stars = 5537, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m25);
        Milestone m26 = new Milestone { stars = 5928, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m26);
        Milestone m27 = new Milestone { stars = 6320, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m27);
        Milestone m28 = new Milestone { stars = 6712, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m28);
        Milestone m29 = new Milestone { stars = 7103, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m29);
        Milestone m30 = new Milestone { stars = 7495, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m30);
        // This band has 15 entries, 8078 to 16245, about 583 stars apart. Its first index is 30,
        // so above level 10 it pays out 5 times.
        Milestone m31 = new Milestone { stars = 8078, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m31);
        Milestone m32 = new Milestone { stars = 8662, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m32);
        Milestone m33 = new Milestone { stars = 9245, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m33);
        Milestone m34 = new Milestone { stars = 9828, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m34);
        Milestone m35 = new Milestone { stars = 10412, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m35);
        Milestone m36 = new Milestone { stars = 10995, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m36);
        Milestone m37 = new Milestone { stars = 11578, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m37);
        Milestone m38 = new Milestone { stars = 12162, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m38);
        Milestone m39 = new Milestone { stars = 12745, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m39);
        Milestone m40 = new Milestone { stars = 13328, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m40);
        Milestone m41 = new Milestone { stars = 13912, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m41);
        Milestone m42 = new Milestone { stars = 14495, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m42);
        Milestone m43 = new Milestone { stars = 15078, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m43);
        Milestone m44 = new Milestone { stars = 15662, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m44);
        Milestone m45 = new Milestone { stars = 16245, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m45);
        // This band has 18 entries, 17031 to 30395, about 786 stars apart.
        Milestone m46 = new Milestone { stars = 17031, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m46);
        Milestone m47 = new Milestone { stars = 17817, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m47);
        Milestone m48 = new Milestone { stars = 18603, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m48);
        Milestone m49 = new Milestone { stars = 19389, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m49);
        Milestone m50 = new Milestone { stars = 20176, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m50);
        Milestone m51 = new Milestone { stars = 20962, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m51);
        Milestone m52 = new Milestone { stars = 21748, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m52);
        Milestone m53 = new Milestone { stars = 22534, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m53);
        Milestone m54 = new Milestone { stars = 23320, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m54);
        Milestone m55 = new Milestone { stars = 24106, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m55);
        Milestone m56 = new Milestone { stars = 24892, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m56);
        Milestone m57 = new Milestone { stars = 25678, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m57);
        Milestone m58 = new Milestone { stars = 26464, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m58);
        Milestone m59 = new Milestone { stars = 27251, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m59);
        Milestone m60 = new Milestone { stars = 28037, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m60);
        Milestone m61 = new Milestone { stars = 28823, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m61);
        Milestone m62 = new Milestone { stars = 29609, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m62);
        Milestone m63 = new Milestone { stars = 30395, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m63);
        // This band has 21 entries, 31390 to 51295, about 995 stars apart.
        Milestone m64 = new Milestone { stars = 31390, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m64);
        Milestone m65 = new Milestone { stars = 32385, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m65);
        Milestone m66 = new Milestone { stars = 33381, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m66);
        Milestone m67 = new Milestone { stars = 34376, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m67);
        Milestone m68 = new Milestone { stars = 35371, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m68);
        Milestone m69 = new Milestone { stars = 36366, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m69);
        Milestone m70 = new Milestone { stars = 37362, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m70);
        Milestone m71 = new Milestone { stars = 38357, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m71);
        Milestone m72 = new Milestone { stars = 39352, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m72);
        Milestone m73 = new Milestone { stars = 40347, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m73);
        Milestone m74 = new Milestone { stars = 41343, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m74);
        Milestone m75 = new Milestone { stars = 42338, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m75);
        Milestone m76 = new Milestone { stars = 43333, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m76);
        Milestone m77 = new Milestone { stars = 44328, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m77);
        Milestone m78 = new Milestone { stars = 45324, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m78);
        Milestone m79 = new Milestone { stars = 46319, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m79);
        Milestone m80 = new Milestone { stars = 47314, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m80);
        Milestone m81 = new Milestone { stars = 48309, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m81);
        Milestone m82 = new Milestone { stars = 49305, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m82);
        Milestone m83 = new Milestone { stars = 50300, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m83);
        Milestone m84 = new Milestone { stars = 51295, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m84);
        // This band has 24 entries, 52503 to 80295, about 1208 stars apart.
        Milestone m85 = new Milestone { stars = 52503, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m85);
        Milestone m86 = new Milestone { stars = 53712, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m86);
        Milestone m87 = new Milestone { stars = 54920, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m87);
        Milestone m88 = new Milestone { stars = 56128, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m88);
        Milestone m89 = new Milestone { stars = 57337, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m89);
        Milestone m90 = new Milestone { stars = 58545, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m90);
        Milestone m91 = new Milestone { stars = 59753, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m91);
        Milestone m92 = new Milestone { stars = 60962, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m92);
        Milestone m93 = new Milestone { stars = 62170, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m93);
        Milestone m94 = new Milestone { stars = 63378, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m94);
        Milestone m95 = new Milestone { stars = 64587, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m95);
        Milestone m96 = new Milestone { stars = 65795, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m96);
        Milestone m97 = new Milestone { stars = 67003, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m97);
        Milestone m98 = new Milestone { stars = 68212, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m98);
        Milestone m99 = new Milestone { stars = 69420, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m99);
        Milestone m100 = new Milestone { stars = 70628, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m100);
        Milestone m101 = new Milestone { stars = 71837, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m101);
        Milestone m102 = new Milestone { stars = 73045, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m102);
        Milestone m103 = new Milestone { stars = 74253, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m103);
        Milestone m104 = new Milestone { stars = 75462, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m104);
        Milestone m105 = new Milestone { stars = 76670, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m105);
        Milestone m106 = new Milestone { stars = 77878, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m106);
        Milestone m107 = new Milestone { stars = 79087, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m107);
        Milestone m108 = new Milestone { stars = 80295, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m108);
        // This band has 27 entries, 81719 to 118745, about 1424 stars apart.
        Milestone m109 = new Milestone { stars = 81719, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m109);
        Milestone m110 = new Milestone { stars = 83143, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m110);
        Milestone m111 = new Milestone { stars = 84567, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m111);
        Milestone m112 = new Milestone { stars = 85991, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m112);
        Milestone m113 = new Milestone { stars = 87415, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m113);
        Milestone m114 = new Milestone { stars = 88839, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m114);
        Milestone m115 = new Milestone { stars = 90264, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m115);
        Milestone m116 = new Milestone { stars = 91688, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m116);
        Milestone m117 = new Milestone { stars = 93112, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m117);
        Milestone m118 = new Milestone { stars = 94536, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m118);
        Milestone m119 = new Milestone { stars = 95960, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m119);
        Milestone m120 = new Milestone { stars = 97384, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m120);
        Milestone m121 = new Milestone { stars = 98808, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m121);
        Milestone m122 = new Milestone { stars = 100232, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m122);
        Milestone m123 = new Milestone { stars = 101656, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m123);
        Milestone m124 = new Milestone { stars = 103080, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m124);
        Milestone m125 = new Milestone { stars = 104504, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m125);
        Milestone m126 = new Milestone { stars = 105928, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m126);
        Milestone m127 = new Milestone { stars = 107352, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m127);
        Milestone m128 = new Milestone { stars = 108776, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m128);
        Milestone m129 = new Milestone { stars = 110201, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m129);
        Milestone m130 = new Milestone { stars = 111625, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m130);
        Milestone m131 = new Milestone { stars = 113049, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m131);
        Milestone m132 = new Milestone { stars = 114473, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m132);
        Milestone m133 = new Milestone { stars = 115897, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m133);
        Milestone m134 = new Milestone { stars = 117321, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m134);
        Milestone m135 = new Milestone { stars = 118745, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m135);
        // This band has 30 entries, 120387 to 167995, about 1642 stars apart.
        Milestone m136 = new Milestone { stars = 120387, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m136);
        Milestone m137 = new Milestone { stars = 122028, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m137);
        Milestone m138 = new Milestone { stars = 123670, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m138);
        Milestone m139 = new Milestone { stars = 125312, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m139);
        Milestone m140 = new Milestone { stars = 126953, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m140);
        Milestone m141 = new Milestone { stars = 128595, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m141);
        Milestone m142 = new Milestone { stars = 130237, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m142);
        Milestone m143 = new Milestone { stars = 131878, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m143);
        Milestone m144 = new Milestone { stars = 133520, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m144);
        Milestone m145 = new Milestone { stars = 135162, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m145);
        Milestone m146 = new Milestone { stars = 136803, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m146);
        Milestone m147 = new Milestone { stars = 138445, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m147);
        Milestone m148 = new Milestone { stars = 140087, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m148);
        Milestone m149 = new Milestone { stars = 141728, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m149);
        Milestone m150 = new Milestone { stars = 143370, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m150);
        Milestone m151 = new Milestone { stars = 145012, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m151);
        Milestone m152 = new Milestone { stars = 146653, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m152);
        Milestone m153 = new Milestone { stars = 148295, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m153);
        Milestone m154 = new Milestone { stars = 149937, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m154);
        Milestone m155 = new Milestone { stars = 151578, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m155);
        Milestone m156 = new Milestone { stars = 153220, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m156);
        Milestone m157 = new Milestone { stars = 154862, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m157);
        Milestone m158 = new Milestone { stars = 156503, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m158);
        Milestone m159 = new Milestone { stars = 158145, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m159);
        Milestone m160 = new Milestone { stars = 159787, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m160);
        Milestone m161 = new Milestone { stars = 161428, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m161);
        Milestone m162 = new Milestone { stars = 163070, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m162);
        Milestone m163 = new Milestone { stars = 164712, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m163);
        Milestone m164 = new Milestone { stars = 166353, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m164);
        Milestone m165 = new Milestone { stars = 167995, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m165);
        // This band has 33 entries, 169856 to 229395, about 1861 stars apart.
        Milestone m166 = new Milestone { stars = 169856, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m166);
        Milestone m167 = new Milestone { stars = 171716, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m167);
        Milestone m168 = new Milestone { stars = 173577, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m168);
        Milestone m169 = new Milestone { stars = 175437, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m169);
        Milestone m170 = new Milestone { stars = 177298, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m170);
        Milestone m171 = new Milestone { stars = 179159, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m171);
        Milestone m172 = new Milestone { stars = 181019, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m172);
        Milestone m173 = new Milestone { stars = 182880, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m173);
        Milestone m174 = new Milestone { stars = 184740, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m174);
        Milestone m175 = new Milestone { stars = 186601, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m175);
        Milestone m176 = new Milestone { stars = 188462, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m176);
        Milestone m177 = new Milestone { stars = 190322, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m177);
        Milestone m178 = new Milestone { stars = 192183, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m178);
        Milestone m179 = new Milestone { stars = 194043, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m179);
        Milestone m180 = new Milestone { stars = 195904, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m180);
        Milestone m181 = new Milestone { stars = 197765, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m181);
        Milestone m182 = new Milestone { stars = 199625, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m182);
        Milestone m183 = new Milestone { stars = 201486, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m183);
        Milestone m184 = new Milestone { stars = 203347, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m184);
        Milestone m185 = new Milestone { stars = 205207, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m185);
        Milestone m186 = new Milestone { stars = 207068, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m186);
        Milestone m187 = new Milestone { stars = 208928, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m187);
        Milestone m188 = new Milestone { stars = 210789, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m188);
        Milestone m189 = new Milestone { stars = 212650, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m189);
        Milestone m190 = new Milestone { stars = 214510, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m190);
        Milestone m191 = new Milestone { stars = 216371, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m191);
        Milestone m192 = new Milestone { stars = 218231, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m192);
        Milestone m193 = new Milestone { stars = 220092, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m193);
        Milestone m194 = new Milestone { stars = 221953, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m194);
        Milestone m195 = new Milestone { stars = 223813, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m195);
        Milestone m196 = new Milestone { stars = 225674, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m196);
        Milestone m197 = new Milestone { stars = 227534, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m197);
        Milestone m198 = new Milestone { stars = 229395, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m198);
        // This band has 36 entries, 231476 to 304295, about 2081 stars apart.
        Milestone m199 = new Milestone { stars = 231476, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m199);
        Milestone m200 = new Milestone { stars = 233556, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m200);
        Milestone m201 = new Milestone { stars = 235637, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m201);
        Milestone m202 = new Milestone { stars = 237717, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m202);
        Milestone m203 = new Milestone { stars = 239798, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m203);
        Milestone m204 = new Milestone { stars = 241878, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m204);
        Milestone m205 = new Milestone { stars = 243959, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m205);
        Milestone m206 = new Milestone { stars = 246039, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m206);
        Milestone m207 = new Milestone { stars = 248120, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m207);
        Milestone m208 = new Milestone { stars = 250201, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m208);
        Milestone m209 = new Milestone { stars = 252281, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m209);
        Milestone m210 = new Milestone { stars = 254362, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m210);
        Milestone m211 = new Milestone { stars = 256442, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m211);
        Milestone m212 = new Milestone { stars = 258523, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m212);
        Milestone m213 = new Milestone { stars = 260603, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m213);
        Milestone m214 = new Milestone { stars = 262684, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m214);
        Milestone m215 = new Milestone { stars = 264764, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m215);
        Milestone m216 = new Milestone { stars = 266845, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m216);
        Milestone m217 = new Milestone { stars = 268926, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m217);
        Milestone m218 = new Milestone { stars = 271006, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m218);
        Milestone m219 = new Milestone { stars = 273087, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m219);
        Milestone m220 = new Milestone { stars = 275167, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m220);
        Milestone m221 = new Milestone { stars = 277248, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m221);
        Milestone m222 = new Milestone { stars = 279328, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m222);
        Milestone m223 = new Milestone { stars = 281409, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m223);
        Milestone m224 = new Milestone { stars = 283489, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m224);
        Milestone m225 = new Milestone { stars = 285570, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m225);
        Milestone m226 = new Milestone { stars = 287651, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m226);
        Milestone m227 = new Milestone { stars = 289731, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m227);
        Milestone m228 = new Milestone { stars = 291812, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m228);
        Milestone m229 = new Milestone { stars = 293892, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m229);
        Milestone m230 = new Milestone { stars = 295973, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m230);
        Milestone m231 = new Milestone { stars = 298053, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m231);
        Milestone m232 = new Milestone { stars = 300134, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m232);
        Milestone m233 = new Milestone { stars = 302214, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m233);
        Milestone m234 = new Milestone { stars = 304295, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m234);
        // This band has 39 entries, 306596 to 394045, about 2301 stars apart.
        Milestone m235 = new Milestone { stars = 306596, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m235);
        Milestone m236 = new Milestone { stars = 308898, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m236);
        Milestone m237 = new Milestone { stars = 311199, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m237);
        Milestone m238 = new Milestone { stars = 313500, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m238);
        Milestone m239 = new Milestone { stars = 315801, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m239);
        Milestone m240 = new Milestone { stars = 318103, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m240);
        Milestone m241 = new Milestone { stars = 320404, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m241);
        Milestone m242 = new Milestone { stars = 322705, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m242);
        Milestone m243 = new Milestone { stars = 325007, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m243);
        Milestone m244 = new Milestone { stars = 327308, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m244);
        Milestone m245 = new Milestone { stars = 329609, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m245);
        Milestone m246 = new Milestone { stars = 331910, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m246);
        Milestone m247 = new Milestone { stars = 334212, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m247);
        Milestone m248 = new Milestone { stars = 336513, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m248);
        Milestone m249 = new Milestone { stars = 338814, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m249);
        Milestone m250 = new Milestone { stars = 341116, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m250);
        Milestone m251 = new Milestone { stars = 343417, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m251);
        Milestone m252 = new Milestone { stars = 345718, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m252);
        Milestone m253 = new Milestone { stars = 348019, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m253);
        Milestone m254 = new Milestone { stars = 350321, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m254);
        Milestone m255 = new Milestone { stars = 352622, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m255);
        Milestone m256 = new Milestone { stars = 354923, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m256);
        Milestone m257 = new Milestone { stars = 357224, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m257);
        Milestone m258 = new Milestone { stars = 359526, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m258);
        Milestone m259 = new Milestone { stars = 361827, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m259);
        Milestone m260 = new Milestone { stars = 364128, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m260);
        Milestone m261 = new Milestone { stars = 366430, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m261);
        Milestone m262 = new Milestone { stars = 368731, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m262);
        Milestone m263 = new Milestone { stars = 371032, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m263);
        Milestone m264 = new Milestone { stars = 373333, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m264);
        Milestone m265 = new Milestone { stars = 375635, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m265);
        Milestone m266 = new Milestone { stars = 377936, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m266);
        Milestone m267 = new Milestone { stars = 380237, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m267);
        Milestone m268 = new Milestone { stars = 382539, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m268);
        Milestone m269 = new Milestone { stars = 384840, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m269);
        Milestone m270 = new Milestone { stars = 387141, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m270);
        Milestone m271 = new Milestone { stars = 389442, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m271);
        Milestone m272 = new Milestone { stars = 391744, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m272);
        Milestone m273 = new Milestone { stars = 394045, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m273);
        // This band has 42 entries, 396568 to 499995, about 2523 stars apart.
        Milestone m274 = new Milestone { stars = 396568, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m274);
        Milestone m275 = new Milestone { stars = 399090, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m275);
        Milestone m276 = new Milestone { stars = 401613, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m276);
        Milestone m277 = new Milestone { stars = 404135, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m277);
        Milestone m278 = new Milestone { stars = 406658, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m278);
        Milestone m279 = new Milestone { stars = 409181, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m279);
        Milestone m280 = new Milestone { stars = 411703, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m280);
        Milestone m281 = new Milestone { stars = 414226, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m281);
        Milestone m282 = new Milestone { stars = 416749, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m282);
        Milestone m283 = new Milestone { stars = 419271, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m283);
        Milestone m284 = new Milestone { stars = 421794, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m284);
        Milestone m285 = new Milestone { stars = 424316, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m285);
        Milestone m286 = new Milestone { stars = 426839, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m286);
        Milestone m287 = new Milestone { stars = 429362, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m287);
        Milestone m288 = new Milestone { stars = 431884, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m288);
        Milestone m289 = new Milestone { stars = 434407, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m289);
        Milestone m290 = new Milestone { stars = 436930, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m290);
        Milestone m291 = new Milestone { stars = 439452, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m291);
        Milestone m292 = new Milestone { stars = 441975, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m292);
        Milestone m293 = new Milestone { stars = 444497, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m293);
        Milestone m294 = new Milestone { stars = 447020, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m294);
        Milestone m295 = new Milestone { stars = 449543, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m295);
        Milestone m296 = new Milestone { stars = 452065, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m296);
        Milestone m297 = new Milestone { stars = 454588, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m297);
        Milestone m298 = new Milestone { stars = 457110, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m298);
        Milestone m299 = new Milestone { stars = 459633, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m299);
        Milestone m300 = new Milestone { stars = 462156, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m300);
        Milestone m301 = new Milestone { stars = 464678, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m301);
        Milestone m302 = new Milestone { stars = 467201, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m302);
        Milestone m303 = new Milestone { stars = 469724, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m303);
        Milestone m304 = new Milestone { stars = 472246, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m304);
        Milestone m305 = new Milestone { stars = 474769, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m305);
        Milestone m306 = new Milestone { stars = 477291, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m306);
        Milestone m307 = new Milestone { stars = 479814, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m307);
        Milestone m308 = new Milestone { stars = 482337, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m308);
        Milestone m309 = new Milestone { stars = 484859, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m309);
        Milestone m310 = new Milestone { stars = 487382, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m310);
        Milestone m311 = new Milestone { stars = 489905, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m311);
        Milestone m312 = new Milestone { stars = 492427, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m312);
        Milestone m313 = new Milestone { stars = 494950, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m313);
        Milestone m314 = new Milestone { stars = 497472, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m314);
        Milestone m315 = new Milestone { stars = 499995, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m315);
        // This band has 45 entries, 502739 to 623495, about 2744 stars apart.
        Milestone m316 = new Milestone { stars = 502739, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m316);
        Milestone m317 = new Milestone { stars = 505484, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m317);
        Milestone m318 = new Milestone { stars = 508228, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m318);
        Milestone m319 = new Milestone { stars = 510973, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m319);
        Milestone m320 = new Milestone { stars = 513717, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m320);
        Milestone m321 = new Milestone { stars = 516462, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m321);
        Milestone m322 = new Milestone { stars = 519206, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m322);
        Milestone m323 = new Milestone { stars = 521951, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m323);
        Milestone m324 = new Milestone { stars = 524695, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m324);
        Milestone m325 = new Milestone { stars = 527439, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m325);
        Milestone m326 = new Milestone { stars = 530184, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m326);
        Milestone m327 = new Milestone { stars = 532928, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m327);
        Milestone m328 = new Milestone { stars = 535673, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m328);
        Milestone m329 = new Milestone { stars = 538417, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m329);
        Milestone m330 = new Milestone { stars = 541162, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m330);
        Milestone m331 = new Milestone { stars = 543906, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m331);
        Milestone m332 = new Milestone { stars = 546651, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m332);
        Milestone m333 = new Milestone { stars = 549395, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m333);
        Milestone m334 = new Milestone { stars = 552139, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m334);
        Milestone m335 = new Milestone { stars = 554884, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m335);
        Milestone m336 = new Milestone { stars = 557628, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m336);
        Milestone m337 = new Milestone { stars = 560373, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m337);
        Milestone m338 = new Milestone { stars = 563117, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m338);
        Milestone m339 = new Milestone { stars = 565862, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m339);
        Milestone m340 = new Milestone { stars = 568606, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m340);
        Milestone m341 = new Milestone { stars = 571351, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m341);
        Milestone m342 = new Milestone { stars = 574095, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m342);
        Milestone m343 = new Milestone { stars = 576839, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m343);
        Milestone m344 = new Milestone { stars = 579584, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m344);
        Milestone m345 = new Milestone { stars = 582328, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m345);
        Milestone m346 = new Milestone { stars = 585073, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m346);
        Milestone m347 = new Milestone { stars = 587817, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m347);
        Milestone m348 = new Milestone { stars = 590562, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m348);
        Milestone m349 = new Milestone { stars = 593306, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m349);
        Milestone m350 = new Milestone { stars = 596051, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m350);
        Milestone m351 = new Milestone { stars = 598795, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m351);
        Milestone m352 = new Milestone { stars = 601539, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m352);
        Milestone m353 = new Milestone { stars = 604284, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m353);
        Milestone m354 = new Milestone { stars = 607028, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m354);
        Milestone m355 = new Milestone { stars = 609773, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m355);
        Milestone m356 = new Milestone { stars = 612517, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m356);
        Milestone m357 = new Milestone { stars = 615262, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m357);
        Milestone m358 = new Milestone { stars = 618006, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m358);
        Milestone m359 = new Milestone { stars = 620751, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m359);
        Milestone m360 = new Milestone { stars = 623495, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m360);
        // This band has 48 entries, 626462 to 765895, about 2967 stars apart.
        Milestone m361 = new Milestone { stars = 626462, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m361);
        Milestone m362 = new Milestone { stars = 629428, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m362);
        Milestone m363 = new Milestone { stars = 632395, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m363);
        Milestone m364 = new Milestone { stars = 635362, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m364);
        Milestone m365 = new Milestone { stars = 638328, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m365);
        Milestone m366 = new Milestone { stars = 641295, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m366);
        Milestone m367 = new Milestone { stars = 644262, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m367);
        Milestone m368 = new Milestone { stars = 647228, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m368);
        Milestone m369 = new Milestone { stars = 650195, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m369);
        Milestone m370 = new Milestone { stars = 653162, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m370);
        Milestone m371 = new Milestone { stars = 656128, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m371);
        Milestone m372 = new Milestone { stars = 659095, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m372);
        Milestone m373 = new Milestone { stars = 662062, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m373);
        Milestone m374 = new Milestone { stars = 665028, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m374);
        Milestone m375 = new Milestone { stars = 667995, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m375);
        Milestone m376 = new Milestone { stars = 670962, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m376);
        Milestone m377 = new Milestone { stars = 673928, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m377);
        Milestone m378 = new Milestone { stars = 676895, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m378);
        Milestone m379 = new Milestone { stars = 679862, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m379);
        Milestone m380 = new Milestone { stars = 682828, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m380);
        Milestone m381 = new Milestone { stars = 685795, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m381);
        Milestone m382 = new Milestone { stars = 688762, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m382);
        Milestone m383 = new Milestone { stars = 691728, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m383);
        Milestone m384 = new Milestone { stars = 694695, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m384);
        Milestone m385 = new Milestone { stars = 697662, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m385);
        Milestone m386 = new Milestone { stars = 700628, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m386);
        Milestone m387 = new Milestone { stars = 703595, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m387);
        Milestone m388 = new Milestone { stars = 706562, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m388);
        Milestone m389 = new Milestone { stars = 709528, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m389);
        Milestone m390 = new Milestone { stars = 712495, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m390);
        Milestone m391 = new Milestone { stars = 715462, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m391);
        Milestone m392 = new Milestone { stars = 718428, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m392);
        Milestone m393 = new Milestone { stars = 721395, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m393);
        Milestone m394 = new Milestone { stars = 724362, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m394);
        Milestone m395 = new Milestone { stars = 727328, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m395);
        Milestone m396 = new Milestone { stars = 730295, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m396);
        Milestone m397 = new Milestone { stars = 733262, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m397);
        Milestone m398 = new Milestone { stars = 736228, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m398);
        Milestone m399 = new Milestone { stars = 739195, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m399);
        Milestone m400 = new Milestone { stars = 742162, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m400);
        Milestone m401 = new Milestone { stars = 745128, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m401);
        Milestone m402 = new Milestone { stars = 748095, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m402);
        Milestone m403 = new Milestone { stars = 751062, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m403);
        Milestone m404 = new Milestone { stars = 754028, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m404);
        Milestone m405 = new Milestone { stars = 756995, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m405);
        Milestone m406 = new Milestone { stars = 759962, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m406);
        Milestone m407 = new Milestone { stars = 762928, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m407);
        Milestone m408 = new Milestone { stars = 765895, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m408);
        // This band has 51 entries, 769084 to 928545, about 3189 stars apart.
        Milestone m409 = new Milestone { stars = 769084, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m409);
        Milestone m410 = new Milestone { stars = 772273, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m410);
        Milestone m411 = new Milestone { stars = 775463, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m411);
        Milestone m412 = new Milestone { stars = 778652, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m412);
        Milestone m413 = new Milestone { stars = 781841, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m413);
        Milestone m414 = new Milestone { stars = 785030, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m414);
        Milestone m415 = new Milestone { stars = 788220, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m415);
        Milestone m416 = new Milestone { stars = 791409, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m416);
        Milestone m417 = new Milestone { stars = 794598, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m417);
        Milestone m418 = new Milestone { stars = 797787, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m418);
        Milestone m419 = new Milestone { stars = 800976, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m419);
        Milestone m420 = new Milestone { stars = 804166, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m420);
        Milestone m421 = new Milestone { stars = 807355, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m421);
        Milestone m422 = new Milestone { stars = 810544, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m422);
        Milestone m423 = new Milestone { stars = 813733, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m423);
        Milestone m424 = new Milestone { stars = 816922, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m424);
        Milestone m425 = new Milestone { stars = 820112, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m425);
        Milestone m426 = new Milestone { stars = 823301, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m426);
        Milestone m427 = new Milestone { stars = 826490, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m427);
        Milestone m428 = new Milestone { stars = 829679, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m428);
        Milestone m429 = new Milestone { stars = 832869, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m429);
        Milestone m430 = new Milestone { stars = 836058, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m430);
        Milestone m431 = new Milestone { stars = 839247, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m431);
        Milestone m432 = new Milestone { stars = 842436, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m432);
        Milestone m433 = new Milestone { stars = 845625, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m433);
        Milestone m434 = new Milestone { stars = 848815, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m434);
        Milestone m435 = new Milestone { stars = 852004, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m435);
        Milestone m436 = new Milestone { stars = 855193, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m436);
        Milestone m437 = new Milestone { stars = 858382, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m437);
        Milestone m438 = new Milestone { stars = 861571, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m438);
        Milestone m439 = new Milestone { stars = 864761, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m439);
        Milestone m440 = new Milestone { stars = 867950, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m440);
        Milestone m441 = new Milestone { stars = 871139, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m441);
        Milestone m442 = new Milestone { stars = 874328, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m442);
        Milestone m443 = new Milestone { stars = 877518, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m443);
        Milestone m444 = new Milestone { stars = 880707, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m444);
        Milestone m445 = new Milestone { stars = 883896, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m445);
        Milestone m446 = new Milestone { stars = 887085, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m446);
        Milestone m447 = new Milestone { stars = 890274, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m447);
        Milestone m448 = new Milestone { stars = 893464, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m448);
        Milestone m449 = new Milestone { stars = 896653, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m449);
        Milestone m450 = new Milestone { stars = 899842, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m450);
        Milestone m451 = new Milestone { stars = 903031, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m451);
        Milestone m452 = new Milestone { stars = 906220, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m452);
        Milestone m453 = new Milestone { stars = 909410, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m453);
        Milestone m454 = new Milestone { stars = 912599, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m454);
        Milestone m455 = new Milestone { stars = 915788, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m455);
        Milestone m456 = new Milestone { stars = 918977, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m456);
        Milestone m457 = new Milestone { stars = 922167, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m457);
        Milestone m458 = new Milestone { stars = 925356, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m458);
        Milestone m459 = new Milestone { stars = 928545, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m459);
        // This band has 54 entries, 931957 to 1112795, about 3412 stars apart. Its rounded gaps
        // alternate by one star, as in the other bands. Any entry added after the last one must
        // exceed 1112795 to keep the list ascending.
        Milestone m460 = new Milestone { stars = 931957, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m460);
        Milestone m461 = new Milestone { stars = 935369, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m461);
        Milestone m462 = new Milestone { stars = 938781, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m462);
        Milestone m463 = new Milestone { stars = 942193, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m463);
        Milestone m464 = new Milestone { stars = 945605, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m464);
        Milestone m465 = new Milestone { stars = 949017, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m465);
        Milestone m466 = new Milestone { stars = 952429, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m466);
        Milestone m467 = new Milestone { stars = 955841, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m467);
        Milestone m468 = new Milestone { stars = 959253, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m468);
        Milestone m469 = new Milestone { stars = 962665, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m469);
        Milestone m470 = new Milestone { stars = 966077, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m470);
        Milestone m471 = new Milestone { stars = 969489, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m471);
        Milestone m472 = new Milestone { stars = 972901, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m472);
        Milestone m473 = new Milestone { stars = 976314, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m473);
        Milestone m474 = new Milestone { stars = 979726, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m474);
        Milestone m475 = new Milestone { stars = 983138, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m475);
        Milestone m476 = new Milestone { stars = 986550, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m476);
        Milestone m477 = new Milestone { stars = 989962, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m477);
        Milestone m478 = new Milestone { stars = 993374, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m478);
        Milestone m479 = new Milestone { stars = 996786, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m479);
        Milestone m480 = new Milestone { stars = 1000198, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m480);
        Milestone m481 = new Milestone { stars = 1003610, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m481);
        Milestone m482 = new Milestone { stars = 1007022, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m482);
        Milestone m483 = new Milestone { stars = 1010434, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m483);
        Milestone m484 = new Milestone { stars = 1013846, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m484);
        Milestone m485 = new Milestone { stars = 1017258, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m485);
        Milestone m486 = new Milestone { stars = 1020670, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m486);
        Milestone m487 = new Milestone { stars = 1024082, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m487);
        Milestone m488 = new Milestone { stars = 1027494, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m488);
        Milestone m489 = new Milestone { stars = 1030906, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m489);
        Milestone m490 = new Milestone { stars = 1034318, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m490);
        Milestone m491 = new Milestone { stars = 1037730, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m491);
        Milestone m492 = new Milestone { stars = 1041142, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m492);
        Milestone m493 = new Milestone { stars = 1044554, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m493);
        Milestone m494 = new Milestone { stars = 1047966, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m494);
        Milestone m495 = new Milestone { stars = 1051378, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m495);
        Milestone m496 = new Milestone { stars = 1054790, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m496);
        Milestone m497 = new Milestone { stars = 1058202, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m497);
        Milestone m498 = new Milestone { stars = 1061614, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m498);
        Milestone m499 = new Milestone { stars = 1065026, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m499);
        Milestone m500 = new Milestone { stars = 1068439, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m500);
        Milestone m501 = new Milestone { stars = 1071851, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m501);
        Milestone m502 = new Milestone { stars = 1075263, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m502);
        Milestone m503 = new Milestone { stars = 1078675, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m503);
        Milestone m504 = new Milestone { stars = 1082087, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m504);
        Milestone m505 = new Milestone { stars = 1085499, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m505);
        Milestone m506 = new Milestone { stars = 1088911, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m506);
        Milestone m507 = new Milestone { stars = 1092323, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m507);
        Milestone m508 = new Milestone { stars = 1095735, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m508);
        Milestone m509 = new Milestone { stars = 1099147, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m509);
        Milestone m510 = new Milestone { stars = 1102559, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m510);
        Milestone m511 = new Milestone { stars = 1105971, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m511);
        Milestone m512 = new Milestone { stars = 1109383, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m512);
        // This is the last step, at index 512. Once it is passed, the saved index is 513, past the
        // end, and every later walk ends at once.
        Milestone m513 = new Milestone { stars = 1112795, id = GetRandomIdForStorageCapacity() };
        milestones.Add(m513);
    }
    /// <summary>
    /// Returns the item id for a drawn step. It is called once per drawn entry while the list is
    /// built.
    /// </summary>
    int GetRandomIdForStorageCapacity() {
        // The int overload of Random.Range excludes the upper bound. It returns 70, 71 or 72, each
        // equally likely, which matches the ids of the fixed steps.
        return Random.Range(70, 73);
    }
    /// <summary>
    /// Keeps data pointing at the object GameCtrl currently holds.
    /// </summary>
    void SetData() {
        // The cached reference is refreshed whenever GameCtrl.instance.data points at a different
        // object. Storage updates and star reads then go to the current data, not one that has
        // been replaced. GameCtrl.instance must already be set, or this throws.
        if (data == null || data != GameCtrl.instance.data) {
            data = GameCtrl.instance.data;
        }
    }
    /// <summary>
    /// This starts, or restarts, the walk from the saved step, using current stars and level. It
    /// can be called whenever stars may have changed. A call made while a walk is waiting replaces
    /// that walk rather than queuing behind it.
    /// </summary>
    public void CheckMilestones() {
        SetData();
        // The walk restarts from the saved index rather than from 0. A resumed walk therefore
        // never looks at earlier entries. The saved value must not be negative, or the list lookup
        // throws. A value at or past milestones.Count makes the walk end at once without awarding
        // anything.
        coroutineIndex = data.lastGoodAwarderAt;
        // Each step starts the next step as a new coroutine and stores it in this field, so the
        // field always holds the live step. Stopping it halts the whole chain. Without this, a
        // second call would run two walks over the shared coroutineIndex, and they would skip or
        // double-visit entries.
        if (checkMilestonesCoroutine != null) {
            StopCoroutine(checkMilestonesCoroutine);
            checkMilestonesCoroutine = null;
        }
        checkMilestonesCoroutine = StartCoroutine(CheckMilestone());
    }
    public void CollectSupplyGood(int id, int count) {
        // This uses the data cached by SetData, so it needs an earlier CheckMilestones call in
        // this run. Before that call, data is null and this throws. The id and count go straight
        // to UpdateStorage unchecked.
        data.UpdateStorage(id, count);
    }
    /// <summary>
    /// Each link of the coroutine checks one entry, then either stops or starts the next link.
    /// Reaching the end of the list or an unreached threshold ends the chain.
    /// </summary>
    IEnumerator CheckMilestone() {
        // Every step, including the first, waits 0.1 s first. This spaces out the items and their
        // animations. For example, crossing 20 thresholds at once takes about 2 s to work through.
        // WaitForSeconds counts scaled time, so while Time.timeScale is 0 the walk does not
        // advance.
        yield return new WaitForSeconds(0.1f);
        // An index at or past the end of the list means there is nothing left to check, so the
        // walk ends silently.
        if (coroutineIndex < milestones.Count) {
            // This starts true so that an entry already marked passed is stepped over. Such an
            // entry gives no item and does not move the saved index.
            bool availableToCheckNextMilestone = true;
            // Only entries not yet passed can pay out. The passed flags live only in this list,
            // which Start rebuilds, so they hold for one run.
            if (!milestones[coroutineIndex].passed) {
                // Reaching the threshold exactly counts. For example, 120 stars passes the first
                // step.
                if (data.stars >= milestones[coroutineIndex].stars) {
                    // The entry is marked before the item is given. A walk restarted later in this
                    // run then treats it as done, even when no item was due at a level above 10.
                    milestones[coroutineIndex].passed = true;
                    // The level is read when the step is processed, not when the stars were
                    // earned. Stars earned at level 9 but checked after reaching level 11 fall
                    // under the every-third rule. The test is strictly greater, so level 10 still
                    // gets an item at every threshold.
                    if (data.currentLevel > 10) {
                        // Only indices that are multiples of goodsRewardFrequency pay out here.
                        // With 3 those are indices 0, 3, 6, and so on, which are the 1st, 4th and
                        // 7th thresholds (120, 270 and 585 stars). Of the 513 entries, 171 can
                        // give an item to a player above level 10.
                        if (coroutineIndex % goodsRewardFrequency == 0) {
                            // The item is added to storage before the animation is requested.
                            // Storage is therefore updated even if the animation is not shown.
                            data.UpdateStorage(milestones[coroutineIndex].id, 1);
                            GameCtrl.instance.ShowGoodCollectedAnimation(milestones[coroutineIndex].id, Vector2.zero);
                        }
                    } else {
                        // At level 10 or below, every newly reached threshold gives one of its
                        // item and shows the collect animation.
                        data.UpdateStorage(milestones[coroutineIndex].id, 1);
                        GameCtrl.instance.ShowGoodCollectedAnimation(milestones[coroutineIndex].id, Vector2.zero);
                    }
                    
                    // This saves the index of the next step to check, past the step just passed. It
                    // is saved even when a level above 10 skipped the item, so it follows the last
                    // threshold passed, whether or not that step gave an item. CheckMilestones
                    // resumes from this index, so no later run pays this step again.
                    data.lastGoodAwarderAt = coroutineIndex + 1;
                    availableToCheckNextMilestone = true;          
                } else {
                    // The walk stops at the first threshold not yet reached. It does not look
                    // further, because thresholds are in ascending order, so no later one can be
                    // met either. coroutineIndex is left pointing here, but the next
                    // CheckMilestones call resets it from the saved index anyway.
                    availableToCheckNextMilestone = false;
                }
            }
            // The walk advances only past a passed or already-passed entry. Advancing starts a
            // fresh coroutine for the next index instead of looping, and overwrites the stored
            // handle. This step's coroutine then ends, and the chain stops once the index reaches
            // milestones.Count.
            if (availableToCheckNextMilestone) {
                coroutineIndex++;
                checkMilestonesCoroutine = StartCoroutine(CheckMilestone());
            }
        }
    }
}
