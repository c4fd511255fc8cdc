using System;
using UnityEngine;

namespace QuickGolf
{
	[Serializable]
	public class AudioClipHolder
	{
		[SerializeField] AudioClip clip;
		[SerializeField] float volume = 1f;

		public AudioClip Clip { get { return clip; } }
		public float Volume { get { return volume; } }
	}

	public class AudioPlayer
	{
		public void Play(AudioSource source, AudioClipHolder clipHolder)
		{
			source.PlayOneShot(clipHolder.Clip, clipHolder.Volume);
		}
	}

	/// <summary>
	/// Runs the coroutines of classes that are not MonoBehaviours.
	/// </summary>
	public class AsyncProcessor : MonoBehaviour
	{
	}
}
