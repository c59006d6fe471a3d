/*
 * Places arrow marks in the world, each an ArrowAnimation instance named by its id under a
 * MarksParent child created on first use. While enabled, a coroutine turns every mark toward the
 * camera every 0.2 seconds, and disabling the component removes all marks.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MarksController : MonoBehaviour {

    private Transform _marksParent;
    public Transform marksParent { get {
            if (_marksParent==null) {
                _marksParent = new GameObject("MarksParent").transform;
                _marksParent.SetParent(transform);
            }
            return _marksParent; } }
    public ArrowAnimation markPrefab;



    private void OnEnable()
    {
        StartCoroutine(UpdatingMarks());
    }

    private void OnDisable()
    {
        RemoveAllMarks();
    }

    IEnumerator UpdatingMarks() {
        while (true) {
            yield return new WaitForSeconds(0.2f);
            for (int i = 0; i < marksParent.childCount; i++)
            {
                var mark = marksParent.GetChild(i);
                // Copies the camera's rotation, then turns 180 degrees about the mark's own up
                // axis so the sprite faces back toward the camera.
                mark.rotation = CameraManager.GetCam.transform.rotation;
                mark.transform.Rotate(Vector3.up, 180, Space.Self);

            }
        }
    }

    public void AddMark(string id, Vector3 point, Vector3 direction,float size =1f, float time = 1f, bool fade = true)
    {
        
        // Ids are unique: AddMark with an id already present does nothing, even when the new
        // values differ.
        if (HasMark(id)) { return; }
        var mark = Instantiate(markPrefab);
        mark.name = id;
        mark.time = time;
        mark.direction = direction;
        mark.transform.SetParent(marksParent);
        // Starts at point plus direction, then moves half the direction's length along the mark's
        // forward, which after the 180 degree turn points toward the camera; direction (0,2,0)
        // places it 2 above point, then 1 unit toward the camera.
        mark.transform.position = point + direction;
        mark.transform.localScale = Vector3.one * size;
        mark.transform.rotation = CameraManager.GetCam.transform.rotation;
        mark.transform.Rotate(Vector3.up, 180, Space.Self);
        mark.transform.Translate(mark.transform.forward * direction.magnitude / 2, Space.World);
        var color = mark.GetComponent<SpriteRenderer>().color;
        // With fade the sprite sits at alpha 0.2; otherwise it is fully opaque.
        color.a = fade ? 0.2f : 1;
        mark.GetComponent<SpriteRenderer>().color=color;
    }

    public bool HasMark(string id)
    {
        // Marks are found by GameObject name, which AddMark sets to the id.
        return marksParent.gameObject.GetComponentInChildrenByName<ArrowAnimation>(id) != null;
    }

    public void RemoveMark(string id)
    {
        if (HasMark(id) == false) { return; }
        Destroy(marksParent.gameObject.GetComponentInChildrenByName<ArrowAnimation>(id).gameObject);
    }

    public void RemoveAllMarks()
    {
        marksParent.DestroyChildren();
    }
}
