/*
 * Storage key names; Device is the one DeviceHandler passes to FileManager.
 */
using UnityEngine;

public static class FileName
{
	public static readonly string MasterUpdatedSec = "MasterUpdatedSec" ;
	public static readonly string playerData = "PlayerData" ;
    public static readonly string Device = "Device";
}
