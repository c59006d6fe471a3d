using UnityEngine;

public class ArrowAnimation : MonoBehaviour
{
    public Vector3 direction = Vector3.down;

    public float time = 0.2f;

    // Use this for initialization
    void Start() {

        // Moves by direction in its own space over time seconds, then ping-pongs back and forth
        // without end.
        iTween.MoveAdd(
            gameObject,
            iTween.Hash(
                "amount", direction,
                "time", time,
                "islocal", false,
                "looptype", iTween.LoopType.pingPong));
    }

    // Update is called once per frame
    void Update() {

    }
  
}
