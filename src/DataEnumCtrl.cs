/// <summary>
/// Holder of the data's enums; it holds none.
/// </summary>
public static class DataEnumCtrl
{
}
