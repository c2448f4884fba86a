// The static events of OptionView hand on the new 0..1 value.
public delegate void OnMusicToggleEventDelegate(float value);
public delegate void OnSoundToggleEventDelegate(float value);
public delegate void OnMoveSliderEventDelegate(float value);
public delegate void OnLookSliderEventDelegate(float value);
