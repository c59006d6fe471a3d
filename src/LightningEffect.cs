/*
 * Drives random lightning flashes and keeps named lightning spots and persistent lightning lines.
 * Update rolls a random number once minTime has passed. On a hit, OnLightning plays the sound and
 * flashes whichever of the realtime light, world bolt and screen bolt were switched on by
 * SetLightRealtime, SetWorld and SetScreen. World bolts appear at a random position taken from
 * spots, which AddSpot and RemoveSpot maintain. Constant lightning and one-off strikes are clones
 * of worldLightning; the constant ones stay in a dictionary until removed, and disabling the
 * component clears both dictionaries.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class LightningEffect : MonoBehaviour
{
    public Light worldLightRealtime;

    public AudioSource lightningSound;

    public GameObject screenLightning;

    public GameObject worldLightning;

    public GameObject particlesStrikePrefab;

    bool isScreen;

    bool isWorld;

    bool isLightRealtime;

    /// <summary>
    /// Time of the last missed roll. Flashes are only considered once more than minTime seconds
    /// have passed since it.
    /// </summary>
    float lastTime;

    public float minTime = 0.5f;

    /// <summary>
    /// A roll above this value fires, so with the default 0.5 roughly half of the eligible rolls
    /// fire.
    /// </summary>
    public float threshold = 0.5f;

    static LightningEffect _instance;

    public static LightningEffect instance
    {
        get
        {
            if (_instance == null)
                _instance = WeatherManager.Get<LightningEffect>();

            return _instance;
        }
    }

    Dictionary<string, Vector3> spots = new Dictionary<string, Vector3>();

    Dictionary<string, LineRenderer> constantLightningSpots = new Dictionary<string, LineRenderer>();

    void Update()
    {
        if (Time.time - lastTime > minTime)
        {
            // A hit does not update lastTime, so the next frame rolls again. A run of flashes ends
            // at the first miss, which restarts the minTime wait.
            if (UnityEngine.Random.Range(0f, 1f) > threshold)
                OnLightning();
            else
                lastTime = Time.time;
        }
    }

    void OnLightning()
    {
        // Skipping Play while the clip is playing lets a sound already under way continue through
        // a burst of flashes.
        if (!lightningSound.isPlaying)
            lightningSound.Play();

        if (isLightRealtime)
        {
            worldLightRealtime.gameObject.SetActive(true);
            this.SetActiveIn(0.05f, false, worldLightRealtime.gameObject);
        }

        if (isWorld)
        {
            var spotsArray = spots.Values.ToArray();
            // With no spots registered, the bolt keeps its previous position.
            if (spotsArray.Length > 0)
                worldLightning.transform.position = spotsArray[UnityEngine.Random.Range(0, spotsArray.Length)];

            worldLightning.SetActive(true);
            this.SetActiveIn(0.5f, false, worldLightning);
        }

        if (isScreen)
        {
            screenLightning.SetActive(true);

            // Parenting to the camera briefly lets local coordinates place the bolt 25 units right
            // of and 25 units ahead of the camera, rolled 90 degrees. Setting the parent back
            // keeps that world pose, so the bolt stays put instead of following the camera.
            var parent = CameraManager.GetCam.transform;
            screenLightning.transform.parent = parent;
            screenLightning.transform.localEulerAngles = Vector3.forward * 90;
            screenLightning.transform.localPosition = new Vector3(25, 0, 25);
            screenLightning.transform.parent = transform;

            this.SetActiveIn(0.05f, false, screenLightning);
        }
    }

    private void OnDisable()
    {
        // Clears registered spots and constant lines whenever the component is disabled.
        RemoveAllSpots();
        RemoveAllConstantLightning();
    }

    public void SetLightRealtime(bool on)
    {
        isLightRealtime = on;
        worldLightRealtime.gameObject.SetActive(isLightRealtime);
    }

    public void SetWorld(bool on)
    {
        isWorld = on;
        worldLightning.SetActive(isWorld);
    }

    public void SetScreen(bool on)
    {
        isScreen = on;
        screenLightning.SetActive(isScreen);
    }

    public void AddSpot(string id, Vector3 spot)
    {
        // Reusing an id overwrites that spot's position.
        if (spots.ContainsKey(id))
            spots[id] = spot;
        else
            spots.Add(id, spot);
    }

    public static bool ExistsConstantLightning(string id)
    {
        return instance.constantLightningSpots.ContainsKey(id);
    }

    public static LineRenderer AddConstantLightning(string id, Vector3 point = new Vector3(), string toItem = "", string toItemOwner = "")
    {
        if (instance.constantLightningSpots.ContainsKey(id))
        {
            print("AddConstantLightning already id=" + id);
            return null;
        }

        // Both the item name and its owner are needed to replace point with the item's position.
        if (toItem != string.Empty && toItemOwner != string.Empty)
        {
            point = ItemManager.GetCharacterItemPos(toItemOwner, toItem);
        }
        // Only the LineRenderer is stored. Its parent object is activated here and is the object
        // RemoveConstantLightning destroys. The true argument finds the renderer even on inactive
        // children.
        var lightning = GameObject.Instantiate(instance.worldLightning).GetComponentInChildren<LineRenderer>(true);
        lightning.transform.position = point;

        lightning.transform.parent.gameObject.SetActive(true);
        instance.constantLightningSpots.Add(id, lightning);

        return lightning;
    }

    public static void SetConstantLightningForce(string id = "", string[] ids = null, float force = 0)
    {
        // An empty id skips the single update. Ids can be given alongside it, and each of them is
        // updated too.
        if (id != string.Empty)
            SetConstantLightningWidth(id, force);

        if (ids != null)
        {
            for (int i = 0; i < ids.Length; i++)
            {
                SetConstantLightningWidth(ids[i], force);
            }
        }
    }

    private static void SetConstantLightningWidth(string id, float force)
    {
        if (!instance.constantLightningSpots.ContainsKey(id))
        {
            print("SetConstantLightningForce dont exist id=" + id);
            return;
        }
        instance.constantLightningSpots[id].endWidth = force * 2;
        instance.constantLightningSpots[id].startWidth = force * 2;
    }

    public static void RemoveConstantLightning(string id)
    {
        if (!instance.constantLightningSpots.ContainsKey(id))
        {
            print("RemoveConstantLightning dont exist id=" + id);
            return;
        }

        GameObject.Destroy(instance.constantLightningSpots[id].transform.parent.gameObject);
        instance.constantLightningSpots.Remove(id);
    }

    public static void RemoveAllConstantLightning()
    {
        // Keys are copied first because removal changes the dictionary during the loop.
        var array = instance.constantLightningSpots.Keys.ToArray();
        foreach (var id in array)
        {
            RemoveConstantLightning(id);
        }
    }

    public static void RemoveSpot(string id)
    {
        if (instance.spots.ContainsKey(id))
            instance.spots.Remove(id);
        else
            print("ccant remove lighttinng spot=" + id);
    }

    public static void RemoveAllSpots()
    {
        var array = instance.spots.Keys.ToArray();
        foreach (var id in array)
        {
            RemoveSpot(id);
        }
    }

    public static void SpawnLightningStrike(Vector3 position, bool showParticles = true)
    {
        // A one-off strike: the bolt clone is destroyed after 2 seconds and the particle clone
        // after 5. The sound plays at the strike position rather than through lightningSound.
        var lightning = GameObject.Instantiate(instance.worldLightning);
        lightning.transform.position = position;

        lightning.SetActive(true);
        GameObject.Destroy(lightning, 2f);

        if (showParticles)
        {
            var particles = GameObject.Instantiate(instance.particlesStrikePrefab);
            particles.transform.position = position;

            GameObject.Destroy(particles, 5f);
        }

        AudioSource.PlayClipAtPoint(instance.lightningSound.clip, position);
    }

}
