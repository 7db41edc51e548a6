using UnityEngine;

/// <summary>
/// Update acts only when toggleChange is set. Changing isPlaying alone neither starts nor stops the
/// audio.
/// </summary>
public class AudioLogic : MonoBehaviour
{
    public bool isPlaying, toggleChange;
    public AudioSource currentAudio;
    // Start is called before the first frame update
    void Start()
    {
        // Uses the AudioSource on this same GameObject until another source is assigned.
        currentAudio = GetComponent<AudioSource>();
        isPlaying = true;
    }

    // Update is called once per frame
    void Update()
    {
        if (isPlaying && toggleChange)
        {
            currentAudio.Play();
            toggleChange = false;
        }

        if (!isPlaying && toggleChange)
        {
            currentAudio.Stop();
            toggleChange = false;
        }
    }
}
