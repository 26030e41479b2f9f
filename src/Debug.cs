/*
 * Shadows Unity's Debug so that Log calls write only in debug builds.
 */
using UnityEngine;

public static class Debug {
	static public bool debug = UnityEngine.Debug.isDebugBuild;
	static public void Log(string message){

		if (debug) {
			UnityEngine.Debug.Log (message);
		}

	}

	static public void Log(System.Exception e){

		if (debug) {
			UnityEngine.Debug.Log (e);
		}

	}

}
