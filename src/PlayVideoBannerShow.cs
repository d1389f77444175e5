/*
 * Keeps a static reference to the active instance. On Start it asks UnityHelper for the
 * cross-promotion and banner ads, clears the isShowVideo preference and requests a video ad.
 * Whether a video is ready and whether its button is shown are stored here, and other code reads
 * and sets them through the properties.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;

public class PlayVideoBannerShow : MonoBehaviour
{
	public static PlayVideoBannerShow current;
	
	private bool IsVideoPrepared; //视频是否准备完毕
	private bool IsShowVideoBtn; //是否展示视频按钮
    
    private void Awake()
	{
		current = this;
	}

	public bool GetIsVideoPrepared
	{
		get
		{
			return IsVideoPrepared;
		}
		set
		{
			IsVideoPrepared = value;
		}
	}

	public bool GetIsShowVideoBtn
	{
		get
		{
			return IsShowVideoBtn;
		}
		set
		{
			IsShowVideoBtn = value;
		}
	}

	private void Start()
	{
		//展示互推广告
		Logger.LogError("开始展示互推了");
		UnityHelper.Unity_PromoteHT();
		
		//展示Banner广告
		Logger.LogError("开始显示Banner了");
		UnityHelper.Unity_BannerAD();
		
		PlayerPrefs.SetInt("isShowVideo", 0);
            
		UnityHelper.Unity_GetVideoAD();
	}

	/// <summary>
	/// 展示互推和广告
	/// </summary>
	IEnumerator ShowHTandAD()
	{
		// Repeats the Start sequence after half a second.
		yield return new WaitForSeconds(0.5f);
		
		//展示互推广告
		Logger.LogError("开始展示互推了");
		UnityHelper.Unity_PromoteHT();
		
		//展示Banner广告
		Logger.LogError("开始显示Banner了");
		UnityHelper.Unity_BannerAD();
		
		PlayerPrefs.SetInt("isShowVideo", 0);
            
		UnityHelper.Unity_GetVideoAD();
	}
}
