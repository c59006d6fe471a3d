/*
 * Cycles through the materials list from the inspector context menu, applying each material to
 * every child MeshRenderer. With three materials, successive clicks show indices 1, 2 and then 0.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class VariationData : MonoBehaviour
{
    private int testIndex;

    [ContextMenuItem("Test", "Test")]
    public List<Material> materials = new List<Material>();

    private void Test()
    {
        testIndex++;

        if (testIndex >= materials.Count)
            testIndex = 0;

        GetComponentsInChildren<MeshRenderer>().ToList().ForEach(mr =>
        {
            mr.material = materials[testIndex];
        });
    }
}
