/*
 * Marks a move target for the controlled character. Setup places this object and its trigger
 * sphere at the last given point and sizes the trigger and the particle ring from destArea. When
 * showPath is set, it also spawns a path marker at each point of a path interpolated from the
 * character through the given points. When a path marker reports being reached, the callback fires
 * and that marker and all earlier ones fade out. The character entering the trigger sets
 * hasReachedDestination, and disabling clears the points and markers.
 */
using System.Collections.Generic;
using UnityEngine;

public class MoveDesetinationArea : MonoBehaviour {
	public delegate void OnReachDestination(PathMoveArea particlesMoveArea);

	[Header("MoveInput")]
	public bool showPath = true;

	public ParticleSystem destParticles;
	public float destinationArea = 8.0f;

	public PathMoveArea particlesPrefab;
	Transform _particlesParent;
	public Transform particlesParent {
		get {
			if (_particlesParent == null) {
				_particlesParent = new GameObject("ParticlesParent").transform;
				_particlesParent.SetParent(transform);
			}
			return _particlesParent;
		}
	}

	SphereCollider _sphereCollider;
	public SphereCollider sphereCollider {
		get {
			if (_sphereCollider == null) {
				_sphereCollider = GetComponent<SphereCollider>();
			}
			return _sphereCollider;
		}
	}

	[HideInInspector]
	public List<PathMoveArea> particlesPath = new List<PathMoveArea>();

	public bool hasReachedDestination;

	public Vector3[] destPoints;
	public Vector3[] lerpedPath;

	public OnReachDestination onReachDestination;

	Vector3 originalSize;

	#region  variables && properties
	public Vector3 GetFinalDestPoint {
		get {
			// An empty path gives Vector3.zero as the final point.
			if (destPoints.Length > 0) {
				return destPoints[destPoints.Length - 1];
			}
			return Vector3.zero;
		}
	}
	public PathMoveArea GetFinalDestParticle {
		get {
			if (particlesPath.Count > 0) {
				return particlesPath[particlesPath.Count - 1];
			}
			return null;
		}
	}

	public PathMoveArea GetFirstDestParticle {
		get {
			if (particlesPath.Count > 0) {
				return particlesPath[0];
			}
			return null;
		}
	}
	#endregion

	void Awake() {
		originalSize = transform.localScale;
	}

	void Update() {
		if (Singleton<MoveManager>.instance.currentCharacter == null) {
			Debug.Log("MoveDestination: no character moving, turning off");
			gameObject.SetActive(false);
			return;
		}
	}

	void OnEnable() {
		// Dividing by Game's x scale offsets it: an original scale of 1 under a Game scale of 2
		// becomes 0.5.
		transform.localScale = originalSize / Game.instance.transform.localScale.x;
	}

	void OnDisable() {
		destPoints = new Vector3[0];
		DestroyAllParticles();
	}

	void OnTriggerEnter(Collider other) {
		if (!enabled) {
			return;
		}
		var character = other.GetComponent<Character>();
		if (character != null) {
			OnCharacterEnterDestinationArea(character);
		}
	}

	void SpawnParticles(Vector3[] path) {
		for (int i = 0; i < path.Length; i++) {
			var point = path[i];
			// Markers float 1.5 units above each path point with a trigger radius of 10.
			var parEm = Instantiate<PathMoveArea>(particlesPrefab, point + Vector3.up * 1.5f, Quaternion.identity);
			parEm.sphereCollider.radius = 10f;
			parEm.transform.SetParent(particlesParent);
			parEm.name = i.ToString();
			particlesPath.Add(parEm);
		}
	}

	void DestroyAllParticles() {
		int count = particlesPath.Count;
		for (int i = 0; i < count; i++) {
			// Always removing the front item with zero fade empties the list, however many items
			// it held.
			DestroyParticle(0, 0);
		}
	}

	public void DestroyParticle(int index, float time = 1) {
		particlesPath[index].FadeAndDestroy(time);
		particlesPath.RemoveAt(index);
	}

	public void OnReachPointDestArea(PathMoveArea particlesMoveArea) {
		int index = particlesPath.IndexOf(particlesMoveArea);
		int count = particlesPath.Count;
		if (index == -1) {
			return;
		}
		if (onReachDestination != null) {
			onReachDestination(particlesMoveArea);
		}
		// Each removal shifts the list, so reaching index 2 removes the first three markers.
		for (int i = 0; i <= index; i++) {
			DestroyParticle(0);
		}
	}

	void OnCharacterEnterDestinationArea(Character character) {
		if (character != Singleton<MoveManager>.instance.currentCharacter) {
			return;
		}
		hasReachedDestination = true;
	}


	public void Setup(bool showPath, Vector3[] path, float destArea) {
		gameObject.SetActive(true);
		this.showPath = showPath;
		destPoints = path;
		destinationArea = destArea;
		hasReachedDestination = false;
		transform.position = GetFinalDestPoint + Vector3.up * 0.1f;
		sphereCollider.radius = destinationArea;
		var destParticlesShape = destParticles.shape;
		// A destArea of 8 gives a trigger radius of 8 and a particle ring radius of 4.
		destParticlesShape.radius = destinationArea * 0.5f;

		// The character's position is put first, so the path starts where the character stands.
		var lerpedPath1 = Vector3Utils.GetLerpedPath(Vector3Utils.Combine(new Vector3[] { Singleton<MoveManager>.instance.currentCharacter.transform.position }, destPoints), 18);
		lerpedPath = lerpedPath1.ToArray();

		// Old markers are cleared first, so repeated Setup calls do not stack path markers.
		DestroyAllParticles();
		if (showPath) {
			SpawnParticles(lerpedPath);
		}
	}
}
