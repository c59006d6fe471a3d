using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// Uses a magnifier to show disease on nearby characters one at a time, then on all of them at
/// once.
/// </summary>
public class ShowDisease : CharacterAction
{
	public override IEnumerator Executing(CustomHash hash)
	{
		//nicknameThem       Nickname for reference characters.
		string nicknameThem = hash.Get("nicknameThem", string.Empty);

		//nicknames         Array of nicknames for the characters to be filtered by.
		string[] nicknames = hash.Get<string[]>("nicknames", null);
		//getRangeCount     Characters to get by range.
		int getRangeCount = hash.Get<int>("getRangeCount", 0);

		//fov               Magnifier's field of view.
		float fov = hash.Get<float>("fov", 2f);
		//fov_offset        Magnifier's field of view offset.
		var fovOffset = hash.Get<Vector3>("fov_offset", new Vector3());
		
        //--// Magnifier start...
        MagnifierManager.MagnifierShow(fovValue:fov, direction:fovOffset);
        //--// Magnifier end...

		foreach(var disease in CharacterManager.FindCharacters(nicknameThem, nicknames, around_nickname_radius:5f, getRangeCount:getRangeCount))
		{
			// The camera visits each chosen character and fades its marks in over one second.
			CameraFollow.CamFollow
			(
				character: disease
			);

			yield return StageManager.Waiting(1f);

			yield return Singleton<Game>.instance.FadingAlphaFromDecalColor
			(
				disease.GetSkinnedMeshRenderers.ToArray(),
				firstAlphaBefore: 0f, firstAlphaAfter: 1f,
				duration: 1f * PlaybackManager.GetFastModeModifier
			);
			
			yield return StageManager.Waiting(1f);
		}

		// A second search without the count limit shows the marks on every character in range
		// almost at once, including those not visited.
		foreach(var disease in CharacterManager.FindCharacters(nicknameThem, nicknames, around_nickname_radius:5f))
		{
			Singleton<Game>.instance.FadeAlphaFromDecalColor(disease.GetSkinnedMeshRenderers.ToArray(),
			firstAlphaBefore: 0f, firstAlphaAfter: 1f,
			duration: 0.05f * PlaybackManager.GetFastModeModifier);
		}

		MagnifierManager.MagnifierHide(popOut:true);		
	}
}
