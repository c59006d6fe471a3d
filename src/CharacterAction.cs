/*
 * Base asset for coroutine actions; default Executing yields once.
 */
using System.Collections;
using UnityEngine;

public class CharacterAction : ScriptableObject {
    
    public virtual IEnumerator Executing(CustomHash hash) {
        yield return null;
    }
}
