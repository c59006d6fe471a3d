/*
 * Checks the shipped chapters, character recipes and baked regions, read through StageManager,
 * CharacterManager, ItemManager and ScenarioManager. It checks them against each other and against
 * the compiled Stage classes.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace Pilgrimage.Tests
{
    /// <summary>
    /// The shipped data in src/Resources, read through the game's own code.
    /// </summary>
    public class GameDataTests : EngineTest
    {
        [Fact]
        public void TheChapterChainHoldsEveryStageClassExactlyOnce()
        {
            // Every Stage subclass except StageInterpreted counts; they are found by reflection
            // over Stage's assembly.
            var classes = typeof(Stage).Assembly.GetTypes().Where(t => t.IsSubclassOf(typeof(Stage)) && t != typeof(StageInterpreted)).Select(t => t.Name);

            // Sorting both name lists makes order irrelevant, so the test fails only when a class
            // is missing from the chain or listed twice.
            Assert.Equal(classes.OrderBy(n => n), StageManager.GetAllStages().Select(s => s.GetType().Name).OrderBy(n => n));
        }

        [Fact]
        public void EveryCharacterRecipeLoadsWithItsCharacterPrefabAndItems()
        {
            TextAsset[] files = Resources.LoadAll<TextAsset>("Characters");

            Assert.NotEmpty(files);
            foreach (TextAsset file in files)
            {
                CharacterRecipe recipe = CharacterManager.FindRecipe(file.name);
                GameObject prefab = CharacterManager.GetCharacterPrefab(recipe.prefab);
                Assert.True(prefab != null && prefab.GetComponent<Character>() != null, file.name + " prefab " + recipe.prefab);
                foreach (string item in recipe.items ?? new string[0])
                    Assert.True(ItemManager.GetCharacterItemPrefab(item) != null, file.name + " item " + item);
            }
        }

        [Fact]
        public void EveryStageStartsInABakedChunkAndEveryBakedSpotResolvesInsideItsChunk()
        {
            // A location with no meta-region gives null, which fails the assertion instead of
            // throwing.
            foreach (Stage stage in StageManager.GetAllStages())
                Assert.True(ScenarioManager.GetMetaRegion(stage.GetLocation)?.ContainsKey(stage.StartChunk) == true, stage.name + " starts in " + stage.StartChunk);

            foreach (var region in ScenarioManager.metaRegions)
            {
                ScenarioManager.currentRegion = new GameObject(region.Key.ToString()).AddComponent<Region>();
                foreach (var chunk in region.Value)
                {
                    // The box is centred on pos plus boxCenter. For example, pos (10,0,0),
                    // boxCenter (0,1,0) and size (4,2,4) give x 8 to 12, y 0 to 2 and z -2 to 2.
                    var box = new Bounds(chunk.Value.pos + chunk.Value.boxCenter, chunk.Value.size);
                    Assert.NotEqual(new Vector3(), chunk.Value.size);
                    foreach (var spot in chunk.Value.spots)
                    {
                        Vector3 pos = ScenarioManager.GetSpotPos(chunk.Key, spot.Key);
                        // Vector3's == allows a squared difference below 1e-10, so tiny float
                        // differences between the resolved and baked spot pass.
                        Assert.True(pos == spot.Value.spot && box.Contains(pos), chunk.Key + "/" + spot.Key);
                    }
                }
            }
        }
    }
}
