/*
 * Mirrors stored audio, color, resolution and quality preferences onto UI toggles whenever the
 * panel is enabled, and writes them back when the toggle handlers are called. On/off settings are
 * stored as 3 for on and 0 for off. Quality stores the level index and also applies it to Unity,
 * while resolution only stores the chosen id. The two audio sources are switched by activating or
 * deactivating their GameObjects.
 */
using UnityEngine;
using UnityEngine.UI;

public class Settings : MonoBehaviour {

	public Toggle AmbientSound;
	public Toggle AmbientMusic;
	public Toggle amplifyColor;

	public Toggle lowQualityToggle;
	public Toggle midQualityToggle;
	public Toggle highQualityToggle;


	public Toggle lowResToggle,medResToggle,highResToggle;

    public AudioSource buttonAudioSource;
    public AudioSource bgMusicAudioSource;

	void OnEnable()
	{
		Initialization();
	}

	public void Initialization()
	{
		// Ambient sound
		if(PlayerPrefsManager.GetAmbientSound()==3)
		{
			AmbientSound.isOn = true;
		}
		else
		{
			AmbientSound.isOn = false;
		}

		// Amplify on off
		if(PlayerPrefsManager.GetAmbientColor()==3)
		{
			amplifyColor.isOn = true;
		}
		else
		{
			amplifyColor.isOn = false;
		}

		// AMbient music
		if(PlayerPrefsManager.GetAmbientMusic()==3)
		{
			AmbientMusic.isOn = true;
		}
		else
		{
			AmbientMusic.isOn = false;
		}

		// Resolution
		if(PlayerPrefsManager.GetResolution()==506)
		{
			lowResToggle.isOn = true;
		}
		else if(PlayerPrefsManager.GetResolution()==720)
		{
			medResToggle.isOn = true;
		}
		else if(PlayerPrefsManager.GetResolution()==1080)
		{
			highResToggle.isOn = true;
		}

		// Quality
		if(PlayerPrefsManager.GetQuality()==0)
		{
			lowQualityToggle.isOn = true;
		}
		else if(PlayerPrefsManager.GetQuality()==3)
		{
			midQualityToggle.isOn = true;
		}
		else if(PlayerPrefsManager.GetQuality()==5)
		{
			highQualityToggle.isOn = true;
		}

		// Runs after the toggles are set so the audio objects match the stored preferences rather
		// than the toggles' earlier state.
		TurnSound();
		TurnMusic();
	}

    #region Ambient Settings

    public void Set_AmbientSound()
    {
        if (AmbientSound.isOn)
        {
            PlayerPrefsManager.SetAmbientSound(3);
        }
        else
        {
            PlayerPrefsManager.SetAmbientSound(0);
        }
        // Activity is updated before the click plays, so the click is only heard when sound stays
        // on.
        TurnSound();
        buttonAudioSource.Play();
    }

    public void Set_AmbientMusic()
    {
        if(AmbientMusic.isOn)
        {
            PlayerPrefsManager.SetAmbientMusic(3);
        }
        else
        {
            PlayerPrefsManager.SetAmbientMusic(0);
        }
        TurnMusic();
        buttonAudioSource.Play();
    }

    public void Set_AmplifyColor()
    {
        if(amplifyColor.isOn)
        {
            PlayerPrefsManager.SetAmbientColor(3);
        }
        else
        {
            PlayerPrefsManager.SetAmbientColor(0);
        }
        buttonAudioSource.Play();
    }

    public void SetQualityLevel(int id)
    {
        buttonAudioSource.Play();

        PlayerPrefsManager.SetQuality(id);
        // Passing false skips expensive changes such as anti-aliasing until they are applied
        // later.
        QualitySettings.SetQualityLevel(id,false);
    }

    public void SetResolution(int id)
    {
        buttonAudioSource.Play();
        PlayerPrefsManager.SetResolution(id);
    }

    /// <summary>
    /// Turns the music audio source on or off to match the music toggle
    /// </summary>
    private void TurnMusic()
    {
        bgMusicAudioSource.gameObject.SetActive(AmbientMusic.isOn);
    }

    private void TurnSound()
    {
        buttonAudioSource.gameObject.SetActive(AmbientSound.isOn);
    }
    #endregion
}
