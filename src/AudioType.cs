/// <summary>
/// The sounds AudioManager plays: four background tracks, then the sound effects.
/// </summary>
public enum AudioType {
	BGMenu,
	BGMissionMod,
	BGEndlessMod,
	BGBattleMod,
	SoundButton,
	SoundMissionComplete,
	SoundMissionFail,
	SoundDie,
	SoundHeadShoot,
	SoundPlayerHurt,
	SoundBird
}
