/*
 * Fills each audio read buffer from audioArr one sample at a time, wrapping position to zero at
 * its end so playback loops.
 */
using UnityEngine;
 

 public class LeanAudioStream {
     
	public int position = 0;
	public AudioClip audioClip;
	public float[] audioArr;

	public void OnAudioRead(float[] data) {
		for (var i = 0; i < data.Length; i++) {
			data[i] = this.audioArr[position];
			position = (position + 1) % this.audioArr.Length;
		}
	}

	public void OnAudioSetPosition(int newPosition) {
		position = newPosition;
	}
 }
