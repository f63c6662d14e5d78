/*
 * Read-only leaderboard row: user id, name, score, time, rank, plus change event.
 */
using System;
using UnityEngine;

public interface ILeaderboardEntry
{
	event Action change;
    string userId { get; }
	string name { get; }
	float score { get; }
	ulong time { get; }
	int rank { get; }
}
