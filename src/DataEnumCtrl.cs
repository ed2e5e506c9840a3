/// <summary>
/// Imported by LandmarkGameItemCtrl with "using static"; it uses none of its members, so the class
/// holds none.
/// </summary>
public static class DataEnumCtrl
{
}
