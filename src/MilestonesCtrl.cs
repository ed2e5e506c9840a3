/*
 * Builds a fixed ladder of 513 star thresholds when the component starts, then, on request, walks
 * that ladder from a position saved in the shared game data and pays a storage item for each
 * threshold the star total has reached. CheckMilestones is the entry point. It caches the data
 * object, loads the saved position, stops any walk already running and starts a new one. The walk
 * is a chain of coroutines, one link per step, each waiting a tenth of a second, so items arrive
 * one after another. The chain stops at the first threshold not yet reached, or at the end of the
 * list.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using TMPro;

/// <summary>
/// A scene component. The static instance gives other code one shared way to reach CheckMilestones
/// and CollectSupplyGood. Its walks need the ladder that Start builds and the data object that
/// SetData caches.
/// </summary>
public class MilestonesCtrl : MonoBehaviour {
    /// <summary>
    /// Set by the first instance whose Awake runs. A later instance sees it already filled and
    /// leaves it alone, so calls through instance reach that first object.
    /// </summary>
    public static MilestonesCtrl instance;
    /// <summary>
    /// The threshold ladder, in order of rising stars. A step's list index is the number stored in
    /// the data's saved position, so entries must keep their order or saved positions will point at
    /// other steps. Each entry's passed flag is set only here, during a walk.
    /// </summary>
    [HideInInspector] public List<Milestone> milestones = new List<Milestone>();
    /// <summary>
    /// Cached reference to the game's shared data. It stays null until SetData runs, and SetData is
    /// called only from CheckMilestones.
    /// </summary>
    DataCtrl data;
    /// <summary>
    /// Index of the step the current link of the walk is testing. CheckMilestones loads it from the
    /// saved position, and each link that moves on adds one before starting the next link.
    /// </summary>
    int coroutineIndex;
    /// <summary>
    /// Handle of the newest link in the walk's coroutine chain. Each link overwrites it when it
    /// starts the next one, so CheckMilestones can stop whichever link is live before starting a
    /// fresh walk.
    /// </summary>
    Coroutine checkMilestonesCoroutine;
    /// <summary>
    /// Spacing of paid steps once the level is above 10. Only indexes divisible by 3 pay (0, 3, 6,
    /// … 510), which is 171 of the 513 steps; index 512 leaves remainder 2 and pays nothing.
    /// </summary>
    int goodsRewardFrequency = 3;
    /// <summary>
    /// Unity calls this before Start. The null check means only the first object to wake takes the
    /// static slot.
    /// </summary>
    private void Awake() {
        if (instance == null) {
            instance = this;
        }
    }
    /// <summary>
    /// Builds the ladder once, at Start. Resetting coroutineIndex here does not decide where a walk
    /// begins, because CheckMilestones reloads it from the saved position before every walk.
    /// </summary>
    void Start() {
        coroutineIndex = 0;
        AddStorageCapacityMilestones();
    }
    /// <summary>
    /// Only forwards to AddMilestones, so the ladder has a single place where it is defined.
    /// </summary>
    void AddStorageCapacityMilestones() {
        AddMilestones();
    }
    /// <summary>
    /// Appends 513 steps, indexes 0 to 512, in order of rising stars. Nothing clears the list
    /// first, so each call adds a full copy after whatever is already there. The first nine steps
    /// have fixed ids. Every later id is drawn again each time this runs, so the item a given step
    /// pays can differ from one run of Start to the next.
    /// </summary>
    void AddMilestones()
    {
        // Index 0, at 120 stars, is where a save with lastGoodAwarderAt at 0 begins. Since 0 % 3
        // is 0, this step pays its item, id 70, at any level.
        milestones.Add(new Milestone { stars = 120, id = 70 });
        // Index 1, 45 stars above index 0. It pays id 71 only while the level is 10 or below,
        // because 1 % 3 is not 0.
        milestones.Add(new Milestone { stars = 165, id = 71 });
        // Index 2, again 45 stars up. Like index 1, it pays id 72 only at level 10 or below.
        milestones.Add(new Milestone { stars = 210, id = 72 });
        // Index 3, 60 stars above 210. Since 3 % 3 is 0, it pays id 72 at any level.
        milestones.Add(new Milestone { stars = 270, id = 72 });
        // From here to index 8, each step is 105 stars above the last: 270 to 375, 480, 585, 690,
        // 795.
        milestones.Add(new Milestone { stars = 375, id = 71 });
        milestones.Add(new Milestone { stars = 480, id = 72 });
        // Index 6, at 585 stars, is the third step that pays at any level. Its fixed id is 70.
        milestones.Add(new Milestone { stars = 585, id = 70 });
        milestones.Add(new Milestone { stars = 690, id = 71 });
        // Index 8 is the last fixed id. It pays id 70 only at level 10 or below, since 8 % 3 is 2.
        milestones.Add(new Milestone { stars = 795, id = 70 });
        // Index 9, 222 stars above 795, is the first step with a drawn id. Through index 17 (2795)
        // the gaps alternate between 222 and 223. Index 9 pays at any level because 9 % 3 is 0.
        milestones.Add(new Milestone { stars = 1017, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 1239, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 1462, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 1684, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 1906, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 2128, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 2351, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 2573, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 2795, id = GetRandomIdForStorageCapacity() });
        // Index 18 starts a band of 12 steps with gaps of 391 or 392, ending at index 29 (7495).
        // Each band after the fixed steps is three steps longer than the one before.
        milestones.Add(new Milestone { stars = 3187, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 3578, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 3970, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 4362, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 4753, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 5145, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 5537, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 5928, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 6320, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 6712, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 7103, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 7495, id = GetRandomIdForStorageCapacity() });
        // Index 30 starts a band of 15 steps with gaps of 583 or 584, running through index 44 at
        // 16245 stars.
        milestones.Add(new Milestone { stars = 8078, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 8662, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 9245, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 9828, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 10412, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 10995, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 11578, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 12162, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 12745, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 13328, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 13912, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 14495, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 15078, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 15662, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 16245, id = GetRandomIdForStorageCapacity() });
        // Index 45 starts an 18-step band with gaps of 786 or 787, through index 62 at 30395
        // stars. Index 45 itself pays at any level.
        milestones.Add(new Milestone { stars = 17031, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 17817, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 18603, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 19389, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 20176, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 20962, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 21748, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 22534, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 23320, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 24106, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 24892, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 25678, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 26464, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 27251, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 28037, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 28823, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 29609, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 30395, id = GetRandomIdForStorageCapacity() });
        // Index 63 starts a 21-step band with gaps of 995 or 996, through index 83 at 51295 stars.
        milestones.Add(new Milestone { stars = 31390, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 32385, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 33381, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 34376, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 35371, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 36366, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 37362, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 38357, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 39352, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 40347, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 41343, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 42338, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 43333, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 44328, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 45324, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 46319, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 47314, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 48309, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 49305, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 50300, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 51295, id = GetRandomIdForStorageCapacity() });
        // Index 84 starts a 24-step band with gaps of 1208 or 1209, through index 107 at 80295
        // stars.
        milestones.Add(new Milestone { stars = 52503, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 53712, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 54920, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 56128, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 57337, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 58545, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 59753, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 60962, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 62170, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 63378, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 64587, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 65795, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 67003, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 68212, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 69420, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 70628, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 71837, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 73045, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 74253, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 75462, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 76670, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 77878, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 79087, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 80295, id = GetRandomIdForStorageCapacity() });
        // Index 108 starts a 27-step band with gaps of 1424 or 1425, through index 134 at 118745
        // stars.
        milestones.Add(new Milestone { stars = 81719, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 83143, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 84567, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 85991, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 87415, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 88839, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 90264, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 91688, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 93112, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 94536, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 95960, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 97384, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 98808, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 100232, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 101656, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 103080, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 104504, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 105928, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 107352, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 108776, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 110201, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 111625, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 113049, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 114473, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 115897, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 117321, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 118745, id = GetRandomIdForStorageCapacity() });
        // Index 135 starts a 30-step band with gaps of 1641 or 1642, through index 164 at 167995
        // stars.
        milestones.Add(new Milestone { stars = 120387, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 122028, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 123670, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 125312, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 126953, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 128595, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 130237, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 131878, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 133520, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 135162, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 136803, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 138445, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 140087, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 141728, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 143370, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 145012, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 146653, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 148295, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 149937, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 151578, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 153220, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 154862, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 156503, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 158145, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 159787, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 161428, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 163070, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 164712, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 166353, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 167995, id = GetRandomIdForStorageCapacity() });
        // Index 165 starts a 33-step band with gaps of 1860 or 1861, through index 197 at 229395
        // stars.
        milestones.Add(new Milestone { stars = 169856, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 171716, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 173577, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 175437, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 177298, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 179159, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 181019, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 182880, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 184740, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 186601, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 188462, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 190322, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 192183, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 194043, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 195904, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 197765, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 199625, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 201486, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 203347, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 205207, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 207068, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 208928, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 210789, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 212650, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 214510, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 216371, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 218231, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 220092, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 221953, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 223813, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 225674, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 227534, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 229395, id = GetRandomIdForStorageCapacity() });
        // Index 198 starts a 36-step band with gaps of 2080 or 2081, through index 233 at 304295
        // stars.
        milestones.Add(new Milestone { stars = 231476, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 233556, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 235637, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 237717, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 239798, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 241878, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 243959, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 246039, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 248120, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 250201, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 252281, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 254362, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 256442, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 258523, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 260603, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 262684, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 264764, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 266845, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 268926, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 271006, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 273087, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 275167, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 277248, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 279328, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 281409, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 283489, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 285570, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 287651, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 289731, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 291812, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 293892, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 295973, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 298053, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 300134, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 302214, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 304295, id = GetRandomIdForStorageCapacity() });
        // Index 234 starts a 39-step band with gaps of 2301 or 2302, through index 272 at 394045
        // stars.
        milestones.Add(new Milestone { stars = 306596, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 308898, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 311199, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 313500, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 315801, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 318103, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 320404, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 322705, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 325007, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 327308, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 329609, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 331910, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 334212, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 336513, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 338814, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 341116, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 343417, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 345718, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 348019, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 350321, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 352622, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 354923, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 357224, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 359526, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 361827, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 364128, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 366430, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 368731, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 371032, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 373333, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 375635, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 377936, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 380237, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 382539, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 384840, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 387141, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 389442, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 391744, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 394045, id = GetRandomIdForStorageCapacity() });
        // Index 273 starts a 42-step band with gaps of 2522 or 2523, through index 314 at 499995
        // stars.
        milestones.Add(new Milestone { stars = 396568, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 399090, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 401613, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 404135, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 406658, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 409181, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 411703, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 414226, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 416749, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 419271, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 421794, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 424316, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 426839, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 429362, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 431884, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 434407, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 436930, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 439452, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 441975, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 444497, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 447020, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 449543, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 452065, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 454588, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 457110, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 459633, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 462156, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 464678, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 467201, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 469724, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 472246, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 474769, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 477291, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 479814, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 482337, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 484859, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 487382, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 489905, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 492427, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 494950, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 497472, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 499995, id = GetRandomIdForStorageCapacity() });
        // Index 315 starts a 45-step band with gaps of 2744 or 2745, through index 359 at 623495
        // stars.
        milestones.Add(new Milestone { stars = 502739, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 505484, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 508228, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 510973, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 513717, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 516462, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 519206, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 521951, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 524695, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 527439, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 530184, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 532928, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 535673, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 538417, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 541162, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 543906, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 546651, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 549395, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 552139, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 554884, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 557628, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 560373, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 563117, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 565862, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 568606, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 571351, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 574095, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 576839, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 579584, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 582328, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 585073, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 587817, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 590562, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 593306, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 596051, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 598795, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 601539, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 604284, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 607028, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 609773, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 612517, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 615262, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 618006, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 620751, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 623495, id = GetRandomIdForStorageCapacity() });
        // Index 360 starts a 48-step band with gaps of 2966 or 2967, through index 407 at 765895
        // stars.
        milestones.Add(new Milestone { stars = 626462, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 629428, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 632395, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 635362, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 638328, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 641295, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 644262, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 647228, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 650195, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 653162, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 656128, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 659095, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 662062, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 665028, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 667995, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 670962, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 673928, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 676895, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 679862, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 682828, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 685795, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 688762, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 691728, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 694695, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 697662, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 700628, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 703595, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 706562, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 709528, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 712495, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 715462, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 718428, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 721395, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 724362, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 727328, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 730295, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 733262, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 736228, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 739195, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 742162, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 745128, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 748095, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 751062, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 754028, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 756995, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 759962, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 762928, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 765895, id = GetRandomIdForStorageCapacity() });
        // Index 408 starts a 51-step band with gaps of 3189 or 3190, through index 458 at 928545
        // stars.
        milestones.Add(new Milestone { stars = 769084, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 772273, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 775463, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 778652, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 781841, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 785030, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 788220, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 791409, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 794598, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 797787, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 800976, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 804166, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 807355, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 810544, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 813733, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 816922, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 820112, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 823301, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 826490, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 829679, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 832869, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 836058, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 839247, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 842436, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 845625, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 848815, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 852004, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 855193, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 858382, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 861571, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 864761, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 867950, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 871139, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 874328, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 877518, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 880707, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 883896, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 887085, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 890274, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 893464, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 896653, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 899842, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 903031, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 906220, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 909410, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 912599, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 915788, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 918977, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 922167, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 925356, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 928545, id = GetRandomIdForStorageCapacity() });
        // Index 459 starts the last band, 54 steps with gaps of 3412 or 3413, running to index
        // 512. The band sizes 9, 12, … 54 add up to 504, which with the nine fixed steps makes
        // 513.
        milestones.Add(new Milestone { stars = 931957, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 935369, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 938781, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 942193, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 945605, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 949017, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 952429, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 955841, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 959253, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 962665, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 966077, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 969489, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 972901, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 976314, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 979726, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 983138, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 986550, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 989962, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 993374, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 996786, id = GetRandomIdForStorageCapacity() });
        // Index 479 is the first step above one million stars. Star values stay well inside int
        // range up to the top of the ladder at 1112795.
        milestones.Add(new Milestone { stars = 1000198, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 1003610, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 1007022, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 1010434, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 1013846, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 1017258, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 1020670, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 1024082, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 1027494, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 1030906, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 1034318, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 1037730, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 1041142, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 1044554, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 1047966, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 1051378, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 1054790, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 1058202, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 1061614, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 1065026, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 1068439, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 1071851, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 1075263, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 1078675, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 1082087, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 1085499, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 1088911, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 1092323, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 1095735, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 1099147, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 1102559, id = GetRandomIdForStorageCapacity() });
        milestones.Add(new Milestone { stars = 1105971, id = GetRandomIdForStorageCapacity() });
        // Index 511, the next-to-last step. Once it is passed, the saved position becomes 512, so
        // only the final step is left to test.
        milestones.Add(new Milestone { stars = 1109383, id = GetRandomIdForStorageCapacity() });
        // This is the last step, at index 512. Once it is passed, the saved index is 513, past the
        // end, and every later walk ends at once.
        milestones.Add(new Milestone { stars = 1112795, id = GetRandomIdForStorageCapacity() });
    }
    /// <summary>
    /// UnityEngine.Random.Range with int arguments excludes the upper bound, so this returns 70, 71
    /// or 72, the same three ids the fixed steps use. Each call draws from Unity's shared
    /// generator, and each drawn step gets its own roll.
    /// </summary>
    int GetRandomIdForStorageCapacity() {
        return Random.Range(70, 73);
    }
    /// <summary>
    /// Refreshes the cached data reference whenever it is null or differs from
    /// GameCtrl.instance.data, so a walk always reads the data object GameCtrl holds at that
    /// moment. Other code here reads data without calling this.
    /// </summary>
    void SetData() {
        if (data == null || data != GameCtrl.instance.data) {
            data = GameCtrl.instance.data;
        }
    }
    /// <summary>
    /// Starts a walk from the saved position. Worked case: lastGoodAwarderAt is 0, stars is 500 and
    /// the level is 5. Indexes 0 to 5 (120 to 480 stars) are each reached and paid, about a tenth
    /// of a second apart. The saved position ends at 6, and index 6 (585) stops the chain. At level
    /// 12 the same call pays only indexes 0 and 3, and still saves 6. Unity starts coroutines only
    /// on an active GameObject.
    /// </summary>
    public void CheckMilestones() {
        SetData();
        // The walk resumes from the saved number, not from the in-memory passed flags. Steps below
        // this index are never tested again, even if their flags are false after a fresh Start. A
        // saved value of 513 or more makes the walk end at once. A negative value would make the
        // indexer throw.
        coroutineIndex = data.lastGoodAwarderAt;
        // Stops the live link so two chains never step the shared coroutineIndex at once. Without
        // this, a second call during a walk could pay the same step twice before either chain
        // saved its position.
        if (checkMilestonesCoroutine != null) {
            StopCoroutine(checkMilestonesCoroutine);
            checkMilestonesCoroutine = null;
        }
        // Keeps the handle of the first link. Each later link replaces it with its successor.
        checkMilestonesCoroutine = StartCoroutine(CheckMilestone());
    }
    /// <summary>
    /// Adds count items of the given id straight to storage through the data object, apart from the
    /// ladder and the saved position. It uses the cached data, so CheckMilestones must have run at
    /// least once before this is called, or data is still null.
    /// </summary>
    public void CollectSupplyGood(int id, int count) {
        data.UpdateStorage(id, count);
    }
    /// <summary>
    /// One link of the walk. It tests the step at coroutineIndex and, if that step is reached or
    /// already passed, starts the next link. Each link handles exactly one step, so a walk that
    /// pays n steps takes about n + 1 tenths of a second, counting the final link that finds the
    /// first unreached step.
    /// </summary>
    IEnumerator CheckMilestone() {
        // The wait spaces out the item animations. It also means a star total read here can be
        // newer than the one present when CheckMilestones was called.
        yield return new WaitForSeconds(0.1f);
        // Past the last index, the link ends without starting another. That is how a walk stops
        // once all 513 steps are behind the saved position.
        if (coroutineIndex < milestones.Count) {
            // Starts true so that a step already marked passed in this session is stepped over
            // without paying again. Only an unreached threshold sets it to false.
            bool availableToCheckNextMilestone = true;
            if (!milestones[coroutineIndex].passed) {
                // Uses greater-or-equal, so exactly 120 stars passes index 0. The comparison is
                // against data.stars read now, after the wait.
                if (data.stars >= milestones[coroutineIndex].stars) {
                    milestones[coroutineIndex].passed = true;
                    // Above level 10 only every third step pays. At level 10 or below every
                    // reached step pays. The step is marked passed and the position saved either
                    // way.
                    if (data.currentLevel > 10) {
                        // Example: index 6 gives 6 % 3 = 0 and pays. Index 7 gives 1, so it is
                        // marked passed and saved but adds nothing to storage.
                        if (coroutineIndex % goodsRewardFrequency == 0) {
                            // Exactly one item of the step's id is added to storage for a paid
                            // step.
                            data.UpdateStorage(milestones[coroutineIndex].id, 1);
                            // The animation is shown at Vector2.zero for every item from this
                            // walk, with no position taken from the step.
                            GameCtrl.instance.ShowGoodCollectedAnimation(milestones[coroutineIndex].id, Vector2.zero);
                        }
                    } else {
                        // At level 10 or below, every reached step adds one item of its id and
                        // shows the same animation. This covers indexes such as 1 and 2 that a
                        // higher level skips.
                        data.UpdateStorage(milestones[coroutineIndex].id, 1);
                        GameCtrl.instance.ShowGoodCollectedAnimation(milestones[coroutineIndex].id, Vector2.zero);
                    }
                    
                    // This saves the index of the next step to check, past the step just passed. It
                    // is saved even when a level above 10 skipped the item, so it follows the last
                    // threshold passed, whether or not that step gave an item. CheckMilestones
                    // resumes from this index, so no later run pays this step again.
                    data.lastGoodAwarderAt = coroutineIndex + 1;
                    // Reached steps let the chain go on to the next index, so one call can pay
                    // many steps in a row when the star total has jumped.
                    availableToCheckNextMilestone = true;          
                } else {
                    // An unreached threshold ends the chain here. coroutineIndex and the saved
                    // position stay on this step, so the next CheckMilestones tests it first.
                    availableToCheckNextMilestone = false;
                }
            }
            // True either when the step was just passed or when it was already marked passed
            // earlier in this session.
            if (availableToCheckNextMilestone) {
                // Moves to the next step before starting the next link, which reads coroutineIndex
                // after its own wait.
                coroutineIndex++;
                // Starts the next link and stores its handle, so a stop from CheckMilestones
                // always hits the live link. The current link then reaches its end, leaving one
                // link running at a time.
                checkMilestonesCoroutine = StartCoroutine(CheckMilestone());
            }
        }
    }
}
