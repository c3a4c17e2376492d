using System;
using System.Collections.Generic;
using System.Linq;
using Match3Museum;
using UnityEngine;
using Random = System.Random;

namespace Assets.scripts.Common.Leaderboards
{
	/// <summary>
	/// A struct, so UpdateCurrentPlayerScore and DeSerialize change only the copy they are called
	/// on. The two lists are references, though, and copies share them.
	/// </summary>
	public struct LeaderboardData : ISerializableToRepository
	{
		/// <summary>
		/// Название лидерборда
		/// </summary>
		public string Name
		{
			get { return _name; }
		}

		/// <summary>
		/// Номер лиги
		/// </summary>
		public int Level
		{
			get { return _level; }
		}

		/// <summary>
		/// Место во всей сгенерированной таблице
		/// </summary>
		public int CurGroupPlace
		{
			get { return _curGroupPlace; }
		}

		/// <summary>
		/// Место после последнего подсчета
		/// </summary>
		public int PrevGroupPlace
		{
			get { return _prevGroupPlace; }
		}

		/// <summary>
		/// Кол-во очков у игрока после последнего подсчета
		/// </summary>
		public int Score
		{
			get { return _score; }
		}

		/// <summary>
		/// True если таблица сгенерирована с участием ботов
		/// </summary>
		public bool WithBots
		{
			get { return _withBots; }
		}

		/// <summary>
		/// Количество очков игроков в сгенерированной таблице
		/// </summary>
		private int ScoresCount
		{
			get { return _playerScores == null ? 0 : _playerScores.Count; }
		}

		/// <summary>
		/// Количество имен игроков в сгенерированной таблице
		/// </summary>
		private int NamesCount
		{
			get { return _playerNames == null ? 0 : _playerNames.Count; }
		}

		/// <summary>
		/// Осталось до конца подсчета
		/// </summary>
		public TimeSpan TimeToTheEnd
		{
			// Clamps to zero once the end time has passed, so callers never see a negative span.
			get { return _endTime > DateTime.UtcNow ? _endTime - DateTime.UtcNow : TimeSpan.FromSeconds(0); }
		}
		
		/// <summary>
		/// Кол-во записей в сгенерированной таблице
		/// </summary>
		public int RecordsCount 
		{
			// Uses the shorter list so reading by index never goes past either list.
			get { return Mathf.Min(ScoresCount, NamesCount); }
		}
		
		/// <summary>
		/// Возвращает имя игрока или пустую строку если таблица лидеров не была сгенерирована
		/// </summary>
		public string GetPlayerName(int index)
		{
			// An index outside the list returns empty, so every stored entry can be returned.
			if (_playerNames == null || index < 0 || index >= _playerNames.Count)
			{
				return string.Empty;
			}
			return _playerNames[index];
		} 
		
		/// <summary>
		/// Возвращает кол-во очков игрока или 0 если таблица лидеров не была сгенерирована
		/// </summary>
		public int GetPlayerScore(int index)
		{
			if (_playerScores == null || index < 0 || index >= _playerScores.Count)
			{
				return 0;
			}
			return _playerScores[index];
		} 

		/// <summary>
		/// Преобразует Список имен и Список очков в List<LeaderboardRecord>
		/// </summary>
		public List<LeaderboardRecord> CreateRecordsList()
		{
			var records = new List<LeaderboardRecord>();
			// The player row is the one whose index equals _curGroupPlace.
			for (var i = 0; i < RecordsCount; i++)
			{
				records.Add(new LeaderboardRecord
				{
					IsPlayer = i == _curGroupPlace,
					Name = _playerNames[i],
					Score = _playerScores[i]
				});
			}
			// ToList makes an extra copy of the newly built list.
			return records.ToList();
		}

		/// <summary>
		/// Обновляет информацию о лидерборде
		/// </summary>
		/// <param name="score">Новое кол-во очков</param>
		/// <returns>True если обновление завершено</returns>
		public bool UpdateCurrentPlayerScore(int score)
		{
			// A lower score is rejected, so the stored score never goes down. An equal score still
			// re-sorts the table.
			if (_score > score || _playerNames == null || _playerScores == null)
			{
				return false;
			}
			_score = score;

			var records = new List<LeaderboardRecord>();

			for (var i = 0; i < RecordsCount; i++)
			{
				records.Add(new LeaderboardRecord
				{
					IsPlayer = i == _curGroupPlace,
					Name = _playerNames[i],
					Score = i == _curGroupPlace ? score : _playerScores[i]
				});
			}
			
			// OrderByDescending is a stable sort, so tied scores keep their earlier order.
			records = records.OrderByDescending(l => l.Score).ToList();
			
			// The lists are cleared in place rather than replaced, so any copy of this struct that
			// shares them sees the new order.
			_playerNames.Clear();
			_playerScores.Clear();
			
			for (var i = 0; i < records.Count; i++)
			{
				var record = records[i];
				_playerNames.Add(record.Name);
				_playerScores.Add(record.Score);
				if (record.IsPlayer)
				{
					// After sorting, the player's new row index becomes the current place.
					_curGroupPlace = i;
				}
			}
			
			return true;
		}

		public void Serialize(IDataRepository repo)
		{
			repo.Put("name", _name ?? string.Empty);
			repo.Put("level", _level);
			repo.Put("players_names", _playerNames);
			repo.Put("position", _curGroupPlace);
			repo.Put("prev_group_pos", _prevGroupPlace);
			repo.Put("score", _score);
			repo.Put("with_bots", _withBots);
			repo.Put("players_scores", _playerScores);
			
			// End time is saved as seconds remaining, because an absolute time is not stored. For
			// example, 90.5 s left is saved as 90.5.
			var sec = (float)(_endTime - DateTime.UtcNow).TotalSeconds;
			repo.Put("next_recount_sec", sec);
		}

		public bool DeSerialize(IDataRepository repo)
		{
			_name = repo.Get("name", string.Empty);
			_level = repo.Get("level", 0);
			_playerNames = repo.Get("players_names", new List<string>());
			_curGroupPlace = repo.Get("position", 0);
			_prevGroupPlace = repo.Get("prev_group_pos", 0);
			_score = repo.Get("score", 0);
			_withBots = repo.Get("with_bots", false);
			_playerScores = repo.Get("players_scores", new List<int>());
			
			// Read back as an int with default 0, so the end time is rebuilt from the moment of
			// loading, not from the save.
			var sec = repo.Get("next_recount_sec", 0);
			_endTime = DateTime.UtcNow.AddSeconds(sec);

			return true;
		}

		private string _name;
		private int _prevGroupPlace;
		private int _level;
		private List<string> _playerNames;
		private int _curGroupPlace;
		private int _score;
		private bool _withBots;
		private List<int> _playerScores;
		private DateTime _endTime;
	}
}
