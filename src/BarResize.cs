/*
 * Draws HUD bars as GUITexture insets. The bar index picks the health slot or the ammo slot, and
 * slide marks the filled inner part rather than the frame or icon. Awake publishes each instance
 * through a static field, and Start lays it out. Each fixed step lays it out again if the screen
 * size changed and, for sliding bars, eases the inner height toward Value/MaxValue, which Setvalue
 * updates. Changebar switches the ammo type, which recolours the slider or swaps the frame's
 * texture.
 */
using UnityEngine;

public class BarResize : MonoBehaviour
{

	/// <summary>
	/// 0 places the bar at the left edge; any other value uses the second slot just to its right.
	/// </summary>
	public int bar;
	public bool slide;
	
	private int width;
	private int height;
	
	/// <summary>
	/// Set in Awake from bar and slide; a bar 0 frame without slide is not published.
	/// </summary>
	public static BarResize Healthbar;
	public static BarResize Ammobar;
	public static BarResize Ammo;
	
	private float Value;
	private float MaxValue;
	
	public Texture lemon;
	public Texture snow;
	public Texture rocket;
	public Texture sine;
	public Texture zomb;
	
	private int ammotype;
	
	void Awake() {
		if(bar == 0 && slide) {
			Healthbar = this;
			MaxValue = 10;
			Value = MaxValue;
		}
		else if(bar == 1 && slide) {
			Ammo = this;
			MaxValue = 100;	
			Value = MaxValue;
		}
		else if(bar == 1 && !slide) {
			Ammobar = this;
		}
	}
	
	
	void Start () {
		Resize();
		if(bar == 1 && slide) {
			setcolour();
		}
	}
	
	/// <summary>
	/// Only stores the numbers; the inset follows in the next BarSlide, and only for sliding bars.
	/// </summary>
	public void Setvalue(float value, float maxvalue) {
		Value = value;
		MaxValue = maxvalue;
	}
	
	public void Changebar(int index) {
		ammotype = index;
		setcolour();
	}
	
	void Resize() {
		// Cached so FixedUpdate can tell when the screen size has changed.
		width = Screen.width;
		height = Screen.height;
		if(bar == 0) {
			float imageHeight = Screen.height / 5f;
			// For example, a 1000 pixel tall screen gives a bar 200 pixels tall and about 39.2
			// pixels wide.
			float imageWidth = imageHeight * 160 / 816;
			
			
			if(!slide) {
				GetComponent<GUITexture>().pixelInset = new Rect(5, height - imageHeight - 5, imageWidth, imageHeight);
			}
			else {
				
				float innerXOffset = 0.25f * imageWidth;
				float innerYOffset = 0.04901961f * imageHeight;
				
				
				
				float innerMaxHeight = 0.9007353f * imageHeight;
				// The fill ratio is clamped to 0..1, so a Value of 12 out of 10 fills the whole
				// inner height and negative health shows nothing.
				float innerRectHeight = Mathf.Max(0,Mathf.Min(1,Value/MaxValue)) * innerMaxHeight;
				float innerRectWidth = imageWidth * 80 / 160;
				
				GetComponent<GUITexture>().pixelInset = new Rect(5 + innerXOffset, height - imageHeight - 5 + innerYOffset, innerRectWidth, innerRectHeight);
				guiTexture.color = new Color32(255,53,255,255);
			}
		}
		else {
			float imageHeight = Screen.height / 5f;
			float imageWidth = imageHeight * 160 / 816;
			
			if(!slide) {
				GetComponent<GUITexture>().pixelInset = new Rect(10 + imageWidth, height - imageHeight - 5, imageWidth, imageHeight);
			}
			else {
				
				float innerXOffset = 0.25f * imageWidth;
				float innerYOffset = 0.04901961f * imageHeight;
				
				float innerMaxHeight = 0.9007353f * imageHeight;
				float innerRectHeight = Value/MaxValue * innerMaxHeight;
				float innerRectWidth = imageWidth * 80 / 160;
				
				GetComponent<GUITexture>().pixelInset = new Rect(10 + imageWidth + innerXOffset, height - imageHeight - 5 + innerYOffset, innerRectWidth, innerRectHeight);
			}
		}
	}
	
	/// <summary>
	/// Ammo types 0 to 4 each map to a tint for the slider or a texture for the frame; any other
	/// index leaves the current look unchanged.
	/// </summary>
	void setcolour() {
		if(slide) {
			if(ammotype == 0) {
				guiTexture.color = new Color32(255,222,0,255);
			}
			else if(ammotype == 1) {
				guiTexture.color = new Color32(90,0,120,255);
			}
			else if(ammotype == 2) {
				guiTexture.color = new Color32(255,94,0,255);
			}
			else if(ammotype == 3) {
				guiTexture.color = new Color32(50,220,255,255);
			}
			else if(ammotype == 4) {
				guiTexture.color = new Color32(0,160,0,255);
			}
		}
		else {
			if(ammotype == 0) {
				guiTexture.texture = lemon;
			}
			else if(ammotype == 1) {
				guiTexture.texture = sine;
			}
			else if(ammotype == 2) {
				guiTexture.texture = rocket;
			}
			else if(ammotype == 3) {
				guiTexture.texture = snow;
			}
			else if(ammotype == 4) {
				guiTexture.texture = zomb;
			}
		}
	}
	
	void BarSlide() {
			float imageHeight = Screen.height / 5f;
			float imageWidth = imageHeight * 160 / 816;
			
			float innerXOffset = 0.25f * imageWidth;
			float innerYOffset = 0.04901961f * imageHeight;
				
				
				
			float innerMaxHeight = 0.9007353f * imageHeight;
			float innerRectHeight = Value/MaxValue * innerMaxHeight;
			float innerRectWidth = imageWidth * 80 / 160;
			// Moves a tenth of the way from the current height to the target each step, so a
			// height of 100 heading to 0 becomes 90, then 81.
			float rectheightdif =GetComponent<GUITexture>().pixelInset.height + (innerRectHeight-GetComponent<GUITexture>().pixelInset.height)*0.1f;
			if(bar == 0) {
				GetComponent<GUITexture>().pixelInset = new Rect(5 + innerXOffset, height - imageHeight - 5 + innerYOffset, innerRectWidth, rectheightdif);
			}
			else {
				GetComponent<GUITexture>().pixelInset = new Rect(10 + imageWidth + innerXOffset, height - imageHeight - 5 + innerYOffset, innerRectWidth, rectheightdif);
			}
	}
	
	void FixedUpdate () {
		// Resize also snaps a sliding bar straight to its target height.
		if(Screen.height != height || Screen.width != width) {
			Resize();
		}
		
		if(slide) {
			BarSlide();
		}
			
	}
}
