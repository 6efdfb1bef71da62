/*
 * Static wrappers give each persisted setting, unlock and stat a named getter and setter over
 * Unity PlayerPrefs, each tied to a constant key. Integer reads of a key that was never written
 * return 0, so zero stands for off, locked or none until something is stored. Most setters
 * overwrite the stored value, but the cash and kill setters add their argument to it. None of
 * these methods call PlayerPrefs.Save.
 */
using UnityEngine;
using SWS;

/// <summary>
/// Derives from MonoBehaviour but has only static members, so calls go through the class name and
/// need no instance in the scene.
/// </summary>
public class PlayerPrefsManager : MonoBehaviour {

	// Settings
	const string FirstRunPref = "FirstRun2";
	/// <summary>
	/// These strings are the saved identities: changing one leaves old data under the former key,
	/// and reads under the new key return the default.
	/// </summary>
	const string AdsPurchasedPref = "AdsPurchased";
	const string UnlockAllLevelsPref = "UnlockAllLevels";
	const string UnlockAllGunPref = "UnlockAllGuns";
	const string UnlockAllCharacterPref = "UnlockAllCharacter";

	// GDPR
	const string IsGDPRSetPref = "IsGDPRSet";
	const string GDPRValuePref = "GDPRValue";

	// Options
	const string AmbientSoundPref = "AmbientSound";
	const string AmbientMusicPref = "AmbientMusic";
	const string AmbientColorPref = "AmbientColor";
	const string QualityPref = "Quality";
	const string ResolutionPref = "Resolution";

	// Stats
	const string IsPlayerNameSetPref = "IsPlayerNameSet";
	const string PlayerNamePref = "PlayerName";
	const string CashPref = "Cash";
	const string HeadshotPref = "Headshot"; 
	const string MapPref = "Map";
	const string CurrentLevelOfStoryOnePref = "CurrentLevelOfStoryOne";
	const string CurrentLevelOfStoryTwoPref = "CurrentLevelOfStoryTwo";
	const string LevelsOfStory_OnePref = "LevelsOfStory_One";
	const string LevelsOfStory_TwoPref = "LevelsOfStory_Two";
	const string NightModePref = "NightMode";
	const string CurrentlySelectedGunPref = "CurrentlySelectedGun";
	const string CurrentlySelectedCharacterPref = "CurrentlySelectedPlayer";
	const string CurrentlySelectedSkinPref = "CurrentlySelectedSkin";
	const string UnlockGunsPref = "UnlockGun";
	const string UnlockCharacterPref = "UnlockCharacter";
	const string RateGamePref = "RateGame";
	const string HaveIAPPref = "HaveIAP";
	const string SensitivityPref = "Sensitivity";
	const string EnemyKilledPref = "EnemyKilled";
	const string TutorialPref = "SwipeTut";
	const string NextPref = "Next";
	const string EnergyPref = "Energy";
	const string LastChestOpenPref = "LastChestOpen";
	const string GameDifficultyPref = "GameDifficulty";
	const string TotalEnemyKilledPref = "TotalEnemyKilled";
	const string GameModePref = "GameMode";

	/// <summary>
	/// Removes every PlayerPrefs key, including any not named in this class, so all getters here
	/// fall back to their defaults.
	/// </summary>
	public static void DeleteAllData()
	{
		PlayerPrefs.DeleteAll();
	}

	#region Settings

	public static int GetFirstRun(){
		return PlayerPrefs.GetInt(FirstRunPref);
	}

	public static void SetFirstRun(int value){
		PlayerPrefs.SetInt(FirstRunPref,value);
	}

	public static int GetAdsPurchased(){
		return PlayerPrefs.GetInt(AdsPurchasedPref);
	}

	public static void SetAdsPurchased(int value){
		PlayerPrefs.SetInt(AdsPurchasedPref,value);
	}

	public static int GetUnlockAllLevels(){
		return PlayerPrefs.GetInt(UnlockAllLevelsPref);
	}

	public static void SetUnlockAllLevels(int value){
		PlayerPrefs.SetInt(UnlockAllLevelsPref,value);
	}

	public static int GetUnlockAllGuns(){
		return PlayerPrefs.GetInt(UnlockAllGunPref);
	}

	public static void SetUnlockAllGun(int value){
		PlayerPrefs.SetInt(UnlockAllGunPref,value);
	}

	/// <summary>
	/// Reads, and SetUnlockAllMap writes, the key held in UnlockAllCharacterPref.
	/// </summary>
	public static int GetUnlockAllMap(){
		return PlayerPrefs.GetInt(UnlockAllCharacterPref);
	}

	public static void SetUnlockAllMap(int value){
		PlayerPrefs.SetInt(UnlockAllCharacterPref,value);
	}

	#endregion

