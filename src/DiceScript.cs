/*
 * Plays the clips loaded from Resources under Audio/Dado on each collision, stepping through them
 * and then repeating the last one; PonerACero restarts the sequence at a random index from 0 to 5.
 */
using UnityEngine;

public class DiceScript : MonoBehaviour
{
    public Object[] clip;
    private AudioSource aSource;
    private int counter;
    private void Start()
    {
        aSource = gameObject.AddComponent<AudioSource>();
        clip = Resources.LoadAll("Audio/Dado", typeof(AudioClip));
    }

    void OnCollisionEnter()
    {
        aSource.PlayOneShot((AudioClip)clip[counter], 0.6F);
        counter++;
        if (counter >= clip.Length)
        {
            counter--;
        }
	}
    public void PonerACero()
    {
        counter = Random.Range(0, 6);
    }
}
