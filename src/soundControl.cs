/*
 * Plays the game's sounds from one scene object, reached through the static m_soundCountrol or
 * getInstance. Start must run before any method that uses the three looping sources it adds for
 * background music, car idle and car speed-up. screenClick and screenNormal swap between the idle
 * and speed-up loops so only one of them plays. Crash, oil and overspeed cues each get a temporary
 * GameObject with its own AudioSource.
 */
using UnityEngine;

public class soundControl : MonoBehaviour
{
	//背景音乐
	public AudioClip menu_background;
	//汽车等待的声音
	public AudioClip carWait; 
	//汽车点击的声音
	public AudioClip carSpeedUp; 
	//车辆受到撞击
	public AudioClip carHurt; 
	//车辆撞击物品获取油量
	public AudioClip getOil; 
	//汽车加速到超速提示
	public AudioClip systemSpeedup; 

	private AudioSource menuBackgroundSource; 
	private AudioSource carWaitSource;
	private AudioSource carSpeedUpSource;
	private AudioSource carHurtSource;
	private AudioSource getOilSource;
	private AudioSource systemSpeedupSource;

	/// <summary>
	/// Set in Start; it stays null until then.
	/// </summary>
	public static soundControl m_soundCountrol; 

	void Start()
	{
		m_soundCountrol = this;
		menuBackgroundSource = gameObject.AddComponent<AudioSource>();  
		menuBackgroundSource.clip = menu_background;    
		menuBackgroundSource.volume = 0.5f;    
		menuBackgroundSource.loop = true; 

		carWaitSource = gameObject.AddComponent<AudioSource>();
		carWaitSource.clip = carWait;
		// No volume is set, so the idle loop keeps the AudioSource default of 1.
		carWaitSource.loop = true;
		
		carSpeedUpSource = gameObject.AddComponent<AudioSource>();
		carSpeedUpSource.clip = carSpeedUp;
		carSpeedUpSource.loop = true;
		carSpeedUpSource.volume = 0.7f;
	}

	void Fixedupdate()
	{

	}

	public static soundControl getInstance()
	{
		return m_soundCountrol;
	}

/// <summary>
/// 播放超速提示音
/// </summary>
	public void playSystemSpeedUpSound()
	{
		PlayAudioClip(systemSpeedup, Vector3.zero, 1f);
	}

/// <summary>
/// 播放汽车碰撞音
/// </summary>
	public void playCarHurtSound()
	{
		PlayAudioClip(carHurt, Vector3.zero, 1f);
	}

/// <summary>
/// 碰到油桶声音
/// </summary>
	public void playGetOilSound()
	{
		PlayAudioClip(getOil, Vector3.zero, 1f); 
	}

	/// <summary>
	/// 播放界面背景音乐
	/// </summary>
	public void playMenuBackgroundSound()
	{
		// The isPlaying check keeps repeated calls from restarting the music from the beginning.
		if (!menuBackgroundSource.isPlaying) {
			menuBackgroundSource.Play();
		}
	}

	/// <summary>
	/// 关闭背景音乐
	/// </summary>
	public void closedMenuBackgroundSound()
	{
		menuBackgroundSource.Stop(); 
	}

/// <summary>
/// 播放等待音效
/// </summary>
	private void playCarWaitSound()
	{
		if (!carWaitSource.isPlaying) {
			carWaitSource.Play();
		}


	}

	/// <summary>
	/// 关闭等待音效
	/// </summary>
	public void closedCarWaitSound()
	{
		if (carWaitSource.isPlaying) {
			carWaitSource.Stop();
		}
	}

	/// <summary>
	/// 播放点击音效
	/// </summary>
	private void playCarSpeedUpSound()
	{
		if (!carSpeedUpSource.isPlaying) {
			carSpeedUpSource.Play();
		}
	}

	/// <summary>
	/// 暂停点击音效
	/// </summary>
	public void closedCarSpeedUpSound()
	{
		if (carSpeedUpSource.isPlaying) {
			carSpeedUpSource.Stop();
		}
	}

	/// <summary>
	/// 屏幕点击
	/// </summary>
	public void screenClick()
	{
		// Stops the idle loop before starting speed-up, so the two loops never overlap.
		closedCarWaitSound ();
		playCarSpeedUpSound ();
	}

	/// <summary>
	/// 屏幕正常
	/// </summary>
	public void screenNormal()
	{
		closedCarSpeedUpSound ();
		playCarWaitSound ();
	}

/// <summary>
/// 生成一个音频源
/// </summary>
/// <returns>The audio source.</returns>
/// <param name="clip">Clip.</param>
/// <param name="position">Position.</param>
/// <param name="volume">Volume.</param>
	private AudioSource PlayAudioClip(AudioClip clip, Vector3 position, float volume) 
	{     
		// Each call makes a new object, so overlapping cues can play together; callers here always
		// pass Vector3.zero.
		GameObject soundObject=new GameObject("One shot audio");      
		soundObject.transform.position = position;      
		AudioSource audioSource=soundObject.AddComponent<AudioSource>();     
		audioSource.clip = clip;  
		audioSource.volume = volume;
		audioSource.Play();   
		// The object is destroyed after the clip length plus five seconds, e.g. a 2 s clip's
		// object lives 7 s.
		GameObject.Destroy(soundObject,clip.length+5);    
		return audioSource;   
	} 
}
