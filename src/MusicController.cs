using UnityEngine;

/// <summary>
/// Plays one music track at a time at the music volume; the first track starts once the intro is
/// over or skipped.
/// </summary>
public class MusicController : MonoBehaviour
{
	public static MusicController instance;

	public AudioSource mixTrack;
	public AudioSource bossTrack;
	public AudioSource winTrack;

	private AudioSource[] tracks;
	private bool started;

	void Awake()
	{
		if (instance == null)
			instance = this;
		else if (instance != this)
			Destroy(gameObject);

		tracks = new AudioSource[] {mixTrack, bossTrack, winTrack};
	}

	void Update()
	{
		foreach (AudioSource track in tracks)
			track.volume = GameController.instance.musicVolume;

		if (!started && GameController.instance.musicPlaying)
			MixTrack();
	}

	public void MixTrack()
	{
		PlayTrack(mixTrack);
	}

	public void BossTrack()
	{
		PlayTrack(bossTrack);
	}

	public void WinTrack()
	{
		PlayTrack(winTrack);
	}

	void PlayTrack(AudioSource track)
	{
		started = true;
		foreach (AudioSource other in tracks)
		{
			if (other != track)
				other.Stop();
		}
		if (!track.isPlaying)
			track.Play();
	}
}
