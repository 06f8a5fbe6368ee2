/*
 * Plays the level's sound cues from five MenuAudioSources slots: 0 on failure, 1 on success, 2 for
 * each grade star, 3 for the start countdown ticks and 4 for an extra cue. Start applies each
 * slot's volume and pitch and starts the countdown, FixedUpdate watches the LevelController's
 * failed and success flags, and the success cue chains into the star sequence.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LevelAudioController : MonoBehaviour
{
    public MenuAudioSources[] menuAudio;
    public GameObject DestroyOnMute;
    private LevelController levelController;

    void Start ()
    {
        // PlayerPrefs.GetInt gives 0 for a missing key, so sound stays off until
        // settings_sound_effects is stored as nonzero.
        if(PlayerPrefs.GetInt("settings_sound_effects") == 0 || menuAudio.Length < 5)
        {
            if(menuAudio.Length < 5)
                Debug.LogWarning("Invalid 'LevelAudioController' settings. Array length: " + menuAudio.Length + "/5 expected array length!");
            // Both Destroy calls are deferred, so the volume loop and the countdown below still
            // start in this frame.
            Destroy(DestroyOnMute);
            Destroy(this);
        }

        this.levelController = this.GetComponent<LevelController>();

        for (int i = 0; i < menuAudio.Length; i++)
        {
            this.menuAudio[i].Source.volume = menuAudio[i].Volume;
            this.menuAudio[i].Source.pitch = menuAudio[i].Pitch;
        }

        StartCoroutine(CountTicks());
    }
	
	void FixedUpdate () 
	{
        // Played makes each cue fire once, even though the flags stay set on every later physics
        // step.
        if (this.levelController.failed && !menuAudio[0].Played)
        {
            this.menuAudio[0].Source.PlayOneShot(menuAudio[0].Source.clip);
            this.menuAudio[0].Played = true;
        }

        if (this.levelController.success && !menuAudio[1].Played)
        {
            this.menuAudio[1].Source.PlayOneShot(menuAudio[1].Source.clip);
            // The star sequence gets gradeValue, and only grades 1 to 3 play any stars.
            StartCoroutine(PlayRankStars(this.levelController.gradeValue));
            this.menuAudio[1].Played = true;
        }
	}

    IEnumerator PlayRankStars(int rank)
    {
        // Waits for the whole success clip so the stars do not overlap it.
        yield return new WaitForSeconds(this.menuAudio[1].Source.clip.length);

        if (rank == 1)
        {
            this.menuAudio[2].Source.PlayOneShot(this.menuAudio[2].Source.clip);
        }

        if (rank == 2)
        {
            this.menuAudio[2].Source.PlayOneShot(this.menuAudio[2].Source.clip);
            yield return new WaitForSeconds(0.25f);
            this.menuAudio[2].Source.PlayOneShot(this.menuAudio[2].Source.clip);
        }

        // Grade 3 plays three stars 0.25 s apart, then after 0.85 s may add slot 4.
        if (rank == 3)
        {
            this.menuAudio[2].Source.PlayOneShot(this.menuAudio[2].Source.clip);
            yield return new WaitForSeconds(0.25f);
            this.menuAudio[2].Source.PlayOneShot(this.menuAudio[2].Source.clip);
            yield return new WaitForSeconds(0.25f);
            this.menuAudio[2].Source.PlayOneShot(this.menuAudio[2].Source.clip);
            yield return new WaitForSeconds(0.85f);

            // Slot 4 needs a time under the track's AutorTime, grade 3, and neither junk nor
            // inverse mode; TrackID is 1-based.
            if (this.levelController.successTime < LevelProps.Stats[this.levelController.TrackID-1].AutorTime && this.levelController.gradeValue == 3 && !this.levelController.StartAsJunkmode && !this.levelController.StartAsInversemode)
            {
                this.menuAudio[4].Source.PlayOneShot(this.menuAudio[4].Source.clip);
            }
        }
    }

    /// <summary>
    /// Plays three ticks at half pitch one second apart, then a fourth at normal pitch at the 4 s
    /// mark.
    /// </summary>
    IEnumerator CountTicks()
    {
        yield return new WaitForSeconds(1.0f);
        // This replaces the pitch Start copied from slot 3's Pitch, and the 1f set below then
        // stays on the source.
        this.menuAudio[3].Source.pitch = 0.5f;
        this.menuAudio[3].Source.PlayOneShot(this.menuAudio[3].Source.clip);
        yield return new WaitForSeconds(1.0f);
        this.menuAudio[3].Source.PlayOneShot(this.menuAudio[3].Source.clip);
        yield return new WaitForSeconds(1.0f);
        this.menuAudio[3].Source.PlayOneShot(this.menuAudio[3].Source.clip);
        yield return new WaitForSeconds(1.0f);
        this.menuAudio[3].Source.pitch = 1f;
        this.menuAudio[3].Source.PlayOneShot(this.menuAudio[3].Source.clip);
    }

    [System.Serializable]
    public class MenuAudioSources
    {
        /// <summary>
        /// Tag is not read here; slots are found only by array index.
        /// </summary>
        public string Tag;
        public AudioSource Source;
        public float Volume = 0.5f;
        public float Pitch = 1f;
        [HideInInspector]
        public bool Played = false;
    }
}
