/*
 * Loads url + file with WWW in a coroutine, then dispatches an error or load-complete event. When
 * cache is set, the texture is first stored in Images under the file name.
 */
using UnityEngine;
using System.Collections;

public class UHttp : EventDispatcher {
	public static int image = 1;
	public static string EVENT_HTTP_LOCDCOMPLTE = "uhttp_loadcomplete";
	public static string EVENT_HTTP_ERROR = "uhttp_error";
	//downloaded images kept by file name, for the windows that show them later
	public static Hashtable Images = new Hashtable();
	/// <summary>
	/// Replaced by each Read, so GetTexture returns the texture of the latest load started.
	/// </summary>
	private WWW Loader;
	
	public void Read(string file, int type, bool cache, bool local, string url) {
		StartCoroutine(Load(file, url, cache));
	}
	
	IEnumerator Load(string file, string url, bool cache) {
		Loader = new WWW(url + file);
		yield return Loader;
		if (Loader.error != null) {
			dispatch(EVENT_HTTP_ERROR);
		} else {
			if (cache) {
				Images[file] = Loader.texture;
			}
			dispatch(EVENT_HTTP_LOCDCOMPLTE);
		}
	}
	
	public Texture2D GetTexture() {
		return Loader.texture;
	}
	
	public void Dispose() {
		// Listeners are dropped before the object is destroyed.
		clearEvents();
		Destroy(gameObject);
	}
}