	#region GDPR
	/// <summary>
	/// GetGDPRValue returns 0 both for a stored 0 and for no entry; the separate IsGDPRSet key is
	/// what can tell those two apart.
	/// </summary>
	public static int GetIsGDPRSet(){
		return PlayerPrefs.GetInt(IsGDPRSetPref);
	}
    
	public static void SetGDPRValue(int value){
		PlayerPrefs.SetInt(GDPRValuePref,value);
	}
    
	public static int GetGDPRValue(){
		return PlayerPrefs.GetInt(GDPRValuePref);
	}

	public static void SetIsGDPRSet(int value){
		PlayerPrefs.SetInt(IsGDPRSetPref,value);
	}
	#endregion

	#region Options
	public static void SetAmbientSound(int value){
		PlayerPrefs.SetInt(AmbientSoundPref, value);
	}

	public static int GetAmbientSound(){
		return PlayerPrefs.GetInt(AmbientSoundPref);
	}

	public static void SetGameDifficulty(int value){
		PlayerPrefs.SetInt(GameDifficultyPref, value);
	}

	public static int GetGameDifficulty(){
		return PlayerPrefs.GetInt(GameDifficultyPref);
	}

	public static void SetAmbientMusic(int value){
		PlayerPrefs.SetInt(AmbientMusicPref, value);
	}

	public static int GetAmbientMusic(){
		return PlayerPrefs.GetInt(AmbientMusicPref);
	}

	public static void SetAmbientColor(int value){
		PlayerPrefs.SetInt(AmbientColorPref, value);
	}

	public static int GetAmbientColor(){
		return PlayerPrefs.GetInt(AmbientColorPref);
	}

	public static void SetQuality(int value){
		PlayerPrefs.SetInt(QualityPref, value);
	}

	public static int GetQuality(){
		return PlayerPrefs.GetInt(QualityPref);
	}

	public static void SetResolution(int value){
		PlayerPrefs.SetInt(ResolutionPref, value);
	}
	
	public static int GetResolution(){
		return PlayerPrefs.GetInt(ResolutionPref);
	}
	#endregion

	#region Stats
	public static void SetPlayerName(string value){
		PlayerPrefs.SetString(PlayerNamePref, value);
	}

	/// <summary>
	/// With no stored name this returns the GetString default; GetIsPlayerNameSet is kept under its
	/// own key.
	/// </summary>
	public static string GetPlayerName(){
		return PlayerPrefs.GetString(PlayerNamePref);
	}

	public static int GetIsPlayerNameSet(){
		return PlayerPrefs.GetInt(IsPlayerNameSetPref);
	}

	public static void SetIsPlayerNameSet(int value){
		PlayerPrefs.SetInt(IsPlayerNameSetPref, value);
	}

	public static int GetCash(){
		return PlayerPrefs.GetInt(CashPref);
	}

	/// <summary>
	/// Adds to the balance instead of replacing it: with 100 stored, SetCash(50) leaves 150, and
	/// passing a full total adds that total on top.
	/// </summary>
	public static void SetCash(int value){
		PlayerPrefs.SetInt(CashPref, GetCash() + value);
	}

	public static int GetTotalEnemyKilled(){
		return PlayerPrefs.GetInt(TotalEnemyKilledPref);
	}

	/// <summary>
	/// Cumulative like SetCash: each call raises the stored count by value.
	/// </summary>
	public static void SetTotalEnemyKilled(int value){
		PlayerPrefs.SetInt(TotalEnemyKilledPref, GetTotalEnemyKilled() + value);
	}

	/// <summary>
	/// Subtracts from the stored balance as is: with 120 stored, DeductCash(200) stores -80.
	/// </summary>
	public static void DeductCash(int value){
		PlayerPrefs.SetInt(CashPref, GetCash() - value);
	}

	public static int GetLevelsOfStory_One(){
		return PlayerPrefs.GetInt(LevelsOfStory_OnePref);
	}

	public static void SetLevelsOfStory_One(int value){
		PlayerPrefs.SetInt(LevelsOfStory_OnePref, value);
	}

	public static int GetLevelsOfStory_Two(){
		return PlayerPrefs.GetInt(LevelsOfStory_TwoPref);
	}

	public static void SetLevelsOfStory_Two(int value){
		PlayerPrefs.SetInt(LevelsOfStory_TwoPref, value);
	}



	public static int GetMap(){
		return PlayerPrefs.GetInt(MapPref);
	}

	public static void SetMap(int value){
		PlayerPrefs.SetInt(MapPref, value);
	}

	public static int GetNightMode(){
		return PlayerPrefs.GetInt(NightModePref);
	}

	public static void SetNightMode(int value){
		PlayerPrefs.SetInt(NightModePref, value);
	}

	public static int GetCurrentlySelectedGun(){
		return PlayerPrefs.GetInt(CurrentlySelectedGunPref);
	}

	public static void SetCurrentlySelectedGun(int value){
		PlayerPrefs.SetInt(CurrentlySelectedGunPref, value);
	}

