/*
 * Connects a slider to one of the three volumes in Audio, chosen by audioSource.
 */
using UnityEngine;

public class AudioSliderHandler : SliderAction {

	public enum AUDIO_SOURCE { MUSIC, EFFECTS, SPEECH };
	public AUDIO_SOURCE audioSource;

	public override float GetValue ()
	{
		switch(audioSource) {
			case AUDIO_SOURCE.MUSIC :
			// Reads the stored music level rather than a source's volume, so during a crossfade
			// the slider still shows the level that was set.
			return Audio.GetInstance().GetBackgroundVolume();
			
			case AUDIO_SOURCE.EFFECTS :
			return Audio.GetInstance().GetEffectsVolume();
			
			case AUDIO_SOURCE.SPEECH :
			return Audio.GetInstance().GetVocalsVolume();					
		}
		
		// Reached only for an enum value outside the three cases.
		return 0f;
	}

	public override void SetValue (float val)
	{
		switch(audioSource) {
			case AUDIO_SOURCE.MUSIC :
			Audio.GetInstance().SetBackgroundVolume(val);
			break;
			
			case AUDIO_SOURCE.EFFECTS :
			Audio.GetInstance().SetEffectsVolume(val);
			break;
			
			case AUDIO_SOURCE.SPEECH :
			Audio.GetInstance().SetVocalsVolume(val);
			break;					
		}
	}
}
