using System;

/// <summary>
/// Identity of the device the save was made on. DataCtrl.CreateGUID fills it; guid2 tells two
/// copies of one save apart when the cloud copy is compared with the local one.
/// </summary>
[Serializable]
public class DeviceInfo
{
    public string guid;
    public string guid2;
    public string deviceModel;
    public string os;
}
