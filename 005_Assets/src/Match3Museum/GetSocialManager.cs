/*
 * Connects the game to the GetSocial SDK for friend invites and referral rewards, paying coins
 * both to players whose friends installed through their invites and to players who arrived through
 * an invite. Referral flags and the last-check date are restored and persisted through the
 * game-state and save events, and the reward amount and unlock level come from server variables.
 * For the inviter, LoadReferredUsers fetches referred users, FillCurrentParams computes a pending
 * reward for installs newer than the stored date, and raising ReferredUsersGot queues a reward
 * window; AddRewardForFriends later pays it and advances the date. For the invited player,
 * CheckInvitedFriendRewardWindowState queues a reward window and AddRewardForBeingInvited pays and
 * records it. Most SDK calls return early until Init has completed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Assets.scripts.Common.NewItemsNotifications;
using Assets.scripts.Common.Scenarios.Global;
using Assets.scripts.Common.Scenarios.Global.Commands;
using Assets.scripts.Common.Scenarios.Global.Conditions;
using Assets.scripts.Common.Scenarios.Global.Scenarios;
using Common;
using WelriNex;
using GetSocialSdk.Core;
using GetSocialSdk.Ui;
using UnityEngine;
using UnityEngine.Purchasing.MiniJSON;

namespace Match3Museum
{
	public class GetSocialManager : IGetSocialManager
	{
		// keys
		private const string GET_SOCIAL_SETTINGS_KEY = "getsocial_settings";
		/// <summary>
		/// Save keys for the four persisted values written in SaveManagerOnBeforeSaving and read
		/// back in GameInitializatorOnUpdateGameState.
		/// </summary>
		private const string REFERRAL_DATA_STATUS_KEY = "referral_data_status";
		private const string REFERRAL_USERS_STATUS_KEY = "referral_users_status";
		private const string INVITE_FRIENDS_WINDOW_SHOWN_KEY = "invite_friends_window_status";
		private const string INVITE_FRIENDS_WINDOW_NEED_TO_SHOW_KEY = "being_invited_friend_window_status";
		/// <summary>
		/// Id of the "new item" marker under NewItemTypes.Friends that CheckNewItems adds or
		/// removes to flag a pending friends reward.
		/// </summary>
		private const string GET_SOCIAL_FRIENDS_SOURCE = "get_social";
		private const string GET_SOCIAL_INVITED_FRIEND_SOURCE = "get_social_invited";
		
		public event EventHandler Inited;
		/// <summary>
		/// Carries the referred users that were fetched together with the pending reward computed
		/// for them.
		/// </summary>
		public event EventHandler<EventArgsGeneric<List<ReferredUser>, CurrencyItem>> ReferredUsersGot;
		public event EventHandler ReferredUsersLoadingError;
		public event EventHandler<EventArgsGeneric<string>> InviteSent;

		private readonly IGameInitializator _gameInitializator;
		private readonly ISaveManager _saveManager;
		private readonly IPlayerWallet _playerWallet;
		private readonly IScenariosQueue _scenariosQueue;
		private readonly IPoolManager _poolManager;
		private readonly IUIManager _uiManager;
		private readonly INewItemsManager _newItemsManager;
		private readonly ICoroutine _coroutine;
		private readonly IServerVariablesLoader _serverVariablesLoader;
		private readonly IQuavinorLogger _quavinorLogger;

		/// <summary>
		/// Becomes true once the being-invited reward has been paid, after which CheckReferralData
		/// and CheckInvitedFriendRewardWindowState stop querying referral data.
		/// </summary>
		private bool _gotReferralStatus;
		/// <summary>
		/// Watermark: only referred users whose installation date is strictly later than this are
		/// rewarded. It starts at DateTime.MinValue, so on a fresh save every referred user counts
		/// as new.
		/// </summary>
		private DateTime _lastReferralUsersCheckDate;
		/// <summary>
		/// Set only when the invite-friends window is actually closed, and exposed as IsActive,
		/// which gates LoadReferredUsers.
		/// </summary>
		private bool _isInviteFriendsWindowShown;
		/// <summary>
		/// Persisted so the invited-friend reward window is queued again on later launches until
		/// AddRewardForBeingInvited clears it.
		/// </summary>
		private bool _needToShowBeingInvitedFriendWindow;
		private List<ReferredUser> _currentReferredUsersList = new List<ReferredUser>();
		/// <summary>
		/// Pending reward for new referred users; an Amount of 0 means nothing is waiting, which
		/// drives HasReward and the new-item marker.
		/// </summary>
		private CurrencyItem _currentCurrencyItem = new CurrencyItem();
		private int _currentNewInvitedFriendsAmount;
		
		/// <summary>
		/// Keeps its defaults until server variables supply the "getsocial_settings" JSON.
		/// </summary>
		private GetSocialConfigItem _configItem = new GetSocialConfigItem();
		
		public GetSocialManager(IGameInitializator gameInitializator, ISaveManager saveManager, IPlayerWallet playerWallet, 
			IScenariosQueue scenariosQueue, IPoolManager poolManager, IUIManager uiManager, INewItemsManager newItemsManager, ICoroutine coroutine,
			IServerVariablesLoader serverVariablesLoader, IQuavinorLogger quavinorLogger)
		{
			_gameInitializator = gameInitializator;
			_saveManager = saveManager;
			_playerWallet = playerWallet;
			_scenariosQueue = scenariosQueue;
			_poolManager = poolManager;
			_uiManager = uiManager;
			_newItemsManager = newItemsManager;
			_coroutine = coroutine;
			_serverVariablesLoader = serverVariablesLoader;
			_quavinorLogger = quavinorLogger;
			
			// GET GAME STATE!
			_gameInitializator.UpdateGameStateFromRepository += GameInitializatorOnUpdateGameState;
			// SAVE GAME STATE!
			_saveManager.BeforeSavingToRepository += SaveManagerOnBeforeSaving;
			
			// Self-subscription, so every raise of ReferredUsersGot, whether from the SDK fetch or
			// the simulator, runs OnReferredUsersGot and may queue the reward window.
			ReferredUsersGot += OnReferredUsersGot;

			_serverVariablesLoader.VariablesLoaded += ServerVariablesLoaderOnVariablesLoaded;
		}

		private void ServerVariablesLoaderOnVariablesLoaded(object sender, EventArgsGeneric<IDataRepository> e)
		{
			// A missing or empty value leaves _configItem as it was.
			var settingsData = e.SomeObject.Get(GET_SOCIAL_SETTINGS_KEY, string.Empty);
			if (!string.IsNullOrEmpty(settingsData))
			{
				// MiniJSON returns a plain object; the cast yields null when the top-level JSON is
				// not an object, and that case is skipped.
				var inSettings = Json.Deserialize(settingsData) as Dictionary<string, object>;
				if (inSettings != null)
				{
					_configItem.DeSerialize(inSettings.ToRepository());
				}
			}
		}

		private void SaveManagerOnBeforeSaving(object sender, EventArgsGeneric<IDataRepository> e)
		{
			e.SomeObject.Put(REFERRAL_DATA_STATUS_KEY, _gotReferralStatus);
			// The watermark is stored as DateTime.ToString() text and parsed back with
			// DateTime.TryParse on load.
			e.SomeObject.Put(REFERRAL_USERS_STATUS_KEY, _lastReferralUsersCheckDate.ToString());
			e.SomeObject.Put(INVITE_FRIENDS_WINDOW_SHOWN_KEY, _isInviteFriendsWindowShown);
			e.SomeObject.Put(INVITE_FRIENDS_WINDOW_NEED_TO_SHOW_KEY, _needToShowBeingInvitedFriendWindow);
		}

		private void GameInitializatorOnUpdateGameState(object sender, EventArgsGeneric<IDataRepository> e)
		{
			_gotReferralStatus = e.SomeObject.Get(REFERRAL_DATA_STATUS_KEY, false);
			// If parsing fails, TryParse sets the out value to default(DateTime), which equals
			// MinValue, so every referred user would again count as new.
			DateTime.TryParse(e.SomeObject.Get(REFERRAL_USERS_STATUS_KEY, DateTime.MinValue.ToString()), out _lastReferralUsersCheckDate);
			_isInviteFriendsWindowShown = e.SomeObject.Get(INVITE_FRIENDS_WINDOW_SHOWN_KEY, false);
			_needToShowBeingInvitedFriendWindow = e.SomeObject.Get(INVITE_FRIENDS_WINDOW_NEED_TO_SHOW_KEY, false);
		}

		public void Init()
		{
			// Only logs; the completion callback is still registered and Init is still called.
			if (GetSocial.IsInitialized)
			{
				_quavinorLogger.LogMessage("ATTENTION! GetSocial is already inited!", LoggerLevel.Debug, LoggerChannel.Game);
			}
			
			// The callback is registered before Init so that OnInited raises Inited when
			// initialization finishes.
			GetSocial.WhenInitialized(OnInited);
			GetSocial.Init("YOUR_GETSOCIAL_APP_ID");
		}

		private void OnInited()
		{
			var handler = Inited;
			if (handler != null)
			{
				handler(this, EventArgs.Empty);
			}
		}
		
		/// <summary>
		/// Same amount as Reward, but returned as a separate instance built from it.
		/// </summary>
		public CurrencyItem RewardForBeingInvitedFriend {
			get { return CurrencyItem.FromAnotherItem(Reward); }
		}
		
		public CurrencyItem Reward
		{
			// Coins for the configured RewardAmount, built anew on each read, so a server-variable
			// update takes effect at once.
			get { return new CurrencyItem(CurrencyItemType.Coins, _configItem.RewardAmount); }
		}
		
		public bool IsActive {
			get { return _isInviteFriendsWindowShown; }
		}
		
		public void ShowGetSocialUi()
		{
			if (!IsInited())
			{
				Debug.Log("Smart Invites is not initialized");
				return;
			}
			
			// Only a completed invite is reported, through OnComplete, which raises InviteSent
			// with the channel name; cancel and fail callbacks do nothing.
			var view = GetSocialUi.CreateInvitesView();
			view.SetInviteCallbacks(
					// complete invite
					OnComplete,
					// cancel invite
					(s) => {
					},
					// fail invite
					(s, error) => {}
				);

			var shown = view.Show();

			Debug.Log("Smart Invites view was shown: " + shown);
		}

		private void OnComplete(string channel)
		{
			var handler = InviteSent;
			if (handler != null)
			{
				handler(this, new EventArgsGeneric<string>(channel));
			}
		}
		
		/// <summary>
		/// Pays directly into the wallet for each new referred user, whereas LoadReferredUsers only
		/// computes a pending reward to be paid later. Example: with the watermark at day 1 and
		/// installs on day 3 and day 5, two rewards are added, the watermark becomes day 5 and the
		/// game is saved.
		/// </summary>
		public void CheckReferredUsers()
		{
			if (!IsInited())
			{
				Debug.Log("Smart Invites is not initialized");
				return;
			}
			
			// Get all the referred users:
			GetSocial.GetReferredUsers(
				// on success
				(List<ReferredUser> referredUsers) =>
				{
					var isChanged = false;
					
					if (referredUsers.Count > 0)
					{
						var maxDate = DateTime.MinValue;
						
						foreach (ReferredUser referredUser in referredUsers)
						{
							Debug.Log("referredUser: " +
							          referredUser.InstallationChannel + " " +
							          referredUser.InstallationDate + " " +
							          referredUser.Id + " " +
							          referredUser.DisplayName);

							// Strict comparison: a user installed exactly at the watermark was
							// already counted, so it is not paid again.
							if (referredUser.InstallationDate > _lastReferralUsersCheckDate)
							{
								if (maxDate < referredUser.InstallationDate)
								{
									maxDate = referredUser.InstallationDate;
								}
								
								Debug.Log(_configItem.RewardAmount + " coins added!");
								isChanged = true;
								_playerWallet.Add(CurrencyPack.FromItem(CurrencyItem.FromAnotherItem(Reward)), new CurrencyDiffMetaData("for_invited_friend"));
							}
						}

						if (isChanged)
						{
							_lastReferralUsersCheckDate = maxDate;
							// Saves only when something was paid, so the new watermark persists
							// together with the wallet change.
							_saveManager.Save(false);
						}
					}
					else
					{
						Debug.Log("no referredUser is found");
					}
				},
				// on error
				(error) =>
				{
					Debug.LogError("Failed to retrieve referred users, error: " + error.Message);
				}
			);
		}
		
		public void CheckReferralData()
		{
			if (!IsInited())
			{
				Debug.Log("Smart Invites is not initialized");
				return;
			}

			if (_gotReferralStatus)
			{
				Debug.Log("_gotReferralStatus is already true!");
				return;
			}

			GetSocial.GetReferralData(
				// on success
				(referralData) =>
				{
					if (referralData != null)
					{
						// Checked again inside the callback because the flag can become true
						// between the request and the response, for example through
						// AddRewardForBeingInvited; this keeps the reward from being paid twice.
						if (!_gotReferralStatus)
						{
							_gotReferralStatus = true;
							_playerWallet.Add(CurrencyPack.FromItem(CurrencyItem.FromAnotherItem(Reward)), new CurrencyDiffMetaData("invite_accepted"), true);
						}
						
						Debug.Log("Got referral data!");
						if (referralData.LinkParams != null)
						{
							foreach (var item in referralData.LinkParams)
							{
								Debug.Log("Link: " + item.Key + " " + item.Value);
							}
						}
						else
						{
							Debug.Log("No link is found!");
						}

						Debug.Log("Referred user id:" + referralData.ReferrerUserId);
						Debug.Log("Referred token:" + referralData.Token);
						Debug.Log("Referred metadata:" + referralData.IsGuaranteedMatch);

						Debug.Log("App started with referral data: " + referralData);
					}
					else
					{
						Debug.Log("No referral data found");
					}
				},
				// on error
				(error) =>
				{
					Debug.LogError("Failed to retrieve referral data, error: " + error.Message);
				}
			);
		}

		public void LoadReferredUsers()
		{
			// Does nothing until the invite-friends window has been shown and closed once.
			if (!IsActive)
			{
				return;
			}
			
			// Check
			CheckNewItems();

			GetSocial.GetReferredUsers(
				// on success
				(referredUsers) =>
				{
					// The list is refilled in place, so the instance returned by
					// GetCurrentReferredUserList stays the same.
					_currentReferredUsersList.Clear();
					foreach (var referredUser in referredUsers)
					{
						_currentReferredUsersList.Add(referredUser);
					}
					// Must run before CheckNewItems and before the event, because both read
					// _currentCurrencyItem through HasReward or Amount.
					FillCurrentParams(_currentReferredUsersList);

					CheckNewItems();
					
					// get data
					var handler = ReferredUsersGot;
					if (handler != null)
					{
						// Passes the list that the SDK returned, not the cached copy, together
						// with the freshly computed pending reward.
						handler(this, new EventArgsGeneric<List<ReferredUser>, CurrencyItem>(referredUsers, _currentCurrencyItem));
					}
				},
				// on error
				(error) =>
				{
					Debug.LogError("Failed to retrieve referred users, error: " + error.Message);
					var handler = ReferredUsersLoadingError;
					if (handler != null)
					{
						handler(this, EventArgs.Empty);
					}
				}
			);
		}

		/// <summary>
		/// After two seconds, replaces the cache with two fixed demo users, computes their pending
		/// reward and raises ReferredUsersGot, producing the same flow as a real fetch without
		/// calling the SDK.
		/// </summary>
		private IEnumerator LoadFriendsSimulator()
		{
			yield return new WaitForSeconds(2);

			var handler = ReferredUsersGot;
			if (handler != null)
			{
				_currentReferredUsersList = new List<ReferredUser>
				{
					new ReferredUser(new CustomReferralData(), "1", "DemoFriend", string.Empty, new Dictionary<string, string>(), new DateTime(2018, 10,12,10,10,13), "fake"),
					new ReferredUser(new CustomReferralData(), "2", "DemoFriend2", string.Empty, new Dictionary<string, string>(), new DateTime(2018, 10,12,10,10,13), "fake")
				};
				
				FillCurrentParams(_currentReferredUsersList);

				handler(this, new EventArgsGeneric<List<ReferredUser>, CurrencyItem>(_currentReferredUsersList, _currentCurrencyItem));
			}

			CheckNewItems();
		}

		private void CheckNewItems()
		{
			// Keeps exactly one marker while a reward is pending; the All check stops a duplicate
			// add on repeated calls.
			if (_currentCurrencyItem.Amount > 0)
			{
				// Add
				if (_newItemsManager.GetItems(NewItemTypes.Friends).All(t => t.Id != GET_SOCIAL_FRIENDS_SOURCE))
				{
					_newItemsManager.Add(NewItemTypes.Friends, GET_SOCIAL_FRIENDS_SOURCE);
				}
			}
			else
			{
				// Remove!
				_newItemsManager.Remove(NewItemTypes.Friends, GET_SOCIAL_FRIENDS_SOURCE);
			}
		}

		public List<ReferredUser> GetCurrentReferredUserList()
		{
			return _currentReferredUsersList;
		}

		public CurrencyItem GetCurrentReward()
		{
			return _currentCurrencyItem;
		}
		
		public int GetNewInvitedFriendsAmount()
		{
			return _currentNewInvitedFriendsAmount;
		}
		
		public bool HasReward {
			get { return _currentCurrencyItem.Amount > 0; }
		}

		/// <summary>
		/// Pays the pending reward, resets it to empty, then moves the watermark to the newest
		/// install date in the cached list. Example: watermark day 1, cached installs on days 3 and
		/// 5, so the watermark becomes day 5 and the next FillCurrentParams finds nothing new.
		/// </summary>
		public void AddRewardForFriends()
		{
			_playerWallet.Add(CurrencyPack.FromItem(_currentCurrencyItem), new CurrencyDiffMetaData("for_invited_friend"));
			_currentCurrencyItem = new CurrencyItem();

			var maxDate = DateTime.MinValue;
			
			foreach (var referredUser in _currentReferredUsersList)
			{
				if (referredUser.InstallationDate > _lastReferralUsersCheckDate && maxDate < referredUser.InstallationDate)
				{
					maxDate = referredUser.InstallationDate;
				}
			}

			// Moves only forward; if no cached user is newer, maxDate stays at MinValue and the
			// watermark is unchanged.
			if (maxDate > _lastReferralUsersCheckDate)
			{
				_lastReferralUsersCheckDate = maxDate;
			}
			
			// Clears the marker, since the pending amount is now 0, and persists the new
			// watermark.
			CheckNewItems();
			_saveManager.Save(false);
		}

		/// <summary>
		/// Marks the referral as handled and clears the show flag, so later calls to
		/// CheckInvitedFriendRewardWindowState and CheckReferralData return at once.
		/// </summary>
		public void AddRewardForBeingInvited()
		{
			_gotReferralStatus = true;
			_needToShowBeingInvitedFriendWindow = false;
			_playerWallet.Add(CurrencyPack.FromItem(CurrencyItem.FromAnotherItem(Reward)), new CurrencyDiffMetaData("invite_accepted"), true);
			_saveManager.Save(false);
		}

		public void CheckInviteFriendsWindowState()
		{
			// The window counts as shown only when it closes, so until then each call queues the
			// tutorial again.
			if (!_isInviteFriendsWindowShown)
			{

				// Subscribed before queueing so that the close of the invite-friends window is
				// caught.
				_uiManager.CloseWindowEvent += UiManagerOnCloseWindowEvent;
				
				var tutorialInviteFriendsCommand = _poolManager
					.Create<ShowWindowScenarioCommand>(LogicAtomWindow.INVITE_FRIENDS_WINDOW, new Dictionary<TypeOfParam, object>(), true);

				var tutorialInviteFriendsCompositeScenario = _poolManager
					.Create<TutorialCompositeScenario>(new ScenarioId("invite_friends_tutorial"), new List<IScenarioCommand>
					{
						tutorialInviteFriendsCommand
					});
				
				// The tutorial runs only when no level is loading, the HUD is the top window, no
				// scenario locker is active, app loading has finished and the player has reached
				// the configured EnableLevel.
				_scenariosQueue.AddScenario(new ExtendedScenario(tutorialInviteFriendsCompositeScenario, new MultiplePopupCondition(new List<IScenarioCondition>
					{
						_poolManager.Create<NoLoadingLevelCondition>(),
						_poolManager.Create<TopWindowCondition>(LogicAtomWindow.HUD),
						_poolManager.Create<NoScenariosLockersCondition>(),
						_poolManager.Create<AppLoadingFinishedCondition>(),
						_poolManager.Create<PlayerReachedMatch3LevelCondition>(_configItem.EnableLevel),
					})));
			}
		}

		private void UiManagerOnCloseWindowEvent(object sender, EventArgsGeneric<IWindow, LogicAtomWindowResult> e)
		{
			if (e.SomeFirstObject != null && e.SomeFirstObject.TypeWindow == LogicAtomWindow.INVITE_FRIENDS_WINDOW)
			{
				// Unsubscribes on the first matching close, so later closes of other windows are
				// ignored.
				_uiManager.CloseWindowEvent -= UiManagerOnCloseWindowEvent;
				
				_isInviteFriendsWindowShown = true;
				
				_saveManager.Save(false);
			}
		}

		/// <summary>
		/// Three cases: the referral is already handled and nothing happens; a referral was seen
		/// before and the window is queued from the saved flag; otherwise the SDK is asked for
		/// referral data.
		/// </summary>
		public void CheckInvitedFriendRewardWindowState()
		{
			if (_gotReferralStatus)
			{
                // Do nothing if referral data is already got
                return;
			}

			// Just show if was got earlier
			if (_needToShowBeingInvitedFriendWindow)
			{
				// Re-queued from the persisted flag with no SDK call, under the same popup
				// conditions as the fresh case below.
				var scenario = _poolManager
					.Create<ShowWindowScenario>(LogicAtomWindow.INVITED_FRIEND_REWARD_WINDOW, new Dictionary<TypeOfParam, object>(), true);
				_scenariosQueue.AddScenario(new ExtendedScenario(scenario, new MultiplePopupCondition(new List<IScenarioCondition>
				{
					_poolManager.Create<AppLoadingFinishedCondition>(),
					_poolManager.Create<NoLoadingLevelCondition>(),
					_poolManager.Create<TopWindowCondition>(LogicAtomWindow.HUD),
					_poolManager.Create<NoScenariosLockersCondition>()
				})));
				return;
			}
			
			// Try to check
			GetSocial.GetReferralData(
				// on success
				(referralData) =>
				{
					if (referralData != null)
					{
						// The flag is saved before the window is queued, so if the player quits
						// before claiming, the window comes back on the next launch.
						_needToShowBeingInvitedFriendWindow = true;
						// Save here:
						_saveManager.Save(false);
						var scenario = _poolManager
							.Create<ShowWindowScenario>(LogicAtomWindow.INVITED_FRIEND_REWARD_WINDOW, new Dictionary<TypeOfParam, object>(), true);
						_scenariosQueue.AddScenario(new ExtendedScenario(scenario, new MultiplePopupCondition(new List<IScenarioCondition>
						{
							_poolManager.Create<AppLoadingFinishedCondition>(),
							_poolManager.Create<NoLoadingLevelCondition>(),
							_poolManager.Create<TopWindowCondition>(LogicAtomWindow.HUD),
							_poolManager.Create<NoScenariosLockersCondition>()
						})));

						Debug.Log("Got referral data!");
						if (referralData.LinkParams != null)
						{
							foreach (var item in referralData.LinkParams)
							{
								Debug.Log("Link: " + item.Key + " " + item.Value);
							}
						}
						else
						{
							Debug.Log("No link is found!");
						}

						Debug.Log("Referred user id:" + referralData.ReferrerUserId);
						Debug.Log("Referred token:" + referralData.Token);
						Debug.Log("Referred metadata:" + referralData.IsGuaranteedMatch);

						Debug.Log("App started with referral data: " + referralData);
					}
					else
					{
						Debug.Log("No referral data found");
					}
				},
				// on error
				(error) =>
				{
					Debug.LogError("Failed to retrieve referral data, error: " + error.Message);
				}
			);
		}

		private void OnReferredUsersGot(object sender, EventArgsGeneric<List<ReferredUser>, CurrencyItem> e)
		{
			// Reads the manager's pending reward, not the event arguments, so the window is queued
			// only when FillCurrentParams found new users.
			if (HasReward)
			{
				var scenario = _poolManager
					.Create<ShowWindowScenario>(LogicAtomWindow.INVITE_FRIENDS_REWARD_WINDOW, new Dictionary<TypeOfParam, object>(), true);
				// Delete prev:
				_scenariosQueue.RemoveScenario(scenario.Id);
				_scenariosQueue.AddScenario(new ExtendedScenario(scenario, new MultiplePopupCondition(new List<IScenarioCondition>
				{
					_poolManager.Create<AppLoadingFinishedCondition>(),
					_poolManager.Create<NoLoadingLevelCondition>(),
					_poolManager.Create<TopWindowCondition>(LogicAtomWindow.HUD),
					_poolManager.Create<NoScenariosLockersCondition>()
				})));
			}
		}

		/// <summary>
		/// Recomputes the pending reward from scratch for the users newer than the watermark,
		/// adding one Reward item and one count per user, but does not move the watermark. Example:
		/// with three users of whom two installed after the watermark, newInvitedFriendsAmount ends
		/// at 2.
		/// </summary>
		private void FillCurrentParams(List<ReferredUser> referredUsers)
		{
			var bucket = new CurrencyPack();

			var newInvitedFriendsAmount = 0;
			
			var maxDate = DateTime.MinValue;
			
			foreach (var referredUser in referredUsers)
			{
				Debug.Log("referredUser: " +
				          referredUser.InstallationChannel + " " +
				          referredUser.InstallationDate + " " +
				          referredUser.Id + " " +
				          referredUser.DisplayName);

				if (referredUser.InstallationDate > _lastReferralUsersCheckDate)
				{
					// Max date
					if (maxDate < referredUser.InstallationDate)
					{
						maxDate = referredUser.InstallationDate;
					}
                
					Debug.Log(Reward.Amount + " coins added!");
					bucket.AddItem(CurrencyItem.FromAnotherItem(Reward));
					newInvitedFriendsAmount++;
				}
			}
			
			// An empty pack means no new users, so the pending reward is reset to an empty item
			// and the count to 0.
			if (bucket.Any())
			{
				// Only the first item of the pack becomes the pending reward.
				_currentCurrencyItem = bucket.First();
				_currentNewInvitedFriendsAmount = newInvitedFriendsAmount;
			}
			else
			{
				_currentCurrencyItem = new CurrencyItem();
				_currentNewInvitedFriendsAmount = 0;
			}
		}

		/// <summary>
		/// Shared guard for the SDK calls; it reflects the SDK's own state, not a flag held here.
		/// </summary>
		private bool IsInited()
		{
			return GetSocial.IsInitialized;
		}
	}
}
