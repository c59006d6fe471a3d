/*
 * Sends the three leaders 50 units forward. Then, over 20 seconds, it spawns a crowd of random
 * people and animals to the left of an exit spot and walks each one 60 units right in world space.
 */
using System;
using System.Collections;
using UnityEngine;
using Random = UnityEngine.Random;

public class MovingHebrewPeople : CharacterAction
{
	public override IEnumerator Executing(CustomHash hash)
	{

		string[] leaders = {"Moses", "Aarao", "Miriam"};
		MoveManager.MoveThem(dir: (50 * Vector3.forward), nicknames: leaders);


		var characters = new string[]{"Sheep", "Sheep", "Sheep", "Horse", "Horse", "Donkey", "Donkey", "HebrewManYellow", "HebrewManGrey", "HebrewManRed", "HebrewWomanYellow", "HebrewWomanGrey", "HebrewWomanRed", "HebrewWomanWhite", "HebrewBoyYellow", "HebrewBoyGrey", "HebrewBoyRed", "HebrewSlave", "HebrewSlave"};
		// 20 waves of 3 spawns, one second apart, give 60 characters. Sheep, horses, donkeys and
		// slaves are listed more than once in the recipe array.
		for (var i = 0; i < 20; ++i)
		{
			for (int j = 0; j < 3; j++) {
				var character = CharacterManager.Spawn
				(
					recipe: characters.GetRandomElement(),
					offset: (40f * Vector3.left) + RandomUtils.GetRandomPointInCircle(radius: 4f),
					look: Vector3.right,

					spot:"ToExitMiddle",
					spotScenario:"ExitCityHall"
				);

				MoveManager.Move
				(
					character: character,
					dir: 60f * Vector3.right,
					dirSpace: Space.World
				);
			}

			yield return StageManager.Waiting(1f);
		}
	}
}
