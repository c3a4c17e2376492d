/*
 * Declares read-only argument contracts for a catalogue of named events, plus two enums used as
 * property types. Every interface extends IUMDBaseEventArgs and exposes only getters, so
 * implementers choose where values come from and callers can only read them. Each property, and
 * some enum members, are tagged with a UMDOriginalName string that is kept apart from the C#
 * identifier; the property strings are mostly snake_case. Many sets repeat the same members, such
 * as Gender, Age and LevelNumber, under the same keys. UMDBoostType is the element type of the two
 * level popup sets' ListBoosts arrays, and UMDCutoff is the type of the session tick set's Cutoff.
 */
namespace Assets.SyleLin.Interfaces.StandartEvents
{
    /// <summary>
    /// The smallest crosspromo set, holding only the Gender and Age pair that recurs across most
    /// sets in this file. The loyalty set below has exactly the same members and keys, but the two
    /// are distinct interface types, so an object implementing one does not implement the other.
    /// </summary>
    public interface IUMDCrosspromoGetActionsArgsSet : IUMDBaseEventArgs
    {
        /// <summary>
        /// Gender is a plain string, not an enum, so no set of allowed values is enforced by the
        /// type; Age is an int with no range imposed here.
        /// </summary>
        [UMDOriginalName("gender")]  string Gender {get;}
        [UMDOriginalName("age")] int Age{get;}
    }
    public interface IUMDCrosspromoGetLoyaltyArgsSet : IUMDBaseEventArgs
    {
        [UMDOriginalName("gender")]  string Gender {get;}
        [UMDOriginalName("age")] int Age{get;}
    }
    /// <summary>
    /// Adds Target and Rc strings to the Gender and Age pair; the same "rc" key reappears in the
    /// setup set below.
    /// </summary>
    public interface IUMDCrosspromoJumpTimeActionArgsSet : IUMDBaseEventArgs
    {
        [UMDOriginalName("gender")]  string Gender {get;}
        [UMDOriginalName("age")] int Age{get;}
        [UMDOriginalName("target")] string Target {get;}
        [UMDOriginalName("rc")] string Rc {get;}
    }
    /// <summary>
    /// Time and Score are plain ints, and nothing in the contract fixes the unit of Time; the
    /// "time" key is shared with the jewel craze end set.
    /// </summary>
    public interface IUMDCrosspromoLevelCompleteArgsSet : IUMDBaseEventArgs
    {
        [UMDOriginalName("gender")]  string Gender {get;}
        [UMDOriginalName("age")] int Age{get;}
        [UMDOriginalName("level_number")] int LevelNumber {get;}
        [UMDOriginalName("time")] int Time{get;}
        [UMDOriginalName("score")] int Score{get;}
    }
    /// <summary>
    /// Carries a second identity pair, CrosspromoUid and CrosspromoNetwork, whose keys are prefixed
    /// with crosspromo_ and so stay apart from the plain uuid and fb_id keys used by other sets.
    /// </summary>
    public interface IUMDCrosspromoMergeProfileArgsSet : IUMDBaseEventArgs
    {
        [UMDOriginalName("gender")]  string Gender {get;}
        [UMDOriginalName("age")] int Age{get;}
        [UMDOriginalName("crosspromo_uid")] string CrosspromoUid {get;}
        [UMDOriginalName("crosspromo_network")] string CrosspromoNetwork {get;}
    }
    public interface IUMDCrosspromoReadActionArgsSet : IUMDBaseEventArgs
    {
        [UMDOriginalName("gender")]  string Gender {get;}
        [UMDOriginalName("age")] int Age{get;}
        [UMDOriginalName("action_id")] string ActionId {get;}
    }
    /// <summary>
    /// Reference and Rc are both strings; Rc uses the same "rc" key as the jump time action set.
    /// </summary>
    public interface IUMDCrosspromoSetupArgsSet : IUMDBaseEventArgs
    {
        [UMDOriginalName("gender")]  string Gender {get;}
        [UMDOriginalName("age")] int Age{get;}
        [UMDOriginalName("reference")] string Reference {get;}
        [UMDOriginalName("rc")] string Rc {get;}
    }
    /// <summary>
    /// Holds nine members: those of the currency purchase set below plus separate soft and hard
    /// currency counts. The energy purchase set further down declares exactly these nine keys, with
    /// type_of_purchase placed after the soft and hard counts instead of before them.
    /// </summary>
    public interface IUMDCurrencyHSPurchaseEventArgsSet : IUMDBaseEventArgs
    {
        [UMDOriginalName("gender")]  string Gender {get;}
        [UMDOriginalName("age")] int Age{get;}
        [UMDOriginalName("level_number")] int LevelNumber {get;}
        /// <summary>
        /// number_of_currency is declared alongside the separate soft and hard counts, so an
        /// implementer supplies three currency figures; the contract does not tie them together.
        /// </summary>
        [UMDOriginalName("number_of_currency")] int NumberOfCurrency {get;}
        [UMDOriginalName("number_of_energy")] int NumberOfEnergy {get;}
        [UMDOriginalName("type_of_purchase")] string TypeOfPurchase {get;}
        [UMDOriginalName("number_of_soft_currency")] int NumberOfSoftCurrency {get;}
        [UMDOriginalName("number_of_hard_currency")] int NumberOfHardCurrency {get;}
        [UMDOriginalName("progress")] int Progress{get;}
    }
    /// <summary>
    /// Seven members: the set above without number_of_soft_currency and number_of_hard_currency.
    /// </summary>
    public interface IUMDCurrencyPurchaseEventArgsSet : IUMDBaseEventArgs
    {
        [UMDOriginalName("gender")]  string Gender {get;}
        [UMDOriginalName("age")] int Age{get;}
        [UMDOriginalName("level_number")] int LevelNumber {get;}
        [UMDOriginalName("number_of_currency")] int NumberOfCurrency {get;}
        [UMDOriginalName("number_of_energy")] int NumberOfEnergy {get;}
        [UMDOriginalName("type_of_purchase")] string TypeOfPurchase {get;}
        [UMDOriginalName("progress")] int Progress{get;}
    }
    /// <summary>
    /// Has no Gender or Age, only the level number and two counts.
    /// </summary>
    public interface IUMDElementsMatchEventArgsSet : IUMDBaseEventArgs
    {
        [UMDOriginalName("level_number")] int LevelNumber {get;}
        [UMDOriginalName("number_of_elements")] int NumberOfElements {get;}
        [UMDOriginalName("number_of_specials")] int NumberOfSpecials {get;}
    }
    /// <summary>
    /// The gear purchase set further down repeats all eight of these members and adds only Gear.
    /// LoggedInFb is the first bool property in this file.
    /// </summary>
    public interface IUMDEnergyPurchaseEQEventArgsSet : IUMDBaseEventArgs
    {
        [UMDOriginalName("gender")]  string Gender {get;}
        [UMDOriginalName("age")] int Age{get;}
        [UMDOriginalName("level_number")] int LevelNumber {get;}
        [UMDOriginalName("number_of_currency")] int NumberOfCurrency {get;}
        [UMDOriginalName("number_of_energy")] int NumberOfEnergy {get;}
        [UMDOriginalName("max_opened_level")] int MaxOpenedLevel {get;}
        [UMDOriginalName("hero_level")] int HeroLevel {get;}
        [UMDOriginalName("logged_in_fb")] bool LoggedInFb {get;}
    }
    /// <summary>
    /// Differs from the EQ energy set above: in place of max_opened_level, hero_level and
    /// logged_in_fb it has the soft and hard counts, the purchase type and progress.
    /// </summary>
    public interface IUMDEnergyPurchaseEventArgsSet : IUMDBaseEventArgs
    {
        [UMDOriginalName("gender")]  string Gender {get;}
        [UMDOriginalName("age")] int Age{get;}
        [UMDOriginalName("level_number")] int LevelNumber {get;}
        [UMDOriginalName("number_of_currency")] int NumberOfCurrency {get;}
        [UMDOriginalName("number_of_energy")] int NumberOfEnergy {get;}
        [UMDOriginalName("number_of_soft_currency")] int NumberOfSoftCurrency {get;}
        [UMDOriginalName("number_of_hard_currency")] int NumberOfHardCurrency {get;}
        [UMDOriginalName("type_of_purchase")] string TypeOfPurchase {get;}
        [UMDOriginalName("progress")] int Progress{get;}
    }
    /// <summary>
    /// FbId is a string under "fb_id". HardCurrency and SoftCurrency use the unprefixed keys
    /// hard_currency and soft_currency, not the number_of_ keys of the purchase sets, so similar
    /// values go out under different keys depending on the set.
    /// </summary>
    public interface IUMDFBLoginEventArgsSet : IUMDBaseEventArgs
    {
        [UMDOriginalName("gender")]  string Gender {get;}
        [UMDOriginalName("age")] int Age{get;}
        [UMDOriginalName("fb_id")] string FbId {get;}
        [UMDOriginalName("progress")] int Progress{get;}
        [UMDOriginalName("lives")] int Lives{get;}
        [UMDOriginalName("hard_currency")] int HardCurrency{get;}
        [UMDOriginalName("soft_currency")] int SoftCurrency{get;}
        [UMDOriginalName("level_number")] int LevelNumber {get;}
    }
    /// <summary>
    /// PlaceFrom is a free string; the same place_from key appears in the settings click, level
    /// info and iAP info sets. The settings click set has exactly these two members.
    /// </summary>
    public interface IUMDFacebookClickEventArgsSet : IUMDBaseEventArgs
    {
        [UMDOriginalName("level_number")] int LevelNumber {get;}
        [UMDOriginalName("place_from")] string PlaceFrom {get;}
    }
    /// <summary>
    /// The failed screen close and replay sets have identical members and keys, so only the
    /// interface type distinguishes them.
    /// </summary>
    public interface IUMDFailedScreenCloseEventArgsSet : IUMDBaseEventArgs
    {
        [UMDOriginalName("level_number")] int LevelNumber {get;}
        [UMDOriginalName("lives")] int Lives{get;}
    }
    public interface IUMDFailedScreenReplayEventArgsSet : IUMDBaseEventArgs
    {
        [UMDOriginalName("level_number")] int LevelNumber {get;}
        [UMDOriginalName("lives")] int Lives{get;}
    }
    /// <summary>
    /// Location uses the key "location", separate from the place and place_from keys found in other
    /// sets.
    /// </summary>
    public interface IUMDFortuneWheelOpenEventArgsSet : IUMDBaseEventArgs
    {
        [UMDOriginalName("gender")]  string Gender {get;}
        [UMDOriginalName("age")] int Age{get;}
        [UMDOriginalName("location")] string Location {get;}
    }
    /// <summary>
    /// PrizeAmount is typed as string, not a number, so an amount travels as text. The paid spin
    /// set below repeats both prize members and adds FreeSpinTimer, which is also a string.
    /// </summary>
    public interface IUMDFortuneWheelSpinFreeEventArgsSet : IUMDBaseEventArgs
    {
        [UMDOriginalName("gender")]  string Gender {get;}
        [UMDOriginalName("age")] int Age{get;}
        [UMDOriginalName("prize_type")] string PrizeType {get;}
        [UMDOriginalName("prize_amount")] string PrizeAmount {get;}
    }
    public interface IUMDFortuneWheelSpinPaidEventArgsSet : IUMDBaseEventArgs
    {
        [UMDOriginalName("gender")]  string Gender {get;}
        [UMDOriginalName("age")] int Age{get;}
        [UMDOriginalName("prize_type")] string PrizeType {get;}
        [UMDOriginalName("prize_amount")] string PrizeAmount {get;}
        [UMDOriginalName("free_spin_timer")] string FreeSpinTimer {get;}
    }
    /// <summary>
    /// Gear is the only member beyond the eight of the EQ energy purchase set.
    /// </summary>
    public interface IUMDGearPurchaseEQEventArgsSet : IUMDBaseEventArgs
    {
        [UMDOriginalName("gender")]  string Gender {get;}
        [UMDOriginalName("age")] int Age{get;}
        [UMDOriginalName("level_number")] int LevelNumber {get;}
        [UMDOriginalName("number_of_currency")] int NumberOfCurrency {get;}
        [UMDOriginalName("number_of_energy")] int NumberOfEnergy {get;}
        [UMDOriginalName("max_opened_level")] int MaxOpenedLevel {get;}
        [UMDOriginalName("hero_level")] int HeroLevel {get;}
        [UMDOriginalName("logged_in_fb")] bool LoggedInFb {get;}
        [UMDOriginalName("gear")] string Gear {get;}
    }
    /// <summary>
    /// The description opened and found sets carry only Gender and Age and have the same shape as
    /// each other.
    /// </summary>
    public interface IUMDHiddenTreasureDescriptionOpenedEventArgsSet : IUMDBaseEventArgs
    {
        [UMDOriginalName("gender")]  string Gender {get;}
        [UMDOriginalName("age")] int Age{get;}
    }
    public interface IUMDHiddenTreasureFoundEventArgsSet : IUMDBaseEventArgs
    {
        [UMDOriginalName("gender")]  string Gender {get;}
        [UMDOriginalName("age")] int Age{get;}
    }
    /// <summary>
    /// KeyType is a plain int rather than an enum, so the type names no allowed values; TimeLeftSec
    /// is a double and can hold fractional seconds.
    /// </summary>
    public interface IUMDHiddenTreasurePurchasedEventArgsSet : IUMDBaseEventArgs
    {
        [UMDOriginalName("gender")]  string Gender {get;}
        [UMDOriginalName("age")] int Age{get;}
        [UMDOriginalName("key_type")] int KeyType {get;}
        [UMDOriginalName("time_left_sec")] double TimeLeftSec {get;}
    }
    /// <summary>
    /// The largest purchase set, with thirteen members, combining currency and energy counts,
    /// pre-purchase balances, spend and level progress.
    /// </summary>
    public interface IUMDInAppPurchaseEventArgsSet : IUMDBaseEventArgs
    {
        [UMDOriginalName("gender")]  string Gender {get;}
        [UMDOriginalName("age")] int Age{get;}
        [UMDOriginalName("level_number")] int LevelNumber {get;}
        [UMDOriginalName("number_of_currency")] int NumberOfCurrency {get;}
        [UMDOriginalName("number_of_energy")] int NumberOfEnergy {get;}
        /// <summary>
        /// The key "SKU" is upper case, the only property key in this file that is not lower case;
        /// anything matching keys by exact text has to use this casing.
        /// </summary>
        [UMDOriginalName("SKU")] string SKU {get;}
        /// <summary>
        /// Uuid is a string here, whereas the level finished set declares its uuid key as int.
        /// </summary>
        [UMDOriginalName("uuid")] string Uuid {get;}
        [UMDOriginalName("soft_currency_before_purchase")] int SoftCurrencyBeforePurchase {get;}
        [UMDOriginalName("hard_currency_before_purchase")] int HardCurrencyBeforePurchase {get;}
        /// <summary>
        /// MoneySpent is a double, so fractional amounts such as 0.99 fit; the contract names no
        /// currency unit.
        /// </summary>
        [UMDOriginalName("money_spent")] double MoneySpent {get;}
        [UMDOriginalName("max_opened_level")] int MaxOpenedLevel {get;}
        [UMDOriginalName("hero_level")] int HeroLevel {get;}
        [UMDOriginalName("current_level")] int CurrentLevel {get;}
    }
    /// <summary>
    /// Place is keyed "place", not place_from as in the click and presented sets.
    /// </summary>
    public interface IUMDInviteSentEventArgsSet : IUMDBaseEventArgs
    {
        [UMDOriginalName("gender")]  string Gender {get;}
        [UMDOriginalName("age")] int Age{get;}
        [UMDOriginalName("place")] string Place {get;}
        [UMDOriginalName("level_number")] int LevelNumber {get;}
    }
    /// <summary>
    /// Only the level number and Time; the "time" key is shared with the crosspromo level complete
    /// set.
    /// </summary>
    public interface IUMDJewelCrazeEndEventArgsSet : IUMDBaseEventArgs
    {
        [UMDOriginalName("level_number")] int LevelNumber {get;}
        [UMDOriginalName("time")] int Time{get;}
    }
    /// <summary>
    /// Reports its outcome as the bools Result and AlmostWin, while the level finished set reports
    /// its outcome as the int HasWon.
    /// </summary>
    public interface IUMDLevelAttemptedEventArgsSet : IUMDBaseEventArgs
    {
        [UMDOriginalName("gender")]  string Gender {get;}
        [UMDOriginalName("age")] int Age{get;}
        [UMDOriginalName("level_number")] int LevelNumber {get;}
        [UMDOriginalName("number_of_currency")] int NumberOfCurrency {get;}
        [UMDOriginalName("number_of_energy")] int NumberOfEnergy {get;}
        [UMDOriginalName("number_of_hard_currency")] int NumberOfHardCurrency {get;}
        [UMDOriginalName("number_of_soft_currency")] int NumberOfSoftCurrency {get;}
        [UMDOriginalName("result")] bool Result {get;}
        [UMDOriginalName("boosts_used")] int BoostsUsed {get;}
        [UMDOriginalName("moves_left")] int MovesLeft {get;}
        /// <summary>
        /// ObjectivesLeft is the only int array in the file; as an array reference it can be null
        /// or empty, and the contract says nothing about either case.
        /// </summary>
        [UMDOriginalName("objectives_left")] int[] ObjectivesLeft {get;}
        [UMDOriginalName("number_of_stars")] int NumberOfStars {get;}
        [UMDOriginalName("moves_bought")] int MovesBought {get;}
        [UMDOriginalName("score")] int Score {get;}
        [UMDOriginalName("almost_win")] bool AlmostWin{get;}
    }
    /// <summary>
    /// The largest set in the file, with twenty-one members. It carries three separate level ints
    /// (LevelNumber, CurrentLevel and MaxOpenedLevel) alongside HeroLevel, and both the number_of_
    /// currency keys and the unprefixed balance keys.
    /// </summary>
    public interface IUMDLevelFinishedEventArgsSet : IUMDBaseEventArgs
    {
        [UMDOriginalName("gender")]  string Gender {get;}
        [UMDOriginalName("age")] int Age{get;}
        [UMDOriginalName("level_number")] int LevelNumber {get;}
        [UMDOriginalName("number_of_currency")] int NumberOfCurrency {get;}
        [UMDOriginalName("number_of_energy")] int NumberOfEnergy {get;}
        /// <summary>
        /// Uuid is an int here, unlike the string uuid of the in-app purchase set, so implementers
        /// of this set must supply a number.
        /// </summary>
        [UMDOriginalName("uuid")] int Uuid {get;}
        /// <summary>
        /// Each of the four gear slots is its own string property, with a gear_equipment_ prefixed
        /// key.
        /// </summary>
        [UMDOriginalName("gear_equipment_shield")] string GearEquipmentShield {get;}
        [UMDOriginalName("gear_equipment_helm")] string GearEquipmentHelm {get;}
        [UMDOriginalName("gear_equipment_weapon")] string GearEquipmentWeapon {get;}
        [UMDOriginalName("gear_equipment_body")] string GearEquipmentBody {get;}
        [UMDOriginalName("max_opened_level")] int MaxOpenedLevel {get;}
        [UMDOriginalName("objective_pieces_left")] int ObjectivePiecesLeft {get;}
        [UMDOriginalName("hero_level")] int HeroLevel {get;}
        [UMDOriginalName("health_left")] int HealthLeft {get;}
        [UMDOriginalName("energy_left")] int EnergyLeft {get;}
        [UMDOriginalName("current_level")] int CurrentLevel {get;}
        [UMDOriginalName("hard_currency")] int HardCurrency {get;}
        [UMDOriginalName("soft_currency")] int SoftCurrency {get;}    
        [UMDOriginalName("logged_in_fb")] bool LoggedInFb {get;}
        /// <summary>
        /// HasWon is an int rather than a bool, so the type does not restrict it to two values.
        /// </summary>
        [UMDOriginalName("has_won")] int HasWon {get;}
        [UMDOriginalName("moves_left")] int MovesLeft {get;}
    }
    /// <summary>
    /// GroupNumber and LevelNumber are independent ints, and the contract does not link them.
    /// </summary>
    public interface IUMDLevelGroupPresentedEventArgsSet : IUMDBaseEventArgs
    {
        [UMDOriginalName("level_number")] int LevelNumber {get;}
        [UMDOriginalName("group_number")] int GroupNumber{get;}
    }
    /// <summary>
    /// Shares the level, lives, hard and soft currency members of the popup sets below, and adds
    /// PlaceFrom in place of ListBoosts.
    /// </summary>
    public interface IUMDLevelInfoPresentedEventArgsSet : IUMDBaseEventArgs
    {
        [UMDOriginalName("level_number")] int LevelNumber {get;}
        [UMDOriginalName("place_from")] string PlaceFrom {get;}
        [UMDOriginalName("lives")] int Lives{get;}
        [UMDOriginalName("hard_currency")] int HardCurrency {get;}
        [UMDOriginalName("soft_currency")] int SoftCurrency {get;}
    }
    /// <summary>
    /// The close and start popup sets are identical in members and keys, and ListBoosts ties both
    /// of them to the UMDBoostType enum below.
    /// </summary>
    public interface IUMDLevelPopupCloseEventArgsSet : IUMDBaseEventArgs
    {
        [UMDOriginalName("level_number")] int LevelNumber {get;}
        [UMDOriginalName("lives")] int Lives{get;}
        [UMDOriginalName("hard_currency")] int HardCurrency {get;}
        [UMDOriginalName("soft_currency")] int SoftCurrency {get;}
        /// <summary>
        /// Each ListBoosts element is a UMDBoostType; an element left at its default value is None,
        /// because None is the member with value 0.
        /// </summary>
        [UMDOriginalName("list_boosts")] UMDBoostType[] ListBoosts {get;}
    }
    public interface IUMDLevelPopupStartEventArgsSet : IUMDBaseEventArgs
    {
        [UMDOriginalName("level_number")] int LevelNumber {get;}
        [UMDOriginalName("lives")] int Lives{get;}
        [UMDOriginalName("hard_currency")] int HardCurrency {get;}
        [UMDOriginalName("soft_currency")] int SoftCurrency {get;}
        [UMDOriginalName("list_boosts")] UMDBoostType[] ListBoosts {get;}
    }
    /// <summary>
    /// Same members as the EQ energy purchase set, except that CurrentLevel takes the place of
    /// LoggedInFb.
    /// </summary>
    public interface IUMDLevelUpEventArgsSet : IUMDBaseEventArgs
    {
        [UMDOriginalName("gender")]  string Gender {get;}
        [UMDOriginalName("age")] int Age{get;}
        [UMDOriginalName("level_number")] int LevelNumber {get;}
        [UMDOriginalName("number_of_currency")] int NumberOfCurrency {get;}
        [UMDOriginalName("number_of_energy")] int NumberOfEnergy {get;}
        [UMDOriginalName("max_opened_level")] int MaxOpenedLevel {get;}
        [UMDOriginalName("hero_level")] int HeroLevel {get;}
        [UMDOriginalName("current_level")] int CurrentLevel {get;}       
    }
    /// <summary>
    /// LoadingSuccess and LoadingError are separate members, so the contract does not tie them
    /// together; LoadingDuration is an int with no unit fixed here.
    /// </summary>
    public interface IUMDLoadingGameAttemptedArgsSet : IUMDBaseEventArgs
    {
        [UMDOriginalName("gender")]  string Gender {get;}
        [UMDOriginalName("age")] int Age{get;}
        [UMDOriginalName("loading_duration")] int LoadingDuration {get;}
        [UMDOriginalName("loading_success")] bool LoadingSuccess {get;}
        [UMDOriginalName("loading_error")] string LoadingError {get;}
    }
    /// <summary>
    /// This and the five pause screen sets after it carry only LevelNumber, as do the please review
    /// and store open sets, so these eight types differ by name alone.
    /// </summary>
    public interface IUMDPauseScreenCloseEventArgsSet : IUMDBaseEventArgs
    {
        [UMDOriginalName("level_number")] int LevelNumber {get;}
    }
    public interface IUMDPauseScreenPlayEventArgsSet : IUMDBaseEventArgs
    {
        [UMDOriginalName("level_number")] int LevelNumber {get;}
    }
    public interface IUMDPauseScreenPresentedEventArgsSet : IUMDBaseEventArgs
    {
        [UMDOriginalName("level_number")] int LevelNumber {get;}
    }
    public interface IUMDPauseScreenQuitEventArgsSet : IUMDBaseEventArgs
    {
        [UMDOriginalName("level_number")] int LevelNumber {get;}
    }
    public interface IUMDPauseScreenReplayEventArgsSet : IUMDBaseEventArgs
    {
        [UMDOriginalName("level_number")] int LevelNumber {get;}
    }
    public interface IUMDPauseScreenSettingsEventArgsSet : IUMDBaseEventArgs
    {
        [UMDOriginalName("level_number")] int LevelNumber {get;}
    }
    public interface IUMDPleaseReviewEventArgsSet : IUMDBaseEventArgs
    {
        [UMDOriginalName("level_number")] int LevelNumber {get;}
    }
    /// <summary>
    /// Cutoff takes a UMDCutoff value, so the tick reports one of five fixed buckets rather than a
    /// raw duration.
    /// </summary>
    public interface IUMDSessionTickEventArgsSet : IUMDBaseEventArgs
    {
        [UMDOriginalName("gender")]  string Gender {get;}
        [UMDOriginalName("age")] int Age{get;}
        [UMDOriginalName("cutoff")] UMDCutoff Cutoff {get;}
        [UMDOriginalName("level_number")] int LevelNumber {get;}
    }
    public interface IUMDSettingsClickEventArgsSet : IUMDBaseEventArgs
    {
        [UMDOriginalName("level_number")] int LevelNumber {get;}
        [UMDOriginalName("place_from")] string PlaceFrom {get;}
    }
    public interface IUMDStoreOpenEventArgsSet : IUMDBaseEventArgs
    {
        [UMDOriginalName("level_number")] int LevelNumber {get;}
    }
    /// <summary>
    /// TimeSpent and Step are ints, and nothing here fixes the unit of TimeSpent.
    /// </summary>
    public interface IUMDTutorialEndEventArgsSet : IUMDBaseEventArgs
    {
        [UMDOriginalName("level_number")] int LevelNumber {get;}
        [UMDOriginalName("time_spent")] int TimeSpent {get;}
        [UMDOriginalName("step")] int Step {get;}
    }
    /// <summary>
    /// The level popup sets' members without ListBoosts.
    /// </summary>
    public interface IUMDWinScreenReplayEventArgsSet : IUMDBaseEventArgs
    {
        [UMDOriginalName("level_number")] int LevelNumber {get;}
        [UMDOriginalName("lives")] int Lives{get;}
        [UMDOriginalName("hard_currency")] int HardCurrency {get;}
        [UMDOriginalName("soft_currency")] int SoftCurrency {get;}
    }
    /// <summary>
    /// IapName is a free string under "iap_name", alongside the shared place_from key.
    /// </summary>
    public interface IUMDiAPInfoPresentedEventArgsSet : IUMDBaseEventArgs
    {
        [UMDOriginalName("level_number")] int LevelNumber {get;}
        [UMDOriginalName("iap_name")] string IapName {get;}
        [UMDOriginalName("place_from")] string PlaceFrom {get;}
    }
    /// <summary>
    /// Every value is pinned explicitly and they run from 0 to 81 without gaps. Reordering lines
    /// therefore changes no numbers, and a new member needs the next unused value, 82.
    /// </summary>
    public enum  UMDBoostType {
       /// <summary>
       /// Value 0 is the default of any UMDBoostType field or array element that is never assigned,
       /// so unset boosts read as None.
       /// </summary>
       [UMDOriginalName("")] None = 0,
       AddCards = 1,
       AddJoker = 2,
       AllCardsOpened = 3,
       /// <summary>
       /// Where a member has UMDOriginalName, the string usually differs from the member name in
       /// casing, separators or spacing, for example BIRD_BOMB or "Break Jar"; members without the
       /// attribute carry no separate string here.
       /// </summary>
       [UMDOriginalName("BIRD_BOMB")] BirdBomb = 4,
       [UMDOriginalName("BIRD_RAINBOW")] BirdRainbow = 5,
       Bomb = 6,
       /// <summary>
       /// BossHP's string is identical to its member name.
       /// </summary>
       [UMDOriginalName("BossHP")] BossHP = 7,
       [UMDOriginalName("Break Jar")] BreakJar = 8,
       [UMDOriginalName("CASH_BIRD")] CashBird = 9,
       [UMDOriginalName("CORNER SHOT")] CornerShot = 10,
       CollectElement = 11,
       ComboPowerUps = 12,
       CreateElementBlaster = 13,
       CreateLargeBomb = 14,
       CreateSmallBomb = 15,
       Crystal = 16,
       DestroyBlocker = 17,
       DestroyColor = 18,
       DestroyColumn = 19,
       DestroyObstacle = 20,
       DestroyRow = 21,
       Dynamite = 22,
       [UMDOriginalName("EXTRA_AMMO")] ExtraAmmo = 23,
       [UMDOriginalName("EXTRA_TIME")] ExtraTime = 24,
       ExtraMoves = 25,
       [UMDOriginalName("FIRE_BIRD")] FireBird = 26,
       [UMDOriginalName("Fill Bucket")] FillBucket = 27,
       Fire = 28,
       GingerbreadMan = 29,
       Glassbraker = 30,
       MovesBoost = 31,
       [UMDOriginalName("Open prison")] OpenPrison = 32,
       OpenDeck = 33,
       PointsBooster = 34,
       PutBordersElementsOnCorrectPlaces = 35,
       PutElementsOnCorrectPlaces = 36,
       [UMDOriginalName("RAINBOW_BIRD_BOOST")] RainbowBirdBoost = 37,
       Rainbow = 38,
       RemoveBindweed = 39,
       RemoveChained = 40,
       RemoveCheeseLocked = 41,
       RemoveFrozen = 42,
       RemoveKeyLocked = 43,
       RemoveKeyLocks = 44,
       RemoveVisibleObstacles = 45,
       RemoveWrapped = 46,
       Reshuffle = 47,
       RevertMove = 48,
       Rocket = 49,
       [UMDOriginalName("SCORE_BUBBLE")] ScoreBubble = 50,
       [UMDOriginalName("SCORE_MULTIPLIER")] ScoreMultiplier = 51,
       Scooper = 52,
       Shooter = 53,
       ShowCorrectElementLocation = 54,
       ShowCorrectImage = 55,
       ShowNearElement = 56,
       Shuffle = 57,
       Sorter = 58,
       StartWithAdditionalMoves = 59,
       StartWithElementBlaster = 60,
       StartWithLargeBomb = 61,
       StartWithSmallBomb = 62,
       [UMDOriginalName("TIME_BUBBLE")] TimeBubble = 63,
       TransmutingDust = 64,
       TurnIntoColumnBlaster = 65,
       TurnIntoRowBlaster = 66,
       UndoBoost = 67,
       [UMDOriginalName("VIEW_LEVEL")] ViewLevel = 68,
       /// <summary>
       /// From here to the end the strings are lowerCamelCase, several with a bst_ prefix, and
       /// ShuffleFree holds the highest value, 81.
       /// </summary>
       [UMDOriginalName("blenderFree")] BlenderFree = 69,
       [UMDOriginalName("bst_borderElements")] BstBorderElements = 70,
       [UMDOriginalName("bst_correctElements")] BstCorrectElements = 71,
       [UMDOriginalName("bst_correctLocation")] BstCorrectLocation = 72,
       [UMDOriginalName("bst_destroyBlocker")] BstDestroyBlocker = 73,
       [UMDOriginalName("bst_nearElement")] BstNearElement = 74,
       [UMDOriginalName("bst_removeKeyLocks")] BstRemoveKeyLocks = 75,
       [UMDOriginalName("cornerFree")] CornerFree = 76,
       [UMDOriginalName("extraScoreFree")] ExtraScoreFree = 77,
       [UMDOriginalName("fiveInRowFree")] FiveInRowFree = 78,
       [UMDOriginalName("fourInRowFree")] FourInRowFree = 79,
       [UMDOriginalName("removeGlassFree")] RemoveGlassFree = 80,
       [UMDOriginalName("shuffleFree")] ShuffleFree = 81,
    }
    /// <summary>
    /// Values run from 0 to 4 in order of increasing duration, from 30 seconds to 30 minutes.
    /// Comparing two cutoffs numerically therefore matches their length, for example Cutoff1Min (1)
    /// is less than Cutoff10Min (3).
    /// </summary>
    public enum UMDCutoff {
        [UMDOriginalName("30sec")] Cutoff30Sec = 0,
        [UMDOriginalName("1min")] Cutoff1Min = 1,
        [UMDOriginalName("3min")] Cutoff3Min = 2,
        [UMDOriginalName("10min")] Cutoff10Min = 3,
        [UMDOriginalName("30min")] Cutoff30Min = 4,
    }
}
