/*
 * Drives the GameObject's legacy Animation component around one current clip name plus a shared
 * Speed and crossfade time. The two event methods load clips from Resources and attach an event
 * near each clip's end that calls playAnimation by name. changeAnimationNow crossfades,
 * playAnimationNow starts at once, and both record the clip and apply Speed. checkStopAnimation
 * can be polled to restart the current clip when nothing is playing.
 */
using UnityEngine;

/// <summary>
/// 常用animation 播放控制
/// </summary>
public class AnimationBase : MonoBehaviour
{
	public string _nowPlayAnimation;
	
	public float _crossFadeSpeed = 0.3f;

	public float Speed = 1.0f;

	public string nowPlayAnimation
	{
		get {return _nowPlayAnimation;}
		set {_nowPlayAnimation = value;}
	}

	public float crossFadeSpeed
	{
		get {return _crossFadeSpeed;}
		set {_crossFadeSpeed = value;}
	}
	
	public float speed 
	{
		get {return Speed;}
		set {
			// Later play calls apply Speed, and the running clip is updated only when a current
			// name exists.
			Speed = value;
			if(nowPlayAnimation != null)
				animation[nowPlayAnimation].speed = value;
		}
	}

    protected string eventCallBack;

    public void setAnimationEvent(string[] nameArray, string animationPass)
	{
		for(int i = 0; i < nameArray.Length; i++)
		{
			gameObject.animation.AddClip(Resources.Load(animationPass + nameArray[i]) as AnimationClip, nameArray[i]);
			
			AnimationEvent animationEvent = new AnimationEvent();
			// Places the event just inside the clip, e.g. at 0.99 for a 1.0 second clip.
			animationEvent.time = animation[nameArray[i]].length - 0.01f;
			// Matched by name against the private playAnimation method below.
			animationEvent.functionName = "playAnimation";
			animation[nameArray[i]].clip.AddEvent(animationEvent);
		}
	}
	
	public void addAnimationEvent(string name, string animationPass)
	{
		gameObject.animation.AddClip(Resources.Load(animationPass + name) as AnimationClip, name);
		
		AnimationEvent animationEvent = new AnimationEvent();
		animationEvent.time = animation[name].length - 0.01f;
		animationEvent.functionName = "playAnimation";
		animation[name].clip.AddEvent(animationEvent);
	}
	
	/**
	 * 停止播放
	 */
	public void stop()
	{
		animation.Stop();
		
        nowPlayAnimation = null;
	}
	
	/**
	 * 无缝切换imation
	 */
	public void changeAnimationNow(string animName, WrapMode playMode = WrapMode.Loop)
	{
		// A clip that is already playing is left alone, so repeated calls do not restart the
		// crossfade.
		if(!animation.IsPlaying(animName))
		{
            nowPlayAnimation = animName;
			animation.CrossFade(animName, crossFadeSpeed);
            animation[animName].speed = Speed;
			animation[animName].wrapMode = playMode;
		}
	}
	
	/**
	 * 直接开始播放不用等待
	 */
	public void playAnimationNow(string animName, float time = 0, WrapMode playMode = WrapMode.Loop)
	{
		nowPlayAnimation = animName;
		animation.Play(animName);
		animation[nowPlayAnimation].speed = Speed;
		animation[nowPlayAnimation].time = time;
		animation[animName].wrapMode = playMode;
	}

    public bool isAnimation()
    {
        return animation.IsPlaying(nowPlayAnimation);
    }
	
	private void playAnimation()
	{
		// If the ending clip is itself the current one, it is still playing and nothing happens;
		// otherwise this crossfades back into the current clip, looping.
		if(!animation.IsPlaying(nowPlayAnimation))
		{
			animation.CrossFade(nowPlayAnimation, crossFadeSpeed);
			animation[nowPlayAnimation].wrapMode = WrapMode.Loop;
            animation[nowPlayAnimation].speed = Speed;
		}
	}
	
	public void checkStopAnimation()
	{
		if(animation.isPlaying == false)
		{
			// Skips the restart after stop(), which nulls the name.
			if(nowPlayAnimation != string.Empty && nowPlayAnimation != null)
			{
				changeAnimationNow(nowPlayAnimation);
			}
		}
	}
}
