/*
 * Holds English strings for the video advert title and ad error messages.
 */
using UnityEngine;

public class InterstitialsTextValues
{
	public static string VideoAdvert = "Video Advert";
	public static string NoContentAvailable = "No Content Available";
	public static string AnErrorHasOccurred = "An Error Has Occurred";
}
