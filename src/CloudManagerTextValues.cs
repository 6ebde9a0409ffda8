/*
 * Holds fixed English strings for cloud-save prompts, as public static fields that other code can
 * read.
 */
using UnityEngine;

public class CloudManagerTextValues
{
	public static string RestoreFromCloud = "Restore From Cloud";
	public static string CloudSaveAvailable = "Cloud Save Available";
	public static string CloudOutOfSynch = "Cloud Out Of Synch";
	public static string WouldYouLikeToUseCloud = "Would You Like To Use Cloud Save Data?";
}
