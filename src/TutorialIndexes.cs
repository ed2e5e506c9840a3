using System;

/// <summary>
/// Saved step of each tutorial sequence, so progress survives restarts. TutorialCtrl reads and
/// writes them by sequence name.
/// </summary>
[Serializable]
public class TutorialIndexes
{
    public int indexAllTutorials;
    public int indexIncreaseCapacityTutorial;
    public int indexBuildFirstProductionTutorial;
    public int indexBuildFirstIndustryTutorial;
}
