/*
 * A static facade forwarding to CrittercismAndroid; Initialize spawns a GameObject carrying the
 * CrittercismAndroidInit component.
 */
using UnityEngine;


public class Crittercism {
	public static void Initialize() {
		new GameObject("Crittercism Initializer", typeof(CrittercismAndroidInit));
	}
	
	public static void SetUsername( string name ){
		CrittercismAndroid.SetUsername( name );
	}
	
	public static void LeaveBreadcrumb(string breadcrumb)
	{
		CrittercismAndroid.LeaveBreadcrumb( breadcrumb );
	}	
}
