/*
 * Sets up a TriggerArea for the "Player" tag and moves two colliders with rigidbodies in and out
 * of it together. Only the tagged one may produce callbacks, first enter and then exit.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

namespace Pilgrimage.Tests
{
    /// <summary>
    /// Trigger areas answer the stand-in's physics for colliders with their tag.
    /// </summary>
    public class TriggerAreaTests : EngineTest
    {
        [Fact]
        public void AColliderWithTheTargetTagMovingInAndOutCallsEnterThenExit()
        {
            var log = new List<string>();
            new GameObject("Area").AddComponent<TriggerArea>().Setup("Player", new Vector3(10, 0, 0), new Vector3(), null,
                null, (me, other) => log.Add("exit " + other.name), (me, other) => log.Add("enter " + other.name),
                2f, new Vector3(), new Vector3(), "Default");
            var moses = new GameObject("Moses") { tag = "Player" };
            moses.AddComponent<SphereCollider>();
            moses.AddComponent<Rigidbody>();
            var stranger = new GameObject("Stranger");
            stranger.AddComponent<SphereCollider>();
            stranger.AddComponent<Rigidbody>();
            Engine.Frame();

            // Both objects move to the same point inside the area, but only Moses carries the tag.
            moses.transform.position = stranger.transform.position = new Vector3(11, 0, 1);
            Engine.RunFrames(2);
            Assert.Equal(new[] { "enter Moses" }, log);

            moses.transform.position = stranger.transform.position = new Vector3(20, 0, 0);
            Engine.RunFrames(2);
            Assert.Equal(new[] { "enter Moses", "exit Moses" }, log);
        }
    }
}
