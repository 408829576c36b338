/*
 * Plays a clip once at a point two units further along world z than the main camera.
 */
using UnityEngine;

public class sound : MonoBehaviour
{
	public void playSound(AudioClip soundClip)
	{
		Vector3 pos = Camera.main.transform.position;
		pos.z += 2;
		AudioSource.PlayClipAtPoint(soundClip, pos);
	}
}
