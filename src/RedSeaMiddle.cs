/*
 * Drives the visual effects of one scenario chunk: lightning spots, waterfall objects, left and
 * right water particles, and a middle water prop that moves vertically. Start records that prop's
 * position from ScenarioManager, and both water tweens move relative to it, so Start must run
 * before them.
 */
using UnityEngine;
using System;
using System.Linq;
using System.Collections.Generic;

public class RedSeaMiddle : ScenarioChunk {
	List<GameObject> _waterfalls;
	Vector3 originalMiddleWater;

	public RedSeaMiddle():base() 
	{
	}
	
	/* TITLE PROPERTY */
	public override DataLocalized GetTitle {
		get {
			return new DataLocalized("Meio do Mar Vermelho", "Middle of Red Sea");
		}
	}
	
	public List<GameObject> waterFalls {
		get {
			// Children named Waterfalls are found breadth-first on first access and cached, so
			// later changes to the hierarchy are not picked up.
			if (_waterfalls == null)
				_waterfalls = this.GetChildrenBFS(t => t.name == "Waterfalls").ToGameObjects();
			return _waterfalls;
		}
	}

	public override void Start() {
		base.Start();
		// Stored before any tween moves the prop, so it serves as the fixed baseline for both
		// water movements.
		originalMiddleWater = ScenarioManager.GetPropPos(typeof(RedSeaMiddle).Name, "Waters/Middle");
	}

	public void ShowLightningAtSea() {
		WeatherManager.SetLighting(true, true);
		var lightningSpots = ScenarioManager.GetSpotsArrayPos(typeof(RedSeaMiddle).Name, "LightningSpots").ToList();
		foreach (var spot in lightningSpots) {
			// Each key is the spot's list index (RedSea_0, RedSea_1, ...); IndexOf returns the
			// first match, so identical positions get the same key.
			var index = lightningSpots.IndexOf(spot);
			WeatherManager.Get<LightningEffect>().AddSpot("RedSea_" + index, spot);
		}
	}

	public void HideWaterfalls() {
		foreach (var waterFall in waterFalls) {
			waterFall.SetActive(false);
		}
	}

	public void ShowWaterfalls() {
		foreach (var waterFall in waterFalls) {
			waterFall.SetActive(true);
		}
	}

	public void ShowWaterEffectsLeft() {
		ScenarioManager.SetPropActive(typeof(RedSeaMiddle).Name, "WaterEffects/Left");
	}

	public void ShowWaterEffectsRight() {
		ScenarioManager.SetPropActive(typeof(RedSeaMiddle).Name, "WaterEffects/Right");
	}

	public void StopWaterEffects(float duration) {
		// Particles stop emitting at once, but the prop is deactivated only after duration
		// seconds, so particles already emitted can finish rather than vanish.
		ScenarioManager.GetProp(typeof(RedSeaMiddle).Name, "WaterEffects/Right").GetComponentsInParent<ParticleSystem>().ToList().ForEach(p =>p.Stop());
		this.ExecuteIn(duration, () => {
			ScenarioManager.SetPropActive(typeof(RedSeaMiddle).Name, "WaterEffects/Right", null, string.Empty, string.Empty, string.Empty, false, null, false);
		});

		ScenarioManager.GetProp(typeof(RedSeaMiddle).Name, "WaterEffects/Left").GetComponentsInParent<ParticleSystem>().ToList().ForEach(p =>p.Stop());
		this.ExecuteIn(duration, () => {
			ScenarioManager.SetPropActive(typeof(RedSeaMiddle).Name, "WaterEffects/Left", null, string.Empty, string.Empty, string.Empty, false, null, false);
		});
	}

	public void ShowMiddleWaterToGround(float duration) {
		var middleWater = ScenarioManager.GetProp(typeof(RedSeaMiddle).Name, "Waters/Middle");
		// Resetting to the stored position first makes every sink start at the same height and
		// move 10 units down over duration.
		middleWater.transform.position = originalMiddleWater;
		iTween.MoveTo(middleWater, iTween.Hash("position", originalMiddleWater + Vector3.down*10f, "time", duration, "easetype", iTween.EaseType.linear));
	}

	public void ShowWaterFromGround(float duration) {
		var middleWater = ScenarioManager.GetProp(typeof(RedSeaMiddle).Name, "Waters/Middle");
		middleWater.SetActive(true);
		// Reverse of the sink: the prop starts 10 units below the stored position and rises back
		// to it, so a stored y of 0 starts at y of -10.
		middleWater.transform.position = originalMiddleWater + Vector3.down*10f;
		iTween.MoveTo(middleWater, iTween.Hash("position", originalMiddleWater, "time", duration, "easetype", iTween.EaseType.linear));
	}
}
