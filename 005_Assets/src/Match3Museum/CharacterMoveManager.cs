/*
 * Builds a pooled AI transaction that walks a named character to a named spawn point of the loaded
 * location, turns it to a given direction and stops it, then starts the transaction on that
 * character.
 */
using Common;

using System.Collections.Generic;

using UnityEngine;

namespace Match3Museum
{
	public sealed class CharacterMoveManager : ICharacterMoveManager
	{
		private readonly ISaveManager _saveManager;
		private readonly IGameInitializator _initializator;
		private readonly ILocationMap _locationMap;
		private readonly IPoolManager _poolManager;
		private readonly ICoroutine _coroutine;
		private readonly ILocationsConfig _locationConfig;
		private readonly ICharactersManager _charactersManager;

		public CharacterMoveManager(ILocationMap locationMap, IPoolManager poolManager,
			ICoroutine coroutine, ILocationsConfig locationConfig, ICharactersManager charactersManager)
		{
			_locationMap = locationMap;
			_poolManager = poolManager;
			_coroutine = coroutine;
			_locationConfig = locationConfig;
			_charactersManager = charactersManager;
		}


		public void MoveCharacterToPoint(string locationName, string characterName, string pointName, CharacterDirection direction)
		{
			var mapName = _locationMap.GetLoadedMapName();
			// The location is looked up by the name of the currently loaded map.
			var location = _locationConfig.GetLocationByName(mapName);

			var character = _charactersManager.GetCharacterByName(characterName);

			// A missing character, or one that is already running a transaction, is left alone, so
			// the call then does nothing.
			if (character != null && !character.IsActiveTransaction)
			{
				var transaction = _poolManager.Create<AITransaction>(new Dictionary<TypeOfParam, object>());

				var actionMove = _poolManager.Create<AIMoveToPoint>(character);
				var point = location.GetSpawnPoint(pointName);
				// The spawn point's world position is converted into the map transform's local
				// space before it is stored as the move target.
				var pointPosition = _locationMap.Transform.InverseTransformPoint(point.position);
				actionMove.ActionParams.Add(TypeOfParam.Position, pointPosition);
				// Actions are added in the order move, turn, stop.
				transaction.AddAction(actionMove);

				var actionTurn = _poolManager.Create<AIActionTurn>(character);
				actionTurn.ActionParams.Add(TypeOfParam.Direction, direction);
				transaction.AddAction(actionTurn);

				var actionStop = _poolManager.Create<AIActionStop>(character);
				transaction.AddAction(actionStop);

				// The transaction is given to the character before it is started.
				character.SetTransaction(transaction);
				transaction.StartTransaction();
			}
		}
	}
}
