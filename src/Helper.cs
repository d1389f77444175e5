/*
 * Shared helper component. Awake records device facts, caps the frame rate at 60 and zeroes
 * Manager counters. Start loads the digit sprites and the share image from Resources. The
 * component also swaps the music between a looping track and a one-shot death clip. Create draws a
 * number onto a copy of the share image and needs Start to have run first.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Helper : MonoBehaviour {

    /// <summary>
    /// Loaded in Start; Create reads its size, so calling Create earlier throws a null reference.
    /// </summary>
    static Texture2D shareTexture;
    /// <summary>
    /// Create treats index d as the image for digit d and index 10 as one extra image.
    /// </summary>
    public static Sprite[] spriteNumbers;

    [Header("SOCIAL SHARING IMAGE")]
    static int letterSpacing = 10;
    static float portionX = 0.5F; //The location of the X axis
    static float portionY = 0.5F; //Position of the Y axis

    [Header("AUDIO")]
    public AudioSource backgroundTrack;
    public AudioClip loop;
    public AudioClip death;

    public static bool _isIpad;
    public static bool _isIOS10;
    public static float _screenWidth;
    public static Vector2 _screenLimit;

    void Awake()
    {
        // Counts as an iPad when the model says so or the camera aspect exceeds 0.7. For example,
        // 1536×2048 gives 0.75, while 1080×1920 gives 0.5625.
        if (SystemInfo.deviceModel.Contains("iPad") || Camera.main.aspect > 0.7f)
        {
            Helper._isIpad = true;
        }
        if (SystemInfo.operatingSystem.Contains("iOS 10"))
        {
            Helper._isIOS10 = true;
        }

        Helper._screenWidth = Screen.width;
        // x is the world x of the screen's right edge pulled in by 0.5 units, and y is the world y
        // at the screen bottom. Camera.main must exist when this runs.
        Helper._screenLimit = new Vector2(Camera.main.ScreenToWorldPoint(new Vector3(Helper._screenWidth, 0.0f, 0.0f)).x - 0.5f, Camera.main.ScreenToWorldPoint(new Vector3(Helper._screenWidth, 0.0f, 0.0f)).y);

        Application.targetFrameRate = 60;

        Manager.games = 0;
        Manager.canContinue = 0;
    }

    void Start () {
        spriteNumbers = Resources.LoadAll<Sprite>("Digits");
        shareTexture = Resources.Load<Texture2D>("ShareImg");
    }

    public static bool IsEmptyString(string s)
    {
        // Only null and "" count as empty; whitespace is treated as text.
        return s == String.Empty || s == null;
    }

    //AUDIO
    public void DieAudio () {
		// Playback restart is left to ResetAudioSource's disable and enable cycle rather than a
		// Play call.
		backgroundTrack.clip = death;
		backgroundTrack.loop = false;
		StartCoroutine(ResetAudioSource());
	}

	public void GameAudio () {
		// Returns early when the loop is already set, so moving between home and gameplay doesn't
		// restart running music.
		if (backgroundTrack.clip == loop) {
			return;
		}
		backgroundTrack.clip = loop;
		backgroundTrack.loop = true;
		StartCoroutine(ResetAudioSource());
	}

	private IEnumerator ResetAudioSource() {
		backgroundTrack.enabled = false;
		yield return new WaitForEndOfFrame();
		backgroundTrack.enabled = true;
	}

	public static Texture2D Create (int number) {
		int[] sequence;

		// Zero draws a single 0 with no index-10 image. Any other number gets the index-10 image
		// after its digits, so 120 becomes the sequence 1, 2, 0, 10.
		if (number == 0) {
			sequence = new int[1] { 0 };
		}
		else {
			// The sign is dropped, so -42 and 42 draw the same.
			int buffer = Mathf.Abs(number);

			List<int> digits = new List<int>();
			digits.Add(10); //index of the image name
			while (buffer != 0) {
				digits.Add(buffer % 10);
				buffer = buffer / 10;
			}

			sequence = digits.ToArray();
			Array.Reverse(sequence);
		}

		int maxHeight = 0;
		int textureWidth = shareTexture.width;
		int textureHeight = shareTexture.height;
		int offsetX = (int) (textureWidth * portionX);
		// Bottoms line up at the height that vertically centres digit 0's sprite.
		int offsetY = (int) (textureHeight * portionY - spriteNumbers[0].textureRect.height / 2);
		int position = 0;

		// Estimates the row width from the first glyph's width: two glyphs 40 px wide give 2·10 +
		// 2·40 = 100.
		int totalWidth = letterSpacing * sequence.Length + ((int)spriteNumbers[sequence[0]].textureRect.width * sequence.Length);
		Texture2D newShareTexture = new Texture2D(textureWidth, textureHeight, TextureFormat.RGBA32, false);
		newShareTexture.SetPixels(shareTexture.GetPixels());
		newShareTexture.Apply();

		foreach (Sprite sprite in spriteNumbers) {
			maxHeight = (int)sprite.textureRect.height > maxHeight ? (int)sprite.textureRect.height : maxHeight;
		}

		// Draws right to left, starting with the last sequence entry.
		for (int i = sequence.Length - 1; i >= 0; i--) {
			Sprite sprite = spriteNumbers[sequence[i]];
			int width = (int)sprite.textureRect.width;
			int height = (int)sprite.textureRect.height;
			int startingX = textureWidth - width - position - offsetX;
			int startingY = offsetY;
			// On a 1000 px image with two 40 px glyphs, the first lands at x 510 and the next at
			// 460. The row spans about 460 to 550 around the middle. The block must lie inside the
			// texture for the reads and writes.
			int centredX = startingX + (totalWidth / 2);

			Color[] c1 = sprite.texture.GetPixels((int)sprite.textureRect.x, (int)sprite.textureRect.y, width, height);
			Color[] c2 = newShareTexture.GetPixels(centredX, startingY, width, height);

			//Alpha blend the pixel (https://en.wikipedia.org/wiki/Alpha_compositing)
			for (int j = 0; j < c1.Length; j++) {
				// Transparent source pixels keep the background and opaque ones replace it.
				// Partial ones use alphaC = aU + (1−aU)·aB. For example, black at 0.5 alpha over
				// opaque white gives alphaC 1 and 0.5 grey.
				if (c1[j].a == 0) {
					continue;
				}
				else if (c1[j].a < 1) {
					Color under = c2[j];
					Color upper = c1[j];
					float alphaU = upper.a;
					float minusAlphaU = 1 - upper.a;
					float alphaC = alphaU + (minusAlphaU * under.a);
					Color outColor = (upper * alphaU + under * under.a * minusAlphaU) / alphaC;
					outColor.a = alphaC;

					c2[j] = outColor;
				}
				else {
					c2[j] = c1[j];
				}

			}

			newShareTexture.SetPixels(centredX, startingY, width, height, c2);
			newShareTexture.Apply();

			// Moves the next glyph left by this glyph's width plus 10 px.
			position = position + width + letterSpacing;
		}

		return newShareTexture;
	}
}
