/*
 * Adds an explanation id to a selectable difficulty entry, and ANY is one shared instance with id
 * ANY, an empty name and no explanation id.
 */
using UnityEngine;

/**
 * Difficulty/leaderboard difficulty type
 */
public class DifficultyModel : SelectModel
{
	public string ExplanationId;
	
	// Constructor
	public DifficultyModel(string ExplanationIdIn, string idIn, string nameIn = null, string resourceNameIn = null) : base(idIn, nameIn, resourceNameIn)
	{
		ExplanationId = ExplanationIdIn;
	}

	// Any Game
	public static DifficultyModel ANY = new DifficultyModel(null, "ANY", string.Empty);
}
