/*
 * User with id and names, GameStats, a change event, and object save/load.
 */
using System;

public interface IUser
{
	event Action<IUser> change;

	string id { get; }
	string name { get; }
	string username { get; }

	GameStats gameStats { get; set; }

	void Save(object saveData);
	object Load();
}