	/// <summary>
	/// Reads, and SetCurrentlySelectedMap writes, the key held in CurrentlySelectedCharacterPref.
	/// </summary>
	public static int GetCurrentlySelectedMap(){
		return PlayerPrefs.GetInt(CurrentlySelectedCharacterPref);
	}

	public static void SetCurrentlySelectedMap(int value){
		PlayerPrefs.SetInt(CurrentlySelectedCharacterPref, value);
	}

	public static int GetCurrentlySelectedSkin(){
		return PlayerPrefs.GetInt(CurrentlySelectedSkinPref);
	}

	public static void SetCurrentlySelectedSkin(int value){
		PlayerPrefs.SetInt(CurrentlySelectedSkinPref, value);
	}

	/// <summary>
	/// Each gun gets its own key, the prefix followed by the index: index 3 uses UnlockGun3, and an
	/// index never written reads 0.
	/// </summary>
	public static int GetUnlockGun(int index){
		return PlayerPrefs.GetInt(UnlockGunsPref + index.ToString());
	}

	public static void SetUnlockGun(int index, int value){
		PlayerPrefs.SetInt(UnlockGunsPref + index.ToString(), value);
	}

	/// <summary>
	/// Same per-index scheme under the UnlockCharacter prefix; for example, index 2 reads
	/// UnlockCharacter2.
	/// </summary>
	public static int GetUnlockMap(int index){
		return PlayerPrefs.GetInt(UnlockCharacterPref + index.ToString());
	}

	public static void SetUnlockMap(int index, int value){
		PlayerPrefs.SetInt(UnlockCharacterPref + index.ToString(), value);
	}

	public static int GetCurrentLevelOfStoryOne(){
		return PlayerPrefs.GetInt(CurrentLevelOfStoryOnePref);
	}

	public static void SetCurrentLevelOfStoryOne(int value){
		PlayerPrefs.SetInt(CurrentLevelOfStoryOnePref, value);
	}

	public static int GetCurrentLevelOfStoryTwo(){
		return PlayerPrefs.GetInt(CurrentLevelOfStoryTwoPref);
	}

	public static void SetCurrentLevelOfStoryTwo(int value){
		PlayerPrefs.SetInt(CurrentLevelOfStoryTwoPref, value);
	}

	public static int GetRateGame(){
		return PlayerPrefs.GetInt(RateGamePref);
	}

	public static void SetRateGame(int value){
		PlayerPrefs.SetInt(RateGamePref, value);
	}

	public static int GetHaveIAP(){
		return PlayerPrefs.GetInt(HaveIAPPref);
	}

	public static void SetHaveIAP(int value){
		PlayerPrefs.SetInt(HaveIAPPref, value);
	}

	/// <summary>
	/// Sensitivity is stored as an int, so a fractional value has to be converted before it is
	/// passed to SetSensitivity.
	/// </summary>
	public static int GetSensitivity(){
		return PlayerPrefs.GetInt(SensitivityPref);
	}

	public static void SetSensitivity(int value){
		PlayerPrefs.SetInt(SensitivityPref, value);
	}

	public static int GetEnemyKilled(){
		return PlayerPrefs.GetInt(EnemyKilledPref);
	}

	/// <summary>
	/// Cumulative like SetCash, and kept apart from TotalEnemyKilled, which has its own key and its
	/// own adding setter.
	/// </summary>
	public static void SetEnemyKilled(int value){
		PlayerPrefs.SetInt(EnemyKilledPref, GetEnemyKilled() + value);
	}

	public static int GetTutorials(){
		return PlayerPrefs.GetInt(TutorialPref);
	}

	public static void SetTutorials(int value){
		PlayerPrefs.SetInt(TutorialPref, value);
	}

	public static int GetNext(){
		return PlayerPrefs.GetInt(NextPref);
	}

	public static void SetNext(int value){
		PlayerPrefs.SetInt(NextPref, value);
	}

	public static int GetEnergy(){
		return PlayerPrefs.GetInt(EnergyPref);
	}

	/// <summary>
	/// Overwrites, unlike the cash and kill setters, so the caller passes the new total.
	/// </summary>
	public static void SetEnergy(int value){
		PlayerPrefs.SetInt(EnergyPref, value);
	}

	/// <summary>
	/// Unlike the other getters, this one supplies an explicit default, the string "0", when
	/// nothing was stored, and returns it as text.
	/// </summary>
	public static string GetLastChestOpen(){
		return PlayerPrefs.GetString(LastChestOpenPref, "0");
	}

	public static void SetLastChestOpen(string value){
		PlayerPrefs.SetString(LastChestOpenPref, value);
	}

	public static int GetGameMode(){
		return PlayerPrefs.GetInt(GameModePref);
	}

	public static void SetGameMode(int value){
		PlayerPrefs.SetInt(GameModePref, value);
	}
	#endregion

}
