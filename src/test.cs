using Drarofen.BraviNo;
using UnityEngine;

public class test : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void PlaySound()
    {
        // Plays the clip named "One" through the shared SoundManager.
        SoundManager.Instance.PlaySound("One");
    }

    public void PauseMusic()
    {
        
    }
}
