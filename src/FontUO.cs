/*
 * One laid-out glyph: its position in the font's character set and its scaled width in pixels.
 */
using UnityEngine;

public class FontUO {
	public int index;
	public float width;
	public FontUO(int index, float width) {
		this.index = index;
		this.width = width;
	}
}
