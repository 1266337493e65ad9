using UnityEngine;
using System.Collections;

public class UHttp : EventDispatcher {
	public static int image = 1;
	public static string EVENT_HTTP_LOCDCOMPLTE = "uhttp_loadcomplete";
	public static string EVENT_HTTP_ERROR = "uhttp_error";
	private WWW Loader;
	
	//the stand-in always loads url + file (no local cache)
	public void Read(string file, int type, bool cache, bool local, string url) {
		StartCoroutine(Load(url + file));
	}
	
	IEnumerator Load(string path) {
		Loader = new WWW(path);
		yield return Loader;
		if (Loader.error != null) {
			dispatch(EVENT_HTTP_ERROR);
		} else {
			dispatch(EVENT_HTTP_LOCDCOMPLTE);
		}
	}
	
	public Texture2D GetTexture() {
		return Loader.texture;
	}
	
	public void Dispose() {
		clearEvents();
		Destroy(gameObject);
	}
}
